/*
 * Turns keyboard or stick axes into a movement direction for CharacterMotor, relative to the
 * object's facing, and passes the jump button state on each frame.
 */
using UnityEngine;

[RequireComponent(typeof(CharacterMotor))]
[AddComponentMenu("Character/FPS Input Controller")]

public class FPSInputController : MonoBehaviour
{
    private CharacterMotor motor;
    void Awake()
    {
        motor = GetComponent<CharacterMotor>();
    }
    void Update()
    {
        Vector3 direction = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
        if (direction != Vector3.zero)
        {
            float directionLength = direction.magnitude;
            // The input is normalized, its length is capped at 1, and then that length is squared:
            // an input of (0.3, 0, 0.4) with length 0.5 becomes length 0.25.
            direction = direction / directionLength;
            directionLength = Mathf.Min(1, directionLength);
            directionLength = directionLength * directionLength;
            direction = direction * directionLength;
        }
        // Rotating by the object's rotation turns local input into a world-space direction.
        motor.inputMoveDirection = transform.rotation * direction;
        motor.inputJump = Input.GetButton("Jump");
    }
}
