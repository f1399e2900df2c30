/*
 * Starts a looping heartbeat 12 seconds in and sets fear. While FatherDialogScript.lastWords is
 * set, the volume rises by 0.05 every half second, and at full volume with
 * FatherDialogScript.nextScene the cinema scene loads six seconds later.
 */
using UnityEngine;
using System.Collections;

public class PlayerScript : MonoBehaviour {
    public static bool fear;
    private float currentTime;

    public static Vector3 pos;
    public AudioClip heart;
    public AudioClip endScene;

    void Start()
    {
        StartCoroutine(CoroutineStart());
        this.currentTime = 0;

    }

    void Update()
    {
        if (FatherDialogScript.lastWords)
        {
            currentTime += Time.deltaTime;
            if (currentTime > 0.5)
            {
                currentTime = 0;
                // Starting from 0, twenty steps (about ten seconds) reach 1. The AudioSource
                // clamps volume at 1, so the equality check can become true.
                audio.volume += 0.05f;
            }
            if (audio.volume == 1f && FatherDialogScript.nextScene)
            {
                StartCoroutine(CoroutineEnd());
            }
        }
    }

    protected IEnumerator CoroutineStart()
    {
        yield return new WaitForSeconds(12f);
        audio.clip = heart;
        audio.loop = true;
        audio.Play();
        fear = true;
    }

    protected IEnumerator CoroutineEnd()
    {
        yield  return new WaitForSeconds(6f);
        Application.LoadLevel("cinema");
    }
}
