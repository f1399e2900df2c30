/*
 * Scripts the first scene's door. About 25 seconds in, footsteps play, and when they finish the
 * door opens and obj appears. When DialogScript reports nextScene, obj1 hides, the door closes,
 * the screen fades to black and beginning_part_2 loads.
 */
using UnityEngine;
using System.Collections;

public class DoorLogicScript : MonoBehaviour
{
    private Animator animator;
    public AudioClip foesteps;
    public AudioClip openDoor;
    public AudioClip closeDoor;

    public GameObject obj;
    public GameObject obj1;

    private bool isDoorOpen;
    private bool endScene;

    void Start()
    {
        animator = GetComponent<Animator>();
        // Starting as true keeps Update from opening the door before the footsteps coroutine sets
        // it false.
        isDoorOpen = true;
        // True means the exit sequence has not started yet; Update clears it so the sequence
        // starts only once.
        endScene = true;

        StartCoroutine(CoroutineStart());
    }
	
    void Update()
    {
        // The door opens only after the footsteps have started and their clip has stopped playing.
        if (!audio.isPlaying && !isDoorOpen)
        {
            StartCoroutine(CoroutinePlayOpenDoor());
        }
        if (DialogScript.nextScene && endScene)
        {
            StartCoroutine(CoroutineNextScene());
            this.endScene = false;
        }
    }

    protected IEnumerator CoroutinePlayOpenDoor()
    {
        yield return new WaitForSeconds(1f);
        animator.SetBool("open", true);
        isDoorOpen = true;
        StartCoroutine(CoroutineShowMother());
    }

    protected IEnumerator CoroutineStart()
    {
        yield return new WaitForSeconds(25f);
        audio.clip = foesteps;
        isDoorOpen = false;
        audio.Play();
    }

    protected IEnumerator CoroutineShowMother()
    {
        yield return new WaitForSeconds(1.5f);
        obj.SetActive(true);
    }

    protected IEnumerator CoroutineNextScene()
    {
        // The waits add up to 7 seconds from nextScene to the scene load.
        yield return new WaitForSeconds(2.5f);
        obj1.SetActive(false);
        yield return new WaitForSeconds(1.5f);
        animator.SetBool("open", false);
        yield return new WaitForSeconds(1.5f);
        CameraFade.StartAlphaFade(Color.black, false, 2f);
        yield return new WaitForSeconds(1.5f);
        Application.LoadLevel("beginning_part_2");
    }

    private void OpenDoor()
    {
        audio.clip = openDoor;
        audio.Play();
    }

    private void CloseDoor()
    {
        audio.clip = closeDoor;
        audio.Play();
    }
}
