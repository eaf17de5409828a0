/// <summary>
/// The kind of a TipData; the scripts name no value of it.
/// </summary>
public enum TipType
{
}
