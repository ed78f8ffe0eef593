/*
 * On each find, flips the sprite when allowed, applies a per-scene effect, shows the found message
 * and releases whatever item the player was using. On Stage_03 the electric lines switch the game
 * to the Dead state on the can't-find path.
 */
using UnityEngine;

public class Obj_SwitchOff : Obj_ExistHidedItem
{
    [Header("GameObject Items")]
    [SerializeField]
    public GameObject[] m_affectedGameObjs;

    protected override bool IsCanFind()
    {
        return true;
    }

    protected override void Find()
    {
        if (IsExist())
        {
            // 찾을 수 있는 상태라면
            if (IsCanFind())
            {
                // 스프라이트를 바꿔야 할 경우
                if (IsCanEnableSprite())
                {
                    EnableSprite(!m_spriteRenderer.enabled);
                }

                switch (LoadingSceneManager.GetCurrentSceneName())
                {
                    case "Stage_10":
                        if (name.Equals("TurnSwitch"))
                        {
                            // Deactivating the parent also deactivates this object, but the rest
                            // of Find still runs in this call.
                            transform.parent.gameObject.SetActive(false);
                        }
                        break;

                    default:
                        break;
                }

                if (ObjDataBase.instance.IsExistMessage(name, true))
                {
                    UIManager.instance.ShowSystemMessage(ObjDataBase.instance.GetMessage(name));
                }

                // 사용중인 아이템이 있을 경우
                if (Inventory.instance.IsExistUsingItem())
                {
                    // The item in use is released after every successful find, so the player has
                    // to select it again.
                    Inventory.instance.ReleaseUsingItem();
                }
            }
            // 찾을 수 없는 상태라면
            else
            {
                switch (LoadingSceneManager.GetCurrentSceneName())
                {
                    case "Stage_03":
                        if (name.Equals("ElectricLine_left") || name.Equals("ElectricLine_right"))
                        {
                            GameController.instance.ChangeGameState(GameState.Dead);
                        }
                        break;

                    default:
                        break;
                }

                if (ObjDataBase.instance.IsExistMessage(name, false))
                {
                    UIManager.instance.ShowSystemMessage(ObjDataBase.instance.GetMessage(name));
                }
            }
        }
    }
}
