namespace Qualifying
{
    /// <summary>Where the client is in a ranked match: not in one, playing, or waiting for the settlement.</summary>
    public enum QualifyingClientStatus
    {
        NONE,
        GAMING,
        SETTLEMENT,
    }
}
