/*
 * Plays dialogue lines loaded from XML. Show queues every line whose tag matches, and a single
 * TextBuffer coroutine types out each line, waits for a click and moves on. While lines play the
 * game state is Story. When the queue empties the state returns to Play and the box deactivates,
 * and OnDisable then clears the name, text and item image. ClickPanel is the only input: a click
 * during typing completes the line, and the next click advances.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;


public class StoryManager : MonoBehaviour {
    private bool b_isClick;
   
    [SerializeField] private GameObject speaker_name_panel;
    private Text speaker_name_text;
    [SerializeField] private Text speaker_data_text;

    [SerializeField] private Image item_image;

    [SerializeField] private AudioClip click_audioClip;

    private List<StoryData> storyData_list = new List<StoryData>();
    private List<StoryData> textBuffer_list = new List<StoryData>();

    private void Awake() {
        speaker_name_text = speaker_name_panel.GetComponentInChildren<Text>();

        // All story data is read once here and filtered by tag on each Show.
        storyData_list = XmlManager.instance.LoadStoryDatas();
    }

    private void OnEnable() {
        // Opening the dialogue box hides any system message.
        UIManager.instance.CloseSystemMessage();
    }

    private void OnDisable() {
        speaker_name_panel.SetActive(false);
        speaker_data_text.text = string.Empty;
        item_image.gameObject.SetActive(false);
    }

    public void Show(string tag) {
        // A dialogue still running on this active box goes on to the added lines.
        bool b_isRunning = gameObject.activeInHierarchy && textBuffer_list.Count != 0;
        gameObject.SetActive(true);

        // Matching lines are appended in list order. Calling Show again adds to the same queue,
        // which one TextBuffer coroutine plays.
        for (int a=0; a<storyData_list.Count; a++) {
            if (storyData_list[a].tag.Equals(tag)) {
                textBuffer_list.Add(storyData_list[a]);
            }
        }

        if (!b_isRunning) {
            StartCoroutine(TextBuffer());
        }
    }

    public void ShowForItem(string tag) {
        item_image.gameObject.SetActive(true);
        item_image.sprite = ItemDataBase.instance.GetItemSprite(tag);

        // Every tag containing Item_pendent shares the single Item_pendent dialogue, while the
        // sprite still comes from the full tag.
        if (tag.Contains("Item_pendent")) {
            Show("Item_pendent");
        }
        else {
            Show(tag);
        }
    }

    public void ClickPanel() {
        b_isClick = true;
    }

    private IEnumerator TextBuffer() {
        GameController.instance.ChangeGameState(GameState.Story);

        while (textBuffer_list.Count != 0) {
            // A line with an empty name hides the speaker panel.
            if (textBuffer_list[0].name.Equals(string.Empty)) {
                speaker_name_panel.SetActive(false);
            }
            else {
                speaker_name_panel.SetActive(true);
                speaker_name_text.text = textBuffer_list[0].name;
            }
                
            yield return StartCoroutine(TextEffect(textBuffer_list[0]));

            yield return Wait();

            // A line is removed only after its click, so the queue is never empty during a run;
            // Show's running check relies on this.
            textBuffer_list.RemoveAt(0);
        }

        GameController.instance.ChangeGameState(GameState.Play);

        gameObject.SetActive(false);
    }

    private IEnumerator TextEffect(StoryData textBuffer) {
        int curTextLength = 0;
        WaitForSeconds textDelay = new WaitForSeconds(0.05f);

        // One character is revealed every 0.05 seconds. An empty line skips the loop and leaves
        // the box showing the previous text.
        while (curTextLength < textBuffer.data.Length) {
            if (b_isClick) {
                // This click is used up here, so Wait needs a second click before the next line.
                b_isClick = false;

                speaker_data_text.text = textBuffer.data;

                yield break;
            }

            speaker_data_text.text = textBuffer.data.Substring(0, curTextLength + 1);
            curTextLength++;

            yield return textDelay;
        }
    }

    private IEnumerator Wait() {
        while (b_isClick == false) {
            yield return null;
        }

        // Clearing the flag stops one click from advancing more than one line.
        b_isClick = false;
    }
}
