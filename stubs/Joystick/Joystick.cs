// Stand-in for the Joystick Pack's on-screen joystick: Horizontal and Vertical are set by the host's part.
public class Joystick : UnityEngine.MonoBehaviour
{
    public float Horizontal { get; set; }
    public float Vertical { get; set; }
    public void ResetJoystick() { Horizontal = 0; Vertical = 0; }
}

public class FixedJoystick : Joystick { }
