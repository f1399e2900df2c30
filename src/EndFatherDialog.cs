/*
 * Plays the ending dialog from json/dialogs_ending1 as typewriter text. Each entry waits for its
 * delay, then reveals one character every 0.05 s. After the last line the script clears the text,
 * waits 4 seconds, fades to black and loads Credits.
 */
using System;
using Assets.scripts;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class EndFatherDialog : MonoBehaviour {

    private static readonly string DIALOG_FILENAME = "json/dialogs_ending1";
    private static readonly float DELAY = 0.05f;
    public GUIText dialogText;

    private bool isNext;
    private bool go;
    private bool endDialogs;

    private float currentDelay;
    private float currentPauseDelay;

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
        endDialogs = false;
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
        // Every entry is shown as actor, colon and text; this script has no blank-actor case.
        string text = list.dialogs[index].actor + ": " + list.dialogs[index].text;
        array = text.ToCharArray();
    }

    protected IEnumerator CoroutineEnd()
    {
        yield return new WaitForSeconds(4f);
        CameraFade.StartAlphaFade(Color.black, false, 1f);
        yield return new WaitForSeconds(1f);
        Application.LoadLevel("Credits");
    }

    private void Update() {
        if (go)
            return;

        // Index equals the count only after nextDialog steps past the last line, and go keeps the
        // end coroutine from starting again.
        if (index == list.dialogs.Count)
        {
            dialogText.text = string.Empty;
            StartCoroutine(CoroutineEnd());
            go = true;
            return;
        }

        if (isNext)
        {
            this.currentPauseDelay += Time.deltaTime;
            // Uses whole seconds from the entry's delay string; the previous line stays visible
            // until this pause ends.
            if (this.currentPauseDelay > int.Parse(list.dialogs[index].delay))
            {
                isNext = false;
                currentPauseDelay = 0;
                dialogText.text = string.Empty;
            }
            return;
        }

        this.currentDelay += Time.deltaTime;
        // For "A: Hi" (5 characters), the line is complete after 5 ticks, about 0.25 s, and the
        // sixth tick moves on.
        if (this.currentDelay >= DELAY)
        {
            this.currentDelay = 0.0f;
            this.currentWords++;
        }

        string currentText = string.Empty;

        for (int i = 0; i < this.currentWords; i++)
        {
            // Returns true after moving to the next entry, so this frame draws nothing new.
            if (nextDialog(i))
                return;

            currentText += array[i];
        }

        dialogText.text = currentText;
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
