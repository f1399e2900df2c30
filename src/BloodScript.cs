/*
 * Waits for the f2 object to become active, then after two seconds enables and plays this object's
 * Animation. End switches the Animation component off again.
 */
using UnityEngine;
using System.Collections;

public class BloodScript : MonoBehaviour
{
    public GameObject f2;

    private Animation anim;
    private bool isOne;

    void Start()
    {
        this.anim = this.GetComponent<Animation>();
        isOne = false;
    }

    void Update()
    {
        if (f2.activeSelf && !isOne)
        {
            StartCoroutine(CoroutineBloodUp());
            isOne = true;
        }
    }

    /// <summary>
    /// Update sets isOne as it starts this, so it runs once.
    /// </summary>
    protected IEnumerator CoroutineBloodUp()
    {
        yield return new WaitForSeconds(2f);
        this.anim.enabled = true;
        isOne = true;
        anim.Play();
    }

    private void End()
    {
        this.anim.enabled = false;
    }
}
