namespace Draderel.Utils
{
    /// <summary>
    /// How <see cref="TextUtils.Cut(string,int,Points,bool)"/> shortens a text that is longer than allowed: None and Left
    /// keep the left part as it is; Right and the three-dots names end it with "..."; Middle keeps its start and end
    /// around "..."; Continuous ends it with "…"; WholeWordWithPoints cuts at the last whole word before "...".
    /// </summary>
    public enum Points
    {
        None,
        Left,
        Right,
        Middle,
        All,
        Drei,
        DreiPunkte,
        THREE,
        Three,
        KURZ,
        To,
        Continuous,
        WholeWordWithPoints,
        Chardichlisch
    }
}
