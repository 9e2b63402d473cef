/*
 * Applies the Inspector-set targetFrameRate to the whole application once, at Awake.
 */
using UnityEngine;

public class UpdateFarm : MonoBehaviour {

	public int targetFrameRate = 60;

	void Awake()
	{
		Application.targetFrameRate = targetFrameRate;
	}

	void Start () {
	
	}

}
