using UnityEngine;

/// <summary>
/// Moves another player's hero to the positions the server sends, a little each frame so it glides
/// rather than jumps, facing the way it goes.
/// </summary>
public class EnemyMove : MonoBehaviour
{
    /// <summary>
    /// Speed at which the hero catches up with its server position, in world units a second.
    /// </summary>
    private const float SPEED = 12f;

    public long entityId;

    private Vector3 m_target;
    private bool m_bHasTarget;

    public void setTarget(Vector3 target)
    {
        if (!m_bHasTarget)
        {
            transform.position = target;
        }
        m_target = target;
        m_bHasTarget = true;
    }

    void Update()
    {
        if (!m_bHasTarget)
        {
            return;
        }
        Vector3 position = transform.position;
        if (position != m_target)
        {
            transform.position = Vector3.MoveTowards(position, m_target, SPEED * Time.deltaTime);
            Vector3 direction = m_target - position;
            direction.y = 0;
            if (direction != Vector3.zero)
            {
                transform.rotation = Quaternion.LookRotation(direction);
            }
        }
    }
}
