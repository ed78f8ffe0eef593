// Rules of the puzzle data, the inventory and the stage clear, checked on the example's stages.
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test drives the game through the helpers inherited from Play and then asserts on the game's
/// singletons and saved data.
/// </summary>
public class DataRuleTests : Play
{
    /// <summary>
    /// Safe is left out because Draw asserts its fixed solution on every draw instead of sampling
    /// it.
    /// </summary>
    static readonly string[] puzzles = { "Frame", "Lights", "ElectricBox", "SmallLocker", "LockerLock", "PianoPuzzle", "OrgolPuzzle", "TrashBox", "TimeBomb" };

    // Loads the scene, then draws the random solutions again and again, the same each run;
    // "Safe" is the fixed one.
    private Dictionary<string, List<string>> Draw(string scene, int times = 200)
    {
        // Seeding before Load fixes every random draw the scene makes as well, so the digit sets
        // seen over the draws come out the same on each run.
        Random.InitState(1);
        Load(scene);
        Dictionary<string, List<string>> drawn = puzzles.ToDictionary(name => name, name => new List<string>());
        for (int i = 0; i < times; ++i)
        {
            // Every LoadData call draws fresh solutions, so 200 calls sample each puzzle's range
            // widely enough for the checks that every allowed digit shows up.
            PuzzleDataBase.instance.LoadData();
            Assert.Equal("1234", PuzzleDataBase.instance.GetSolution("Safe"));
            foreach (string name in puzzles)
                drawn[name].Add(PuzzleDataBase.instance.GetSolution(name));
        }
        return drawn;
    }

    private static void AllMatch(string pattern, IEnumerable<string> values)
    {
        Assert.All(values, value => Assert.Matches(pattern, value));
    }

    // The digits seen, sorted.
    private static string Digits(IEnumerable<string> values)
    {
        // Example: "3120" and "0033" concatenate to "31200033", whose distinct digits sort to
        // "0123".
        return new string(string.Concat(values).Where(char.IsDigit).Distinct().OrderBy(c => c).ToArray());
    }

    [Fact]
    public void Stage05_07_09_PuzzleSolutions()
    {
        // Stage_05: four of 1,2,3,4,6,7,9 kept in that order.
        List<string> all = Draw("Stage_05").Values.SelectMany(v => v).ToList();
        // Each digit is optional but must come in this order, so together with the four-digit
        // check a solution is four distinct digits of the seven in rising order, e.g. "2369";
        // "9632" or "1123" fail.
        Assert.All(all, s => Assert.Matches("^1?2?3?4?6?7?9?$", s));
        AllMatch("^\\d{4}$", all);
        // Every one of the seven digits must occur at least once across all puzzles, so none is
        // left out of the pool.
        Assert.Equal("1234679", Digits(all));

        // Stage_07: four digits 0 to 7.
        all = Draw("Stage_07").Values.SelectMany(v => v).ToList();
        AllMatch("^[0-7]{4}$", all);
        Assert.Equal("01234567", Digits(all));

        // Stage_09: SmallLocker "NN,NN,NN" from 00 to 19, the others four digits.
        Dictionary<string, List<string>> drawn = Draw("Stage_09");
        AllMatch("^\\d\\d,\\d\\d,\\d\\d$", drawn["SmallLocker"]);
        // Each "NN,NN,NN" splits into three numbers, e.g. "07,19,00" gives 7, 19 and 0; the
        // distinct sorted set must be exactly 0 to 19, so both ends of the range are drawn and
        // nothing lies beyond them.
        List<int> numbers = drawn["SmallLocker"].SelectMany(s => s.Split(',')).Select(int.Parse).Distinct().OrderBy(n => n).ToList();
        Assert.Equal(Enumerable.Range(0, 20), numbers);
        AllMatch("^\\d{4}$", drawn.Where(p => p.Key != "SmallLocker").SelectMany(p => p.Value));
    }

    [Fact]
    public void Stage10_11_13_AndOtherPuzzleSolutions()
    {
        // Stage_10: Frame is an order of 0-3, ElectricBox repeats Lights, other names stay empty.
        Dictionary<string, List<string>> drawn = Draw("Stage_10");
        // Sorting the characters of an order of 0-3 gives "0123", e.g. "2031"; a repeated or
        // missing digit such as "0113" would not.
        Assert.All(drawn["Frame"], s => Assert.Equal("0123", new string(s.OrderBy(c => c).ToArray())));
        AllMatch("^\\d{4}$", drawn["Lights"]);
        Assert.Equal("0123456789", Digits(drawn["Lights"]));
        // The lists are compared draw by draw, so ElectricBox must equal Lights on each of the 200
        // loads, not only share its range.
        Assert.Equal(drawn["Lights"], drawn["ElectricBox"]);
        // The pattern matches only the empty string, so these names get no solution on this stage.
        Assert.All(new[] { "SmallLocker", "LockerLock", "PianoPuzzle", "OrgolPuzzle", "TrashBox", "TimeBomb" }, name => AllMatch("^$", drawn[name]));

        // Stage_11: LockerLock one of its twelve codes, PianoPuzzle five of 1-7, OrgolPuzzle five of 0-6.
        drawn = Draw("Stage_11");
        string[] lockerCodes = { "0120", "0225", "0330", "0435", "0540", "0645", "0750", "0855", "0900", "1005", "1110", "1215" };
        // Distinct and sorted, the drawn codes must be exactly these twelve, so every code turns
        // up and no other does; plain string order matches the list because all are four digits
        // long.
        Assert.Equal(lockerCodes, drawn["LockerLock"].Distinct().OrderBy(s => s));
        // Repeats are allowed within a solution; the digit check that follows makes sure each of 1
        // to 7 still occurs somewhere.
        AllMatch("^[1-7]{5}$", drawn["PianoPuzzle"]);
        Assert.Equal("1234567", Digits(drawn["PianoPuzzle"]));
        AllMatch("^[0-6]{5}$", drawn["OrgolPuzzle"]);
        Assert.Equal("0123456", Digits(drawn["OrgolPuzzle"]));
        Assert.All(new[] { "Frame", "Lights", "ElectricBox", "SmallLocker", "TrashBox", "TimeBomb" }, name => AllMatch("^$", drawn[name]));

        // Stage_13: TrashBox four of 1-9, other names empty.
        drawn = Draw("Stage_13");
        AllMatch("^[1-9]{4}$", drawn["TrashBox"]);
        Assert.Equal("123456789", Digits(drawn["TrashBox"]));
        AllMatch("^$", drawn.Where(p => p.Key != "TrashBox").SelectMany(p => p.Value));

        // Any other stage: 0000 to 9999, zero-padded; a random popup gets a code too.
        List<string> all = Draw("Stage_01").Values.SelectMany(v => v).ToList();
        AllMatch("^\\d{4}$", all);
        // A code starting with "00" shows small numbers are padded to four characters, e.g. 42 as
        // "0042", not written short.
        Assert.Contains(all, s => s.StartsWith("00"));
        // Read after the last draw of Stage_01.
        Assert.Matches("^\\d{4}$", PuzzleDataBase.instance.GetPopupData("RandomNote"));
    }

    private static string[] Names()
    {
        List<string> names = new List<string>();
        // Stops at the first empty slot, so a gap left by a removal would cut the list short; the
        // comparisons below thus also prove that items are packed to the front.
        for (int i = 0; i < Inventory.MAX_SLOT_COUNT && !Inventory.instance.IsEmptySlot(i); ++i)
            names.Add(Inventory.instance.GetItemName(i));
        return names.ToArray();
    }

    private static void Select(params int[] slots)
    {
        // Clearing first makes each call select exactly the given slots, whatever an earlier step
        // left selected.
        Inventory.instance.AllUnselectItem();
        foreach (int slot in slots)
            Inventory.instance.SelectItem(slot);
    }

    [Fact]
    public void RemovingPacksAndReleasesTheEquippedItem_StoryItemsAreNotEquipped()
    {
        EnterStage("Stage_01");
        Inventory.instance.AddItem_noEffect("Item_rope");
        Inventory.instance.AddItem_noEffect("Item_photo");
        // Stage_01 starts with the memo and the knife, so the slots hold memo, knife, rope and
        // photo, and Slot_04 is the photo, which gets equipped.
        Do("tap Btn_Inventory", "wait 0.2", "tap Slot_04", "tap Btn_Use");
        Inventory.instance.RemoveItem("Item_knife");
        // Removing the knife moves rope and photo up one slot; the photo stays equipped though it
        // moved, and slot 3 is left empty.
        Assert.Equal(new[] { "Item_memo", "Item_rope", "Item_photo" }, Names());
        Assert.True(Inventory.instance.IsUsingItem("Item_photo"));
        Assert.True(Inventory.instance.IsEmptySlot(3));

        // After the shift Slot_02 holds the rope.
        Do("tap Btn_Inventory", "wait 0.2", "tap Slot_02", "tap Btn_Use");
        Assert.True(Inventory.instance.IsUsingItem("Item_rope"));
        Assert.True(Obj("EquipImage").GetComponent<UnityEngine.UI.Image>().enabled);
        Inventory.instance.RemoveItem("Item_rope");
        Assert.False(Inventory.instance.IsExistUsingItem());
        // Removing the equipped item also drops the equip state and hides the equip image, not
        // only the item.
        Assert.False(Obj("EquipImage").GetComponent<UnityEngine.UI.Image>().enabled);

        Inventory.instance.AddItem_noEffect("Item_pendent");
        // With the rope gone the slots are memo, photo, pendent, so Slot_03 is the pendent; using
        // it opens the story instead of equipping anything.
        Do("tap Btn_Inventory", "wait 0.2", "tap Slot_03", "tap Btn_Use");
        Assert.False(Inventory.instance.IsExistUsingItem());
        Assert.True(Shown("StoryBox"));
        Assert.True(GameController.instance.IsGameState(GameState.Story));
    }

    [Fact]
    public void FullInventoryTakesNothingAndDismantleNeedsRoom()
    {
        Load("Stage_01");
        // The toolbox lands in slot 2 after the stage's memo and knife, and knives then fill every
        // remaining slot.
        Inventory.instance.AddItem_noEffect("Item_toolbox");
        while (Inventory.instance.IsExistEmptySlot())
            Inventory.instance.AddItem_noEffect("Item_knife");
        Inventory.instance.AddItem("Item_key", true, true);
        Assert.False(Inventory.instance.IsExistItem("Item_key"));

        // Two results need one free slot besides the toolbox's own; the handler runs either way.
        int calls = 0;
        Select(2);
        Inventory.instance.DismantleItem(() => calls++);
        Assert.Equal(1, calls);
        Assert.Equal("Item_toolbox", Inventory.instance.GetItemName(2));
        Assert.False(Inventory.instance.IsExistItem("Item_nipper"));

        // Removing a knife takes the one in slot 1, so the toolbox moves up to slot 1, which is
        // why slot 1 is selected next.
        Inventory.instance.RemoveItem("Item_knife");
        Select(1);
        Inventory.instance.DismantleItem(() => calls++);
        Assert.Equal(2, calls);
        Assert.False(Inventory.instance.IsExistItem("Item_toolbox"));
        // The toolbox's slot and the freed one take the two results, which are appended after the
        // remaining knives, at the end of the list.
        Assert.Equal(new[] { "Item_nipper", "Item_hammer" }, Names().Skip(23));
    }

    [Fact]
    public void CombineTakesARecipeInEitherOrderOrChangesNothing()
    {
        Load("Stage_01");
        // The recipe lists the knife first; here the rope comes first.
        int calls = 0;
        // Taking the knife out first lets the rope land in slot 1 and the knife in slot 2, the
        // reverse of the recipe's order.
        Inventory.instance.RemoveItem("Item_knife");
        Inventory.instance.AddItem_noEffect("Item_rope");
        Inventory.instance.AddItem_noEffect("Item_knife");
        Select(1, 2);
        Inventory.instance.CombineItem(() => calls++);
        // The two items give way to one result, which packs into slot 1; the handler runs once.
        Assert.Equal(new[] { "Item_memo", "Item_knifeRope" }, Names());
        Assert.Equal(1, calls);

        Select(0, 1);
        // The memo and the knife-rope have no recipe, so the names stay as they were and the
        // handler is not called, leaving calls at 1.
        Inventory.instance.CombineItem(() => calls++);
        Assert.Equal(new[] { "Item_memo", "Item_knifeRope" }, Names());
        Assert.Equal(1, calls);

        // The hammer is never used up.
        Inventory.instance.AddItem_noEffect("Item_hammer");
        Inventory.instance.AddItem_noEffect("Item_waterkeyframe");
        Select(2, 3);
        Inventory.instance.CombineItem(() => calls++);
        // Only the frame is used up: the hammer keeps slot 2 and the key follows it.
        Assert.Equal(new[] { "Item_memo", "Item_knifeRope", "Item_hammer", "Item_key" }, Names());
    }

    [Fact]
    public void FourStage13KeysMakeTheGCardAndEachVisitCountsAfresh()
    {
        for (int visit = 0; visit < 2; visit++)
        {
            // Each Load starts the stage anew; the same names after the second visit show the
            // first visit's items are gone.
            Load("Stage_13");
            foreach (string key in new[] { "Item_yellowkey", "Item_blueKey", "Item_redKey", "Item_greenKey" })
                Inventory.instance.AddItem_noEffect(key);
            Select(0, 1);
            Inventory.instance.CombineItem(() => { });
            // Yellow and blue make only Item_key here; after the second Load they give Item_key
            // again, not the card, so the keys used on the first visit are not counted.
            Assert.Equal(new[] { "Item_redKey", "Item_greenKey", "Item_key" }, Names());
        }
        // Red and green are the third and fourth keys used on this visit, so this pair yields the
        // gCard while the earlier Item_key stays.
        Select(0, 1);
        Inventory.instance.CombineItem(() => { });
        Assert.Equal(new[] { "Item_key", "Item_gCard" }, Names());
    }

    // Loads stage n, lets setup change the saved states or the inventory, then clears it.
    private void Clear(int n, System.Action setup = null)
    {
        // "D2" pads to two digits, so 1 loads "Stage_01" and 13 loads "Stage_13".
        Load("Stage_" + n.ToString("D2"));
        if (setup != null)
            setup();
        // Setup runs after Load, so what it changes is what the clear then sees.
        GameController.instance.ChangeGameState(GameState.Clear);
    }

    [Fact]
    public void OnlyTheFirstClearAdvancesQuestAndAchievement()
    {
        Clear(1);
        Assert.Equal(StageState.Clear, UserData.GetStageState(1));
        Assert.Equal(1, QuestManager.instance.GetQuestList().Find(q => q.type == QuestInfo.QuestType.Stage_01).progress);
        // Stage states are saved across loads, so this second clear finds stage 1 already cleared.
        Clear(1);
        Assert.Equal(StageState.Clear, UserData.GetStageState(1));
        // Exactly one matching line over both clears, so the second clear must not report the
        // achievement again.
        Assert.Single(Host.Printed, line => line == "achievement: ACHIEVEMENT_ID_STAGE_01 100");
    }

    [Fact]
    public void ClearUnlocksTheNextStageByItsRule()
    {
        // A next stage that is not locked stays as it is.
        Clear(1, () => UserData.ChangeStageState(2, StageState.Open));
        Assert.Equal(StageState.Open, UserData.GetStageState(2));
        Clear(8);
        // Stage 9 is still locked at this point, so clearing 8 moves it to NeedOpenEffect rather
        // than leaving it as it is.
        Assert.Equal(StageState.NeedOpenEffect, UserData.GetStageState(9));

        // Stage 9 opens 10 only with the magnet; stage 10 opens 11 only without it.
        Clear(9);
        // This first clear of 9 runs without the magnet, so 10 stays locked; the next call adds
        // it.
        Assert.Equal(StageState.Lock, UserData.GetStageState(10));
        Clear(9, () => Inventory.instance.AddItem_noEffect("Item_neodymiumMagnet"));
        Assert.Equal(StageState.NeedOpenEffect, UserData.GetStageState(10));
        Clear(10);
        // Clearing 10 unchanged leaves 11 locked, so the magnet must be in the inventory once
        // stage 10 loads; only removing it in setup opens 11.
        Assert.Equal(StageState.Lock, UserData.GetStageState(11));
        Clear(10, () => Inventory.instance.RemoveItem("Item_neodymiumMagnet"));
        Assert.Equal(StageState.NeedOpenEffect, UserData.GetStageState(11));

        Clear(11);
        Assert.Equal(StageState.NeedOpenEffect, UserData.GetStageState(12));
        Clear(12);
        Assert.Equal(StageState.NeedOpenEffect, UserData.GetStageState(13));
        Clear(13, () => UserData.ChangeStageState(13, StageState.Open));
        // Stage 13's own state ends as Clear, even though setup had set it to Open just before the
        // clear.
        Assert.Equal(StageState.Clear, UserData.GetStageState(13));
    }
}
