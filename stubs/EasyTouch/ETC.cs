// Stand-in for the EasyTouch kit's on-screen controls (not here): only the members the game sets.
using UnityEngine;

public class ETCButton : MonoBehaviour { }

public class ETCTouchPad : MonoBehaviour { }

public class ETCJoystick : MonoBehaviour
{
    public enum JoystickType { Static, Dynamic }
    public JoystickType joystickType;
    public bool visible = true;
}
