/// <summary>
/// Chooses between the pass mode and the quick mode, numbered 0 and 1.
/// </summary>
public enum HRD_GameMode
{
    HRD_GAME_PASSMODE,
    HRD_GAME_QUICKMODE
}
