using UnityEngine;

public class End1 : MonoBehaviour
{
    public GameObject father;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Swaps this trigger for the father object when the player enters.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.name == "First Person Controller")
        {
            father.SetActive(true);
            this.gameObject.SetActive(false);
        }
    }
}
