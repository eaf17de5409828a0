using UnityEngine;

public class ArrowController : MonoBehaviour
{
    /// <summary>
    /// Laser gun duration, tuned from the test panel in steps of 5.
    /// </summary>
    public static int TEST_JI_GUANG_QIANG_TIME = 50;
}
