namespace Qualifying
{
    /// <summary>
    /// A ranked segment: 0 none, then 1 (bronze) to 7 (legend) in the order of QualifyingConfig's
    /// tables and of the rank data's score bands.
    /// </summary>
    public enum Segment
    {
        NONE = 0,
        LEGEND = 7,
    }
}
