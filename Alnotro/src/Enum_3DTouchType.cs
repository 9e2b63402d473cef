/// <summary>
/// Values of GameRunningManager.m_3DTouchType: 1 while a touch is a plain tap on the UI, 2 once it
/// has dragged a 3D horse model, so taps on the card under it are ignored.
/// </summary>
public enum Enum_3DTouchType
{
    UI = 1,
    Scene_3D = 2,
}
