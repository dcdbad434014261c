/// <summary>
/// Holds a kind and a passNum, both plain unchecked integers.
/// </summary>
public struct PassInfo
{
    public int kind;
    public int passNum;
}
