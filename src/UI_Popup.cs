using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Panel opened by an Obj_Popup. It shows the popup text of the connected object's name, when the
/// data has one, and reports closing back to the object.
/// </summary>
public class UI_Popup : UI
{
    [SerializeField]
    private Text popup_text;

    private Obj_Popup connectedObj_popup;

    public void Connect(Obj_Popup obj_popup)
    {
        connectedObj_popup = obj_popup;
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        if (connectedObj_popup != null && PuzzleDataBase.instance.IsExistPopupData(connectedObj_popup.name))
        {
            popup_text.text = PuzzleDataBase.instance.GetPopupData(connectedObj_popup.name);
        }
    }

    public override void Close()
    {
        if (IsCanClose() == false)
        {
            return;
        }

        gameObject.SetActive(false);
        connectedObj_popup.NotifyClosePopup();
    }
}
