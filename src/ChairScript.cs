/*
 * Keeps an object still until something named PsiWaves touches it, then moves it forward and spins
 * it on all three axes each frame.
 */
using UnityEngine;

public class ChairScript : MonoBehaviour
{
    private bool canMove;
    private float speed; 
    private float angle;
    private float sign;

	void Start ()
    {
        canMove = false;
        // The int overloads exclude the maximum, so speed is 2 to 5 and angle is 20 to 99 per
        // second.
        speed = UnityEngine.Random.Range(2, 6);
        angle = UnityEngine.Random.Range(20, 100);

        // Int Range(-1, 1) returns -1 or 0, so sign ends up as -1 or 1.
        sign = UnityEngine.Random.Range(-1, 1);
        if (sign >= 0)
            sign = 1f;
        else
            sign = -1f;
	}
	
	void Update ()
    {
        if (!canMove)
            return;

        transform.Translate(Vector3.forward * Time.deltaTime * speed);

        transform.Rotate(Vector3.forward * Time.deltaTime * angle * sign + Vector3.right * Time.deltaTime * angle * sign + Vector3.up * Time.deltaTime * angle * sign);
	}

    private void OnTriggerEnter(Collider myCollider)
    {
        if (myCollider.name == "PsiWaves")
        {
            canMove = true;
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.name == "PsiWaves")
        {
            canMove = true;
        }
    }
}
