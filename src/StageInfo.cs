/*
 * Info panel for a stage. Once its enable effect has finished, it shows an entrance image whose
 * text pulses in alpha until the panel is closed. TextEffect starts from OnEnable and loops while
 * b_showingEffect is set. Close clears that flag, which ends the loop and hides the entrance
 * image, and then starts the hide effect.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class StageInfo : UI {
    private bool b_showingEffect;

    private GameObject entrance_img_obj;
    private Image entranceText_img;

    private void Awake() {
        effect_enableUI = GetComponent<Effect_EnableUI>();

        entrance_img_obj = transform.GetChild(0).gameObject;
        entranceText_img = entrance_img_obj.transform.GetChild(0).GetComponent<Image>();
    }

    /// <summary>
    /// This override does not call the base OnEnable, so the panel is not registered with
    /// BackButtonController.
    /// </summary>
    protected override void OnEnable() {
        StartCoroutine(TextEffect());
    }

    public override void Close() {
        // Close does nothing while the enable or hide effect is still running.
        if (!IsCanClose()) {
            return;
        }

        b_showingEffect = false;
        effect_enableUI.Hide();
    }

    private IEnumerator TextEffect() {
        b_showingEffect = true;

        while (effect_enableUI.IsStateNone() == false) {
            yield return null;
        }

        entrance_img_obj.SetActive(true);

        while (b_showingEffect) {
            // PingPong(Time.time, 0.5) runs from 0 to 0.5 and back; doubled, that is 0 to 1, so
            // alpha swings between 0.3 and 1 once each second.
            entranceText_img.color = Color.Lerp(new Color(1, 1, 1, 0.3f), Color.white, Mathf.PingPong(Time.time, 0.5f) * 2);
            yield return null;
        }

        entrance_img_obj.SetActive(false);
    }
}
