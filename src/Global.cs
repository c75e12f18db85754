/// <summary>
/// Game-wide settings: the extra-moves prices (first-time and later tables) and the minimum
/// levels for the video continue and for sharing.
/// </summary>
public static class Global {

    // The prices in use; GameHuds picks a table at the start of each level.
    public static int INITIAL_EXTRA_MOVES_COST = 12;
    public static int INCREMENT_EXTRA_MOVES_COST = 12;

    // First time: continues are free.
    public const int FT_INITIAL_EXTRA_MOVES_COST = 0;
    public const int FT_INCREMENT_EXTRA_MOVES_COST = 0;

    // Later: 24 the first time in a level, then 12 more each time.
    public const int LT_INITIAL_EXTRA_MOVES_COST = 12;
    public const int LT_INCREMENT_EXTRA_MOVES_COST = 12;

    public const int MIN_LEVEL_FOR_CONTINUE_BY_VIDEO = 5;
    public const int MIN_LEVEL_FOR_SHARE = 10;
}
