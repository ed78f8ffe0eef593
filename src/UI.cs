/*
 * Base class for panels. It registers the panel with BackButtonController while the panel is
 * active, and it refuses to close while the optional Effect_EnableUI is mid-effect. Subclasses
 * that override OnEnable or OnDisable must call the base method to keep that registration.
 */
using UnityEngine;

public class UI : MonoBehaviour {
    [SerializeField] protected Effect_EnableUI effect_enableUI;

    protected virtual void OnEnable() {
        BackButtonController.RegistShowingUIObj(this.gameObject);
    }

    protected virtual void OnDisable() {
        BackButtonController.RemoveShowingUIObj(this.gameObject);
    }

    protected bool IsCanClose() {
        if (effect_enableUI != null)
            return effect_enableUI.IsStateNone();
        else
            return true;
    }

    public virtual void Close() {
        if (IsCanClose() == false) {
            return;
        }

        gameObject.SetActive(false);
    }
}
