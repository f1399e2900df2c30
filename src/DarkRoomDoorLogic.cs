/*
 * Drives a dark-room scene on timers. The lamp material flashes red now and then, footsteps play
 * after 25 seconds, and once they finish the door animates open, reveals obj and closes again.
 * When FatherDialogScript raises its static nextScene flag, a fade to black starts once. The
 * coroutines and Update share the isDoorOpen and endScene flags, and those flags set the order of
 * these steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DarkRoomDoorLogic : MonoBehaviour {

    private Animator animator;
    public AudioClip foesteps;
    public AudioClip openDoor;
    public AudioClip closeDoor;
    public GameObject obj;
    public Material currentMaterial;
    private Color currentColor;
    private float currentTime;
    private bool isRed;
    private float endTime;
    private bool isDoorOpen;
    private bool endScene;

	// Use this for initialization
	void Start () {
        // currentTime and endTime time the lamp flash: the first flash comes after 15 seconds, and
        // each later gap is chosen in Update.
        currentTime = 0;
        animator = GetComponent<Animator>();
        // isDoorOpen starts true so Update ignores the silent audio source until CoroutineStart
        // clears it.
        isDoorOpen = true;
        endScene = true;
        isRed = false;
        StartCoroutine(CoroutineStart());
        currentMaterial.color = new Color(0.314f, 0.314f, 0.314f, 1.0f);
        currentColor = currentMaterial.color;
        endTime = 15;
	}
	

	void Update () {
        currentTime += Time.deltaTime;
        // Reverts the lamp one second after it turned red and clears isRed, so the next flash
        // comes once currentTime passes the new endTime.
        if (currentTime > 1.0f && isRed)
        {
            currentMaterial.color = currentColor;
            isRed = false;
        }
        if (currentTime > endTime && !isRed)
        {
            // The integer overload of Random.Range excludes its upper bound, so the next gap is a
            // whole 1 to 9 seconds.
            endTime = UnityEngine.Random.Range(1, 10);
            currentTime = 0;
            isRed = true;
            currentMaterial.color = new Color(0.6f, 0, 0, 0.4f);
        }

        // Fires only after the footsteps clip has stopped, because CoroutineStart sets isDoorOpen
        // false at the moment it starts that clip.
        if (audio.isPlaying == false && !isDoorOpen)
        {
            StartCoroutine(CoroutinePlayOpenDoor());
        }

        // endScene makes the fade coroutine start only once, even though the static flag stays
        // true.
        if (FatherDialogScript.nextScene && endScene)
        {
            StartCoroutine(CoroutineNextScene());
            endScene = false;
        }
	}

    protected IEnumerator CoroutinePlayOpenDoor()
    {
        yield return new WaitForSeconds(1.0f);
        animator.SetBool("open", true);
        isDoorOpen = true;
        StartCoroutine(CoroutineShowFather());
    }

    /// <summary>
    /// Waits 25 seconds, then starts the footsteps and arms the door-opening check in Update.
    /// </summary>
    protected IEnumerator CoroutineStart()
    {
        yield return new WaitForSeconds(25);
        audio.clip = foesteps;
        isDoorOpen = false;
        audio.Play();
    }

    /// <summary>
    /// Activates obj 1.5 seconds after the door opens, then clears the "open" animator bool one
    /// second later.
    /// </summary>
    protected IEnumerator CoroutineShowFather()
    {
        yield return new WaitForSeconds(1.5f);
        obj.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        animator.SetBool("open", false);
    }

    protected IEnumerator CoroutineNextScene()
    {
        yield return new WaitForSeconds(1.5f);
        CameraFade.StartAlphaFade(Color.black, false, 2.0f);
    }

    void OpenDoor()
    {
        audio.clip = openDoor;
        audio.Play();
    }

    void CloseDoor()
    {
        audio.clip = closeDoor;
        audio.Play();
    }
}
