/*
 * Shows acquired item sprites one at a time from a queue. RegistItemSprite appends a sprite and
 * starts showing if nothing is on screen. Show displays the front sprite and schedules Close 1.25
 * seconds later. Close drops that sprite, then shows the next one or hides the panel.
 * b_showingItemSprite marks that a sprite is on screen, so new registrations wait in the queue.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_AcquireItem : UI {
    private bool b_showingItemSprite;

    private Image item_image;
    private List<Sprite> itemSprite_buffer = new List<Sprite>();

    private void Awake() {
        // The first child holds the image that displays the item sprite.
        item_image = transform.GetChild(0).GetComponent<Image>();
    }

    /// <summary>
    /// Disabling drops every queued sprite and the pending auto-close.
    /// </summary>
    protected override void OnDisable() {
        base.OnDisable();

        item_image.sprite = null;
        itemSprite_buffer.Clear();
        b_showingItemSprite = false;
        CancelInvoke("Close");
        UIManager.instance.CloseSystemMessage();
    }

    public override void Close() {
        // Cancelling first means a manual Close does not leave the scheduled Close to remove a
        // second sprite.
        if(IsInvoking("Close")) {
            CancelInvoke("Close");
        }

        if(IsCanClose()) {
            b_showingItemSprite = false;

            // The front entry is the sprite just shown; Close expects at least one sprite in the
            // queue.
            itemSprite_buffer.RemoveAt(0);

            item_image.gameObject.SetActive(false);

            if(itemSprite_buffer.Count > 0) {
                Show();
            }
            else {
                gameObject.SetActive(false);
            }
        }
    }

    public void RegistItemSprite(string itemName) {
        itemSprite_buffer.Add(ItemDataBase.instance.GetItemSprite(itemName));

        if(!b_showingItemSprite) {
            Show();
        }
    }

    public void Show() {
        if(gameObject.activeInHierarchy == false) {
            // Activating the panel runs UI.OnEnable, which registers it with BackButtonController.
            gameObject.SetActive(true);
        }

        b_showingItemSprite = true;
        item_image.sprite = itemSprite_buffer[0];
        item_image.gameObject.SetActive(true);

        Invoke("Close", 1.25f);
    }
}
