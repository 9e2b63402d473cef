/*
 * Calls Client.Inst once at game start and discards its result.
 */
using UnityEngine;
using Alnotro;

public class SetStart {

    public static void SetGameStart()
    {
        Client.Inst ();
		 

    }
	
}
