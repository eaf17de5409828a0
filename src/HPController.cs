using UnityEngine;

public class HPController : MonoBehaviour
{
    /// <summary>
    /// HP every hero starts with.
    /// </summary>
    public const int MAXHPINIT = 100;
}
