// What a player does outside the stages (consent, title, the stage map and its panels, saved
// progress): the scenes the example builds, driven with its commands, checked by what the player
// gets.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Plays a fresh save through the screens outside the stages, from the consent scene and title to
/// the stage map and its attendance, quest, option and shop panels, and checks what the player ends
/// up with. Each test starts from the empty save folder and English language that the shared base
/// sets up, so counts begin at 10 coins and 5 tickets. Map reloads through the title, so each visit
/// reads what earlier steps saved. The last test resets the host and copies the save files into a
/// new folder, showing that progress carries over through those files alone.
/// </summary>
public class MapTests : Play
{
    // The map, after its opening panel and scroll settle.
    void Map()
    {
        Load("StageSelectScene");
        Host.Wait(0.5f);
    }

    [Fact]
    public void ConsentOnFirstLaunchThenTitle()
    {
        SceneManager.LoadScene("GDPRScene");
        // One step lets the consent scene start and show its panel.
        Host.Step();
        Assert.True(Shown("Panel_GDPR"));
        Do("tap Btn_Yes");
        Assert.Equal("TitleScene", Scene);

        // On a second launch the consent is already saved, so two steps lead straight to the title
        // without the panel.
        SceneManager.LoadScene("GDPRScene");
        Host.Step();
        Host.Step();
        Assert.Equal("TitleScene", Scene);
    }

    [Fact]
    public void TitleLoadsDataShowsLanguageAndGoesToMap()
    {
        // Set before the title loads, because the title picks its language from this value, stores
        // it in the user data, and the popup button texts follow it.
        Application.systemLanguage = SystemLanguage.French;
        SceneManager.LoadScene("TitleScene");
        Host.Step();
        Assert.Equal("Title_French", Sprite("TitleBg"));
        Assert.Equal(Language.French, UserData.language);
        Assert.Equal("Oui", AskPopupManager.GetAskPopupMessage(AskPopupType.quit).firstBtn_text);
        Assert.Equal("Non", AskPopupManager.GetAskPopupMessage(AskPopupType.quit).secondBtn_text);
        Assert.True(Printed("ad: request"));
        Assert.True(Social.localUser.authenticated);
        // The title holds for its delay: still shown at 2.3 seconds, then by 2.6 seconds it has
        // passed through LoadingScene to the map.
        Host.Wait(2.3f);
        Assert.Equal("TitleScene", Scene);
        Host.Wait(0.3f);
        Assert.True(Printed("scene: LoadingScene"));
        Assert.Equal("StageSelectScene", Scene);
        // The first back closes the attendance panel that a fresh map opens, and the second asks
        // to quit in French.
        Do("back", "back");
        Assert.Equal("Quitter le jeu ?", Text("AskText"));
    }

    [Fact]
    public void StageMap()
    {
        // Marked before the map loads, so the map plays stage 2's unlock about a second in and
        // saves the stage as Open.
        UserData.ChangeStageState(2, StageState.NeedOpenEffect);
        Map();
        Assert.Equal("10", Text("Text_Coin"));
        Assert.Equal("5", Text("Text_Ticket"));
        Assert.True(Shown("Open_01"));
        Assert.True(Shown("Lock_03"));
        Host.Wait(1f);
        Assert.True(Printed("sound: StageUnlock"));
        Assert.True(Shown("Open_02"));
        Assert.Equal(StageState.Open, UserData.GetStageState(2));

        Do("tap Stage_02", "wait 0.3");
        Assert.True(Shown("Btn_Enter_02"));
        // Dragging the map by 40 hides the selected stage's info.
        Do("drag StageScrollRect 40", "wait 0.3");
        Assert.False(Shown("StageInfo_02"));

        Do("tap Stage_02", "wait 0.3", "tap Btn_Enter_02", "wait 0.2");
        // Reloading after entering Stage_02 must put the map content at y 197.
        Map();
        Assert.Equal(197f, Obj("Content").transform.localPosition.y);
    }

    [Fact]
    public void EnteringStageSpendsTicket()
    {
        Map();
        Do("tap Stage_01", "wait 0.3", "tap Btn_Enter_01", "wait 0.2");
        Assert.Equal("Stage_01", Scene);
        // The 5 starting tickets drop to 4. Both ticket quests count the entry. The printed
        // achievement values match uses times 100 divided by the count in the name: one use gives
        // 100 and 10, two uses give 20 and 2.
        Assert.Equal(4, UserData.ticket);
        Assert.Equal("1", XmlManager.instance.LoadSavedData("QuestData/Ticket_01", "Progress"));
        Assert.Equal("1", XmlManager.instance.LoadSavedData("QuestData/Ticket_05", "Progress"));
        Assert.True(Printed("achievement: ACHIEVEMENT_ID_USE_ITEM_1 100"));
        Assert.True(Printed("achievement: ACHIEVEMENT_ID_USE_ITEM_10 10"));

        // Each use adds to the multi-count achievements.
        Map();
        Do("tap Stage_01", "wait 0.3", "tap Btn_Enter_01", "wait 0.2");
        Assert.True(Printed("achievement: ACHIEVEMENT_ID_USE_ITEM_10 20"));
        Assert.True(Printed("achievement: ACHIEVEMENT_ID_USE_ITEM_100 2"));
    }

    [Fact]
    public void DailyAttendance()
    {
        Map();
        // A fresh save opens the attendance panel with its alarm on.
        Assert.True(Shown("Panel_Attendance"));
        Assert.True(Shown("Alarm_Attendance"));
        Do("tap Btn_Day_1");
        Assert.True(Printed("sound: DayReward"));
        Assert.Equal("12", Text("Text_Coin"));
        Assert.True(Shown("Received_1"));
        Assert.False(Shown("Alarm_Attendance"));
        // A second claim on the same day gives nothing, so tickets stay at 5.
        Do("tap Btn_Day_2");
        Assert.Equal(5, UserData.ticket);

        // The next day, day 2's reward.
        UserData.attendanceData = new AttendanceData { attendanceDay = 1, lastAttendance_dateTime = DateTime.Today.AddDays(-1) };
        // Posing as day 1 taken yesterday makes day 2 today's, and its ticket brings the count to
        // 6.
        Map();
        Assert.True(Shown("Today_2"));
        Do("tap Btn_Day_2");
        Assert.Equal("6", Text("Text_Ticket"));
    }

    [Fact]
    public void QuestProgressAlarmAndReward()
    {
        Map();
        // No quest is clearable yet; one entry makes quest 14 complete at 1/1, while quest 15
        // stands at 1/5.
        Assert.False(Shown("Alarm_Quest"));
        Do("tap Stage_01", "wait 0.3", "tap Btn_Enter_01", "wait 0.2");
        Map();
        Assert.True(Shown("Alarm_Quest"));
        Do("tap Btn_Quest", "wait 0.3");
        Assert.Equal("1/1", Text("QuestProgress_14"));
        Assert.Equal("1/5", Text("QuestProgress_15"));
        Do("tap Btn_QuestReward_14");
        // Quest 14's reward is one coin, so 10 becomes 11, and its button is then disabled.
        Assert.Equal("11", Text("Text_Coin"));
        Assert.False(Shown("Alarm_Quest"));
        Assert.False(Obj("Btn_QuestReward_14").GetComponent<Button>().interactable);
    }

    [Fact]
    public void OptionsSoundTabsLanguageCreditsAndLinks()
    {
        Map();
        // With effects off, the next tap still prints its touch sound but marks it muted.
        Do("tap Btn_Option", "wait 0.3", "tap Btn_Effect");
        Assert.Equal("Effect_off", Sprite("Btn_Effect"));
        Do("tap Btn_Achievement");
        Assert.True(Printed("sound: Touch (muted)"));
        Do("tap Btn_Bgm");
        // Music off is saved at once under UserData as False.
        Assert.Equal("False", XmlManager.instance.LoadSavedData("UserData", "Bgm"));

        Do("tap Btn_GameInfoTab", "wait 0.3");
        Assert.False(Shown("SoundPanel"));
        Do("tap Btn_Privacy", "tap Btn_Credit");
        Assert.True(Printed("url: http://studio.example/customer/privacy.asp"));
        Assert.True(Shown("CreditPanel"));
        Do("tap Btn_CreditClose");
        Assert.True(Printed("ad: interstitial"));

        Do("tap Btn_LanguageTab", "wait 0.3", "tap Btn_Lang_French", "wait 0.3");
        // Choosing a language asks first; yes returns to the title, which reloads in French.
        Assert.Equal("Change the language to FRANÇAIS?", Text("AskText"));
        Do("tap Btn_AskYes");
        Assert.Equal("TitleScene", Scene);
        Assert.Equal("Title_French", Sprite("TitleBg"));

        // The next map's option panel shows the saved "off".
        Map();
        Do("tap Btn_Option", "wait 0.3");
        Assert.Equal("Bgm_off", Sprite("Btn_Bgm"));
    }

    [Fact]
    public void AchievementsShownAndReported()
    {
        Map();
        // Loading the map reports the game-start achievement as complete.
        Assert.True(Printed("achievement: ACHIEVEMENT_ID_GAME_START 100"));
        Do("tap Btn_Achievement");
        Assert.True(Printed("achievements shown"));
    }

    [Fact]
    public void BackKeyClosesNewestPanelThenAsksToQuit()
    {
        Map();
        // Back closes the newest panel first: the shop, then attendance, then it asks to quit.
        Do("tap Btn_Shop", "wait 0.3", "back");
        Assert.False(Shown("Panel_Shop"));
        Assert.True(Shown("Panel_Attendance"));
        Do("back");
        Assert.False(Shown("Panel_Attendance"));
        Do("back", "wait 0.3");
        Assert.Equal("Quit the game?", Text("AskText"));
        Do("tap Btn_AskYes");
        Assert.True(Printed("quit"));

        // The back key also closes a panel opened inside a stage.
        EnterStage("Stage_01");
        Do("tap Btn_Inventory", "wait 0.3", "back");
        Assert.False(Shown("Panel_Inventory"));
    }

    [Fact]
    public void SavedProgressLastsToNextRun()
    {
        SceneManager.LoadScene("GDPRScene");
        Host.Step();
        // First run: consent, three seconds through the title to the map, then day 1's 2 coins
        // make 12 and a 3-coin ticket leaves 9 coins and 6 tickets.
        Do("tap Btn_Yes", "wait 3", "tap Btn_Day_1", "tap Btn_AttendanceClose", "wait 0.1");
        Do("tap Btn_Shop", "wait 0.3", "tap Btn_BuyTicket");

        // A new run: the same files in a new folder, nothing kept in memory from the scenes.
        Host.Reset();
        // Resetting the host clears the scenes, so the back controller must be set up again, as
        // the base constructor does.
        BackButtonController.Init();
        string next = Path.Combine(save, "next");
        Directory.CreateDirectory(next);
        // Only the save folder's top-level files are copied, and the data path then points at the
        // copy, so nothing else carries over.
        foreach (string file in Directory.GetFiles(save))
            File.Copy(file, Path.Combine(next, Path.GetFileName(file)));
        Application.persistentDataPath = next;

        SceneManager.LoadScene("GDPRScene");
        Host.Step();
        // Two steps pass the already given consent, straight to the title.
        Host.Step();
        Assert.Equal("TitleScene", Scene);
        Host.Wait(3f);
        Assert.Equal("9", Text("Text_Coin"));
        Assert.Equal("6", Text("Text_Ticket"));
        // Today's attendance was taken in the first run, so the panel stays closed.
        Assert.False(Shown("Panel_Attendance"));
    }
}
