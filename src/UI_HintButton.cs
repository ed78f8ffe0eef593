/*
 * Represents one selectable hint tab. Selecting it plays a sound, has UI_Magnifier turn off the
 * previous tab and show hint m_Index, and then shows this tab's "on" sprite. m_Button_On_OffList
 * holds the off sprite at index 0 and the on sprite at index 1.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_HintButton : MonoBehaviour {
    public Image m_Image = null;

    public List<Sprite> m_Button_On_OffList = new List<Sprite>();

    private int m_Index = 0;

    private void OnDestroy()
    {
        m_Image = null;
        m_Button_On_OffList.Clear();
        m_Button_On_OffList = null;
    }

    public void Set_Index(int _index)
    {
        m_Index = _index;
    }

    public void Set_Button_Select()
    {
        AudioManager.instance.Play_Inven_ButtonSound();

        UI_Magnifier.Shared.PrevButtonOff();
        UI_Magnifier.Shared.Select_Hint(m_Index);
        m_Image.sprite = m_Button_On_OffList[1];
    }

    public void Set_Button_UnSelect()
    {
        m_Image.sprite = m_Button_On_OffList[0];
    }
}
