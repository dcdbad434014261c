//排行榜一行
public struct PaiHangRow
{
    /// <summary>
    /// All three fields are display strings, the rank included.
    /// </summary>
    public string no;
    public string name;
    public string record;
}
