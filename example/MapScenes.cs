// Builders of the scenes outside the stages: consent, title, loading and the stage map, with the
// objects and inspector values those scenes' scripts use.
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// Each builder makes a scene's objects in code and fills the fields its manager script reads,
/// through Set or directly on public fields.
/// </summary>
public static class Scenes
{
    public static void RegisterAll()
    {
        Host.RegisterScene("GDPRScene", GDPRScene);
        Host.RegisterScene("TitleScene", TitleScene);
        Host.RegisterScene("LoadingScene", LoadingScene);
        Host.RegisterScene("StageSelectScene", StageSelectScene);
        // Thirteen stages, Stage_01 to Stage_13; the D2 format gives each scene name its two
        // digits.
        for (int stage = 1; stage <= 13; ++stage)
        {
            // A C# for variable is shared by all closures, so capturing stage would make every
            // lambda build stage 14; the copy gives each lambda its own number.
            int number = stage;
            Host.RegisterScene("Stage_" + number.ToString("D2"), () => StageScene.Build(number));
        }
    }

    public static void GDPRScene()
    {
        GameObject canvas = Canvas();
        GDPR_Manager manager = Obj("GDPR_Manager", null).AddComponent<GDPR_Manager>();
        // The popup starts hidden; its buttons call the manager, and m_Popup is a public field,
        // set directly rather than through Set.
        GameObject popup = Image("Panel_GDPR", canvas, "GDPR_bg", false).gameObject;
        Text("GDPRText", popup, "May we use your data to show you personalised ads?");
        Button("Btn_Yes", popup, manager.Set_Yes);
        Button("Btn_No", popup, manager.Set_No);
        manager.m_Popup = popup;
    }

    public static void TitleScene()
    {
        GameObject canvas = Canvas();
        TitleSceneManager manager = Obj("TitleSceneManager", null).AddComponent<TitleSceneManager>();
        // The scene opens on the Korean title; the nine others go into m_ImageBgList in the order
        // listed, English2 last.
        manager.m_ImageBg = Image("TitleBg", canvas, "Title_Korean");
        string[] bgs = { "English", "Japanese", "Chinese", "French", "German", "Spanish", "Portuguese", "Russian", "English2" };
        foreach (string bg in bgs)
            manager.m_ImageBgList.Add(Sprite("Title_" + bg));
        Button("Btn_TapToStart", canvas, manager.ClickToStart);
    }

    public static void LoadingScene()
    {
        // The loading canvas is used only as the background's parent, so no reference to it is
        // kept.
        Image("LoadingBg", Canvas(), "Loading_bg");
        Obj("LoadingSceneManager", null).AddComponent<LoadingSceneManager>();
    }

    public static void StageSelectScene()
    {
        // A null stage sound prefix gives the map an empty stage clip list.
        Audio("Bgm_Map", null);
        GameObject canvas = Canvas();
        StageSelectSceneManager manager = Obj("StageSelectSceneManager", null).AddComponent<StageSelectSceneManager>();
        Image("MapBg", canvas, "Map_bg");

        // The stage list: 13 buttons in a scroll view.
        GameObject scrollGo = Obj("StageScrollRect", canvas);
        ScrollRect scrollRect = scrollGo.AddComponent<ScrollRect>();
        GameObject content = Obj("Content", scrollGo);
        // Stage buttons go under Content, the ScrollRect's content, so they move as the list
        // scrolls.
        scrollRect.content = content.GetComponent<RectTransform>();
        StageScrollRect stageScrollRect = scrollGo.AddComponent<StageScrollRect>();
        Set(stageScrollRect, "manager", manager);
        // stages[i] holds stage i+1: stages[0] is Stage_01.
        Stage[] stages = new Stage[13];
        for (int i = 0; i < stages.Length; ++i)
            stages[i] = MapStage(i + 1, content, manager);

        // Top bar.
        Set(manager, "coin_text", Text("Text_Coin", Image("Coin", canvas, "Coin").gameObject));
        Set(manager, "ticket_text", Text("Text_Ticket", Image("Ticket", canvas, "Ticket").gameObject));
        // true, true keeps these buttons active and gives each the touch sound.
        Button("Btn_Shop", canvas, manager.ClickShopButton, true, true);
        GameObject quest = Button("Btn_Quest", canvas, manager.ClickQuestButton, true, true).gameObject;
        // The alarm badge is a hidden child of its button.
        Set(manager, "quest_alram_obj", Image("Alarm_Quest", quest, "Alarm", false).gameObject);
        GameObject attendance = Button("Btn_Attendance", canvas, manager.ClickAttendanceButton, true, true).gameObject;
        Set(manager, "attendance_alram_obj", Image("Alarm_Attendance", attendance, "Alarm", false).gameObject);
        Button("Btn_Achievement", canvas, manager.ClickAchievementbutton, true, true);
        Button("Btn_Option", canvas, manager.ClickOptionButton, true, true);

        // The shop comes before the ask popup, which takes it, and the popup comes before the
        // option panel, which takes the popup.
        Shop shop = Shop(canvas);
        Set(manager, "shop_panel", shop.gameObject);
        Set(manager, "quest_panel", QuestPanel(canvas));
        Set(manager, "attendance_panel", AttendancePanel(canvas));
        UI_AskPopup ask = AskPopup(canvas, shop);
        Set(manager, "option_panel", OptionPanel(canvas, ask));
        Set(manager, "uI_askPopup", ask);
        Set(manager, "stage_scrollRect", stageScrollRect);
        Set(manager, "stages", stages);
        BackKey(manager);
    }

    // "Stage_NN": lock and open looks, the info panel with its entrance button, and the "Open"
    // animation whose events sound the unlock and then open the stage.
    private static Stage MapStage(int number, GameObject content, StageSelectSceneManager manager)
    {
        string nn = number.ToString("D2");
        // Built with no listener because the Stage component does not exist yet; ClickButton is
        // added once it does.
        Button button = Button("Stage_" + nn, content, null, true, true);
        GameObject go = button.gameObject;
        // Buttons stack down 197 units apart: Stage_01 at y 0, Stage_02 at -197, Stage_13 at
        // -2364.
        go.transform.localPosition = new Vector3(0, -197 * (number - 1), 0);
        Animator animator = go.AddComponent<Animator>();
        Stage stage = go.AddComponent<Stage>();
        button.onClick.AddListener(stage.ClickButton);
        // The lock look starts shown and the open look hidden.
        GameObject lockPanel = Image("Lock_" + nn, go, "Stage_lock").gameObject;
        GameObject openPanel = Image("Open_" + nn, go, "Stage_open", false).gameObject;

        // StageInfo.Awake: child 0 is the entrance image, whose child 0 is its pulsing text.
        StageInfo info = Panel<StageInfo>("StageInfo_" + nn, go);
        // Added first so it is child 0 of the info panel, as StageInfo.Awake needs; the title
        // comes after it. The button starts hidden.
        GameObject enter = Button("Btn_Enter_" + nn, info.gameObject, stage.ClickEntranceButton, false).gameObject;
        // EnterText is the button's only child, so it is its child 0.
        Image("EnterText_" + nn, enter, "EnterText");
        Text("StageTitle_" + nn, info.gameObject, "Stage " + number);

        Set(stage, "stageNum", number);
        Set(stage, "lock_panel", lockPanel);
        Set(stage, "open_panel", openPanel);
        Set(stage, "stageInfo", info);
        Set(stage, "manager", manager);
        Set(stage, "unlock_audioClip", Clip("StageUnlock"));
        animator.AddEvent("Open", 0.5f, "PlayUnlockEffectSound");
        animator.AddEvent("Open", 1.0f, "ChangeToOpenState");
        return stage;
    }

    // One row per quest type: its name, "progress/goal" and a reward button.
    private static GameObject QuestPanel(GameObject canvas)
    {
        UI_Quest quest = Panel<UI_Quest>("Panel_Quest", canvas);
        // One row for each value of QuestType, whatever its number.
        int count = System.Enum.GetValues(typeof(QuestInfo.QuestType)).Length;
        Text[] texts = new Text[count];
        Button[] buttons = new Button[count];
        for (int i = 0; i < count; ++i)
        {
            // Copied for the closure, as in RegisterAll; reward buttons pass this 0-based index
            // while the names use i+1.
            int index = i;
            string nn = (i + 1).ToString("D2");
            // Row i is labelled with the QuestType of value i+1: row 01 shows value 1's name, and
            // a value with no name prints as its number.
            Text("QuestName_" + nn, quest.gameObject, ((QuestInfo.QuestType)(i + 1)).ToString());
            texts[i] = Text("QuestProgress_" + nn, quest.gameObject);
            buttons[i] = Button("Btn_QuestReward_" + nn, quest.gameObject, () => quest.ClickRewardButton(index));
        }
        Button("Btn_QuestClose", quest.gameObject, quest.Close);
        Set(quest, "progress_texts", texts);
        Set(quest, "reward_buttons", buttons);
        return quest.gameObject;
    }

    // Seven day buttons; child 0 of each marks today, child 1 a received reward.
    private static GameObject AttendancePanel(GameObject canvas)
    {
        UI_Attendance attendance = Panel<UI_Attendance>("Panel_Attendance", canvas);
        Button[] buttons = new Button[7];
        for (int i = 0; i < buttons.Length; ++i)
        {
            // Days run from 1: buttons[0] is day 1, and its button passes 1 to ClickRewardButton.
            int day = i + 1;
            buttons[i] = Button("Btn_Day_" + day, attendance.gameObject, () => attendance.ClickRewardButton(day));
            // Added in this order so Today is child 0 and Received is child 1.
            Image("Today_" + day, buttons[i].gameObject, "Attendance_today", false);
            Image("Received_" + day, buttons[i].gameObject, "Attendance_received", false);
        }
        Button("Btn_AttendanceClose", attendance.gameObject, attendance.Close);
        Set(attendance, "reward_buttons", buttons);
        return attendance.gameObject;
    }

    // Three tabs at points 0 (game info), 1 (language) and 2 (sound, the open one).
    private static GameObject OptionPanel(GameObject canvas, UI_AskPopup ask)
    {
        UI_Option option = Panel<UI_Option>("Panel_Option", canvas);
        GameObject go = option.gameObject;
        Button gameInfoTab = Button("Btn_GameInfoTab", go, option.ClickGameInfoTap);
        gameInfoTab.transform.localPosition = new Vector3(-380, 0, 0);
        Button languageTab = Button("Btn_LanguageTab", go, option.ClickLanguageTap);
        // The language tab sits at -190, and the sound tab stays at x 0, the default.
        languageTab.transform.localPosition = new Vector3(-190, 0, 0);
        Button soundTab = Button("Btn_SoundTab", go, option.ClickSoundTap);
        // The sound tab is the open one, so it starts not interactable and its panel active, while
        // the game info and language panels start inactive.
        soundTab.interactable = false;
        Set(option, "leftTempTap_image", Image("LeftTempTap", go, null, false));
        Set(option, "rightTempTap_image", Image("RightTempTap", go, null, false));

        GameObject sound = Obj("SoundPanel", go);
        SoundButtons(option, sound, ask);

        GameObject gameInfo = Obj("GameInfoPanel", go, false);
        Button("Btn_Credit", gameInfo, option.ClickCreditButton);
        Button("Btn_Privacy", gameInfo, option.ClickPrivacyPolicyButton);
        Button("Btn_MoreGame", gameInfo, option.ClickMoreGameButton);
        Button("Btn_Mail", gameInfo, option.ClickMailButton);
        Button("Btn_Facebook", gameInfo, option.ClickFacebookButton);
        // The credit panel is a sibling of the tab panels, not a child of GameInfoPanel, so hiding
        // game info does not hide it.
        GameObject credit = Image("CreditPanel", go, "Credit", false).gameObject;
        Button("Btn_CreditClose", credit, option.ClickCreditCloseButton);

        GameObject language = Obj("LanguagePanel", go, false);
        Button[] languageButtons = new Button[10];
        for (int i = 0; i < languageButtons.Length; ++i)
        {
            int index = i;
            // Buttons are named by casting the index to Language: Btn_Lang_ plus the name of value
            // i, or the number if no value i exists.
            languageButtons[i] = Button("Btn_Lang_" + (Language)i, language, () => option.ClickLanguageButton(index));
        }
        Button("Btn_OptionClose", go, option.Close);

        Set(option, "soundTap_button", soundTab);
        Set(option, "sound_panel", sound);
        Set(option, "gameInfoTap_button", gameInfoTab);
        Set(option, "gameInfo_panel", gameInfo);
        Set(option, "credit_panel", credit);
        Set(option, "languageTap_button", languageTab);
        Set(option, "language_panel", language);
        Set(option, "language_buttons", languageButtons);
        return go;
    }

    // UI_Setting's two sound buttons (showing "on") and its fields, shared by the options and the
    // stage's pause panel.
    public static void SoundButtons(UI_Setting setting, GameObject parent, UI_AskPopup ask)
    {
        Image bgm = Button("Btn_Bgm", parent, setting.ClickBgmButton).image;
        Image effect = Button("Btn_Effect", parent, setting.ClickEffectButton).image;
        // The buttons' default sprites Btn_Bgm and Btn_Effect are replaced, so the on fields below
        // hold the same sprite objects the buttons show.
        bgm.sprite = Sprite("Bgm_on");
        effect.sprite = Sprite("Effect_on");
        Set(setting, "bgm_button_image", bgm);
        Set(setting, "bgm_on_sprite", bgm.sprite);
        Set(setting, "bgm_off_sprite", Sprite("Bgm_off"));
        Set(setting, "effect_button_image", effect);
        Set(setting, "effect_on_sprite", effect.sprite);
        Set(setting, "effect_off_sprite", Sprite("Effect_off"));
        Set(setting, "uI_askPopup", ask);
    }
}
