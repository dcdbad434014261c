//华容道题目
public struct TIMU_ITEM
{
    /// <summary>
    /// An integer kind stored beside a question and an answer held as plain strings.
    /// </summary>
    public int kind;
    public string questionStr;
    public string answerStr;
}
