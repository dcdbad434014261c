/// <summary>
/// Pairs a kind with a disorderNum, both plain unchecked integers.
/// </summary>
public struct TIMU_INFO_QUICKMODE
{
    public int kind;
    public int disorderNum;
}
