// Shader 管理器：逻辑系统把它作为单例登记（SingleName.m_shader）
public class ShaderManager : Singleton
{
    public static ShaderManager Inst;

    /// <summary>
    /// Passing true makes SingletonManager call Update each frame, though Update does nothing here.
    /// </summary>
    public ShaderManager()
        : base(true)
    {
    }
}
