/*
 * Shows a two-button question popup. Its text comes from AskPopupManager or from the caller, and
 * it stores one callback per button to run on click. For the shield, hint and god-hand types it
 * also swaps the background and shows how many the player owns. For those types the first button
 * spends one unit and closes, or, when none is left, opens the shop on that item instead. Button
 * sprites and the coin panel are switched according to the popup type.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_AskPopup : UI
{
	[SerializeField]
	private Text ask_text;

	[SerializeField]
	private Image[] buttonImages;

	[SerializeField]
	private Sprite[] buttonColor_sprites;

	[Header("Open Hint For Puzzle")]
	[SerializeField]
	private Text silverCoin_text;

	[SerializeField]
	private Sprite openHint_sprite;

	[SerializeField]
	private Sprite[] ItemUseBG_sprites;

	[SerializeField]
	private Image BG_Image;

	[SerializeField]
	private Text ItemCount_text;

	[SerializeField]
	private GameObject m_ShopPopup = null;

	[SerializeField]
	private Shop m_ShopButton = null;

    /// <summary>
    /// The type of the popup currently shown; ClickFirstButton and Get_UseItemCount branch on it.
    /// </summary>
    AskPopupType m_type;

	private event vv_Handler firstButtonHandler;

	private event vv_Handler secondButtonHandler;

	public void Show(AskPopupType type, vv_Handler firstButtonHandler, vv_Handler secondButtonHandler = null)
	{
        m_type = type;
        // Each consumable type selects background 0, 1 or 2 in ItemUseBG_sprites and shows the
        // matching UserData count. Other types leave the background and count text as they were.
        if (type == AskPopupType.useShield)
        {
            AudioManager.instance.Play_ItemPopup_Sound();

            BG_Image.sprite = ItemUseBG_sprites[0];
            ItemCount_text.text = UserData.shield.ToString();
        }
        else if (type == AskPopupType.useHint)
        {
            AudioManager.instance.Play_ItemPopup_Sound();

            BG_Image.sprite = ItemUseBG_sprites[1];
            ItemCount_text.text = UserData.sherlock.ToString();
        }
        else if(type == AskPopupType.useGodHand)
        {
            AudioManager.instance.Play_ItemPopup_Sound();

            BG_Image.sprite = ItemUseBG_sprites[2];
            ItemCount_text.text = UserData.godHand.ToString();
        }

        gameObject.SetActive(true);
		SetAskText(type);
		// The handlers replace earlier ones. A null second handler means the second button only
		// closes the popup.
		this.firstButtonHandler = firstButtonHandler;
		this.secondButtonHandler = secondButtonHandler;
		ChangeButtonImageForAskPopuptype(type);
	}

	/// <summary>
	/// Same as the other overload, except that the caller supplies the text instead of using the
	/// loaded message for the type.
	/// </summary>
	public void Show(AskPopupType type, string asktext, vv_Handler firstButtonHandler, vv_Handler secondButtonHandler = null)
	{
        m_type = type;
        if (type == AskPopupType.useShield)
        {
            AudioManager.instance.Play_ItemPopup_Sound();

            BG_Image.sprite = ItemUseBG_sprites[0];
            ItemCount_text.text = UserData.shield.ToString();
        }
        else if (type == AskPopupType.useHint)
        {
            AudioManager.instance.Play_ItemPopup_Sound();

            BG_Image.sprite = ItemUseBG_sprites[1];
            ItemCount_text.text = UserData.sherlock.ToString();
        }
        else if (type == AskPopupType.useGodHand)
        {
            AudioManager.instance.Play_ItemPopup_Sound();

            BG_Image.sprite = ItemUseBG_sprites[2];
            ItemCount_text.text = UserData.godHand.ToString();
        }

        gameObject.SetActive(true);
		ask_text.text = asktext;
		this.firstButtonHandler = firstButtonHandler;
		this.secondButtonHandler = secondButtonHandler;
		ChangeButtonImageForAskPopuptype(type);
	}

	private void SetAskText(AskPopupType type)
	{
		AskPopupMessage msg = AskPopupManager.GetAskPopupMessage(type);
		ask_text.text = msg.text;
	}

	public void ClickFirstButton()
	{
        if (firstButtonHandler != null)
        {
            // The first handler runs before the count is checked or spent, so it fires even when
            // the popup then switches to the shop.
            firstButtonHandler();
        }

        if (m_type == AskPopupType.useShield || m_type == AskPopupType.useGodHand || m_type == AskPopupType.useHint)
        {
            // When a unit is available, one is spent and the popup closes. With none owned, the
            // popup stays open and the shop opens on its item tab at the matching item.
            if (Get_UseItemCount())
                Close();
            else
            {
                m_ShopPopup.SetActive(true);
                m_ShopButton.ClickItemTap();

                if (m_type == AskPopupType.useShield)
                {
                    m_ShopButton.Set_Shield();
                }
                else if (m_type == AskPopupType.useGodHand)
                {
                    m_ShopButton.Set_GodHand();
                }
                else if (m_type == AskPopupType.useHint)
                {
                    m_ShopButton.Set_Hint();
                }
            }
            return;
        }
        Close();
    }

	public void ClickSecondButton()
	{
		if (secondButtonHandler != null)
		{
			secondButtonHandler();
		}
        Close();
    }
    
    /// <summary>
    /// Returns whether the current type has at least one unit. With _isUse true (the default) it
    /// also subtracts one and refreshes the label. Types other than the three consumables always
    /// return false. Example: with shield at 1, a call returns true and leaves 0, and the next call
    /// returns false.
    /// </summary>
    public bool Get_UseItemCount(bool _isUse = true)
    {
        if (m_type == AskPopupType.useShield)
        {
            if (UserData.shield > 0)
            {
                if (_isUse == true)
                {
                    --UserData.shield;
                    ItemCount_text.text = UserData.shield.ToString();
                }

                return true;
            }
        }
        else if (m_type == AskPopupType.useGodHand)
        {
            if (UserData.godHand > 0)
            {
                if (_isUse == true)
                {
                    --UserData.godHand;
                    ItemCount_text.text = UserData.godHand.ToString();
                }

                return true;
            }
        }
        else if (m_type == AskPopupType.useHint)
        {
            if (UserData.sherlock > 0)
            {
                if (_isUse == true)
                {
                    --UserData.sherlock;
                    ItemCount_text.text = UserData.sherlock.ToString();
                }

                return true;
            }
        }

        return false;
    }

	private void ChangeButtonImageForAskPopuptype(AskPopupType type)
	{
		if (silverCoin_text != null)
		{
			// The coin panel is the parent of the coin text, and it is shown only for openHint.
			silverCoin_text.transform.parent.gameObject.SetActive(type == AskPopupType.openHint);
		}

		// Each branch sets the sprite of only one button. A sprite changed for one type stays
		// until a later branch sets that same button again.
		if (type == AskPopupType.quit)
		{
			buttonImages[1].sprite = buttonColor_sprites[1];
		}
		else if (type == AskPopupType.openHint)
		{
			buttonImages[0].sprite = openHint_sprite;
		}
		else
		{
			buttonImages[0].sprite = buttonColor_sprites[0];
		}
	}

	private void UpdateCoinCount()
	{
		silverCoin_text.text = UserData.coin.ToString();
	}
}
