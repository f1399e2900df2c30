using System;
using Assets.scripts;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class BeginingCinemaDialog : MonoBehaviour
{
    private static readonly string DIALOG_FILENAME = "json/dialogs_cinema_part1";
    private static readonly float DELAY = 0.05f;

    /// <summary>
    /// Static so other scripts can read the scene state; once true, Update does nothing more.
    /// </summary>
    public static bool nextScene;
    public static bool lastWords;
    public static bool firstDialogComplete;
    public GUIText dialogText;
    public GameObject boyfriend1;
    public GameObject boyfriend2;
    public GameObject boyfriend3;
    public GameObject boyfriend4;
    public GameObject spotLight;

    private bool isNext;
    private bool endDialogs;

    private float currentDelay;
    private float currentPauseDelay;

    /// <summary>
    /// Counts revealed characters, not words, and goes back to 0 for each new line.
    /// </summary>
    private int currentWords;
    private int index;

    private DialogList list;

    private char[] array;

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

        MusicSingleton.Instance.playMusic3();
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
        // An entry with an empty actor shows a single space instead of its text, giving a blank
        // beat.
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

    private void Update()
    {
        if (nextScene)
            return;

        // Checked before the pause block, so list.dialogs[index] is never read past the end once
        // the last line has advanced index.
        if (index == list.dialogs.Count && !nextScene)
        {
            dialogText.text = string.Empty;
            nextScene = true;
            StartCoroutine(CoroutineBoyfriendMove());
            return;
        }

        if (isNext)
        {
            this.currentPauseDelay += Time.deltaTime;
            // The delay field is parsed as whole seconds and must be an integer string. For "2",
            // the previous line stays visible about 2 seconds before the screen clears.
            if (this.currentPauseDelay > int.Parse(list.dialogs[index].delay))
            {
                isNext = false;
                currentPauseDelay = 0;
                dialogText.text = string.Empty;
            }
            return;
        }

        this.currentDelay += Time.deltaTime;
        // At most one character per frame. A 10-character line takes about 0.5 seconds when the
        // game runs at 20 or more frames per second.
        if (this.currentDelay >= DELAY)
        {
            this.currentDelay = 0.0f;
            this.currentWords++;
        }

        string currentText = string.Empty;

        for (int i = 0; i < this.currentWords; i++)
        {
            // Reaching the end of the char array advances to the next entry and starts its pause
            // instead of drawing this frame.
            if (nextDialog(i))
                return;

            currentText += array[i];
        }

        dialogText.text = currentText;

        if (index == 1)
        {
            boyfriend1.SetActive(false);
            boyfriend2.SetActive(true);
        }
        if (index == 2)
        {
            boyfriend2.SetActive(false);
            boyfriend3.SetActive(true);
        }
    }

    protected IEnumerator CoroutineBoyfriendMove()
    {
        boyfriend3.SetActive(false);
        yield return new WaitForSeconds(0.3f);
        boyfriend4.SetActive(true);
        yield return new WaitForSeconds(2f);
        spotLight.SetActive(true);
        firstDialogComplete = true;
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
