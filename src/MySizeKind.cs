//格子尺寸，值即每行格数
public static class MySizeKind
{
    /// <summary>
    /// Eight sizes, from 3 through 10 cells per row, and each constant equals its count.
    /// </summary>
    public const int SIZE_THREE = 3;
    public const int SIZE_FOUR = 4;
    public const int SIZE_FIVE = 5;
    public const int SIZE_SIX = 6;
    public const int SIZE_SEVEN = 7;
    public const int SIZE_EIGHT = 8;
    public const int SIZE_NINE = 9;
    public const int SIZE_TEN = 10;
}
