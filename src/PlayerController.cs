using UnityEngine;

/// <summary>
/// Drives the player's hero from the two joysticks (GameValues.moveJoy and arrowJoy) while they are
/// switched on: the move stick walks the hero its way at its speed, facing it; the arrow stick turns
/// the hero its way and shoots, as an AI shoots, the nearest living hero within reach in that
/// direction. The hero starts with an AI's speed, reach, damage and interval; each learned skill
/// multiplies them, and makes its body tougher (LevelManager.switchSkillType).
/// </summary>
public class PlayerController : MonoBehaviour
{
    /// <summary>How far off the arrow stick's direction a target may stand, in degrees.</summary>
    public const float AIM_ANGLE = 45f;

    private AIAttributeData m_data = new AIAttributeData();
    private float m_fDamage = AIController.DAMAGE;
    private float m_fAttackInterval = AIController.ATTACK_INTERVAL;
    private float m_fNextAttack;
    private int m_nLearned;

    /// <summary>
    /// Applies a learned skill's modifiers: speed, damage, reach and shot interval multiply, the
    /// damage the body takes is divided by ModiDefence, and ModiHP adds to its HP. Returns how many
    /// skills this hero has learned, this one counted.
    /// </summary>
    public int learnSkill(SkillData skill)
    {
        m_data.speed *= skill.ModiSpeed;
        m_fDamage *= skill.ModiHit;
        m_data.attackDistance *= skill.ModiDistance;
        m_fAttackInterval *= skill.ModiHitInter;
        PlayerEvent me = GetComponent<PlayerEvent>();
        me.defence = 1 - (1 - me.defence) / skill.ModiDefence;
        me.setHP(me.hp + (int)skill.ModiHP);
        return ++m_nLearned;
    }

    void Update()
    {
        PlayerEvent me = GetComponent<PlayerEvent>();
        if (me.getIsDead())
        {
            return;
        }
        Vector3 move = direction(Singleton<GameValues>.Instance.moveJoy);
        if (move != Vector3.zero)
        {
            transform.position += Vector3.ClampMagnitude(move, 1f) * m_data.speed * Time.deltaTime;
            transform.rotation = Quaternion.LookRotation(move);
        }
        Vector3 aim = direction(Singleton<GameValues>.Instance.arrowJoy);
        if (aim != Vector3.zero)
        {
            transform.rotation = Quaternion.LookRotation(aim);
            shoot(aim, me);
        }
    }

    /// <summary>
    /// The stick's direction on the floor, or zero when the stick rests or is switched off.
    /// </summary>
    private static Vector3 direction(GameObject joy)
    {
        EasyJoystick stick = joy.GetComponent<EasyJoystick>();
        if (!stick.enabled || !joy.activeInHierarchy)
        {
            return Vector3.zero;
        }
        return new Vector3(stick.JoystickAxis.x, 0, stick.JoystickAxis.y);
    }

    /// <summary>
    /// Online the server's frames decide every hero's HP, so the shot lands only offline.
    /// </summary>
    private void shoot(Vector3 aim, PlayerEvent me)
    {
        if (Singleton<GameValues>.Instance.OnNet || Time.time < m_fNextAttack)
        {
            return;
        }
        GameObject target = AIController.findTarget(transform, m_data.attackDistance, aim);
        if (target != null)
        {
            m_fNextAttack = Time.time + m_fAttackInterval;
            target.GetComponent<PlayerEvent>().hurt(Mathf.RoundToInt(m_fDamage), me);
        }
    }
}
