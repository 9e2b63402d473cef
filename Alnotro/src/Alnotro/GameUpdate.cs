/*
 * Forwards the per-frame time and delta from Client to LogicSystem's update and late-update
 * passes, and expects LogicSystem.Inst to be set.
 */
using UnityEngine;

namespace Alnotro
{
    public class GameUpdate
    {
        public void Update(float fTime, float fDTime)
        {
            LogicSystem.Inst.UpdateModule(fTime, fDTime);
        }
        public void LateUpdate(float fTime, float fDTime)
        {
            LogicSystem.Inst.LateUpdateModule(fTime, fDTime);
        }
    }
}
