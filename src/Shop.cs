/*
 * Each purchase checks the price against UserData.coin, deducts it, adds one to the matching
 * counter and refreshes the coin and count texts. OnEnable always opens the ticket tab.
 * ClickItemTap reselects the last chosen item. selectedItem is not reset when the panel is shown
 * again, so the item tab reopens on the previous choice.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Coin shop: one ticket or one shield, hint (sherlock) or god hand per purchase, at the
/// inspector-set coin prices. Nothing is sold for money.
/// </summary>
public class Shop : UI
{
    private enum ShopItem { shield = 0, hint, godHand }

    [SerializeField] private GameObject ticket_panel;
    [SerializeField] private GameObject item_panel;

    [SerializeField] private Text coin_text;
    [SerializeField] private Text itemCount_text;
    // Selection markers in ShopItem order: shield, hint, god hand.
    [SerializeField] private GameObject[] itemSelect_objs;

    [Header("Price (coin)")]
    [SerializeField] private int ticket_price;
    [SerializeField] private int shield_price;
    [SerializeField] private int hint_price;
    [SerializeField] private int godHand_price;

    private ShopItem selectedItem = ShopItem.shield;

    protected override void OnEnable()
    {
        base.OnEnable();

        // Every showing starts on the ticket tab, while the kept selectedItem still decides the
        // count text.
        ClickTicketTap();
    }

    public void ClickTicketTap()
    {
        ticket_panel.SetActive(true);
        item_panel.SetActive(false);
        UpdateTexts();
    }

    public void ClickItemTap()
    {
        ticket_panel.SetActive(false);
        item_panel.SetActive(true);
        SelectItem(selectedItem);
    }

    public void Set_Shield()
    {
        SelectItem(ShopItem.shield);
    }

    public void Set_Hint()
    {
        SelectItem(ShopItem.hint);
    }

    public void Set_GodHand()
    {
        SelectItem(ShopItem.godHand);
    }

    public void ClickBuyTicket()
    {
        // Equal coins are enough: with 50 coins, a price of 50 leaves 0.
        if (UserData.coin >= ticket_price)
        {
            UserData.coin -= ticket_price;
            UserData.ticket += 1;
            UpdateTexts();
        }
    }

    public void ClickBuyItem()
    {
        int price;
        // Only shield and hint are named here, so every other value pays the god hand price.
        switch (selectedItem)
        {
            case ShopItem.shield:
                price = shield_price;
                break;
            case ShopItem.hint:
                price = hint_price;
                break;
            default:
                price = godHand_price;
                break;
        }
        // Without enough coins nothing changes and the texts are not refreshed. For example, 90
        // coins against a price of 100 leaves 90.
        if (UserData.coin < price)
        {
            return;
        }

        UserData.coin -= price;
        switch (selectedItem)
        {
            case ShopItem.shield:
                UserData.shield += 1;
                break;
            case ShopItem.hint:
                UserData.sherlock += 1;
                break;
            case ShopItem.godHand:
                UserData.godHand += 1;
                break;
        }
        UpdateTexts();
    }

    private void SelectItem(ShopItem item)
    {
        selectedItem = item;
        for (int i = 0; i < itemSelect_objs.Length; ++i)
        {
            // Lights only the marker whose index equals the enum value. For example, hint (1)
            // activates itemSelect_objs[1] and hides the rest.
            itemSelect_objs[i].SetActive(i == (int)item);
        }
        UpdateTexts();
    }

    private void UpdateTexts()
    {
        coin_text.text = UserData.coin.ToString();

        // itemCount_text is set even while the ticket tab is shown, from the last selected item.
        switch (selectedItem)
        {
            case ShopItem.shield:
                itemCount_text.text = UserData.shield.ToString();
                break;
            case ShopItem.hint:
                itemCount_text.text = UserData.sherlock.ToString();
                break;
            case ShopItem.godHand:
                itemCount_text.text = UserData.godHand.ToString();
                break;
        }
    }
}
