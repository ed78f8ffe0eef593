/*
 * Opens a linked UI_Popup panel when the object is found, first playing a stage sound for a few
 * named objects. Start registers this object with its panel. The public NotifyClosePopup runs
 * GenerateStory when IsExistGenerateStory reports that one exists.
 */
using UnityEngine;

// 팝업 상호작용 오브젝트 script
public class Obj_Popup : Obj
{
    [SerializeField]
    private UI_Popup popup_panel;

    private void Start()
    {
        popup_panel.Connect(this);
    }

    protected override bool IsCanFind()
    {
        return true;
    }

    protected override void Find()
    {
        switch (LoadingSceneManager.GetCurrentSceneName())
        {
            case "Stage_04":
                // Using the hammer on the acid bottle switches the game to the Dead state and
                // returns before the panel opens.
                if (name.Equals("HydrochloricAcidBottle") && Inventory.instance.IsUsingItem("Item_hammer"))
                {
                    AudioManager.instance.Play_Stage_SoundIndex(10);
                    GameController.instance.ChangeGameState(GameState.Dead);
                    return;
                }
                break;

            case "Stage_09":
                if (name.Equals("ComputerScreen"))
                {
                    AudioManager.instance.Play_Stage_SoundIndex(7);
                }
                break;

            case "Stage_10":
                if (name.Equals("TvOn"))
                {
                    AudioManager.instance.Play_Stage_SoundIndex(0);
                }
                break;

            default:
                break;
        }
        popup_panel.gameObject.SetActive(true);
    }

    public void NotifyClosePopup()
    {
        // 아이템이 존재할 경우
        if (IsExistGenerateStory())
        {
            GenerateStory();
        }
    }
}
