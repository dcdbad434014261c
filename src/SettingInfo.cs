/// <summary>
/// Seven integer settings that are copied together on assignment, because this is a struct.
/// </summary>
public struct SettingInfo
{
    public int m_sizeKind;
    public int m_blockKind;
    public int m_colorFlag;
    public int m_boxClickAction;
    public int m_countDown;
    public int m_execMode;
    public int m_ageIndex;
}
