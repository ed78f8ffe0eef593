using UnityEngine;

// 아이템이 숨겨진 오브젝트 script
public abstract class Obj_ExistHidedItem : Obj
{
    [SerializeField]
    private GameObject hidedItem_obj;

    // False once the item was picked up (its object destroyed) or when none is set.
    public bool IsExistHidedItem()
    {
        return hidedItem_obj != null;
    }

    public void ShowHidedItem(bool b_show)
    {
        hidedItem_obj.SetActive(b_show);
    }

    public bool IsShowingHidedItem()
    {
        return hidedItem_obj.activeSelf;
    }
}
