using UnityEngine;

/// <summary>
/// The keys and mouse buttons the editor reads (ControllerManager.inputControl), taken from
/// UnityEngine.Input once a frame by Refresh (ControllerManager.Update). Down/up values are true on
/// the frame of the press; the letter keys while held.
/// </summary>
public class InputControl
{
    public bool Anykey { get; private set; }
    public bool Del { get; private set; }
    public bool Esc { get; private set; }
    public bool SpaceKey { get; private set; }
    public bool GetMouseButtonRightKeyDown { get; private set; }
    public bool GetMoustButtonLeftKeyUp { get; private set; }
    public bool KeyW { get; private set; }
    public bool KeyS { get; private set; }
    public bool KeyA { get; private set; }
    public bool KeyD { get; private set; }
    public bool KeyQ { get; private set; }
    public bool KeyE { get; private set; }
    public float MouseScrollWheel { get; private set; }

    public void Refresh()
    {
        Anykey = Input.anyKeyDown;
        Del = Input.GetKeyDown(KeyCode.Delete);
        Esc = Input.GetKeyDown(KeyCode.Escape);
        SpaceKey = Input.GetKeyDown(KeyCode.Space);
        GetMouseButtonRightKeyDown = Input.GetMouseButtonDown(1);
        GetMoustButtonLeftKeyUp = Input.GetMouseButtonUp(0);
        KeyW = Input.GetKey(KeyCode.W);
        KeyS = Input.GetKey(KeyCode.S);
        KeyA = Input.GetKey(KeyCode.A);
        KeyD = Input.GetKey(KeyCode.D);
        KeyQ = Input.GetKey(KeyCode.Q);
        KeyE = Input.GetKey(KeyCode.E);
        MouseScrollWheel = Input.GetAxis("Mouse ScrollWheel");
    }
}
