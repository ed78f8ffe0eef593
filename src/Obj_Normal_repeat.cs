/*
 * Handles clicks on props that switch back and forth between two states, such as cabinets, boxes,
 * switches, frames and lamps. IsCanFind gates two Stage_13 objects on item or object state. Once a
 * find is allowed, Find branches on the current scene name and the GameObject's name to play a
 * stage sound and apply side effects on affectedObjs, children or the inventory. A shared tail
 * then flips the sprite, the optional open-state collider and any hidden item, and shows the
 * object's system message. Stage branches read m_spriteRenderer.enabled before the tail flips it,
 * so they see the state from before the click.
 */
using UnityEngine;

public class Obj_Normal_repeat : Obj_ExistHidedItem
{
    [SerializeField]
    private Collider2D openState_collider2D;

    /// <summary>
    /// Only two Stage_13 objects are gated: TurnOff can be found only while affectedObjs[0] is
    /// inactive, and Cabinet_2 only while the key item is in use. Every other name, in every scene,
    /// returns true.
    /// </summary>
    protected override bool IsCanFind()
    {
        switch (LoadingSceneManager.GetCurrentSceneName())
        {
            case "Stage_13":
                if (name.Equals("TurnOff"))
                {
                    return !affectedObjs[0].gameObject.activeSelf;
                }
                else if (name.Equals("Cabinet_2"))
                {
                    return Inventory.instance.IsUsingItem("Item_key");
                }
                break;

            default:
                break;
        }

        return true;
    }

    /// <summary>
    /// When IsCanFind is false, nothing happens here: no sound and no message. A few branches
    /// return early, and those returns also skip the shared tail at the end.
    /// </summary>
    protected override void Find()
    {
        // 찾을 수 있는 상태라면
        if (IsCanFind())
        {
            // Each case matches the GameObject's name against objects in that scene. Names with no
            // branch play no sound but still reach the shared tail.
            switch (LoadingSceneManager.GetCurrentSceneName())
            {
                case "Stage_01":
                    if (name.Equals("CabinetLeft") || name.Equals("CabinetRight"))
                    {
                        // One of two sounds is chosen by the sprite state before this click. The
                        // same pattern recurs for the Stage_03 refrigerator, the Stage_04 and
                        // Stage_06 cabinets, and Cabinet_1 and Cabinet_3 on Stage_13.
                        if (!m_spriteRenderer.enabled)
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(4);
                        }
                        else
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(5);
                        }
                    }
                    else if (name.Equals("Box"))
                    {
                        AudioManager.instance.Play_Stage_SoundIndex(6);
                    }
                    break;

                case "Stage_02":
                    if (name.Equals("Box_1_2"))
                    {
                        AudioManager.instance.Play_Stage_SoundIndex(3);
                    }
                    else if (name.Equals("Drawer_3_1"))
                    {
                        AudioManager.instance.Play_Stage_SoundIndex(9);
                    }
                    break;

                case "Stage_03":
                    if (name.Equals("Refrigerator"))
                    {
                        if (!m_spriteRenderer.enabled)
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(2);
                        }
                        else
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(3);
                        }
                        // Items can be handed in only when the sprite was enabled before this
                        // click. Using the water cup or the water key frame consumes it, shows
                        // affectedObjs[1] or affectedObjs[2], and returns early, so the sprite,
                        // collider and hidden item keep their current state.
                        if (m_spriteRenderer.enabled)
                        {
                            if (Inventory.instance.IsUsingItem("Item_watercup"))
                            {
                                Inventory.instance.RemoveItem("Item_watercup");
                                affectedObjs[1].gameObject.SetActive(true);
                                return;
                            }
                            else if (Inventory.instance.IsUsingItem("Item_waterkeyframe"))
                            {
                                Inventory.instance.RemoveItem("Item_waterkeyframe");
                                affectedObjs[2].gameObject.SetActive(true);
                                return;
                            }
                        }
                        // Walks the entries from index 1; index 0 is only read as a condition.
                        // Each active entry is either swapped for another entry or has its sprite
                        // and collider set to !m_spriteRenderer.enabled, which is the state the
                        // refrigerator's own sprite takes once the tail flips it.
                        for (int i = 1; i < affectedObjs.Length; i++)
                        {
                            if (affectedObjs[i].gameObject.activeInHierarchy)
                            {
                                // A swap happens only when the sprite is currently disabled,
                                // affectedObjs[0] is active and i is 1 or 2, so affectedObjs needs
                                // at least five entries. Example: with entry 1 active, it is
                                // hidden and entry 3 shown. When the loop later reaches i = 3,
                                // that newly active entry takes the else branch and gets its
                                // sprite and collider enabled.
                                if (!m_spriteRenderer.enabled && i <= 2 && affectedObjs[0].gameObject.activeInHierarchy)
                                {
                                    affectedObjs[i].gameObject.SetActive(false);
                                    // 1번 3번, 2번 4번 켜야함
                                    affectedObjs[i + 2].gameObject.SetActive(true);
                                }
                                else
                                {
                                    affectedObjs[i].EnableSprite(!m_spriteRenderer.enabled);
                                    affectedObjs[i].EnableCollider(!m_spriteRenderer.enabled);
                                }
                            }
                        }
                    }
                    else if (name.Equals("Sink"))
                    {
                        // The first child drives two phases. While it is inactive, a click plays
                        // sound 5 and the else branch below activates it. Once it is active, later
                        // clicks convert the item in use (cup to water cup, or key frame to water
                        // key frame) and play sound 6.
                        if (!transform.GetChild(0).gameObject.activeSelf)
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(5);
                        }
                        if (transform.GetChild(0).gameObject.activeInHierarchy)
                        {
                            if (Inventory.instance.IsUsingItem("Item_cup"))
                            {
                                AudioManager.instance.Play_Stage_SoundIndex(6);
                                Inventory.instance.RemoveItem("Item_cup");
                                Inventory.instance.AddItem("Item_watercup", true, true);
                            }
                            else if (Inventory.instance.IsUsingItem("Item_keyframe"))
                            {
                                AudioManager.instance.Play_Stage_SoundIndex(6);
                                Inventory.instance.RemoveItem("Item_keyframe");
                                Inventory.instance.AddItem("Item_waterkeyframe", true, true);
                            }
                        }
                        else
                        {
                            transform.GetChild(0).gameObject.SetActive(true);
                        }
                    }
                    break;

                case "Stage_04":
                    if (name.Equals("Cabinet_left") || name.Equals("Cabinet_right"))
                    {
                        if (!m_spriteRenderer.enabled)
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(2);
                        }
                        else
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(3);
                        }
                    }
                    else if (name.Equals("Box") || name.Equals("Box 2"))
                    {
                        AudioManager.instance.Play_Stage_SoundIndex(4);
                    }

                    break;

                case "Stage_05":
                    if (name.Equals("Switch"))
                    {
                        AudioManager.instance.Play_Stage_SoundIndex(7);
                        // Switch turns affectedObjs[0] on or off with each click. Switch2 instead
                        // sends a ShowLight message to that object, so a component there is
                        // expected to define ShowLight.
                        affectedObjs[0].gameObject.SetActive(!affectedObjs[0].gameObject.activeInHierarchy);
                    }
                    else if (name.Equals("Switch2"))
                    {
                        AudioManager.instance.Play_Stage_SoundIndex(7);
                        affectedObjs[0].SendMessage("ShowLight");
                    }
                    else if (name.Equals("MedicineCart"))
                    {
                        AudioManager.instance.Play_Stage_SoundIndex(4);
                    }
                    else if (name.Equals("Cabinet"))
                    {
                        AudioManager.instance.Play_Stage_SoundIndex(8);
                    }
                    break;

                case "Stage_06":
                    if (name.Equals("Drawer"))
                    {
                        AudioManager.instance.Play_Stage_SoundIndex(2);
                    }
                    else if (name.Equals("Box") || name.Equals("Box2"))
                    {
                        AudioManager.instance.Play_Stage_SoundIndex(5);
                    }
                    else if (name.Equals("Bible"))
                    {
                        AudioManager.instance.Play_Stage_SoundIndex(9);
                    }
                    else if (name.Equals("CabinetLeft"))
                    {
                        if (!m_spriteRenderer.enabled)
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(11);
                        }
                        else
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(12);
                        }
                    }
                    else if (name.Equals("CabinetRight"))
                    {
                        if (!m_spriteRenderer.enabled)
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(11);
                        }
                        else
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(12);
                        }
                    }
                    else if (name.Equals("Drawer2"))
                    {
                        AudioManager.instance.Play_Stage_SoundIndex(15);
                    }
                    else if (name.Equals("RustLocker"))
                    {
                        AudioManager.instance.Play_Stage_SoundIndex(8);
                    }
                    break;

                case "Stage_07":
                    if (name.Equals("Handle"))
                    {
                        // Handle plays no sound; it only toggles the active state of its second
                        // child.
                        transform.GetChild(1).gameObject.SetActive(!transform.GetChild(1).gameObject.activeInHierarchy);
                    }
                    else if (name.Equals("Box") || name.Equals("Box2") || name.Equals("PinkBox") || name.Equals("PinkBox2"))
                    {
                        AudioManager.instance.Play_Stage_SoundIndex(0);
                    }
                    break;

                case "Stage_08":
                    if (name.Equals("Swiich"))
                    {
                        AudioManager.instance.Play_Stage_SoundIndex(1);
                        // Swiich forwards the click to affectedObjs[0] as an OnSwitch message.
                        affectedObjs[0].SendMessage("OnSwitch");
                    }
                    else if (name.Equals("Button"))
                    {
                        // Button plays sound 6 when it is about to turn affectedObjs[0] on, and
                        // stops the stage sound when it is about to turn it off. It decides from
                        // the state before the toggle below.
                        if (!affectedObjs[0].gameObject.activeSelf)
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(6);
                        }
                        else
                        {
                            AudioManager.instance.Stop_StageSound();
                        }
                        affectedObjs[0].gameObject.SetActive(!affectedObjs[0].gameObject.activeInHierarchy);
                        // The entries from index 1 onward are toggled only while affectedObjs[2]
                        // still exists, so on each press they all flip together.
                        if (affectedObjs[2].IsExist())
                        {
                            for (int i = 1; i < affectedObjs.Length; i++)
                            {
                                affectedObjs[i].gameObject.SetActive(!affectedObjs[i].gameObject.activeInHierarchy);
                            }
                        }
                    }
                    else if (name.Equals("Bible"))
                    {
                        AudioManager.instance.Play_Stage_SoundIndex(4);
                    }
                    break;

                case "Stage_09":
                    if (name.Equals("DeskOpen"))
                    {
                        AudioManager.instance.Play_Stage_SoundIndex(3);
                    }
                    break;

                case "Stage_10":
                    if (name.Contains("Frame"))
                    {
                        // Each click turns the frame 90 degrees clockwise. Example: after one
                        // click Unity reports z as 270, so 360 - 270 = 90 matches frame 1; frame 0
                        // compares z directly because 360 - 0 would give 360. Readings are
                        // rounded, as Unity may report 269.99 for 270 or 359.99 for 0.
                        transform.Rotate(0, 0, -90);
                        // Only a frame that holds references runs the check: it compares the
                        // angles of affectedObjs[0] to [3] and, if all four match, opens
                        // affectedObjs[4]. Frames without references only rotate. The rotation
                        // above has already happened, so this frame's new angle counts. Each
                        // mismatch returns early and skips the shared tail.
                        if (affectedObjs.Length > 0)
                        {
                            if (Mathf.RoundToInt(affectedObjs[0].transform.localEulerAngles.z) % 360 != 0)
                            {
                                return;
                            }
                            if (360 - Mathf.RoundToInt(affectedObjs[1].transform.localEulerAngles.z) != 90)
                            {
                                return;
                            }
                            if (360 - Mathf.RoundToInt(affectedObjs[2].transform.localEulerAngles.z) != 180)
                            {
                                return;
                            }
                            if (360 - Mathf.RoundToInt(affectedObjs[3].transform.localEulerAngles.z) != 270)
                            {
                                return;
                            }

                            AudioManager.instance.Play_Stage_SoundIndex(18);
                            affectedObjs[4].SendMessage("Open");
                        }
                    }
                    else if (name.Contains("Light_"))
                    {
                        // Light_ objects pass the click on by sending a Find message to
                        // affectedObjs[0], so that object's Find runs.
                        affectedObjs[0].SendMessage("Find");
                    }
                    else if (name.Contains("Lamp") || name.Contains("Lamp_1") || name.Contains("Lamp_2"))
                    {
                        AudioManager.instance.Play_Stage_SoundIndex(15);
                        // Each click subtracts 30 degrees from z, and the check below wraps the
                        // result. Unity reports z in the 0 to 360 range. Tracing from 0: 0 - 30
                        // gives -30, which reads as 330 next time. Then 330 is above 325 and 300
                        // is below it, so value becomes 30. Then 30 - 30 gives 0. The lamp cycles
                        // through 0, -30 and 30.
                        float value = transform.localEulerAngles.z - 30.0f;
                        if (transform.localEulerAngles.z  > 325.0f && value < 325.0f)
                        {
                            value = 30.0f;
                        }
                        transform.localEulerAngles = new Vector3(0, 0, value);
                    }
                    else if (name.Equals("Box"))
                    {
                        AudioManager.instance.Play_Stage_SoundIndex(3);
                    }
                    else if (name.Equals("PhotoFrame"))
                    {
                        AudioManager.instance.Play_Stage_SoundIndex(4);
                    }
                    else if (name.Equals("ChestLeft") || name.Equals("ChestRight"))
                    {
                        AudioManager.instance.Play_Stage_SoundIndex(6);
                    }
                    else if (name.Equals("GreenChest"))
                    {
                        AudioManager.instance.Play_Stage_SoundIndex(6);
                    }

                    break;

                case "Stage_11":
                    if (name.Equals("IndusrtyRefrigerator"))
                    {
                        AudioManager.instance.Play_Stage_SoundIndex(0);
                    }
                    else if (name.Equals("Box"))
                    {
                        AudioManager.instance.Play_Stage_SoundIndex(1);
                    }
                    else if (name.Equals("brownChest"))
                    {
                        AudioManager.instance.Play_Stage_SoundIndex(8);
                    }

                    break;

                case "Stage_12":
                    if (name.Equals("Book"))
                    {
                        AudioManager.instance.Play_Stage_SoundIndex(5);
                    }
                    else if (name.Equals("greenChest"))
                    {
                        AudioManager.instance.Play_Stage_SoundIndex(17);
                    }
                    break;

                case "Stage_13":
                    if (name.Equals("Cabinet_1") || name.Equals("Cabinet_3"))
                    {
                        if (!m_spriteRenderer.enabled)
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(0);
                        }
                        else
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(1);
                        }
                    }
                    else if (name.Equals("Medicine"))
                    {
                        AudioManager.instance.Play_Stage_SoundIndex(2);
                    }
                    else if (name.Equals("TurnOff"))
                    {
                        AudioManager.instance.Play_Stage_SoundIndex(5);
                    }
                    else if (name.Equals("Drawer"))
                    {
                        AudioManager.instance.Play_Stage_SoundIndex(8);
                    }
                    else if (name.Equals("Drawer04"))
                    {
                        AudioManager.instance.Play_Stage_SoundIndex(9);
                    }
                    else if (name.Equals("Bible"))
                    {
                        AudioManager.instance.Play_Stage_SoundIndex(12);
                    }
                    else if (name.Equals("Box"))
                    {
                        AudioManager.instance.Play_Stage_SoundIndex(13);
                    }
                    break;

                default:
                    break;
            }

            // 스프라이트를 바꿔야 할 경우
            if (IsCanEnableSprite())
            {
                // The sprite flips only when IsCanEnableSprite allows it.
                EnableSprite(!m_spriteRenderer.enabled);
            }

            // The open-state collider, if one is assigned, flips on every allowed find, whether or
            // not the sprite flipped above.
            if (openState_collider2D != null)
            {
                openState_collider2D.enabled = !openState_collider2D.enabled;
            }

            // The hidden item toggles on each find: it is shown if currently hidden and hidden if
            // currently shown.
            if (IsExistHidedItem())
            {
                ShowHidedItem(!IsShowingHidedItem());
            }

            // Passes true, as the found path of Obj_SwitchOff does; that class passes false when
            // the object cannot be found.
            if (ObjDataBase.instance.IsExistMessage(name, true))
            {
                UIManager.instance.ShowSystemMessage(ObjDataBase.instance.GetMessage(name));
            }
        }
    }
}
