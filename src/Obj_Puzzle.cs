/*
 * Opens a Puzzle panel when found and applies the puzzle's reward when it is solved. Start
 * connects the panel, which loads this object's solution by name. Find checks IsExist and the item
 * gate in IsCanFind, then plays a sound and calls puzzle.Show. When the gate fails, Find shows the
 * can't-find message instead and, for the spider web, switches to the Dead state. Puzzle.Success
 * calls back SuccessPuzzle, which reveals the sprite and hidden item and triggers per-scene
 * effects on affectedObjs.
 */
using UnityEngine;

// 퍼즐 상호작용 오브젝트 script
public class Obj_Puzzle : Obj_ExistHidedItem
{
    /// <summary>
    /// Panel that runs this object's puzzle; Start dereferences it, so it has to be assigned.
    /// </summary>
    [SerializeField]
    private Puzzle puzzle;
    /// <summary>
    /// Used only by MirrorLocker on Stage_10: entry 0's SpriteRenderer state and entry 1's active
    /// flag decide which entry is shown.
    /// </summary>
    [SerializeField]
    private GameObject[] m_CheckObjs;

    private void Start()
    {
        puzzle.Connect(this);
    }

    /// <summary>
    /// Three puzzles need a specific item in use before they open; every other puzzle is always
    /// findable.
    /// </summary>
    protected override bool IsCanFind()
    {
        switch (LoadingSceneManager.GetCurrentSceneName())
        {
            case "Stage_02":
                if (name.Equals("TimeBomb"))
                {
                    return Inventory.instance.IsUsingItem("Item_nipper");
                }
                break;

            case "Stage_07":
                if (name.Equals("SpiderWeb"))
                {
                    return Inventory.instance.IsUsingItem("Item_fireCandlePaper");
                }
                break;

            case "Stage_09":
                if (name.Equals("SmallLocker"))
                {
                    return Inventory.instance.IsUsingItem("Item_stethoScope");
                }
                break;

            default:
                break;
        }

        return true;
    }

    protected override void Find()
    {
        if (IsExist())
        {
            // 찾을 수 있는 상태라면
            if (IsCanFind())
            {
                switch (LoadingSceneManager.GetCurrentSceneName())
                {
                    case "Stage_05":
                        if (name.Equals("RustsLocker"))
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(0);
                        }
                        break;

                    case "Stage_07":
                        if (name.Equals("SpiderWeb"))
                        {
                            // The candle paper is consumed as soon as the spider web puzzle opens,
                            // before it is solved.
                            Inventory.instance.RemoveItem("Item_fireCandlePaper");
                        }
                        break;

                    case "Stage_09":
                        if (name.Equals("SmallLocker"))
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(2);
                        }
                        else if (name.Equals("AluminiumLocker"))
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(4);
                        }
                        break;
                    case "Stage_10":
                        if (name.Equals("MagicSquareFrame"))
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(5);
                        }
                        break;

                    default:
                        break;
                }
                // Show activates the panel in Play state; a correct answer later comes back
                // through SuccessPuzzle.
                puzzle.Show();
            }
            // 찾을 수 없는 상태라면
            else
            {
                // Passes false for the message shown when the object cannot be found yet.
                if (ObjDataBase.instance.IsExistMessage(name, false))
                {
                    UIManager.instance.ShowSystemMessage(ObjDataBase.instance.GetMessage(name));
                }


                // 구체적으로 필요한 아이템을 사용하지 않았을 때 추가적인 이펙트
                switch (LoadingSceneManager.GetCurrentSceneName())
                {
                    case "Stage_07":
                        if (name.Equals("SpiderWeb"))
                        {
                            // Without the candle paper in use, the spider web's first child is
                            // activated and the game switches to the Dead state.
                            transform.GetChild(0).gameObject.SetActive(true);
                            GameController.instance.ChangeGameState(GameState.Dead);
                        }
                        break;

                    default:
                        break;
                }
            }
        }
    }

    // 퍼즐 해결
    public void SuccessPuzzle()
    {
        // PianoPuzzle은 콜라이더 off 필요 X
        if (!name.Equals("PianoPuzzle"))
        {
            m_collider2D.enabled = false;
        }
        // The sprite is forced on rather than toggled, so solving always leaves it visible.
        // SpiderWeb is the exception and turns it off again below.
        EnableSprite(true);

        if (IsExistHidedItem())
        {
            ShowHidedItem(true);
        }

        switch (LoadingSceneManager.GetCurrentSceneName())
        {
            case "Stage_04":
                if (name.Equals("ElecDoor"))
                {
                    affectedObjs[0].SendMessage("Open");
                }
                break;

            case "Stage_07":
                if (name.Equals("SpiderWeb"))
                {
                    // SpiderWeb hides its sprite and its first child, and shows its second child
                    // instead.
                    EnableSprite(false);
                    transform.GetChild(0).gameObject.SetActive(false);
                    transform.GetChild(1).gameObject.SetActive(true);
                }
                else if (name.Equals("PuzzleBox_open"))
                {
                    AudioManager.instance.Play_Stage_SoundIndex(10);
                    affectedObjs[0].SendMessage("Open");
                }
                break;

            case "Stage_08":
                if (name.Equals("PuzzleBox"))
                {
                    AudioManager.instance.Play_Stage_SoundIndex(13);
                    // PuzzleBox reveals affectedObjs[0] by enabling its SpriteRenderer directly,
                    // without changing its active state.
                    affectedObjs[0].GetComponent<SpriteRenderer>().enabled = true;
                }
                break;

            case "Stage_10":
                if (name.Equals("MagicSquareFrame"))
                {
                    affectedObjs[0].SendMessage("Open");
                }
                else if (name.Equals("ElectricBox"))
                {
                    AudioManager.instance.Play_Stage_SoundIndex(8);
                    affectedObjs[0].SendMessage("Open");
                }
                else if (name.Equals("MirrorLocker"))
                {
                    // Hides every entry, then shows exactly one. affectedObjs[1] is shown when
                    // m_CheckObjs[0]'s sprite is enabled; otherwise affectedObjs[0] is shown if
                    // m_CheckObjs[1] is active, and affectedObjs[2] if it is not. The three
                    // branches cover every combination. affectedObjs needs at least four entries.
                    for(int i = 0; i < affectedObjs.Length; ++i)
                    {
                        affectedObjs[i].gameObject.SetActive(false);
                    }

                    bool isRedButton = m_CheckObjs[0].GetComponent<SpriteRenderer>().enabled;
                    AudioManager.instance.Play_Stage_SoundIndex(18);

                    if (!isRedButton && m_CheckObjs[1].activeSelf)
                    {
                        affectedObjs[0].gameObject.SetActive(true);
                    }
                    else if (!isRedButton && !m_CheckObjs[1].activeSelf)
                    {
                        affectedObjs[2].gameObject.SetActive(true);
                    }
                    else if (isRedButton)
                    {
                        affectedObjs[1].gameObject.SetActive(true);
                    }

                    affectedObjs[3].gameObject.SetActive(false);
                }
                break;

            case "Stage_11":
                if (name.Equals("LockerLock"))
                {
                    AudioManager.instance.Play_Stage_SoundIndex(4);
                    affectedObjs[0].gameObject.SetActive(true);
                }
                else if (name.Equals("PianoPuzzle"))
                {
                    affectedObjs[0].gameObject.SetActive(true);
                }
                else if (name.Equals("OrgolPuzzle"))
                {
                    AudioManager.instance.Play_Stage_SoundIndex(7);
                    affectedObjs[0].gameObject.SetActive(true);
                }

                break;

            case "Stage_12":
                if (name.Equals("PurpleLocker"))
                {
                    AudioManager.instance.Play_Stage_SoundIndex(4);
                    affectedObjs[0].gameObject.SetActive(true);
                }

                break;

            case "Stage_13":
                if (name.Equals("TrashBox"))
                {
                    affectedObjs[0].gameObject.SetActive(true);
                }
                break;

            default:
                break;
        }
    }
}
