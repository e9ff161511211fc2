using UnityEngine;

/// <summary>
/// The player's input for ExamineSystem, read once a frame: the inspect and note buttons (pressed this
/// frame), the rotation axes (mouse movement while the button is held, or the stick) and the zoom
/// (the scroll wheel, or the triggers).
/// </summary>
public class ExaminInputManager : MonoBehaviour
{
    public enum InputType { KeyboardAndMouse, Controller }

    public InputType Type = InputType.KeyboardAndMouse;

    public bool InspectButton;
    public bool ShowNoteButton;
    public float XRotationAxis;
    public float YRotationAxis;
    public float Zoom;

    void Update()
    {
        if (Type == InputType.KeyboardAndMouse)
        {
            InspectButton = Input.GetKeyDown(KeyCode.E);
            ShowNoteButton = Input.GetKeyDown(KeyCode.F);
            bool held = Input.GetMouseButton(0);
            XRotationAxis = held ? Input.GetAxis("Mouse X") : 0;
            YRotationAxis = held ? Input.GetAxis("Mouse Y") : 0;
            Zoom = Input.mouseScrollDelta.y;
            return;
        }
        InspectButton = Input.GetButtonDown("Submit");
        ShowNoteButton = Input.GetButtonDown("Jump");
        XRotationAxis = Input.GetAxis("Horizontal");
        YRotationAxis = Input.GetAxis("Vertical");
        Zoom = Input.GetAxis("Zoom");
    }
}
