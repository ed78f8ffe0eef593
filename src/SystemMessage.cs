/*
 * Shows a short message that hides itself 1.5 seconds after the latest Show; each Show replaces
 * the text and restarts that timer. Close is scheduled by its string name.
 */
using UnityEngine;
using UnityEngine.UI;

public class SystemMessage : MonoBehaviour {
    private Text message_text;

    private void Awake() {
        message_text = GetComponentInChildren<Text>();
    }

    public void Show(string text) {
        if (gameObject.activeInHierarchy == false) {
            gameObject.SetActive(true);
        }

        message_text.text = text;

        if (IsInvoking("Close")) {
            CancelInvoke("Close");
        }

        Invoke("Close", 1.5f);
    }

    public void Close() {
        gameObject.SetActive(false);
    }
}
