/*
 * Types out a dialog list whose Resources path is set in the Inspector. Each entry waits for its
 * delay, then reveals one character every 0.03 s, and after the last line the script deactivates
 * its own GameObject.
 */
using System;
using Assets.scripts;
using LitJson;
using UnityEngine;

public class FatherDialogEnd1 : MonoBehaviour 
{
    public string DIALOG_FILENAME = string.Empty;
    /// <summary>
    /// A 0.03 s step gives roughly 33 characters per second when frames come faster than that.
    /// </summary>
    private static readonly float DELAY = 0.03f;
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
        // Every entry is shown with its actor prefix; an empty actor still leaves a leading colon
        // and space.
        string text = list.dialogs[index].actor + ": " + list.dialogs[index].text;
        array = text.ToCharArray();
    }

    private void Update()
    {
        if (go)
            return;

        // Deactivating the GameObject stops further Update calls, and go also blocks this branch
        // if the object is enabled again.
        if (index == list.dialogs.Count)
        {
            dialogText.text = string.Empty;
            gameObject.SetActive(false);
            go = true;
            return;
        }

        if (isNext)
        {
            this.currentPauseDelay += Time.deltaTime;
            // The delay string is parsed as whole seconds; the prior line stays shown until this
            // pause ends and clears it.
            if (this.currentPauseDelay > int.Parse(list.dialogs[index].delay))
            {
                isNext = false;
                currentPauseDelay = 0;
                dialogText.text = string.Empty;
            }
            return;
        }

        this.currentDelay += Time.deltaTime;
        if (this.currentDelay >= DELAY)
        {
            this.currentDelay = 0.0f;
            this.currentWords++;
        }

        string currentText = string.Empty;

        for (int i = 0; i < this.currentWords; i++)
        {
            // Reaching the end of the array moves to the next entry and returns before drawing.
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
