/// <summary>
/// Keys under which LogicSystem registers its singletons in SingletonManager.
/// </summary>
public static class SingleName
{
    /// <summary>
    /// Each key is the name of the class registered under it. The keys must stay distinct, since
    /// AddSingleton ignores a second singleton under a name that is taken.
    /// </summary>
    public const string m_CSV = "CsvManager";
    /// <summary>
    /// The class under this key hosts one DownLoadHelper per download slot.
    /// </summary>
    public const string m_downLoadHelper = "DownLoadHelperManager";
    public const string m_ResMgr = "ResourceFactory";
    public const string m_atlastMgr = "AtlasResManager";
    public const string m_shader = "ShaderManager";
    public const string m_sound = "SoundManager";
    public const string m_GUI = "PrefabsManager";
    public const string m_JsonData = "JsonDataManager";
    public const string m_txtData = "TxtDataManager";
    public const string m_model = "ModelManager";
    public const string m_material = "MateriaManager";
}
