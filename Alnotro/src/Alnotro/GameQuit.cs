/*
 * Unloads LogicSystem's modules on quit, and does nothing when no LogicSystem instance exists.
 */
using UnityEngine;

namespace Alnotro
{
    public class GameQuit
    {
        public void Init()
        {
            if (LogicSystem.Inst != null)
                LogicSystem.Inst.UnInitModule();
        }
    }
}
