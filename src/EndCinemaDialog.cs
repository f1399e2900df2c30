/*
 * Plays the second cinema conversation as typewriter text, staying idle until
 * BeginingCinemaDialog.firstDialogComplete and CinemaPlayerControl.inaPlace both hold. Each line
 * waits for its delay, then reveals one character per step. When the third entry begins, the stage
 * changes to the father scene with new music and lights. After the last line, one frame clears the
 * text and sets nextScene, the next frame starts a fade to black, and the end scene loads a second
 * later.
 */
using System;
using Assets.scripts;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class EndCinemaDialog : MonoBehaviour
{
    private static readonly string DIALOG_FILENAME = "json/dialogs_cinema_par2";
    private static readonly float DELAY = 0.05f;

    public static bool nextScene;
    public static bool lastWords;
    public static bool firstDialogComplete;
    public GUIText dialogText;
    public GameObject boyfriend;
    public GameObject father;
    public GameObject bear;
    public GameObject spotLight;
    public GameObject psi;

    public Light dir;
    public Light screen;

    private bool isNext;
    private bool endDialogs;

    private float currentDelay;
    private float currentPauseDelay;

    private int currentWords;
    private int index;

    private DialogList list;

    private char[] array;
    /// <summary>
    /// Once true, Update returns at once, so the ending coroutine starts only once.
    /// </summary>
    private bool go;

    void Start()
    {
        // Open the dialogs files.
        TextAsset f = Resources.Load(DIALOG_FILENAME) as TextAsset;

        // Call the method JsonToDialogs(),
        JsonToDialogs(f.text);

        isNext = true;
        lastWords = false;
        endDialogs = false;
        firstDialogComplete = false;
        nextScene = false;
        currentDelay = 0;
        currentPauseDelay = 0;

        currentWords = 0;

        index = 0;

        getDialog();
    }

    /**
    * The SON method maps a JSON text to an user object.
    **/
    public void JsonToDialogs(string json)
    {
        list = JsonMapper.ToObject<DialogList>(json);
    }

    private void getDialog()
    {
        // Entries with an empty actor show a single space, giving a blank beat.
        if (list.dialogs[index].actor != string.Empty)
        {
            string text = list.dialogs[index].actor + ": " + list.dialogs[index].text;
            array = text.ToCharArray();
        }
        else
        {
            string text = " ";
            array = text.ToCharArray();
        }
    }

    protected IEnumerator CoroutineEnd()
    {
        CameraFade.StartAlphaFade(Color.black, false, 1f);
        yield return new WaitForSeconds(1f);
        Application.LoadLevel("end");
    }

    private void Update()
    {
        if (go)
            return;

        if (BeginingCinemaDialog.firstDialogComplete && CinemaPlayerControl.inaPlace)
        {
            if (nextScene && !go)
            {
                go = true;
                StartCoroutine(CoroutineEnd());
                return;
            }
            // Checked before the pause, so an index already past the last entry is never used to
            // read list.dialogs.
            if (index == list.dialogs.Count && !nextScene)
            {
                dialogText.text = string.Empty;
                nextScene = true;
                return;
            }

            if (isNext)
            {
                this.currentPauseDelay += Time.deltaTime;
                // Delay is read as whole seconds through int.Parse, so a value such as "1.5" would
                // throw. During the pause the previous line stays on screen.
                if (this.currentPauseDelay > int.Parse(list.dialogs[index].delay))
                {
                    isNext = false;
                    currentPauseDelay = 0;
                    dialogText.text = string.Empty;
                }
                return;
            }

            this.currentDelay += Time.deltaTime;
            // Reveals one character per tick of at least 0.05 s and at most one per frame;
            // leftover time is dropped when the timer resets.
            if (this.currentDelay >= DELAY)
            {
                this.currentDelay = 0.0f;
                this.currentWords++;
            }

            string currentText = string.Empty;

            for (int i = 0; i < this.currentWords; i++)
            {
                // Past the end of the line, index moves on and the pause for the next entry
                // begins.
                if (nextDialog(i))
                    return;

                currentText += array[i];
            }

            dialogText.text = currentText;

            // The father.activeSelf check makes this stage change run once, on the first typing
            // frame of entry 2 rather than during its pause.
            if(index == 2 && !father.activeSelf)
            {
                MusicSingleton.Instance.playMusic4();
                boyfriend.SetActive(false);
                father.SetActive(true);
                bear.SetActive(true);
                spotLight.SetActive(true);
                spotLight.audio.Play();
                dir.intensity = 0;
                psi.SetActive(true);
                screen.enabled = false;
            }
        }
    }

    private bool nextDialog(int index)
    {
        if (index >= array.Length)
        {
            this.index++;
            currentWords = 0;
            if (this.index >= list.dialogs.Count)
            {
                endDialogs = true;
                isNext = true;
            }
            else
            {
                isNext = true;
                getDialog();
            }
            return true;
        }
        return false;
    }
}
