/*
 * Handles one ending. Touching the trigger named end3 stops player control, points the camera
 * down, places currentMe under the player and plays a clip. Update then lifts the player 6 units
 * per second; past y = 10 it records end2, fades to white and loads Credits a second later.
 */
using UnityEngine;
using System.Collections;

public class PlayerControll : MonoBehaviour
{
    private CharacterController cc;
    public GameObject currentMe;
    public GameObject cam;
    public GameObject hand;

    public MonoBehaviour sc;
    public MonoBehaviour sc1;

    public AudioClip clip;

    private bool stop;
    private bool isDead;

	// Use this for initialization
	void Start () {
        isDead = false;
        stop = false;
        cc = this.GetComponent<CharacterController>();
	}
	
	// Update is called once per frame
	void Update () {
        if (isDead)
        {
            transform.Translate(Vector3.up * Time.deltaTime * 6f);
            // The stop flag makes the end sequence start only once, even though the player keeps
            // rising.
            if (transform.position.y > 10f && !stop)
            {
                stop = true;
                GameController.Instance().end2 = true;
                CameraFade.StartAlphaFade(Color.white, false, 1f);
                StartCoroutine(CoroutineEnd());
            }
        }
	}

    protected IEnumerator CoroutineEnd()
    {
        yield return new WaitForSeconds(1f);
        Application.LoadLevel("Credits");
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.name == "end3"){
            sc.enabled = false;
            sc1.enabled = false;
            hand.SetActive(false);
            cam.transform.eulerAngles = new Vector3(90f, 90f, 0f);
            isDead = true;
            cc.enabled = false;
            // currentMe keeps its own height but takes the player's x and z.
            currentMe.transform.position = new Vector3(transform.position.x, currentMe.transform.position.y, transform.position.z);
            currentMe.SetActive(true);
            audio.clip = clip;
            audio.Play();
        } 
    }

    /// <summary>
    /// Disables every camera on objects tagged cam, then enables the one on the object named camera
    /// plus the number, so 2 gives camera2. If that name is missing, Find returns null and
    /// GetComponent throws.
    /// </summary>
    private void camSwap(int currentCam)
    {
        GameObject[] cams = GameObject.FindGameObjectsWithTag("cam");
        foreach (GameObject c in cams)
        {
            c.GetComponent<Camera>().enabled = false;
        }
        string name = "camera" + currentCam;
        Camera camera = GameObject.Find(name).GetComponent<Camera>();
        camera.enabled = true;
    }
}
