using UnityEngine;

public class PsiWaves : MonoBehaviour
{
    public SphereCollider myCollider;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Grows 0.04 per frame, so the expansion speed follows the frame rate.
        myCollider.radius = myCollider.radius + 0.04f;
	}
}
