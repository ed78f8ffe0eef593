/*
 * Keeps a static, ordered list of UI objects currently shown, so the most recently registered one
 * can be hidden first. UI adds itself in OnEnable and removes itself in OnDisable, so hiding the
 * last entry also removes it from the list. Because the list is static it outlives scene loads,
 * and StageSelectSceneManager clears it in Start.
 */
using System.Collections.Generic;
using UnityEngine;

public static class BackButtonController {
    private static List<GameObject> showing_ui_obj = new List<GameObject>();

    public static void Init() {
        showing_ui_obj.Clear();
    }

    public static bool IsExistRegisteredShowingUI() {
        return showing_ui_obj.Count > 0;
    }

    public static void RegistShowingUIObj(GameObject gameObject) {
        showing_ui_obj.Add(gameObject);
    }

    public static void RemoveShowingUIObj(GameObject gameObject) {
        if(showing_ui_obj.Contains(gameObject)) {
            showing_ui_obj.Remove(gameObject);
        }
    }

    public static void CloseCurrentShowingUI() {
        if(showing_ui_obj.Count > 0) {
            showing_ui_obj[showing_ui_obj.Count - 1].SetActive(false);
        }
    }
}
