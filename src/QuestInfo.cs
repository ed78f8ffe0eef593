/// <summary>
/// A quest: reach goal progress, then take reward coins once.
/// </summary>
public class QuestInfo
{
    // A stage quest's value is its stage number.
    public enum QuestType
    {
        Stage_01 = 1, Stage_02, Stage_03, Stage_04, Stage_05, Stage_06, Stage_07,
        Stage_08, Stage_09, Stage_10, Stage_11, Stage_12, Stage_13,
        Ticket_01, Ticket_05, Ticket_10
    }

    public QuestType type;
    public int goal;
    public int reward;
    public int progress;
    public bool b_getReward;

    public bool IsClearAble()
    {
        return progress >= goal && !b_getReward;
    }
}
