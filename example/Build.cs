// Small helpers for the scene builders: objects, UI pieces, placeholder art and sounds, and
// inspector-style field setting. Also the pieces the map and the stages share.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Each helper makes objects through Obj, and the builders pass one helper's result as the parent
/// of the next, so a scene's hierarchy follows the nesting of the calls.
/// </summary>
public static class Build
{
    /// <summary>
    /// A null parent leaves the object at the root; active false switches it off right after
    /// creation, so children attached later stay hidden with it until it is switched on.
    /// </summary>
    public static GameObject Obj(string name, GameObject parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
            go.transform.SetParent(parent.transform);
        if (!active)
            go.SetActive(false);
        return go;
    }

    public static Sprite Sprite(string name)
    {
        // The sprite carries only a name, which is all Look prints for it as sprite=NAME.
        return new Sprite { name = name };
    }

    public static Sprite[] Sprites(string prefix, int count)
    {
        Sprite[] sprites = new Sprite[count];
        // Indexes are not padded: Sprites("Portal", 7) gives Portal_0 to Portal_6, and a count of
        // 0 gives an empty array.
        for (int i = 0; i < count; ++i)
            sprites[i] = Sprite(prefix + "_" + i);
        return sprites;
    }

    public static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    public static AudioClip[] Clips(string prefix, int count)
    {
        AudioClip[] clips = new AudioClip[count];
        // Unlike Sprites, the index is padded with D2: Clips("Piano", 7) gives Piano_00 to
        // Piano_06. With count 0 the loop never runs, so a null prefix is never joined to
        // anything.
        for (int i = 0; i < count; ++i)
            clips[i] = Clip(prefix + "_" + i.ToString("D2"));
        return clips;
    }

    public static Image Image(string name, GameObject parent, string sprite, bool active = true)
    {
        Image image = Obj(name, parent, active).AddComponent<Image>();
        // A null sprite leaves the image without one, and Look then lists no sprite for it.
        if (sprite != null)
            image.sprite = Sprite(sprite);
        return image;
    }

    public static Text Text(string name, GameObject parent, string text = "", bool active = true)
    {
        Text t = Obj(name, parent, active).AddComponent<Text>();
        // Look skips the default empty text, so such an object is listed only for something else
        // it shows.
        t.text = text;
        return t;
    }

    // An Image (sprite named like the object) with a Button calling onClick; clickSound adds the
    // shared touch sound.
    public static Button Button(string name, GameObject parent, UnityAction onClick, bool active = true, bool clickSound = false)
    {
        // The sprite name equals the object name, so Btn_Shop shows the sprite Btn_Shop.
        Image image = Image(name, parent, name, active);
        Button button = image.gameObject.AddComponent<Button>();
        // A null onClick adds nothing; MapStage and the stage UI pass null and add their listeners
        // later, once the objects those listeners call exist.
        if (onClick != null)
            button.onClick.AddListener(onClick);
        if (clickSound)
            image.gameObject.AddComponent<PlayUIButtonClickSound>();
        return button;
    }

    public static SpriteRenderer Renderer(GameObject go, string sprite, bool enabled)
    {
        SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
        // The sprite is always set; enabled false hides it, so a stage object keeps its open or
        // solved look ready while it is off.
        renderer.sprite = Sprite(sprite);
        renderer.enabled = enabled;
        return renderer;
    }

    public static void Set(object target, string field, object value)
    {
        // The field is named by a string, so the compiler does not check that the target has a
        // field of that name or type.
        Host.SetField(target, field, value);
    }

    // The UI root: its size is the reference the touch point maps the screen to.
    public static GameObject Canvas()
    {
        GameObject canvas = Obj("Canvas", null);
        canvas.GetComponent<RectTransform>().sizeDelta = new Vector2(720, 1280);
        return canvas;
    }

    // A UI panel, inactive, with the enable effect set as its UI.effect_enableUI.
    public static T Panel<T>(string name, GameObject parent) where T : MonoBehaviour
    {
        // Created inactive, so each panel starts hidden until something turns it on.
        GameObject go = Obj(name, parent, false);
        Effect_EnableUI effect = go.AddComponent<Effect_EnableUI>();
        T panel = go.AddComponent<T>();
        // For a T that is not a UI the effect component is still added, but no field points to it.
        if (panel is UI)
            Set(panel, "effect_enableUI", effect);
        return panel;
    }

    public static AudioManager Audio(string bgm, string stageSounds)
    {
        // A root AudioManager with child sources Bgm and Effect; each clip field gets an empty
        // clip named for its sound.
        GameObject go = Obj("AudioManager", null);
        AudioManager audio = go.AddComponent<AudioManager>();
        // Only the Bgm source gets a clip here; the Effect source starts with none.
        AudioSource bgmSource = Obj("Bgm", go).AddComponent<AudioSource>();
        bgmSource.clip = Clip(bgm);
        Set(audio, "bgm_audioSource", bgmSource);
        Set(audio, "effect_audioSource", Obj("Effect", go).AddComponent<AudioSource>());
        Set(audio, "touchEffect_audioClip", Clip("Touch"));
        Set(audio, "enableUI_audioClip", Clip("EnableUI"));
        Set(audio, "acquireItem_audioClip", Clip("AcquireItem"));
        Set(audio, "DayReward_audioClip", Clip("DayReward"));
        Set(audio, "Start_audioClip", Clip("GameStart"));
        Set(audio, "GameOver_audioClip", Clip("GameOver"));
        Set(audio, "Inven_Button_audioClip", Clip("InvenButton"));
        Set(audio, "StageClear_audioClip", Clip("StageClear"));
        Set(audio, "ItemPopup_audioClip", Clip("ItemPopup"));
        Set(audio, "ButtonPuzzle_audioClip", Clip("ButtonPuzzle"));
        Set(audio, "ButtonPuzzle_fail_audioClip", Clip("ButtonPuzzle_fail"));
        Set(audio, "ButtonPuzzle_Success_audioClip", Clip("ButtonPuzzle_success"));
        Set(audio, "Puzzle_Clear_audioClip", Clip("PuzzleClear"));
        Set(audio, "HintPage_audioClip", Clip("HintPage"));
        Set(audio, "m_Piano_audioClip", Clips("Piano", 7));
        // The map passes null and gets an empty list; a stage passes, for example, Stage_03_Sound
        // and gets Stage_03_Sound_00 to Stage_03_Sound_19.
        Set(audio, "m_Stage_audioClipList", Clips(stageSounds, stageSounds == null ? 0 : 20));
        return audio;
    }

    public static Shop Shop(GameObject canvas)
    {
        Shop shop = Panel<Shop>("Panel_Shop", canvas);
        GameObject go = shop.gameObject;
        Image("ShopBg", go, "Shop_bg");
        Button("Btn_ShopTicketTab", go, shop.ClickTicketTap);
        Button("Btn_ShopItemTab", go, shop.ClickItemTap);
        Set(shop, "coin_text", Text("ShopCoin", go));
        // The ticket panel starts active and the item panel inactive.
        GameObject ticketPanel = Obj("ShopTicketPanel", go);
        Button("Btn_BuyTicket", ticketPanel, shop.ClickBuyTicket);
        GameObject itemPanel = Obj("ShopItemPanel", go, false);
        // Each select marker is an inactive child of its item button; itemSelect_objs keeps them
        // in the order shield 0, hint 1, god hand 2.
        GameObject[] selects = new GameObject[3];
        selects[0] = Image("Select_Shield", Button("Btn_ShopShield", itemPanel, shop.Set_Shield).gameObject, "Select", false).gameObject;
        selects[1] = Image("Select_Hint", Button("Btn_ShopHint", itemPanel, shop.Set_Hint).gameObject, "Select", false).gameObject;
        selects[2] = Image("Select_GodHand", Button("Btn_ShopGodHand", itemPanel, shop.Set_GodHand).gameObject, "Select", false).gameObject;
        Set(shop, "itemCount_text", Text("ShopItemCount", itemPanel));
        Button("Btn_BuyItem", itemPanel, shop.ClickBuyItem);
        Button("Btn_ShopClose", go, shop.Close);
        Set(shop, "ticket_panel", ticketPanel);
        Set(shop, "item_panel", itemPanel);
        Set(shop, "itemSelect_objs", selects);
        Set(shop, "ticket_price", 3);
        Set(shop, "shield_price", 3);
        Set(shop, "hint_price", 2);
        Set(shop, "godHand_price", 5);
        return shop;
    }

    public static UI_AskPopup AskPopup(GameObject canvas, Shop shop)
    {
        UI_AskPopup ask = Panel<UI_AskPopup>("Panel_AskPopup", canvas);
        GameObject go = ask.gameObject;
        Set(ask, "BG_Image", Image("AskBg", go, "AskPopup_bg"));
        Set(ask, "ask_text", Text("AskText", go));
        Set(ask, "ItemCount_text", Text("AskItemCount", go));
        // The coin box starts hidden with its amount text as a child, so the text shows only while
        // the box does.
        Image coinBox = Image("AskCoin", go, "Coin", false);
        Set(ask, "silverCoin_text", Text("AskCoinText", coinBox.gameObject));
        Button yes = Button("Btn_AskYes", go, ask.ClickFirstButton);
        Button no = Button("Btn_AskNo", go, ask.ClickSecondButton);
        // buttonImages and buttonColor_sprites run in parallel: index 0 is yes, index 1 is no.
        Set(ask, "buttonImages", new Image[] { yes.image, no.image });
        Set(ask, "buttonColor_sprites", new Sprite[] { Sprite("AskButton_yes"), Sprite("AskButton_no") });
        Set(ask, "openHint_sprite", Sprite("AskButton_openHint"));
        Set(ask, "ItemUseBG_sprites", new Sprite[] { Sprite("AskBg_shield"), Sprite("AskBg_hint"), Sprite("AskBg_godHand") });
        // The shop goes in twice, as its object and as its Shop component.
        Set(ask, "m_ShopPopup", shop.gameObject);
        Set(ask, "m_ShopButton", shop);
        return ask;
    }

    // The back key; on the map it is given the manager for the quit popup.
    public static void BackKey(StageSelectSceneManager manager)
    {
        // A root object; the stages pass null, which leaves its manager field unset.
        BackButton back = Obj("BackButton", null).AddComponent<BackButton>();
        if (manager != null)
            Set(back, "stageSelectSceneManager", manager);
    }
}
