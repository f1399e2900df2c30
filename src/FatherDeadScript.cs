/*
 * Starts music 5 on load. When an object named Hand enters the trigger while BlowScript.isBlow is
 * set, it records end1, swaps f1 for f2, turns on the particles and blood, and changes the music.
 * Three seconds later it shows f3.
 */
using UnityEngine;
using System.Collections;

public class FatherDeadScript : MonoBehaviour
{
    public GameObject f1;
    public GameObject k1;
    public GameObject f2;
    public GameObject f3;
    public GameObject particle;
    public GameObject particle1;
    public GameObject blood;

    void Start()
    {
        MusicSingleton.Instance.playMusic5();
    }

    void Update()
    {
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.name == "Hand" && BlowScript.isBlow)
        {
            MusicSingleton.Instance.playMusic6();
            GameController.Instance().end1 = true;
            f1.SetActive(false);
            f2.SetActive(true);
            particle.SetActive(true);
            particle1.SetActive(true);
            blood.SetActive(true);

            StartCoroutine(CoroutineShowFather());
        }
    }

    protected IEnumerator CoroutineShowFather()
    {
        yield return new WaitForSeconds(3f);
        f3.SetActive(true);
    }
}
