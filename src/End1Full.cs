/*
 * Ends the game when the object named First Person Controller enters this trigger. It records end3
 * in GameController and fades to black over one second, and Update starts a single coroutine that
 * loads Credits a second later.
 */
using UnityEngine;
using System.Collections;

public class End1Full : MonoBehaviour
{
    private bool isEnd;
    private bool isStarted;

    void Update()
    {
        if(this.isEnd && !isStarted)
        {
            isStarted = true;
            StartCoroutine(CoroutineEnd());
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.name == "First Person Controller")
        {
            this.isEnd = true;
            GameController.Instance().end3 = true;
            CameraFade.StartAlphaFade(Color.black, false, 1f);
        }
    }

    protected IEnumerator CoroutineEnd()
    {
        yield return new WaitForSeconds(1f);
        Application.LoadLevel("Credits");
    }
}
