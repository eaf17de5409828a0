/// <summary>
/// How one tier of AI opponents plays (one row of the AI table, keyed by EAIType's value).
/// </summary>
public class AIAttributeData
{
    public int type;
    /// <summary>Move speed in world units a second.</summary>
    public float speed = 5f;
    /// <summary>How near a target must be to be seen.</summary>
    public float viewDistance = 15f;
    /// <summary>The distance the AI closes to and holds while attacking.</summary>
    public float attackDistance = 8f;
    /// <summary>At or below this HP the AI runs from its target.</summary>
    public int escapeHP;
}
