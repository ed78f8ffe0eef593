// Builder of each "Stage_NN": camera, sound, game controller, the stage UI and two rooms with the
// example objects, plus the objects that a stage's own code names.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Build;

public static class StageScene
{
    public static void Build(int number)
    {
        string scene = "Stage_" + number.ToString("D2");
        Audio("Bgm_" + scene, scene + "_Sound");
        GameObject canvas = Canvas();

        CameraController camera = Obj("Main Camera", null).AddComponent<CameraController>();
        camera.transform.localPosition = new Vector3(0, 0, -10);
        GameController game = Obj("GameController", null).AddComponent<GameController>();
        Set(game, "cameraController", camera);
        UIManager ui = Obj("UIManager", null).AddComponent<UIManager>();

        GameObject room1 = Obj("Room_1", null);
        Renderer(room1, scene + "_Room_1", true);
        GameObject room2 = Obj("Room_2", null);
        room2.transform.localPosition = new Vector3(20, 0, 0);
        Renderer(room2, scene + "_Room_2", true);
        Set(camera, "roomCount", 2);

        // Room 1: a drawer with a rope in it, a letter, a lamp switch.
        Obj_Normal_repeat drawer = StageObj<Obj_Normal_repeat>("Drawer", room1, "Drawer_open", false);
        Set(drawer, "hidedItem_obj", Item("Item_rope", room1, false));
        Popup("Letter", room1, canvas, "Item_pendent");
        StageObj<Obj_SwitchOff>("Lamp_switch", room1, "Lamp_off", false);

        // Room 2: smoke that clears after 5 s and shows the safe, the safe's code pad hiding the
        // key, the door the key opens, a portal, a note with a random code and two loose items.
        GameObject smokeGo = Obj("Smoke", room2);
        Renderer(smokeGo, "Smoke", true);
        Obj_Smoke smoke = smokeGo.AddComponent<Obj_Smoke>();
        Obj_Puzzle safe = PuzzleObj("Safe", room2, canvas, "Item_key");
        safe.gameObject.SetActive(false);
        Set(smoke, "affectedObjs", new Obj[] { smoke, safe });
        Obj_Door door = StageObj<Obj_Door>("Door", room2, "Door_open", false);
        Set(door, "openItem_name", "Item_key");
        GameObject portal = Obj("Portal", room2);
        PortalAnimation portalAnimation = portal.AddComponent<PortalAnimation>();
        Set(portalAnimation, "m_image", Renderer(portal, "Portal_0", true));
        Set(portalAnimation, "m_sprites", Sprites("Portal", 7));
        Popup("RandomNote", room2, canvas);
        Item("Item_photo", room2, true);
        Item("Item_toolbox", room2, true);

        // Objects a stage's own code works with.
        if (number == 2)
        {
            // A time bomb whose pad opens only while the nipper is in use.
            PuzzleObj("TimeBomb", room1, canvas, null);
        }
        else if (number == 4)
        {
            // Hitting it with the hammer kills.
            Popup("HydrochloricAcidBottle", room1, canvas);
        }
        else if (number == 10)
        {
            // Four frames; a tap turns one 90 degrees clockwise. Frame_1 checks the set when
            // tapped: Frame_1 upright and Frames 2, 3 and 4 turned 1, 2 and 3 times open the door.
            Obj[] frames = new Obj[5];
            for (int i = 0; i < 4; ++i)
            {
                GameObject frame = Obj("Frame_" + (i + 1), room1);
                frame.AddComponent<Collider2D>();
                frames[i] = frame.AddComponent<Obj_Normal_repeat>();
                // Unity gives an unset list an empty one.
                Set(frames[i], "affectedObjs", new Obj[0]);
            }
            frames[4] = door;
            Set(frames[0], "affectedObjs", frames);
        }
        else if (number == 11)
        {
            // The music box plays the OrgolPuzzle code when observed; the sheet shows PianoPuzzle's.
            Item("Item_orgol2", room1, true);
            GameObject sheet = Obj("MusicSheetView", Popup("MusicSheet", room1, canvas));
            RectTransform[] notes = new RectTransform[5];
            for (int i = 0; i < notes.Length; ++i)
                notes[i] = Image("MusicNote_" + (i + 1), sheet, "MusicNote").rectTransform;
            Set(sheet.AddComponent<Observe_MusicSheet>(), "m_RectTransform", notes);
            PuzzleObj("PianoPuzzle", room1, canvas, "Item_cup", true);
            PuzzleObj("OrgolPuzzle", room2, canvas, "Item_lighter");
        }
        else if (number == 13)
        {
            // The four keys that combine in pairs, and a memo showing the TrashBox code as four
            // pictures.
            foreach (string key in new[] { "Item_yellowkey", "Item_blueKey", "Item_redKey", "Item_greenKey" })
                Item(key, room1, true);
            GameObject memo = Obj("HintMemoView", Popup("HintMemo", room1, canvas));
            Observe_Stage13Hint memoHint = memo.AddComponent<Observe_Stage13Hint>();
            Set(memoHint, "m_BG", Image("HintMemoBg", memo, null));
            Image[] pictures = new Image[4];
            for (int i = 0; i < pictures.Length; ++i)
                pictures[i] = Image("HintMemo_" + (i + 1), memo, null);
            Set(memoHint, "m_Hint", pictures);
            Set(memoHint, "m_SpriteBGList", Sprites("Stage13Hint_bg", 4));
            Set(memoHint, "m_MemoSpriteList", Sprites("Stage13Hint_memo", 9));
            Set(memoHint, "m_PdaSpriteList", Sprites("Stage13Hint_pda", 9));
            Set(memoHint, "m_PlateSpriteList", Sprites("Stage13Hint_plate", 9));
            Set(memoHint, "m_CupSpriteList", Sprites("Stage13Hint_cup", 9));
            PuzzleObj("TrashBox", room1, canvas, "Item_cup");
        }

        // Stage UI.
        GameObject buttonPanel = Obj("ButtonPanel", canvas, false);
        Image equip = Image("EquipImage", buttonPanel, null);
        equip.enabled = false;
        Button inventoryButton = Button("Btn_Inventory", buttonPanel, null, true, true);
        Button pauseButton = Button("Btn_Pause", buttonPanel, null, true, true);
        Button hintButton = Button("Btn_Hint", buttonPanel, null, true, true);
        Set(camera, "leftArrow_obj", Button("Btn_Left", buttonPanel, camera.ClickLeftArrow, false, true).gameObject);
        Set(camera, "rightArrow_obj", Button("Btn_Right", buttonPanel, camera.ClickRightArrow, false, true).gameObject);

        Shop shop = Shop(canvas);
        UI_AskPopup ask = AskPopup(canvas, shop);
        GameObject inventory = Inventory(canvas, equip);
        inventoryButton.onClick.AddListener(() => inventory.SetActive(true));
        GameObject pause = Pause(canvas, ask);
        pauseButton.onClick.AddListener(() => pause.SetActive(true));
        GameObject hint = Hints(canvas, scene, ask);
        hintButton.onClick.AddListener(() => hint.SetActive(true));

        // Story box: tapping completes or advances a line.
        GameObject story = Image("StoryBox", canvas, "StoryBox", false).gameObject;
        StoryManager storyManager = story.AddComponent<StoryManager>();
        story.AddComponent<Button>().onClick.AddListener(storyManager.ClickPanel);
        Set(story.AddComponent<PlayUIButtonClickSound2>(), "effect_audioClip", Clip("StoryClick"));
        GameObject speaker = Image("SpeakerName", story, "SpeakerName").gameObject;
        Text("SpeakerNameText", speaker);
        Set(storyManager, "speaker_name_panel", speaker);
        Set(storyManager, "speaker_data_text", Text("StoryText", story));
        Set(storyManager, "item_image", Image("StoryItemImage", story, null, false));

        // Item pop-up: child 0 is the item's image; a tap closes it.
        UI_AcquireItem acquire = Image("AcquireItem", canvas, "AcquireItem_bg", false).gameObject.AddComponent<UI_AcquireItem>();
        Image("AcquireItemImage", acquire.gameObject, null, false);
        acquire.gameObject.AddComponent<Button>().onClick.AddListener(acquire.Close);

        SystemMessage message = Image("SystemMessage", canvas, "SystemMessage_bg", false).gameObject.AddComponent<SystemMessage>();
        Text("SystemMessageText", message.gameObject);

        // Start, clear and game-over effects.
        Effect_GameStartEnd start = StartEnd("GameStart", canvas, 0);
        start.transform.GetChild(0).localPosition = new Vector3(0, 400, 0);
        Effect_GameStartEnd clear = StartEnd("GameClear", canvas, 1);
        Set(clear, "light_image", Image("GameClearLight", clear.gameObject, "GameClear_light", false));
        Effect_GameStartEnd over = StartEnd("GameOver", canvas, 2);
        Set(over, "gameOver_sprites", Sprites("GameOver", 3));
        Set(over, "uI_askPopup", ask);

        GameObject crossFade = Image("CrossFade", canvas, null, false).gameObject;
        Effect_CrossFade fade = crossFade.AddComponent<Effect_CrossFade>();
        Effect_TouchPoint touch = Image("TouchPoint", canvas, "TouchPoint", false).gameObject.AddComponent<Effect_TouchPoint>();

        Set(ui, "gameStart_effect_obj", start.gameObject);
        Set(ui, "gameClear_effect_obj", clear.gameObject);
        Set(ui, "gameOver_effect_obj", over.gameObject);
        Set(ui, "button_panel", buttonPanel);
        Set(ui, "pause_button", pauseButton.gameObject);
        Set(ui, "effect_crossFade", fade);
        Set(ui, "effect_touchPoint", touch);
        Set(ui, "uI_acquireItem", acquire);
        Set(ui, "systemMessage", message);
        Set(ui, "storyManager", storyManager);
        BackKey(null);
    }

    // "Effect_NAME" of that type (0 start, 1 clear, 2 game over) with its text image "NAMEText".
    private static Effect_GameStartEnd StartEnd(string name, GameObject canvas, int type)
    {
        GameObject go = Image("Effect_" + name, canvas, null, false).gameObject;
        Effect_GameStartEnd effect = go.AddComponent<Effect_GameStartEnd>();
        Set(effect, "type", type);
        Set(effect, "text_image", Image(name + "Text", go, name + "_text"));
        return effect;
    }

    // A tappable stage object: its sprite shows the open or solved state.
    private static T StageObj<T>(string name, GameObject room, string sprite, bool spriteOn) where T : Obj
    {
        GameObject go = Obj(name, room);
        Renderer(go, sprite, spriteOn);
        go.AddComponent<Collider2D>();
        return go.AddComponent<T>();
    }

    // An item lying in a room, named like the item.
    private static GameObject Item(string name, GameObject room, bool active)
    {
        GameObject go = StageObj<Obj_Item>(name, room, name, true).gameObject;
        go.SetActive(active);
        return go;
    }

    // An Obj_Popup with its panel "Panel_popupNAME" (text from the popup data, close button),
    // giving a story item when closed if one is named.
    private static GameObject Popup(string name, GameObject room, GameObject canvas, string storyItem = null)
    {
        Obj_Popup obj = StageObj<Obj_Popup>(name, room, name, true);
        if (storyItem != null)
            Set(obj, "storyItem_name", storyItem);
        UI_Popup popup = Panel<UI_Popup>("Panel_popup" + name, canvas);
        Image("PopupBg_" + name, popup.gameObject, "Popup_" + name);
        Set(popup, "popup_text", Text("PopupText_" + name, popup.gameObject));
        Button("Btn_" + name + "Close", popup.gameObject, popup.Close);
        Set(obj, "popup_panel", popup);
        return popup.gameObject;
    }

    // An Obj_Puzzle with its code pad; solving it shows the item it hides, if any.
    private static Obj_Puzzle PuzzleObj(string name, GameObject room, GameObject canvas, string item, bool piano = false)
    {
        Obj_Puzzle puzzle = StageObj<Obj_Puzzle>(name, room, name + "_open", false);
        if (item != null)
        {
            GameObject hided = Item(item, room, false);
            Set(puzzle, "hidedItem_obj", hided);
            Set(puzzle, "affectedObjs", new Obj[] { hided.GetComponent<Obj>() });
        }
        Set(puzzle, "puzzle", CodePad(name, canvas, piano));
        return puzzle;
    }

    // Puzzle_Button panel "Panel_puzzleNAME": digit buttons, the input shown, the result image.
    // A piano pad has keys 1 to 7, each also playing its stage sound.
    private static Puzzle_Button CodePad(string name, GameObject canvas, bool piano)
    {
        Puzzle_Button pad = Panel<Puzzle_Button>("Panel_puzzle" + name, canvas);
        Image("PuzzleBg_" + name, pad.gameObject, "Puzzle_" + name);
        Set(pad, "input_text", Text("PuzzleInput", pad.gameObject));
        PlayUIButtonClickSound3 keySound = piano ? pad.gameObject.AddComponent<PlayUIButtonClickSound3>() : null;
        for (int i = piano ? 1 : 0; i <= (piano ? 7 : 9); ++i)
        {
            int digit = i;
            Button key = Button("Btn_Num_" + i, pad.gameObject, () => pad.ClickNumberButton(digit));
            if (piano)
                key.onClick.AddListener(() => keySound.OnPointerClick(digit));
        }
        Set(pad, "result_image", Image("PuzzleResult", pad.gameObject, "Puzzle_fail", false));
        Set(pad, "success_sprite", Sprite("Puzzle_success"));
        Button("Btn_PuzzleClose", pad.gameObject, pad.Close);
        return pad;
    }

    // 25 slots (child 0: selection marker), action buttons, the observe panel with note and image
    // views (a Note's or Img's item id is its 1-based index).
    private static GameObject Inventory(GameObject canvas, Image equip)
    {
        UI_Inventory inventory = Panel<UI_Inventory>("Panel_Inventory", canvas);
        GameObject go = inventory.gameObject;
        Image[] slots = new Image[global::Inventory.MAX_SLOT_COUNT];
        for (int i = 0; i < slots.Length; ++i)
        {
            int slot = i;
            string nn = (i + 1).ToString("D2");
            slots[i] = Button("Slot_" + nn, go, () => inventory.ClickSlotButton(slot)).image;
            Image("Marker_" + nn, slots[i].gameObject, "Slot_selected", false);
        }
        Set(inventory, "use_button", Button("Btn_Use", go, inventory.ClickUseButton));
        Set(inventory, "combination_button", Button("Btn_Combine", go, inventory.ClickCombineButton));
        Set(inventory, "dismantle_button", Button("Btn_Dismantle", go, inventory.ClickDismantleButton));
        Set(inventory, "observe_button", Button("Btn_Observe", go, inventory.ClickObserveButton));
        Button("Btn_InventoryClose", go, inventory.Close);

        GameObject observe = Image("ObservePanel", go, "Observe_bg", false).gameObject;
        Image("ObserveItem", observe, null, false);
        GameObject[] notes = new GameObject[2];
        for (int i = 0; i < notes.Length; ++i)
        {
            notes[i] = Image("Note_" + (i + 1), observe, "Note_bg", false).gameObject;
            Text("NoteText_" + (i + 1), notes[i]);
        }
        // An Img item's id is its 1-based index here: Item_photo is id 3.
        GameObject[] images = new GameObject[3];
        for (int i = 0; i < images.Length; ++i)
            images[i] = Image("ObserveImage_" + (i + 1), observe, i == 2 ? "Observe_Item_photo" : "ObserveImage_" + (i + 1), false).gameObject;

        Set(inventory, "equip_image", equip);
        Set(inventory, "slot_images", slots);
        Set(inventory, "emptySlot_sprite", Sprite("Slot_empty"));
        Set(inventory, "observe_panel", observe);
        Set(inventory, "noteData_objs", notes);
        Set(inventory, "observeImage_objs", images);
        Set(inventory, "combine_audioClip", Clip("Combine"));
        Set(inventory, "dismantle_audioClip", Clip("Dismantle"));
        return go;
    }

    private static GameObject Pause(GameObject canvas, UI_AskPopup ask)
    {
        UI_Pause pause = Panel<UI_Pause>("Panel_Pause", canvas);
        Scenes.SoundButtons(pause, pause.gameObject, ask);
        Button("Btn_Home", pause.gameObject, pause.ClickHomeButton);
        Button("Btn_PauseClose", pause.gameObject, pause.Close);
        return pause.gameObject;
    }

    // Hint viewer: three tabs and three views; a view's pointer down/up read the swipe.
    private static GameObject Hints(GameObject canvas, string scene, UI_AskPopup ask)
    {
        GameObject go = Image("Panel_Hint", canvas, "Hint_bg", false).gameObject;
        UI_Magnifier magnifier = go.AddComponent<UI_Magnifier>();
        Set(magnifier, "uI_askPopup", ask);
        for (int i = 1; i <= 3; ++i)
        {
            Button tab = Button("Btn_HintTab_" + i, go, null);
            UI_HintButton hintButton = tab.gameObject.AddComponent<UI_HintButton>();
            hintButton.m_Image = tab.image;
            hintButton.m_Button_On_OffList.Add(Sprite("HintTab_" + i + "_off"));
            hintButton.m_Button_On_OffList.Add(Sprite("HintTab_" + i + "_on"));
            tab.onClick.AddListener(hintButton.Set_Button_Select);
            magnifier.m_HintButtonList.Add(hintButton);

            GameObject viewGo = Obj("HintView_" + i, go, false);
            UI_HintView view = viewGo.AddComponent<UI_HintView>();
            view.m_Image = Image("HintPage_" + i, viewGo, "Hint_locked");
            for (int page = 1; page <= 3; ++page)
                view.m_RewardHintList.Add(Sprite(scene + "_Hint" + i + "_Page" + page));
            view.m_UnlockButton = Button("Btn_Unlock_" + i, viewGo, magnifier.Use_AskPopup).gameObject;
            EventTrigger trigger = viewGo.AddComponent<EventTrigger>();
            trigger.onPointerDown.AddListener(view.Set_TouchDown);
            trigger.onPointerUp.AddListener(view.Set_TouchUp);
            magnifier.m_HintViewList.Add(view);
        }
        Button("Btn_HintClose", go, magnifier.Close);
        return go;
    }
}
