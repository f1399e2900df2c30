/*
 * Shows the opening dialog with a typewriter effect while any of the four mother objects is
 * active. Start loads the lines from a Resources JSON file into a DialogList. Update reveals one
 * more character every 0.05 seconds, and nextDialog moves to the next line when the reveal runs
 * past the end. A 4-second pause comes before each line. As index moves forward, the visible
 * mother object is switched, and after the last line the static nextScene flag is set.
 */
using Assets.scripts;
using System;
using System.Linq;
using UnityEngine;
using LitJson;

public class DialogScript : MonoBehaviour {

    public GUIText dialogText;
    public GameObject mother;
    public GameObject mother1;
    public GameObject mother2;
    public GameObject mother3;
    /// <summary>
    /// Static, so other scripts can read it with no reference; Start resets it to false.
    /// </summary>
    public static bool nextScene;
    private bool isNext;
    private bool endDialogs;
    private static readonly string DIALOG_FILENAME = "json/dialogs_begining";
    private static readonly float DELAY = 0.05f;
    private float currentDelay;
    private float currentPauseDelay;
    private int currentWords;
    private int index;
    private DialogList list;
    private char[] array;

	// Use this for initialization
	void Start () {
        // Resources.Load takes a path with no file extension, relative to a Resources folder.
        TextAsset JSONFILE = Resources.Load(DIALOG_FILENAME) as TextAsset;
        JsonToDialogs(JSONFILE.text);
        // Starting with isNext true makes even the first line wait out the 4-second pause.
        isNext = true;
        endDialogs = false;
        nextScene = false;
        currentDelay = 0;
        currentPauseDelay = 0;
        currentWords = 0;
        index = 0;
        getDialog();
        MusicSingleton.Instance.playMusic1();
	}

    public void JsonToDialogs(string json)
    {
        list = JsonMapper.ToObject<DialogList>(json);
    }

    private void getDialog()
    {
        // Joins the actor and the text, so an actor "M" with text "hi" gives the five characters
        // "M: hi".
        string s = list.dialogs[index].actor + ": " + list.dialogs[index].text;
        array = s.ToCharArray();
    }

    public bool isActive()
    {
        if (mother.activeSelf || mother2.activeSelf || mother3.activeSelf || mother1.activeSelf)
        {
            return true;
        }
        return false;
    }

	void Update () {
        if (isActive())
        {
           
            if (isNext)
            {
                // The line just finished stays on screen during the pause, because the reveal loop
                // returned before overwriting it, and it is cleared when the pause ends.
                currentPauseDelay += Time.deltaTime;
                if (currentPauseDelay > 4.0f)
                {
                    isNext = false;
                    currentPauseDelay = 0;
                    dialogText.text = string.Empty;
                }
                return;
            }

            // Checked after isNext, so the last line is shown for its full pause before the text
            // is cleared and mother2 is swapped for mother3.
            if (endDialogs)
            {
                dialogText.text = string.Empty;
                nextScene = true;
                mother2.SetActive(false);
                mother3.SetActive(true);
                return;
            }

            currentDelay += Time.deltaTime;
            if (currentDelay >= DELAY)
            {
                currentDelay = 0;
                // Counts characters, not words: a 5-character line is fully shown after about 0.25
                // seconds.
                currentWords += 1;
            }
                string s = string.Empty; 

                for (int i = 0; i < currentWords; i++)
                {
                    // The reveal runs past the end when currentWords reaches array.Length + 1, and
                    // then the line advances.
                    if (nextDialog(i) == true)
                    {
                        return;
                    }
                    else
                    {
                        s += array[i];
                    }
                }
        
                dialogText.text = s;

            // These checks run every frame while a line is being typed, so they keep the active
            // mother object matched to the current line.
            if (index == 1)
            {
                mother.SetActive(false);
                mother1.SetActive(true);
            }

            if (index == 2)
            {
                mother1.SetActive(false);
                mother2.SetActive(true);
            }

        }
	}

    /// <summary>
    /// The parameter hides the field index, so this.index is the dialog position. Returns true when
    /// the reveal has passed the last character.
    /// </summary>
    private bool nextDialog(int index)
    {
        if (index >= array.Length)
        {
            this.index += 1;
            currentWords = 0;
            if (this.index >= list.dialogs.Count)
            {
                endDialogs = true;
                isNext = true;
            }
            else {
                isNext = true;
                getDialog();
            }
            return true;
        }
        return false;
    }
}
