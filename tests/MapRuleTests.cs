// Rules of the stage map: attendance, ask popups, quests and the ticket at the entrance.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Checks the stage map's rules by setting user data directly, loading the map through the title so
/// saved data is read, tapping with the shared commands, and then reading back counters, shown
/// objects and saved quest values. Attended overwrites the attendance record so a test can pose as
/// a player who last claimed on a given day. When the map's opening panel must show that record,
/// Attended has to run before Map, as in the week-restart test. The expected coin totals build on
/// the 10 coins a fresh save starts with.
/// </summary>
public class MapRuleTests : Play
{
    private void Map()
    {
        Load("StageSelectScene");
        Host.Wait(0.3f);
    }

    private static void Attended(int days, DateTime last)
    {
        UserData.attendanceData = new AttendanceData { attendanceDay = days, lastAttendance_dateTime = last };
    }

    [Fact]
    public void AttendanceTakesOnlyTheNextDayAndGivesEachDaysReward()
    {
        Map();
        DateTime yesterday = DateTime.Today.AddDays(-1);
        Attended(2, yesterday);
        // With two days already taken yesterday, day 3 is the only claimable day, so tapping day 4
        // must leave both the shield count and the day counter unchanged.
        Do("tap Btn_Day_4");
        Assert.Equal(0, UserData.shield);
        Assert.Equal(2, UserData.attendanceData.attendanceDay);

        // Days 1 and 2 (2 coins, 1 ticket) are claimed in MapTests.DailyAttendance.
        Func<int>[] counts = { () => UserData.shield, () => UserData.coin, () => UserData.sherlock, () => UserData.coin, () => UserData.godHand };
        // Paired by index with counts, at day minus 3: day 4 checks that coins rise by 3 and day 6
        // that they rise by 5.
        int[] rewards = { 1, 3, 1, 5, 1 };
        for (int day = 3; day <= 7; ++day)
        {
            // Resetting the record to the day before, dated yesterday, makes each tapped day the
            // next claimable one, even though the previous pass stored today's date.
            Attended(day - 1, yesterday);
            int before = counts[day - 3]();
            Do("tap Btn_Day_" + day);
            Assert.Equal(before + rewards[day - 3], counts[day - 3]());
            Assert.Equal(day, UserData.attendanceData.attendanceDay);
            Assert.Equal(DateTime.Today, UserData.attendanceData.lastAttendance_dateTime);
        }
    }

    [Fact]
    public void AttendanceStartsAWeekAgainAfterTheSeventhDay()
    {
        // Set before Map so that the panel is built from a finished week; Today_1 shown and
        // Received_7 hidden mean the week started over.
        Attended(7, DateTime.Today.AddDays(-1));
        Map();
        Assert.True(Shown("Today_1"));
        Assert.False(Shown("Received_7"));
        Do("tap Btn_Day_1");
        // Day 1 gives 2 coins on the starting 10, so 12, and the counter restarts at 1.
        Assert.Equal(12, UserData.coin);
        Assert.Equal(1, UserData.attendanceData.attendanceDay);
    }

    [Fact]
    public void QuestProgressStopsAtTheGoalAndTheRewardIsTakenOnce()
    {
        Map();
        QuestManager.instance.ProgressQuest(QuestInfo.QuestType.Ticket_01);
        Assert.True(Shown("Alarm_Quest"));
        // A second step on a one-step quest must still read 1/1, because progress is capped at the
        // goal.
        QuestManager.instance.ProgressQuest(QuestInfo.QuestType.Ticket_01);
        Do("tap Btn_Quest", "wait 0.2");
        Assert.Equal("1/1", Text("QuestProgress_14"));
        Do("tap Btn_QuestReward_14");
        Assert.Equal(11, UserData.coin);
        Assert.False(Shown("Alarm_Quest"));
        // Claiming again through the manager must not add another coin, so the total stays 11.
        QuestManager.instance.GetReward(QuestInfo.QuestType.Ticket_01);
        Assert.Equal(11, UserData.coin);

        // Saved: the next visit keeps the taken reward and shows the alarm for a new clearable quest.
        for (int i = 0; i < 5; ++i)
            QuestManager.instance.ProgressQuest(QuestInfo.QuestType.Ticket_05);
        Map();
        Assert.True(Shown("Alarm_Quest"));
        Do("tap Btn_Quest", "wait 0.2");
        Assert.Equal("1/1", Text("QuestProgress_14"));
        Assert.False(Obj("Btn_QuestReward_14").GetComponent<Button>().interactable);
        Assert.Equal("5/5", Text("QuestProgress_15"));
        Assert.True(Obj("Btn_QuestReward_15").GetComponent<Button>().interactable);
    }

    [Fact]
    public void WithoutATicketTheEntranceOffersTheShop()
    {
        Map();
        UserData.ticket = 0;
        Do("tap Stage_01", "wait 0.3", "tap Btn_Enter_01", "wait 0.2");
        Assert.True(Shown("Panel_AskPopup"));
        Do("tap Btn_AskYes", "wait 0.2");
        Assert.False(Shown("Panel_AskPopup"));
        Assert.True(Shown("ShopTicketPanel"));
        Assert.Equal("StageSelectScene", SceneManager.GetActiveScene().name);
        // A refused entrance does not count toward the ticket quest.
        Assert.Equal("0", XmlManager.instance.LoadSavedData("QuestData/Ticket_01", "Progress"));

        UserData.ticket = 1;
        // With one ticket, closing the shop and entering spends the ticket and loads the stage.
        Do("tap Btn_ShopClose", "wait 0.1", "tap Btn_Enter_01", "wait 0.2");
        Assert.Equal(0, UserData.ticket);
        Assert.Equal("Stage_01", SceneManager.GetActiveScene().name);
    }
}
