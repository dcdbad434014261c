/// <summary>
/// Names a shape and a colour, with bOnlyOne as a flag.
/// </summary>
public struct zyl_dywe_item_stru
{
    public string shapeName;
    public string colorName;
    public bool bOnlyOne;
}
