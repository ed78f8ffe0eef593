using UnityEngine;

// 숨겨진 아이템 script: the object's name is the item's name.
public class Obj_Item : Obj
{
    protected override bool IsCanFind()
    {
        return true;
    }

    protected override void Find()
    {
        Inventory.instance.AddItem(name, true, true);
        Destroy(gameObject);
    }
}
