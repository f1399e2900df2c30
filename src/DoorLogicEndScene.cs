/*
 * Opens the door 13 seconds after the scene starts, playing its sound and setting the Animator's
 * open flag. It closes the door once fatherDead becomes active, and the GetBool check makes the
 * close happen only once.
 */
using UnityEngine;
using System.Collections;

public class DoorLogicEndScene : MonoBehaviour
{
    public AudioClip open;
    public AudioClip close;

    private Animator anim;

    public GameObject fatherDead;

    void Start()
    {
        anim = GetComponent<Animator>();

        StartCoroutine(CoroutineOpenDoor());
    }

    void Update()
    {
        if (fatherDead.activeSelf && anim.GetBool("open"))
        {
            audio.clip = close;
            audio.Play();
            anim.SetBool("open", false);
        }
    }

    protected IEnumerator CoroutineOpenDoor()
    {
        yield return new WaitForSeconds(13f);
        audio.clip = open;
        audio.Play();
        anim.SetBool("open", true);
    }

}
