using UnityEngine;

namespace Alnotro
{
    public class GameInit
    {
        // 资源加载进度：各个 Load 管理器写入当前项和总项数
        public int m_curItemNum = 0;
        public int m_maxItemNum = 0;

        /// <summary>
        /// Creates the logic system and its modules; GameUpdate and GameQuit need LogicSystem.Inst.
        /// </summary>
        public void Init()
        {
            LogicSystem.Inst = new LogicSystem();
            LogicSystem.Inst.InitModule();
        }
    }
}
