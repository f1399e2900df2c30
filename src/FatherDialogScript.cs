/*
 * Plays the father's dialog with a typewriter effect much like DialogScript, but each line's pause
 * before it appears comes from that line's delay field. Once the last line has finished, the
 * static nextScene flag is set, and DarkRoomDoorLogic watches that flag. When the third line
 * (index 2) begins, CoroutineFatherMove swaps father for father1 placed beside the player.
 */
using UnityEngine;
using System.Collections;
using Assets.scripts;
using LitJson;

public class FatherDialogScript : MonoBehaviour {

    public GUIText dialogText;
    public GameObject father;
    public GameObject father1;
    public GameObject player;
    /// <summary>
    /// Both flags are static and reset in Start: nextScene tells other scripts the dialog is over,
    /// and lastWords stops the father move from starting twice.
    /// </summary>
    public static bool nextScene;
    public static bool lastWords;
    private bool isNext;
    private bool endDialogs;
    private static readonly string DIALOG_FILENAME = "json/dialogs_begining_part2";
    private static readonly float DELAY = 0.05f;
    private float currentDelay;
    private float currentPauseDelay;
    private int currentWords;
    private int index;
    private DialogList list;
    private char[] array;

	// Use this for initialization
	void Start () {
        TextAsset JSONFILE = Resources.Load(DIALOG_FILENAME) as TextAsset;
        JsonToDialogs(JSONFILE.text);
        isNext = true;
        lastWords = false;
        endDialogs = false;
        nextScene = false;
        currentDelay = 0;
        currentPauseDelay = 0;
        currentWords = 0;
        index = 0;
        getDialog();
        MusicSingleton.Instance.playMusic4();
	}

    public void JsonToDialogs(string json)
    {
        list = JsonMapper.ToObject<DialogList>(json);
    }

    private void getDialog()
    {
        string s = list.dialogs[index].actor + ": " + list.dialogs[index].text;
        array = s.ToCharArray();
    }

    void Update()
    {
        // After the last line advances index to Count, every later frame just clears the text and
        // keeps nextScene set.
        if (index == list.dialogs.Count)
        {
            dialogText.text = string.Empty;
            nextScene = true;
            return;
        }
        if (isNext)
        {
            currentPauseDelay += Time.deltaTime;
            // int.Parse throws on a delay that is not a whole number. Because nextDialog has
            // already advanced index, the pause uses the upcoming line's delay.
            if (currentPauseDelay > int.Parse(list.dialogs[index].delay))
            {
                isNext = false;
                currentPauseDelay = 0;
                dialogText.text = string.Empty;
            }
            return;
        }
        currentDelay += Time.deltaTime;
        if (currentDelay >= DELAY)
        {
            currentDelay = 0;
            // One more character is revealed every DELAY seconds.
            currentWords += 1;
        }
        string s = string.Empty;

        for (int i = 0; i < currentWords; i++)
        {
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

        if (index == 2 && !lastWords)
        {
            lastWords = true;
            StartCoroutine(CoroutineFatherMove());
        }
    }

    protected IEnumerator CoroutineFatherMove()
    {
        father.SetActive(false);
        yield return new WaitForSeconds(0.3f);
        // Puts father1 one unit from the player along negative x, at the hidden father's height.
        father1.transform.position = new Vector3(player.transform.position.x - 1, father.transform.position.y, player.transform.position.z);
        
        father1.SetActive(true);
    }

    /// <summary>
    /// Returns true and advances this.index, resetting the reveal, once the loop passes the end of
    /// the current line.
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
