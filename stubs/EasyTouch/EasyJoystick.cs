// Stand-in for Easy Touch's EasyJoystick (the asset can't be had here): a joystick component that
// the battle scripts switch on and off; with no touch input the stick rests.
using UnityEngine;

public class EasyJoystick : MonoBehaviour
{
}
