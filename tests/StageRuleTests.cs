// Rules inside a stage: objects named by a stage's code, hints and the touch point. Objects that
// the example's scenes lack are built here as the scene builder would.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Builds stage objects under Room_1 where a scene lacks them and drives them with the shared tap
/// command. Equip opens the inventory, selects a slot and uses its item, which several of these
/// rules depend on.
/// </summary>
public class StageRuleTests : Play
{
    // A tappable object in room 1 whose sprite, off at the start, shows its open state.
    private static T StageObj<T>(string name) where T : global::Obj
    {
        GameObject go = Build.Obj(name, Obj("Room_1"));
        Build.Renderer(go, name + "_open", false);
        go.AddComponent<Collider2D>();
        return go.AddComponent<T>();
    }

    private static bool SpriteOn(string name)
    {
        return Obj(name).GetComponent<SpriteRenderer>().enabled;
    }

    private void Equip(int slot)
    {
        // The slot number is padded to two digits, so 1 becomes Slot_01.
        Do("tap Btn_Inventory", "wait 0.2", "tap Slot_" + slot.ToString("D2"), "tap Btn_Use");
    }

    [Fact]
    public void Stage13CabinetNeedsTheKeyInUseAndTurnOffItsTargetGone()
    {
        EnterStage("Stage_13");
        Obj_Normal_repeat cabinet = StageObj<Obj_Normal_repeat>("Cabinet_2");
        GameObject hidden = Build.Obj("CabinetItem", Obj("Room_1"), false);
        // Sets the cabinet's hidedItem_obj field to an object under the room that starts inactive.
        Build.Set(cabinet, "hidedItem_obj", hidden);
        Inventory.instance.AddItem_noEffect("Item_key");
        // The key is only held, not in use, so the tap changes neither the sprite nor the hidden
        // object.
        Do("tap Cabinet_2");
        Assert.False(SpriteOn("Cabinet_2"));
        Assert.False(hidden.activeSelf);
        Equip(1);
        // With the item in use, each tap toggles the open sprite and the hidden object together.
        Do("tap Cabinet_2");
        Assert.True(SpriteOn("Cabinet_2"));
        Assert.True(hidden.activeSelf);
        Do("tap Cabinet_2");
        Assert.False(SpriteOn("Cabinet_2"));
        Assert.False(hidden.activeSelf);

        global::Obj target = Build.Obj("Light", Obj("Room_1")).AddComponent<Obj_Normal_repeat>();
        Build.Set(StageObj<Obj_Normal_repeat>("TurnOff"), "affectedObjs", new global::Obj[] { target });
        // While its target is active, the switch stays closed; once the target is deactivated, the
        // next tap opens it.
        Do("tap TurnOff");
        Assert.False(SpriteOn("TurnOff"));
        target.gameObject.SetActive(false);
        Do("tap TurnOff");
        Assert.True(SpriteOn("TurnOff"));
    }

    [Fact]
    public void PuzzleObjectsNeedTheirToolAndTheSpiderWebKillsWithoutIt()
    {
        EnterStage("Stage_09");
        Puzzle_Button pad = Build.Panel<Puzzle_Button>("Panel_puzzleSmallLocker", Obj("Canvas"));
        Build.Set(pad, "input_text", Build.Text("SmallLockerInput", pad.gameObject));
        Build.Set(pad, "result_image", Build.Image("SmallLockerResult", pad.gameObject, null, false));
        Build.Set(StageObj<Obj_Puzzle>("SmallLocker"), "puzzle", pad);
        Inventory.instance.AddItem_noEffect("Item_stethoScope");
        // Holding the stethoscope without using it keeps the pad closed; with slot 2 in use, the
        // pad opens and its stage sound plays.
        Do("tap SmallLocker");
        Assert.False(Shown("Panel_puzzleSmallLocker"));
        Equip(2);
        Do("tap SmallLocker");
        Assert.True(Shown("Panel_puzzleSmallLocker"));
        Assert.True(Printed("sound: Stage_09_Sound_02"));

        // The web has no puzzle panel here, so it is tapped before its first frame, whose Start
        // would connect one.
        EnterStage("Stage_07");
        Obj_Puzzle web = StageObj<Obj_Puzzle>("SpiderWeb");
        GameObject spider = Build.Obj("Spider", web.gameObject, false);
        Host.Tap(web.gameObject);
        // Tapped without its tool, the web shows the spider and ends the game with the Dead state
        // and the game-over effect.
        Assert.True(spider.activeSelf);
        Assert.True(GameController.instance.IsGameState(GameState.Dead));
        Assert.True(Shown("Effect_GameOver"));
    }

    [Fact]
    public void SwitchReleasesTheItemInUseAndTheBottleOpensWithoutTheHammer()
    {
        // The hammer's kill is in StageTests.GameOverShieldContinueOrLeave.
        EnterStage("Stage_04");
        Equip(1);
        Assert.True(Inventory.instance.IsUsingItem("Item_hammer"));
        // Tapping the lamp switch releases the item in use and blanks the equip image, so the
        // bottle then opens its popup instead of ending the game.
        Do("tap Lamp_switch");
        Assert.False(Inventory.instance.IsExistUsingItem());
        Assert.False(Obj("EquipImage").GetComponent<Image>().enabled);
        Do("tap HydrochloricAcidBottle", "wait 0.2");
        Assert.True(Shown("Panel_popupHydrochloricAcidBottle"));
        Assert.True(GameController.instance.IsGameState(GameState.Play));
    }

    [Fact]
    public void UnlockingAHintCostsOneItemAndStaysUnlocked()
    {
        EnterStage("Stage_01");
        // With two hint items, the ask shows 2 and yes spends one; re-entering shows page 1
        // already open and hint 2 still locked.
        UserData.sherlock = 2;
        Do("tap Btn_Hint", "wait 0.2", "tap Btn_Unlock_1", "wait 0.2");
        Assert.Equal("2", Text("AskItemCount"));
        Do("tap Btn_AskYes", "wait 0.2");
        Assert.Equal(1, UserData.sherlock);
        Assert.False(Shown("Panel_AskPopup"));
        Assert.Equal("Stage_01_Hint1_Page1", Sprite("HintPage_1"));

        EnterStage("Stage_01");
        Assert.Equal(1, UserData.sherlock);
        Do("tap Btn_Hint", "wait 0.2");
        Assert.Equal("Stage_01_Hint1_Page1", Sprite("HintPage_1"));
        Assert.False(Shown("Btn_Unlock_1"));
        Do("tap Btn_HintTab_2");
        Assert.Equal("Hint_locked", Sprite("HintPage_2"));
        Assert.True(Shown("Btn_Unlock_2"));
    }

    [Fact]
    public void HintPagesSwipeWithinTheirEndsAndIgnoreShortMoves()
    {
        // Hint 1 is saved as open before entering, so its pages can be swiped without an unlock.
        XmlManager.instance.SaveData("HintData/Stage_01/Hint_01", "State", "Open");
        EnterStage("Stage_01");
        Do("tap Btn_Hint", "wait 0.2");
        // Each pair is a swipe's start and end x. Moving left turns forward and moving right turns
        // back, stopping at pages 1 and 3. A 199-unit move is ignored, while a 200-unit move turns
        // from page 1 to 2.
        string[] swipes = { "600 350", "600 350", "600 350", "350 600", "350 600", "350 600", "600 401", "600 400" };
        int[] pages = { 2, 3, 3, 2, 1, 1, 1, 2 };
        for (int i = 0; i < swipes.Length; ++i)
        {
            Do("swipe HintView_1 " + swipes[i]);
            Assert.Equal("Stage_01_Hint1_Page" + pages[i], Sprite("HintPage_1"));
        }

        // A locked hint does not turn pages.
        Do("tap Btn_HintTab_2", "swipe HintView_2 600 350");
        Assert.Equal("Hint_locked", Sprite("HintPage_2"));
    }

    [Fact]
    public void TouchPointMapsTheScreenOntoTheCanvas()
    {
        // 1080 x 1920 screen, 720 x 1280 canvas, positions from the canvas centre.
        Load("Stage_01");
        // Scale x by 720/1080: 540 gives 360, minus the centre 360, so 0. Scale y by 1280/1920:
        // 480 gives 320, minus the centre 640, so -320; y is therefore measured from the screen
        // bottom.
        Do("touch 540 480");
        Assert.Equal(0f, Obj("TouchPoint").transform.localPosition.x, 3);
        Assert.Equal(-320f, Obj("TouchPoint").transform.localPosition.y, 3);
    }
}
