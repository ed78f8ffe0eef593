using UnityEngine;

/// <summary>
/// The way out and the only setter of GameState.Clear: tapping clears the stage once the door is
/// open or while the item named in the inspector is in use.
/// </summary>
public class Obj_Door : Obj
{
    [SerializeField]
    private string openItem_name;

    private bool b_open = false;

    // Receiver of SendMessage("Open") from solved puzzles and objects.
    public void Open()
    {
        b_open = true;
        if (IsCanEnableSprite())
        {
            EnableSprite(true);
        }
    }

    protected override bool IsCanFind()
    {
        return b_open || (!string.IsNullOrEmpty(openItem_name) && Inventory.instance.IsUsingItem(openItem_name));
    }

    protected override void Find()
    {
        if (IsCanFind())
        {
            GameController.instance.ChangeGameState(GameState.Clear);
        }
        else if (ObjDataBase.instance.IsExistMessage(name, false))
        {
            UIManager.instance.ShowSystemMessage(ObjDataBase.instance.GetMessage(name));
        }
    }
}
