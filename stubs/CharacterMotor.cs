// A small working replacement of the outside CharacterMotor script, written from its caller
// (FPSInputController): while its CharacterController is enabled it moves its object along
// inputMoveDirection at a walking speed, and inputJump lifts it until it falls back to where it stood.
using UnityEngine;

public class CharacterMotor : MonoBehaviour
{
    public Vector3 inputMoveDirection;
    public bool inputJump;
    public float speed = 6f;
    public float jumpSpeed = 5f;
    public float gravity = 10f;
    private bool jumping;
    private float rise;
    private float groundY;

    void Update()
    {
        CharacterController controller = GetComponent<CharacterController>();
        if (!controller || !controller.enabled)
            return;
        transform.position = transform.position + inputMoveDirection * speed * Time.deltaTime;
        if (inputJump && !jumping)
        {
            jumping = true;
            rise = jumpSpeed;
            groundY = transform.position.y;
        }
        if (jumping)
        {
            transform.position.y += rise * Time.deltaTime;
            rise -= gravity * Time.deltaTime;
            if (transform.position.y <= groundY)
            {
                transform.position.y = groundY;
                jumping = false;
            }
        }
    }
}
