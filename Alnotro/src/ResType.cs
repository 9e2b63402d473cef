/// <summary>
/// 资源类型。资源表 type 列存的是这里的数值，ResourceFactory 按它找到对应的 ResourceManager。
/// </summary>
public enum ResType
{
    eRT_UnKnown = 0,
    eRT_ResInfos,
    eRT_CsvList,
    eRT_UI,
    eRT_SceneCfg,
    eRT_Model,
    eRT_Bone,
    eRT_AttachCompenont,
    eRT_Effect,
    eRT_LightMap,
    eRT_Tex,
    eRT_Sound,
    eRT_JsionData,
    eRT_TxtData,
    eRT_Material,
}
