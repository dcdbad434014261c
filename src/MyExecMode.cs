//训练方式，值即modeDD的下拉序号
public static class MyExecMode
{
    /// <summary>
    /// The values 0 to 2 follow the dropdown's option order, so reordering either side breaks the
    /// match.
    /// </summary>
    public const int SUANSHI_MODE = 0;
    public const int DAOLIU_MODE = 1;
    public const int MATCH_WORD_MODE = 2;
}
