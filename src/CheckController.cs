using UnityEngine;

/// <summary>
/// Keeps a hero's body inside the arena's circle (EscapeConfig.smokeStartRadius around the
/// centre) once check has started it.
/// </summary>
public class CheckController : MonoBehaviour
{
    private bool m_bChecking;

    public void check()
    {
        m_bChecking = true;
        keepInArena();
    }

    void LateUpdate()
    {
        if (m_bChecking)
        {
            keepInArena();
        }
    }

    private void keepInArena()
    {
        Vector3 position = transform.position;
        Vector2 flat = new Vector2(position.x, position.z);
        if (flat.magnitude > EscapeConfig.smokeStartRadius)
        {
            flat = flat.normalized * EscapeConfig.smokeStartRadius;
            transform.position = new Vector3(flat.x, position.y, flat.y);
        }
    }
}
