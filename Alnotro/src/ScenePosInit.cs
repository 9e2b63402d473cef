using UnityEngine;

// 场景初始化数据
public class ScenePosInit
{
    // 传送门类型
    public int iType = 1;
    //对应的场景ID
    public uint iSceneId = 3;
    //传送目的地X
    public float X;
    //传送目的地Y
    public float Y;

    //传送目的地Direction
    public float fdir;
}
