/*
 * Types out the json/dialogs_ending list, waiting for each entry's delay and then revealing one
 * character every 0.05 s. After the last line it clears the text and stops, with no scene change.
 */
using System;
using Assets.scripts;
using LitJson;
using UnityEngine;

public class OldFatherDialog : MonoBehaviour {
    private static readonly string DIALOG_FILENAME = "json/dialogs_ending";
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
        // Each entry becomes actor, colon, space and text in one char array, which Update reveals
        // prefix by prefix.
        string text = list.dialogs[index].actor + ": " + list.dialogs[index].text;
        array = text.ToCharArray();
    }

    private void Update()
    {
        if (go)
            return;

        // Reached only after nextDialog steps past the final entry. It is checked before the pause
        // so list.dialogs is never indexed out of range.
        if (index == list.dialogs.Count)
        {
            dialogText.text = string.Empty;
            go = true;
            return;
        }

        if (isNext)
        {
            this.currentPauseDelay += Time.deltaTime;
            // Delay is whole seconds read from a string. For "3", the last shown line stays about
            // three seconds before clearing.
            if (this.currentPauseDelay > int.Parse(list.dialogs[index].delay))
            {
                isNext = false;
                currentPauseDelay = 0;
                dialogText.text = string.Empty;
            }
            return;
        }

        this.currentDelay += Time.deltaTime;
        // At most one character per frame, and the rest of the timer is dropped on each reset.
        if (this.currentDelay >= DELAY)
        {
            this.currentDelay = 0.0f;
            this.currentWords++;
        }

        string currentText = string.Empty;

        for (int i = 0; i < this.currentWords; i++)
        {
            if (nextDialog(i))
                return;

            currentText += array[i];
        }

        dialogText.text = currentText;
    }

    private bool nextDialog(int index)
    {
        // Here index is the character position, while this.index is the dialog entry.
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
