/// <summary>
/// Two language choices, LAN_TYPE_CH and LAN_TYPE_CH_TR, numbered 0 and 1.
/// </summary>
public enum MyLanguageType
{
    LAN_TYPE_CH,
    LAN_TYPE_CH_TR
}
