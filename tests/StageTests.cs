// What a player does inside a stage: the example's stage scene, driven with its commands, checked
// by what the player gets.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class StageTests : Play
{
    /// <summary>
    /// True while the named item is anywhere in the inventory, whether or not it is in use.
    /// </summary>
    static bool Has(string item)
    {
        return Inventory.instance.IsExistItem(item);
    }

    [Fact]
    public void ShopFromAskPopupAndBuyingWithCoins()
    {
        EnterStage("Stage_01");
        // With no hint items, saying yes to an unlock opens the item shop with the hint selected
        // and a count of 0.
        Do("tap Btn_Hint", "wait 0.3", "tap Btn_Unlock_1", "wait 0.3", "tap Btn_AskYes", "wait 0.3");
        Assert.True(Shown("ShopItemPanel"));
        Assert.True(Shown("Select_Hint"));
        Assert.False(Shown("Select_Shield"));
        Assert.Equal("0", Text("ShopItemCount"));
        Do("tap Btn_BuyItem");
        // A hint item costs 2 coins (10 to 8), and a ticket costs 3 coins (8 to 5, tickets 5 to
        // 6).
        Assert.Equal("8", Text("ShopCoin"));
        Assert.Equal("1", Text("ShopItemCount"));
        Assert.Equal(1, UserData.sherlock);
        Do("tap Btn_ShopTicketTab", "tap Btn_BuyTicket");
        Assert.Equal("5", Text("ShopCoin"));
        Assert.Equal(6, UserData.ticket);
    }

    [Fact]
    public void StageStart()
    {
        // Load rather than EnterStage, so the start effect and the opening story are seen before
        // any tap.
        Load("Stage_01");
        Assert.True(Shown("Effect_GameStart"));
        Assert.True(Printed("sound: GameStart"));
        Assert.True(Has("Item_memo") && Has("Item_knife"));
        Host.Wait(1f);
        Assert.False(Shown("Effect_GameStart"));
        Assert.True(Shown("StoryBox"));
        Assert.False(Shown("ButtonPanel"));

        // Stage_11 starts with the hammer instead of the memo and has no opening story, so the
        // buttons show after a second.
        Load("Stage_11");
        Assert.True(Has("Item_hammer") && !Has("Item_memo"));
        Host.Wait(1f);
        Assert.False(Shown("StoryBox"));
        Assert.True(Shown("ButtonPanel"));
    }

    [Fact]
    public void StoryDialogue()
    {
        Load("Stage_01");
        Host.Wait(1f);
        string typed = Text("StoryText");
        // After one second the first line is still typing: some letters shown, fewer than 10, all
        // from its start.
        Assert.True(typed.Length > 0 && typed.Length < 10 && "I woke up in a strange room.".StartsWith(typed));
        // A tap while typing completes the line; the next tap moves on to the second line, spoken
        // by ???.
        Do("tap StoryBox", "wait 0.1");
        Assert.Equal("I woke up in a strange room.", Text("StoryText"));
        Assert.True(Printed("sound: StoryClick"));
        Do("tap StoryBox", "wait 0.1");
        Assert.True(Shown("SpeakerName"));
        Assert.Equal("???", Text("SpeakerNameText"));
        // Four more taps end the opening story and give back the buttons.
        Do("tap StoryBox", "wait 0.1", "tap StoryBox", "wait 0.1", "tap StoryBox", "wait 0.1", "tap StoryBox", "wait 0.1");
        Assert.False(Shown("StoryBox"));
        Assert.True(Shown("ButtonPanel"));

        // A story item tells its story when used.
        Do("tap Letter", "wait 0.3", "tap Btn_LetterClose", "tap Btn_Inventory", "wait 0.3", "tap Slot_03", "tap Btn_Use", "tap StoryBox", "wait 0.1");
        // The pendant, taken when the letter closed, sits in Slot_03; using it tells its story
        // with its picture.
        Assert.Equal("An old pendant. There is a photo inside.", Text("StoryText"));
        Assert.True(Shown("StoryItemImage"));
        Assert.Equal("Item_pendent", Sprite("StoryItemImage"));

        // A story asked for while another runs follows it, line by line.
        Load("Stage_01");
        Host.Wait(1f);
        // Asked for while the opening story runs, the pendant story is queued after it.
        UIManager.instance.ShowStoryPanel("Item_pendent");
        List<string> lines = new List<string>();
        // Each pass taps once to finish typing, reads the line and taps again to advance; the cap
        // of 10 stops a story that never ends.
        while (Shown("StoryBox") && lines.Count < 10)
        {
            Do("tap StoryBox", "wait 0.1");
            lines.Add(Text("StoryText"));
            Assert.True(GameController.instance.IsGameState(GameState.Story));
            Do("tap StoryBox", "wait 0.1");
        }
        Assert.Equal(new[] { "I woke up in a strange room.", "Find a way out before it is too late.", "I have to get out of here.", "An old pendant. There is a photo inside.", "Who is this person?" }, lines);
        Assert.True(GameController.instance.IsGameState(GameState.Play));
    }

    [Fact]
    public void MovingBetweenRooms()
    {
        EnterStage("Stage_01");
        Assert.False(Shown("Btn_Left"));
        Do("tap Btn_Right");
        // The buttons hide while the camera moves; 1.5 seconds later it rests at x 20 in the last
        // room, where only Left shows.
        Assert.False(Shown("ButtonPanel"));
        Host.Wait(1.5f);
        Assert.Equal(20f, Obj("Main Camera").transform.localPosition.x);
        Assert.True(Shown("Btn_Left"));
        Assert.False(Shown("Btn_Right"));
        Do("tap Btn_Left", "wait 1.5");
        Assert.Equal(0f, Obj("Main Camera").transform.localPosition.x);
    }

    [Fact]
    public void StageObjects()
    {
        EnterStage("Stage_01");
        // The drawer opens, shows the rope and a message; picking the rope up removes its object,
        // and a second tap leaves the drawer with no sprite.
        Do("tap Drawer");
        Assert.Equal("Drawer_open", Sprite("Drawer"));
        Assert.True(Shown("Item_rope"));
        Assert.Equal("There is something in the drawer.", Text("SystemMessageText"));
        Do("tap Item_rope");
        Assert.True(Has("Item_rope"));
        Assert.Null(Obj("Item_rope"));
        Assert.True(Printed("sound: AcquireItem"));
        Assert.Equal("Item_rope", Sprite("AcquireItemImage"));
        Assert.Equal("You got a rope.", Text("SystemMessageText"));
        Do("tap Drawer");
        Assert.Null(Sprite("Drawer"));

        Do("tap Lamp_switch");
        Assert.Equal("Lamp_off", Sprite("Lamp_switch"));
        Assert.Equal("The light went out.", Text("SystemMessageText"));

        Do("tap Letter", "wait 0.3");
        Assert.Equal("Look around carefully. The way out is near.", Text("PopupText_Letter"));
        Do("tap Btn_LetterClose");
        Assert.False(Shown("Panel_popupLetter"));
        // Closing the letter puts the pendant in the inventory.
        Assert.True(Has("Item_pendent"));

        Assert.True(Shown("Smoke"));
        // The smoke clears within five seconds of play and uncovers the safe.
        Host.Wait(5f);
        Assert.False(Shown("Smoke"));
        Assert.True(Shown("Safe"));
    }

    [Fact]
    public void CodePuzzles()
    {
        EnterStage("Stage_01");
        // Waits for the smoke, which hides the safe until then.
        Host.Wait(5f);
        Do("tap Safe", "wait 0.3", "tap Btn_Num_9", "tap Btn_Num_9", "tap Btn_Num_9");
        Assert.Equal("999", Text("PuzzleInput"));
        // A fourth digit after 999 fails the entry: the fail sound plays, the input clears and the
        // safe stays closed.
        Do("tap Btn_Num_9");
        Assert.True(Printed("sound: ButtonPuzzle_fail"));
        Assert.Equal("", Text("PuzzleInput"));
        Assert.Null(Sprite("Safe"));
        // The solution, 1234, opens the safe and shows the key; the pad closes by itself after 1.5
        // seconds.
        Do("wait 0.8", "tap Btn_Num_1", "tap Btn_Num_2", "tap Btn_Num_3", "tap Btn_Num_4");
        Assert.True(Printed("sound: PuzzleClear"));
        Assert.Equal("Puzzle_success", Sprite("PuzzleResult"));
        Assert.Equal("Safe_open", Sprite("Safe"));
        Assert.True(Shown("Item_key"));
        Host.Wait(1.5f);
        Assert.False(Shown("Panel_puzzleSafe"));

        // Stage_02's time bomb opens only with the nipper, which the toolbox holds, in use.
        EnterStage("Stage_02");
        // Without the nipper in use, the bomb only shows the tool message.
        Do("tap TimeBomb");
        Assert.Equal("A tool is needed.", Text("SystemMessageText"));
        Assert.False(Shown("Panel_puzzleTimeBomb"));
        // The picked toolbox lands in Slot_02; dismantling it leaves the nipper there, which is
        // then used.
        Do("tap Item_toolbox", "tap Btn_Inventory", "wait 0.3", "tap Slot_02", "tap Btn_Dismantle", "tap Slot_02", "tap Btn_Use");
        Assert.True(Inventory.instance.IsUsingItem("Item_nipper"));
        Do("wait 2", "tap TimeBomb");
        Assert.True(Shown("Panel_puzzleTimeBomb"));

        // Stage_10's frames open the door once turned right, read as Unity may report them.
        EnterStage("Stage_10");
        // These taps leave the frames one step from solved. Frame_2 is set a hair short of 270
        // degrees, so the door check has to accept a near angle; the last Frame_1 tap opens it.
        Do("tap Frame_3", "tap Frame_3", "tap Frame_4", "tap Frame_4", "tap Frame_4", "tap Frame_1", "tap Frame_1", "tap Frame_1");
        Obj("Frame_2").transform.localEulerAngles = new Vector3(0, 0, 269.99997f);
        Assert.Null(Sprite("Door"));
        Do("tap Frame_1");
        Assert.Equal("Door_open", Sprite("Door"));
    }

    // Enters a code on the open pad.
    void Enter(IEnumerable<char> code)
    {
        // Each character picks its button, so '7' taps Btn_Num_7.
        foreach (char digit in code)
            Do("tap Btn_Num_" + digit);
    }

    [Fact]
    public void InventoryObserveCombineDismantleAndUse()
    {
        EnterStage("Stage_01");
        // Pickups fill the slots after the starting memo and knife, so the toolbox, the fourth
        // item, is in Slot_04.
        Do("tap Drawer", "tap Item_rope", "tap Item_toolbox", "tap Item_photo", "tap Btn_Inventory", "wait 0.3");
        Assert.Equal("Item_toolbox", Sprite("Slot_04"));

        Do("tap Slot_01", "tap Btn_Observe");
        Assert.Equal("Check the drawer. Something is inside.", Text("NoteText_1"));
        // A second Observe closes the memo; then slot 1 is deselected and slot 5, the photo, is
        // observed.
        Do("tap Btn_Observe", "tap Slot_01", "tap Slot_05", "tap Btn_Observe");
        Assert.True(Shown("ObserveImage_3"));
        // Closing the view hides it: the memo observed next shows alone.
        Do("tap Btn_InventoryClose", "tap Slot_05", "tap Slot_01", "tap Btn_Observe");
        Assert.False(Shown("ObserveImage_3"));
        Do("tap Btn_Observe", "tap Slot_01");

        // Knife and rope combine into one item and both leave the inventory.
        Do("tap Slot_02", "tap Slot_03", "tap Btn_Combine");
        Assert.True(Printed("sound: Combine"));
        Assert.True(Has("Item_knifeRope") && !Has("Item_knife") && !Has("Item_rope"));

        // Dismantling the toolbox, now at Slot_02, gives the nipper and the hammer.
        Do("tap Slot_02", "tap Btn_Dismantle");
        Assert.True(Printed("sound: Dismantle"));
        Assert.True(Has("Item_nipper") && Has("Item_hammer") && !Has("Item_toolbox"));

        // Using an item closes the inventory and shows it as equipped.
        Do("tap Slot_05", "tap Btn_Use");
        Assert.False(Shown("Panel_Inventory"));
        Assert.Equal("Item_hammer", Sprite("EquipImage"));
        Assert.True(Inventory.instance.IsUsingItem("Item_hammer"));

        // Stage_11's music box plays the OrgolPuzzle code as notes when observed.
        EnterStage("Stage_11");
        Do("tap Item_orgol2", "tap Btn_Inventory", "wait 0.3", "tap Slot_02", "tap Btn_Observe");
        Assert.Equal("Item_orgol2", Sprite("ObserveItem"));
        Host.Wait(5.5f);
        string code = PuzzleDataBase.instance.GetSolution("OrgolPuzzle");
        // Every digit of the puzzle's solution is played, in order, as the piano sound with that
        // digit.
        Assert.Equal(code.Select(d => "sound: Piano_0" + d), Host.Printed.Where(l => l.StartsWith("sound: Piano_")));
        // Closing the view while the music box plays stops it and gives the music back.
        Do("tap Btn_Observe", "tap Btn_Observe", "wait 1.5");
        Assert.Equal(0f, Obj("Bgm").GetComponent<AudioSource>().volume);
        Do("tap Btn_InventoryClose", "wait 4");
        Assert.Equal(1f, Obj("Bgm").GetComponent<AudioSource>().volume);
        // Closing the inventory stops it after one more note and brings the music back to full
        // volume.
        Assert.Equal(code.Length + 1, Host.Printed.Count(l => l.StartsWith("sound: Piano_")));
        Do("tap Btn_InventoryClose", "wait 0.3", "tap OrgolPuzzle", "wait 0.3");
        Enter(code);
        Assert.True(Printed("sound: Stage_11_Sound_07"));
        Assert.True(Shown("Item_lighter"));
    }

    [Fact]
    public void Hints()
    {
        UserData.sherlock = 1;
        EnterStage("Stage_01");
        Do("tap Btn_Hint", "wait 0.3");
        Assert.Equal("Hint_locked", Sprite("HintPage_1"));
        Do("tap Btn_HintTab_2");
        Assert.False(Shown("HintView_1"));
        Assert.Equal("HintTab_2_on", Sprite("Btn_HintTab_2"));
        Do("tap Btn_Unlock_2", "wait 0.3");
        Assert.Equal("Use a hint item to see this hint?", Text("AskText"));
        Do("tap Btn_AskYes");
        Assert.Equal(0, UserData.sherlock);
        Assert.Equal("Stage_01_Hint2_Page1", Sprite("HintPage_2"));
        Assert.Equal("Open", XmlManager.instance.LoadSavedData("HintData/Stage_01/Hint_02", "State"));
        Do("swipe HintView_2 600 350");
        Assert.True(Printed("sound: HintPage"));
        Assert.Equal("Stage_01_Hint2_Page2", Sprite("HintPage_2"));
    }

    [Fact]
    public void PauseStopsTimeTogglesSoundAndGoesHome()
    {
        EnterStage("Stage_01");
        // Six seconds of pause would have cleared the smoke in play, so the smoke still being
        // shown proves that time stood still.
        Do("tap Btn_Pause", "wait 6");
        Assert.True(Shown("Panel_Pause"));
        Assert.True(Shown("Smoke"));
        Do("tap Btn_Bgm");
        Assert.False(UserData.onBgm);
        Assert.Equal("Bgm_off", Sprite("Btn_Bgm"));
        Do("tap Btn_Home", "wait 0.3");
        Assert.Equal("Go back to the stage map?", Text("AskText"));
        Do("tap Btn_AskYes", "wait 0.2");
        Assert.Equal("StageSelectScene", Scene);
        // Leaving home from pause puts the time scale back to 1.
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void GameOverShieldContinueOrLeave()
    {
        UserData.shield = 1;
        EnterStage("Stage_04");
        // In Stage_04, slot 1 holds the hammer, and using it on the bottle ends the game.
        Do("tap Btn_Inventory", "wait 0.3", "tap Slot_01", "tap Btn_Use", "tap HydrochloricAcidBottle");
        Assert.True(Printed("sound: GameOver"));
        Assert.True(Shown("Effect_GameOver"));
        Host.Wait(2.5f);
        Assert.Equal("Use a shield to keep playing?", Text("AskText"));
        Do("tap Btn_AskYes");
        // Saying yes spends the one shield and resumes play.
        Assert.Equal(0, UserData.shield);
        Assert.True(Shown("ButtonPanel"));

        // Refusing after a second death plays an interstitial ad and returns to the map.
        Do("tap HydrochloricAcidBottle", "wait 2.5", "tap Btn_AskNo", "wait 0.2");
        Assert.True(Printed("ad: interstitial"));
        Assert.Equal("StageSelectScene", Scene);
    }

    [Fact]
    public void StageClear()
    {
        EnterStage("Stage_01");
        Host.Wait(5f);
        Do("tap Safe", "wait 0.3", "tap Btn_Num_1", "tap Btn_Num_2", "tap Btn_Num_3", "tap Btn_Num_4", "wait 1.5", "tap Item_key");
        // Memo, knife and key fill slots 1 to 3, so Slot_03 is the key used on the door.
        Do("tap Btn_Inventory", "wait 0.3", "tap Slot_03", "tap Btn_Use", "tap Door");
        Assert.True(Shown("Effect_GameClear"));
        Assert.True(Printed("sound: StageClear"));
        Assert.True(Printed("achievement: ACHIEVEMENT_ID_STAGE_01 100"));
        Assert.Equal(StageState.Clear, UserData.GetStageState(1));
        // Clearing stage 1 marks stage 2 for its unlock effect, which the map plays next.
        Assert.Equal(StageState.NeedOpenEffect, UserData.GetStageState(2));
        Assert.Equal("1", XmlManager.instance.LoadSavedData("QuestData/Stage_01", "Progress"));
        Host.Wait(5f);
        Assert.True(Printed("ad: interstitial"));
        Assert.Equal("StageSelectScene", Scene);
    }

    [Fact]
    public void TouchPointClickSoundsObservationsPortal()
    {
        EnterStage("Stage_11");
        // A touch shows the touch point and plays the touch sound; 0.3 seconds later, at the next
        // tap, it is gone.
        Do("touch 540 480");
        Assert.True(Shown("TouchPoint"));
        Do("wait 0.3", "tap Btn_Inventory");
        Assert.False(Shown("TouchPoint"));
        Assert.True(Printed("sound: Touch"));

        Do("wait 0.3", "tap Btn_InventoryClose", "tap MusicSheet", "wait 0.3");
        string notes = PuzzleDataBase.instance.GetSolution("PianoPuzzle");
        for (int i = 0; i < 5; ++i)
            Assert.Equal(-52 + 11 * (notes[i] - '0'), Obj("MusicNote_" + (i + 1)).transform.localPosition.y);
        // The piano's keys play their stage sounds; it stays tappable once solved.
        Do("tap Btn_MusicSheetClose", "wait 0.3", "tap PianoPuzzle", "wait 0.3");
        Enter(notes);
        // The last key pressed plays its own stage sound, numbered by its digit.
        Assert.True(Printed("sound: Stage_11_Sound_0" + notes[4]));
        Assert.True(Shown("Item_cup"));
        Assert.True(Obj("PianoPuzzle").GetComponent<Collider2D>().enabled);

        HashSet<string> frames = new HashSet<string>();
        // Over 30 frames the portal shows Portal_3 to Portal_6 and no other sprite.
        for (int i = 0; i < 30; ++i)
        {
            Host.Step();
            frames.Add(Sprite("Portal"));
        }
        Assert.Equal(new[] { "Portal_3", "Portal_4", "Portal_5", "Portal_6" }, frames.OrderBy(f => f));

        EnterStage("Stage_13");
        Do("tap HintMemo", "wait 0.3");
        string code = PuzzleDataBase.instance.GetSolution("TrashBox");
        for (int i = 0; i < 4; ++i)
            Assert.Equal("Stage13Hint_memo_" + (code[i] - '1'), Sprite("HintMemo_" + (i + 1)));
        Do("tap Btn_HintMemoClose", "wait 0.3", "tap TrashBox", "wait 0.3");
        Enter(code);
        Assert.True(Shown("Item_cup"));
    }
}
