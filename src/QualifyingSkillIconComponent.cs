/*
 * Holds one skill slot in a hero cell: the skill id the cell assigns, starting at 0, and a sprite
 * setter that does nothing without an icon reference.
 */
using UnityEngine;

public class QualifyingSkillIconComponent : MonoBehaviour
{
    [SerializeField]
    [Tooltip("Icon")]
    private UISprite _icon;

    public QualifyingSkillIconComponent()
    {
        SkillID = 0;
    }

    public int SkillID
    {
        get;
        set;
    }

    public void SetIcon(string spriteName)
    {
        if (_icon != null)
        {
            _icon.spriteName = spriteName;
        }
    }
}
