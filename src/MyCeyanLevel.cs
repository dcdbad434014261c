//测验等级：优、良、中、及格、不及格
public static class MyCeyanLevel
{
    /// <summary>
    /// The five values run 0 to 4, in the order of the grades listed above.
    /// </summary>
    public const int LEVEL_1 = 0;
    public const int LEVEL_2 = 1;
    public const int LEVEL_3 = 2;
    public const int LEVEL_4 = 3;
    public const int LEVEL_5 = 4;
}
