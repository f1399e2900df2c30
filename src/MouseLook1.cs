/*
 * Rotates the object from mouse movement. Pitch is clamped and yaw can be clamped, or a single
 * axis can be used, as the axes setting picks. Start locks and hides the cursor.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Mouse Look")]

public class MouseLook1 : MonoBehaviour 
{
    public enum RotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2 }
    /// <summary>
    /// Unset, this defaults to MouseXAndY because that member has the value 0.
    /// </summary>
    public RotationAxes axes;
    public float sensitivityX = 15F;
    public float sensitivityY = 15F;
    public float minimumX = -360F;
    public float maximumX = 360F;
    public float minimumY = -60F;
    public float maximumY = 60F;
    float rotationY = 0F;
    float rotationX = 0F;

    void Update()
    {
        if (axes == RotationAxes.MouseXAndY)
        {
            rotationX += Input.GetAxis("Mouse X") * sensitivityX;
            rotationX = Mathf.Clamp(rotationX, minimumX, maximumX);
            rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
            rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);
            // Pitch is negated so that moving the mouse up tilts the view up, and roll is fixed at
            // zero.
            transform.localEulerAngles = new Vector3(-rotationY, rotationX, 0);
        }
        else if (axes == RotationAxes.MouseX)
        {
            // Yaw-only mode rotates step by step, so minimumX and maximumX are not applied.
            transform.Rotate(0, Input.GetAxis("Mouse X") * sensitivityX, 0);
        }
        else
        {
            rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
            rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);
            // Pitch-only mode keeps the current yaw, so a parent or another script can turn the
            // object.
            transform.localEulerAngles = new Vector3(-rotationY, transform.localEulerAngles.y, 0);
        }
    }

    void Start()
    {
        Screen.lockCursor = true;
        Screen.showCursor = false;
        // Freezing Rigidbody rotation keeps physics from turning the object against the mouse.
        if (GetComponent<Rigidbody>())
            GetComponent<Rigidbody>().freezeRotation = true;
    }
}
