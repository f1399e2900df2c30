/*
 * Starts a swing while Fire1 is held by enabling the Animation and playing the swing clip. The
 * static isBlow marks a swing in progress until blowEnd clears it.
 */
using UnityEngine;

public class BlowScript : MonoBehaviour
{
    private Animation animation;

    public static bool isBlow;

    public AudioClip swing;


    void Start()
    {
        this.animation = this.GetComponent<Animation>();
    }

    void Update()
    {
        if (Input.GetButton("Fire1") && !isBlow)
        {
            isBlow = true;
            this.animation.enabled = true;
            audio.clip = swing;
            audio.Play();
        }
    }

    private void blowEnd()
    {
        isBlow = false;
        this.animation.enabled = false;
    }
}
