/*
 * Holds a bag of 25 slots, shared through one lazily created instance, where a slot counts as
 * empty when its item type is None. Init refills the bag with the starting items for the current
 * scene. AddItem and AddItem_noEffect fill the first empty slot, and RemoveItem clears a slot,
 * then Sort pulls later items forward so filled slots stay packed at the front. Selection flags on
 * slots feed UseItem, CombineItem and DismantleItem. usingItemSlot records the equipped slot, and
 * the handler set by RegisterUpdateUsingItemHandler runs whenever that equipment is released.
 */
using System.Collections.Generic;

public class Inventory
{
	private static Inventory _instance;

	public static readonly int MAX_SLOT_COUNT = 25;

	private Slot[] slots = new Slot[MAX_SLOT_COUNT];

	/// <summary>
	/// Index of the equipped slot, or -1 when nothing is equipped. Sort updates it so it keeps
	/// pointing at the same item as items move.
	/// </summary>
	private int usingItemSlot = -1;

	private event vv_Handler equipItemHandler;

	/// <summary>
	/// Counts the colored keys consumed by combines in Stage_13. When it reaches 4, that combine
	/// yields Item_gCard instead of the recipe result.
	/// </summary>
	private int _stage13_keyCount = 0;

	public static Inventory instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new Inventory();
			}
			return _instance;			
		}
	}

	private void OnEnable()
	{
		AudioManager.instance.Play_Inven_ButtonSound();
	}

	public void Init()
	{		
		usingItemSlot = -1;
		_stage13_keyCount = 0;

		for (int i=0; i<MAX_SLOT_COUNT; i++)
		{
			// Each slot becomes a new default Slot, which also resets its b_selected flag to
			// false.
			ClearSlot(i);
		}

		// The starting items depend on the scene name. Scenes not listed here, including Stage_13,
		// start with an empty bag.
		switch (LoadingSceneManager.GetCurrentSceneName())
		{
		case "Stage_01":
			AddItem_noEffect("Item_memo");
			AddItem_noEffect("Item_knife");
			break;
		case "Stage_02":
        case "Stage_04":
        case "Stage_05":
        case "Stage_07":
			AddItem_noEffect("Item_hammer");
			break;
        case "Stage_03":
        case "Stage_06":
		case "Stage_09":
            AddItem_noEffect("Item_knife");
            break;
        case "Stage_08":
            AddItem_noEffect("Item_knife");
            AddItem_noEffect("Item_hammer");
            AddItem_noEffect("Item_lighter");
            break;
        case "Stage_10":
            AddItem_noEffect("Item_neodymiumMagnet");
            AddItem_noEffect("Item_hammer");
            break;
        case "Stage_11":
            AddItem_noEffect("Item_hammer");
            break;
        case "Stage_12":
            AddItem_noEffect("Item_hammer");
            AddItem_noEffect("Item_knife");
            break;
        }
    }

	private void ClearSlot(int index)
	{
		slots[index] = new Slot();
	}

	private void Sort()
	{
		for (int ePos=0; ePos<MAX_SLOT_COUNT; ePos++)
		{
			// Each empty position takes the nearest filled slot after it, and that source slot is
			// then cleared. Example: slots 0, 2 and 3 filled, 1 empty. Slot 2 moves to 1, leaving
			// 2 empty, then slot 3 moves to 2, giving 0, 1 and 2 filled in their old order.
			if (IsEmptySlot(ePos)) 
			{
				for (int i= ePos+1; i<MAX_SLOT_COUNT; i++)
				{
					if (IsEmptySlot(i)==false)
					{
						// Copies the whole slot, including its selected flag; the equipped item
						// moves with it.
						slots[ePos] = slots[i];
						ClearSlot(i);
						if (usingItemSlot == i)
						{
							usingItemSlot = ePos;
						}
						// The search stops after one move, so each empty position takes only the
						// nearest later item.
						break;
					}
				}
			}
		}
	}

	public bool IsExistEmptySlot()
	{
		for (int i=0; i<MAX_SLOT_COUNT; i++)
		{
			if (slots[i].IsEmpty())
			{
				return true;
			}
		}
		return false;
	}

	private int GetEmptySlotCount()
	{
		int count = 0;
		for (int i=0; i<MAX_SLOT_COUNT; i++)
		{
			if (slots[i].IsEmpty())
			{
				count++;
			}
		}
		return count;
	}

	public bool IsEmptySlot(int slotNum)
	{
		return slots[slotNum].IsEmpty();
	}

	public bool IsExistItem(string itemName)
	{
		for (int i=0; i<MAX_SLOT_COUNT; i++)
		{
			if (IsEmptySlot(i)==false && GetItemName(i).Equals(itemName)) 
			{
				return true;
			}
		}
		return false;
	}

	public int GetItemId(int slotNum)
	{
		return slots[slotNum].item.id;
	}

	private int GetIndexByName(string itemName)
	{
		for (int i=0; i<MAX_SLOT_COUNT; i++)
		{
			// Returns the first slot holding the name, or -1 when no filled slot holds it.
			if (IsEmptySlot(i)==false && GetItemName(i).Equals(itemName)) {
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Gets the name of the item.
	/// </summary>
	/// <returns>The item name.</returns>
	/// <param name="slotNum">Slot number.</param>
	public string GetItemName(int slotNum)
	{
		return slots[slotNum].item.name;		
	}

	/// <summary>
	/// Adds the item.
	/// </summary>
	/// <param name="itemName">Item name.</param>
	/// <param name="b_showMessage">If set to <c>true</c> b show message.</param>
	/// <param name="b_playSound">If set to <c>true</c> b play sound.</param>
	public void AddItem(string itemName, bool b_showMessage, bool b_playSound)
	{
		// Names unknown to ItemDataBase are ignored. When every slot is full, the loop finds no
		// empty slot and the item is not added.
		if (ItemDataBase.instance.IsExistItem(itemName)==false)
		{
			return;
		}

		for (int i=0; i<MAX_SLOT_COUNT; i++)
		{
			if (IsEmptySlot(i)) 
			{
				slots[i].item = ItemDataBase.instance.GetItem(itemName);
				// The name is queued with the UI even when neither a message nor a sound is
				// requested.
				UIManager.instance.RegistAcquireItemBuffer(itemName);

				if (b_showMessage)
				{
					UIManager.instance.ShowSystemMessage(ObjDataBase.instance.GetMessage(itemName));
				}

				if (b_playSound)
				{
					AudioManager.instance.PlayAcquireItemSound();
				}
				break;
			}
		}
	}

	public void AddItem_noEffect(string itemName)
	{
		// Unlike AddItem, there is no database check, no UI queue and no sound. Init uses this
		// path for starting items.
		for (int i=0; i<MAX_SLOT_COUNT; i++)
		{
			if (IsEmptySlot(i)) 
			{
				slots[i].item = ItemDataBase.instance.GetItem(itemName);				
				break;
			}
		}
	}

	public void RemoveItem(string itemName)
	{
		// Only the first slot holding this name is removed.
		int slot = GetIndexByName(itemName);

		// Removing the equipped item releases the equipment and notifies the handler before the
		// slot is cleared. The event is invoked directly, so RegisterUpdateUsingItemHandler must
		// have been called first.
		if (usingItemSlot == slot) 
		{
			usingItemSlot = -1;
			equipItemHandler();
		}

		ClearSlot(slot);
		// Sorting right away closes the gap, so filled slots stay contiguous.
		Sort();
	}

	public bool IsSelectedItem(int slotNum)
	{
		return slots[slotNum].b_selected;
	}

	public Item[] GetSelectedItem()
	{
		List<Item> items = new List<Item>();
		
		for (int i=0; i<MAX_SLOT_COUNT; i++)
		{
			if (slots[i].b_selected) 
			{
				items.Add(slots[i].item);
			}
		}
		return items.ToArray();
	}

	public void SelectItem(int slotNum)
	{		
		// Select toggles the flag, so selecting an already selected slot deselects it.
		slots[slotNum].Select();
	}

	public void AllUnselectItem()
	{
		for (int i=0; i<MAX_SLOT_COUNT; i++)
		{
			if (slots[i].b_selected) 
			{
				// Toggling a selected slot is what clears it.
				slots[i].Select();
			}
		}
	}

	public bool IsExistUsingItem()
	{
		return usingItemSlot != -1;
	}

	public bool IsUsingItem(string itemName)
	{
		if (IsExistUsingItem())
		{
			return slots[usingItemSlot].item.name.Equals(itemName);
		}
		else
		{
			return false;
		}
	}

	public int GetUsingItemId()
	{
		// Requires an equipped item; with usingItemSlot at -1 the index would be out of range.
		return slots[usingItemSlot].item.id;
	}

	public void ReleaseUsingItem()
	{
		usingItemSlot = -1;		
		equipItemHandler();
	}

	/// <summary>
	/// Uses the item.
	/// </summary>
	/// <param name="effectHandler">Effect handler.</param>
	public void UseItem(vv_Handler effectHandler)
	{
		// Only the first selected slot is acted on. A story item opens its story panel without
		// being equipped, and any other item becomes equipped before effectHandler runs.
		for (int i=0; i<MAX_SLOT_COUNT; i++) 
		{
			if (slots[i].b_selected)
			{	
				if (slots[i].item.type == ItemType.Story)
				{
					UIManager.instance.ShowStoryPanelForItem(slots[i].item.name);
				}

				else
				{
					usingItemSlot = i;
					effectHandler();
				}
				break;
			}
		}
	}

	/// <summary>
	/// Combines the item.
	/// </summary>
	/// <param name="effectHandler">Effect handler.</param>
	public void CombineItem(vv_Handler effectHandler)
	{
		Item[] selItems = GetSelectedItem();
		string[] itemNames = new string[selItems.Length];
		for (int i=0; i<selItems.Length; i++)
		{
			itemNames[i] = selItems[i].name;
		}
		
		// The names of all selected items, in slot order, are matched against the combine data. An
		// empty result means no recipe matches, and the bag is left unchanged.
		string combinedItem = ItemDataBase.instance.GetCombineData_resultItem(itemNames);

		if (combinedItem.Equals(string.Empty))
		{
			return;
		}
		
		for (int i=0; i<selItems.Length; i++)
		{
            // Item_hammer is never consumed, and every other selected item is removed. In
            // Stage_13, each consumed key also adds to the key count.
            if (selItems[i].name.Equals("Item_hammer") == false)
            {
                switch (LoadingSceneManager.GetCurrentSceneName())
                {
                    case "Stage_13":
                        if (selItems[i].name.Equals("Item_yellowkey") || selItems[i].name.Equals("Item_blueKey") ||
                            selItems[i].name.Equals("Item_redKey") || selItems[i].name.Equals("Item_greenKey"))
                        {
                            _stage13_keyCount++;
                        }
                        break;
                }
                RemoveItem(selItems[i].name);
            }
        }

        // Once four keys have been consumed, the result is replaced by Item_gCard and the counter
        // restarts. Otherwise the recipe result is added.
        if (_stage13_keyCount == 4)
        {
            AddItem("Item_gCard", false, false);
            _stage13_keyCount = 0;
        }
        else
        {
            AddItem(combinedItem, false, false);
        }

        Sort();
        // Runs only after a matching recipe, because the empty-result case returned earlier.
        effectHandler();
    }

	/// <summary>
	/// Dismantles the item.
	/// </summary>
	/// <param name="effectHandler">Effect handler.</param>
	public void DismantleItem(vv_Handler effectHandler)
	{
		// At least one item must be selected; an empty selection makes this index out of range.
		Item selItem = GetSelectedItem()[0];

		if (ItemDataBase.instance.IsExistDismantleData(selItem.name))
		{
			string[] dismantle = ItemDataBase.instance.GetDismantleData_resultItem(selItem.name).Split(',');
			
			// Removing the source item frees one slot, so n results need only n-1 empty slots
			// beforehand. Example: a result string of "A,B,C" splits into 3 names and needs 2
			// empty slots.
			if (GetEmptySlotCount() >= dismantle.Length-1)
			{
				RemoveItem(selItem.name);
				
				for (int i=0; i<dismantle.Length; i++)
				{
					AddItem(dismantle[i], false, false);
				}
			}			
		}

		Sort();
		// effectHandler runs even when the item has no dismantle data or space is short, and in
		// those cases the bag is unchanged.
		effectHandler();
	}

	public void RegisterUpdateUsingItemHandler(vv_Handler effectHandler)
	{
		// Assignment replaces any earlier handler instead of adding to it.
		equipItemHandler = effectHandler;
	}
}

/// <summary>
/// A value type, so assigning one slot to another copies both fields. A slot is empty when its
/// item's type is None.
/// </summary>
internal struct Slot
{
	public bool b_selected;
	public Item item;
	public bool IsEmpty()
	{
		return item.type == ItemType.None;
	}
	public void Select()
	{
		b_selected = !b_selected;
	}
}
