/*
 * Drives the inventory screen: it mirrors Inventory's slots as sprites, tracks which slots are
 * selected and enables the use, combine, dismantle and observe buttons by how many items are
 * selected. Each time the screen is enabled, UpdateInfo redraws the slots, clears every selection,
 * disables the four buttons and hides all observe views. The combine and dismantle callbacks run
 * UpdateInfo again and play a sound. Observing shows a note text, a picture object or the item
 * sprite. In Stage_11 one music box item plays a five-note tune from a puzzle solution, through a
 * coroutine that mutes the BGM until it ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Inventory : UI
{
    [SerializeField]
    private Image equip_image;
    [SerializeField]
    private Image[] slot_images;
    /// <summary>
    /// Filled in Awake from the first child of each slot image. These are the per-slot selection
    /// markers, indexed like slot_images.
    /// </summary>
    private Image[] selectedSlot_images;
    [SerializeField]
    private Sprite emptySlot_sprite;
    [Header("Observe")]
    [SerializeField]
    private GameObject observe_panel;
    /// <summary>
    /// The first child of observe_panel, found in Awake; shows the sprite of observed items that
    /// are neither notes nor pictures.
    /// </summary>
    private Image observeItem_image;
    [SerializeField]
    private GameObject[] noteData_objs;
    /// <summary>
    /// Text on the first child of each note object, at the same index; a note item of id n uses
    /// index n - 1.
    /// </summary>
    private Text[] noteData_texts;
    /// <summary>
    /// Picture views for Img items; an item of id n shows entry n - 1, so ids must run from 1 to
    /// the array length.
    /// </summary>
    [SerializeField]
    private GameObject[] observeImage_objs;
    private Item observeItem;
    [Header("Buttons")]
    [SerializeField]
    private Button use_button;
    [SerializeField]
    private Button combination_button;
    [SerializeField]
    private Button dismantle_button;
    [SerializeField]
    private Button observe_button;
    [Header("Sounds")]
    [SerializeField]
    private AudioClip combine_audioClip;
    [SerializeField]
    private AudioClip dismantle_audioClip;

    /// <summary>
    /// The five digits of the music box tune, taken from the OrgolPuzzle solution by Orgol and
    /// played in order by OrgolSound.
    /// </summary>
    private int[] m_OrgolSound = new int[5];

    private void Awake()
    {
        // Awake fills these child lookups before the first OnEnable runs UpdateInfo, which reads
        // selectedSlot_images and observeItem_image.
        selectedSlot_images = new Image[slot_images.Length];
        for (int i = 0; i < selectedSlot_images.Length; ++i)
        {
            selectedSlot_images[i] = slot_images[i].transform.GetChild(0).GetComponent<Image>();
        }

        observeItem_image = observe_panel.transform.GetChild(0).GetComponent<Image>();

        noteData_texts = new Text[noteData_objs.Length];
        for (int i = 0; i < noteData_objs.Length; ++i)
        {
            noteData_texts[i] = noteData_objs[i].transform.GetChild(0).GetComponent<Text>();
        }

        // Whenever Inventory reports a change to the item in use, the equip image is hidden if
        // nothing is in use any more.
        Inventory.instance.RegisterUpdateUsingItemHandler(UpdateUsingItemInfo);
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        UpdateInfo();

        // The pause button is off while the inventory is open and is turned back on in OnDisable.
        UIManager.instance.ActivePauseButton(false);

        AdsManager.instance.ShowBanner();
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        UIManager.instance.ActivePauseButton(true);

        AdsManager.instance.HideBanner();
    }

    public override void Close()
    {
        // Returns without doing anything when the base class's IsCanClose reports false.
        if (!IsCanClose())
            return;

        // While the observe panel is open, the first Close only shuts it as a second press of the
        // observe button does: it stops any music box playback, hides the observe views and gives
        // back the buttons that observing disabled. A second Close hides the inventory.
        if (observe_panel.activeInHierarchy)
        {
            ClickObserveButton();
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    private void ActiveUseButton(bool b_active)
    {
        use_button.interactable = b_active;
    }

    private void ActiveCombinationButton(bool b_active)
    {
        combination_button.interactable = b_active;
    }

    private void ActiveDismantleButton(bool b_active)
    {
        dismantle_button.interactable = b_active;
    }

    private void ActiveObserveButton(bool b_active)
    {
        observe_button.interactable = b_active;
    }

    public void ClickSlotButton(int slot)
    {
        // Taps on empty slots change nothing here, neither selection nor buttons.
        if (Inventory.instance.IsEmptySlot(slot))
            return;

        Inventory.instance.SelectItem(slot);
        // The marker is set from the slot's state after SelectItem, not from the tap itself.
        if (Inventory.instance.IsSelectedItem(slot))
            selectedSlot_images[slot].gameObject.SetActive(true);
        else
            selectedSlot_images[slot].gameObject.SetActive(false);

        int selectItemCount = Inventory.instance.GetSelectedItem().Length;

        // Use, dismantle and observe need exactly one selected item and combine exactly two; with
        // three selected, for example, all four buttons are disabled.
        ActiveUseButton(selectItemCount == 1 ? true : false);
        ActiveCombinationButton(selectItemCount == 2 ? true : false);
        ActiveDismantleButton(selectItemCount == 1 ? true : false);
        ActiveObserveButton(selectItemCount == 1 ? true : false);
    }

    public void ClickUseButton()
    {
        // ShowEquipItem is passed as the callback that puts the used item's sprite on the equip
        // image; the inventory then hides.
        Inventory.instance.UseItem(ShowEquipItem);
        gameObject.SetActive(false);
    }

    private void ShowEquipItem()
    {
        equip_image.enabled = true;
        // The sprite is looked up by the id that Inventory now reports as in use.
        equip_image.sprite = ItemDataBase.instance.GetItemSprite(Inventory.instance.GetUsingItemId());
    }

    public void ClickCombineButton()
    {
        Inventory.instance.CombineItem(ShowCombineEffect);
    }

    public void ClickDismantleButton()
    {
        Inventory.instance.DismantleItem(ShowDismantleEffect);
    }
    
    public void ClickObserveButton()
    {
        // Acts as a toggle: a second press stops any music box playback, closes the panel and
        // hides every observe view.
        if (observe_panel.activeInHierarchy)
        {
            StopOrgolSound();
            observe_panel.SetActive(false);
            observeItem_image.gameObject.SetActive(false);

            for (int i = 0; i < noteData_objs.Length; ++i)
            {
                noteData_objs[i].SetActive(false);
            }

            for (int i = 0; i < observeImage_objs.Length; ++i)
            {
                observeImage_objs[i].SetActive(false);
            }
        }
        else
        {
            observe_panel.SetActive(true);

            // Observe is enabled only with one item selected, so the first selected item is the
            // one shown.
            observeItem = Inventory.instance.GetSelectedItem()[0];

            if (observeItem.type == ItemType.Note)
            {
                // Note ids start at 1: a note of id 3 shows noteData_objs[2] and writes
                // noteData_texts[2].
                noteData_objs[observeItem.id - 1].SetActive(true);

                switch (LoadingSceneManager.GetCurrentSceneName())
                {
                    case "Stage_11":
                        if (observeItem.name.Equals("Item_stampCandle"))
                        {
                            // For this item the text comes from the LockerLock solution instead of
                            // the note database. Integer division by 100 drops the last two digits
                            // and D2 pads to two digits, so a solution of 1234 shows 12 and 0567
                            // shows 05.
                            string lockerLockPuzzle_solution = PuzzleDataBase.instance.GetSolution("LockerLock");
                            int visionNumber = int.Parse(lockerLockPuzzle_solution);
                            visionNumber /= 100;

                            noteData_texts[observeItem.id - 1].text = string.Format("{0:D2}", visionNumber);
                        }
                        else
                            noteData_texts[observeItem.id - 1].text = ItemDataBase.instance.GetNoteData(observeItem.name);

                        break;
                    default:
                        noteData_texts[observeItem.id - 1].text = ItemDataBase.instance.GetNoteData(observeItem.name);
                        break;
                }
            }
            else if (observeItem.type == ItemType.Img)
            {
                observeImage_objs[observeItem.id - 1].SetActive(true);
            }
            else
            {
                observeItem_image.gameObject.SetActive(true);
                // Other item types show their own sprite from the item database.
                observeItem_image.sprite = ItemDataBase.instance.GetItemSprite(observeItem.id);

                switch (LoadingSceneManager.GetCurrentSceneName())
                {
                    case "Stage_11":
                        // In Stage_11, observing this item also starts the music box tune.
                        if (observeItem.name.Equals("Item_orgol2"))
                            Orgol();
                        break;
                    default:
                        break;
                }
            }
        }

        // While the panel is open, use and dismantle stay disabled; closing it enables both again.
        ActiveUseButton(!observe_panel.activeInHierarchy);
        ActiveDismantleButton(!observe_panel.activeInHierarchy);
    }

    private void UpdateUsingItemInfo()
    {
        // Only hides the equip image; showing it is left to ShowEquipItem.
        if(!Inventory.instance.IsExistUsingItem())
        {
            equip_image.enabled = false;
        }
    }

    private void UpdateInfo()
    {
        UpdateUsingItemInfo();

        // Walks Inventory.MAX_SLOT_COUNT slots, so slot_images and selectedSlot_images must hold
        // at least that many entries.
        for (int i = 0; i < Inventory.MAX_SLOT_COUNT; ++i)
        {
            if (Inventory.instance.IsEmptySlot(i))
                slot_images[i].sprite = emptySlot_sprite;
            else
                slot_images[i].sprite = ItemDataBase.instance.GetItemSprite(Inventory.instance.GetItemId(i));
        }

        // Every selection is cleared in Inventory and on screen, which is why all four buttons
        // start disabled.
        Inventory.instance.AllUnselectItem();
        for (int i = 0; i < Inventory.MAX_SLOT_COUNT; ++i)
        {
            selectedSlot_images[i].gameObject.SetActive(false);
        }

        ActiveUseButton(false);
        ActiveCombinationButton(false);
        ActiveDismantleButton(false);
        ActiveObserveButton(false);

        observe_panel.SetActive(false);
        observeItem_image.gameObject.SetActive(false);
        for (int i = 0; i < noteData_objs.Length; ++i)
        {
            noteData_objs[i].SetActive(false);
        }

        for (int i = 0; i < observeImage_objs.Length; ++i)
        {
            observeImage_objs[i].SetActive(false);
        }
    }

    private void ShowCombineEffect()
    {
        // Redraws after the inventory changed, which also drops any selection, then plays the
        // clip.
        UpdateInfo();
        AudioManager.instance.PlayEffectSound(combine_audioClip);
    }

    private void ShowDismantleEffect()
    {
        UpdateInfo();
        AudioManager.instance.PlayEffectSound(dismantle_audioClip);
    }

    /// <summary>
    /// Solution -> Piano 배열로
    /// </summary>
    private void Orgol()
    {
        string orgolPuzzle_solution = PuzzleDataBase.instance.GetSolution("OrgolPuzzle");

        // Each of the first five characters is parsed as one digit, so a solution of 31415 gives
        // 3, 1, 4, 1, 5. A shorter solution or a non-digit character makes the indexer or
        // int.Parse throw.
        m_OrgolSound[0] = int.Parse(orgolPuzzle_solution[0].ToString());
        m_OrgolSound[1] = int.Parse(orgolPuzzle_solution[1].ToString());
        m_OrgolSound[2] = int.Parse(orgolPuzzle_solution[2].ToString());
        m_OrgolSound[3] = int.Parse(orgolPuzzle_solution[3].ToString());
        m_OrgolSound[4] = int.Parse(orgolPuzzle_solution[4].ToString());
        
        // Started by name; StopOrgolSound ends it with StopAllCoroutines, which stops any
        // coroutine on this component.
        StartCoroutine("OrgolSound");
    }    

    /// <summary>
    /// Stops the music box playback, if any, and gives back the BGM it muted when UserData.onBgm
    /// is set.
    /// </summary>
    private void StopOrgolSound()
    {
        StopAllCoroutines();
        if (UserData.onBgm)
        {
            AudioManager.instance.OnBgm(true);
        }
    }

    /// <summary>
    /// Mutes the BGM, then waits one second before each of the five notes, so the tune lasts five
    /// seconds. After the last note the BGM comes back if the user has it on.
    /// </summary>
    private System.Collections.IEnumerator OrgolSound()
    {
        WaitForSeconds noteDelay = new WaitForSeconds(1.0f);

        AudioManager.instance.OnBgm(false);

        int _index = 0;
        while (true)
        {
            yield return noteDelay;

            AudioManager.instance.Play_PianoSound(m_OrgolSound[_index]);
            
            ++_index;
            if (_index == m_OrgolSound.Length)
            {
                if (UserData.onBgm)
                {
                    AudioManager.instance.OnBgm(true);
                }
                break;
            }
        }
    }
}
