// Stand-in for the virtual-controls asset's on-screen joystick (VCAnalogJoystickBase, VCAnalogJoystickNgui): only the types are used.
using UnityEngine;

public class VCAnalogJoystickBase : MonoBehaviour
{
}

public class VCAnalogJoystickNgui : VCAnalogJoystickBase
{
}
