/*
 * Seats the player in the cinema when they walk into the trigger object named GameObject. Once the
 * opening dialog has finished, it dims the house lights and brightens the screen. The static
 * inaPlace tells EndCinemaDialog that the player is seated.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CinemaPlayerControl : MonoBehaviour {

    public MouseLook1 mouseLock;
    public MouseLook1 mouseLockControl;

    public MonoBehaviour obj;
    public GameObject spotLight;
    public Light mainScreen;

    public AudioSource people;
    public AudioSource cameraSound;

    public List<Light> lights;

    public static bool inaPlace;

    private float currentTime;

    void Start()
    {
        inaPlace = false;
        currentTime = 0;
    }

    void Update()
    {
        // Every 0.05 s while both flags hold, the screen gains 0.1 intensity and each listed light
        // loses 0.1. Ten steps, about half a second, shift each by 1.
        if (BeginingCinemaDialog.firstDialogComplete && inaPlace)
        {
            currentTime += Time.deltaTime;
            if (currentTime > 0.05f)
            {
                currentTime = 0;
                mainScreen.intensity += 0.1f;
                foreach (Light l in lights)
                {
                    l.intensity -= 0.1f;
                }
            }
        }
    }

    private void OnTriggerEnter(Collider myCollider)
    {
        // Fixes the player's scale, look limits, rotation and seat position, and turns off the
        // mouseLockControl and obj behaviours so the player stays seated.
        if (myCollider.gameObject.name == "GameObject")
        {
            transform.localScale = new Vector3(0.1f, 0.3f, 0.1f);
            mouseLockControl.enabled = false;
            obj.enabled = false;
            mouseLock.axes = MouseLook1.RotationAxes.MouseXAndY;
            mouseLock.maximumX = 90;
            mouseLock.minimumX = -90;
            transform.rotation = Quaternion.identity;
            transform.position = new Vector3(-6.414531f, 5.2f, -23.6f);

            inaPlace = true;
            spotLight.SetActive(false);

            people.Stop();

            StartCoroutine(CoroutinePlayCamera());
        }
    }
    
    protected IEnumerator CoroutinePlayCamera()
    {
        yield return new WaitForSeconds(1f);
        cameraSound.enabled = true;
    }
}
