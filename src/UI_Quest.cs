using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Quest list. Row i shows quest i of QuestManager as "progress/goal" with a reward button that
/// is interactable only while the quest is clearable.
/// </summary>
public class UI_Quest : UI
{
    public static vv_Handler questAlram_handler;

    [SerializeField] private Text[] progress_texts;
    [SerializeField] private Button[] reward_buttons;

    protected override void OnEnable()
    {
        base.OnEnable();

        UpdateQuestList();
    }

    public void ClickRewardButton(int index)
    {
        List<QuestInfo> quests = QuestManager.instance.GetQuestList();
        if (index < quests.Count && quests[index].IsClearAble())
        {
            QuestManager.instance.GetReward(quests[index].type);
            UpdateQuestList();

            if (questAlram_handler != null)
            {
                questAlram_handler();
            }
        }
    }

    private void UpdateQuestList()
    {
        List<QuestInfo> quests = QuestManager.instance.GetQuestList();
        for (int i = 0; i < quests.Count && i < progress_texts.Length; ++i)
        {
            progress_texts[i].text = string.Format("{0}/{1}", quests[i].progress, quests[i].goal);
            reward_buttons[i].interactable = quests[i].IsClearAble();
        }
    }
}
