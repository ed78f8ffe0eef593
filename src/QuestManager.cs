/*
 * Keeps an in-memory list of quests built by LoadData and writes each change straight to the save
 * entry at that quest's path. ProgressQuest and GetReward both look the quest up by type, and
 * List.Find yields null for a type not in the list, so they do nothing then. ProgressQuest still
 * fires notify_handler in that case.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Lazily created singleton. Definitions come from QuestData, progress and taken rewards from the
/// save data (QuestData/TYPE). LoadData must run first.
/// </summary>
public class QuestManager
{
    // singleton
    private static QuestManager _instance;
    public static QuestManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new QuestManager();
            }

            return _instance;
        }
    }

    // Called after each ProgressQuest.
    public static vv_Handler notify_handler;

    private List<QuestInfo> quest_list = new List<QuestInfo>();

    public void LoadData()
    {
        quest_list.Clear();

        for (int i = 0, count = XmlManager.instance.GetQuestDataCount(); i < count; i++)
        {
            QuestInfo quest = new QuestInfo();
            // Enum.Parse throws for a Type not named in QuestType, and the int.Parse and
            // bool.Parse calls below throw on malformed text, saved values included.
            quest.type = (QuestInfo.QuestType)Enum.Parse(typeof(QuestInfo.QuestType), XmlManager.instance.LoadQuestDataByIndex(i, "Type"));
            quest.goal = int.Parse(XmlManager.instance.LoadQuestDataByIndex(i, "Goal"));
            quest.reward = int.Parse(XmlManager.instance.LoadQuestDataByIndex(i, "Reward"));
            quest.progress = int.Parse(XmlManager.instance.LoadSavedData(GetSavePath(quest.type), "Progress"));
            quest.b_getReward = bool.Parse(XmlManager.instance.LoadSavedData(GetSavePath(quest.type), "GetReward"));
            quest_list.Add(quest);
        }
    }

    // Adds one up to the goal.
    public void ProgressQuest(QuestInfo.QuestType type)
    {
        QuestInfo quest = GetQuest(type);
        // Progress stops at the goal: with goal 5 and progress 5, nothing changes and nothing is
        // saved.
        if (quest != null && quest.progress < quest.goal)
        {
            quest.progress++;
            XmlManager.instance.SaveData(GetSavePath(type), "Progress", quest.progress.ToString());
        }

        // Fires even when the quest is missing or already at its goal.
        if (notify_handler != null)
        {
            notify_handler();
        }
    }

    public bool IsExistClearAbleQuest()
    {
        return quest_list.Exists(quest => quest.IsClearAble());
    }

    // In data order.
    public List<QuestInfo> GetQuestList()
    {
        // Returns the live list rather than a copy, so a caller's edits change the manager's state
        // without being saved.
        return quest_list;
    }

    // A clearable quest's reward coins go to UserData.coin and the reward is marked taken.
    public void GetReward(QuestInfo.QuestType type)
    {
        QuestInfo quest = GetQuest(type);
        if (quest != null && quest.IsClearAble())
        {
            quest.b_getReward = true;
            XmlManager.instance.SaveData(GetSavePath(type), "GetReward", bool.TrueString);
            UserData.coin += quest.reward;
        }
    }

    private QuestInfo GetQuest(QuestInfo.QuestType type)
    {
        return quest_list.Find(quest => quest.type == type);
    }

    private string GetSavePath(QuestInfo.QuestType type)
    {
        return "QuestData/" + type.ToString();
    }
}
