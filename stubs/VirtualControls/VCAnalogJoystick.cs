// Stand-in for the virtual-controls asset's on-screen joystick (VCAnalogJoystickNgui): only the type is used.
using UnityEngine;

public class VCAnalogJoystickNgui : MonoBehaviour
{
}
