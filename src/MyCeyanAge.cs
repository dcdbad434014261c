//测验年龄段，值即年龄段下标
public static class MyCeyanAge
{
    /// <summary>
    /// The indices run 0 to 3 with no gaps, one for each of four age bands.
    /// </summary>
    public const int AGE5_6_INDEX = 0;
    public const int AGE7_11_INDEX = 1;
    public const int AGE12_17_INDEX = 2;
    public const int AGE18UP_INDEX = 3;
}
