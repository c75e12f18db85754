/// <summary>
/// The kinds of level: the normal one, and SLAVES, where the next level needs freed NPCs.
/// </summary>
public static class TGame {

    // The callers name the type in lower case.
#pragma warning disable CS8981

    public enum mode {
        NORMAL,
        SLAVES
    }
#pragma warning restore CS8981
}
