// Stand-in for Easy Touch's EasyJoystick (the asset can't be had here): a joystick component that
// the battle scripts switch on and off. JoystickAxis is where the finger holds the stick, each axis
// from -1 to 1, zero at rest; the host's `drag` command holds it.
using UnityEngine;

public class EasyJoystick : MonoBehaviour
{
    public Vector2 JoystickAxis;
}
