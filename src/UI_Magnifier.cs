/*
 * Hint viewer for the current stage: it keeps hint buttons and hint views in two parallel lists
 * and restores which hints were unlocked from saved XML data. It unlocks the selected hint when
 * the player confirms spending a hint item. A static Shared reference points at the live instance
 * from Awake until OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_Magnifier : MonoBehaviour
{
    [HideInInspector]
    public int m_SelectIndex;

    [SerializeField]
    private UI_AskPopup uI_askPopup;

    private int curStageNum;

    public List<UI_HintButton> m_HintButtonList = new List<UI_HintButton>();
    public List<UI_HintView> m_HintViewList = new List<UI_HintView>();

    private static UI_Magnifier m_Instance = null;
    public static UI_Magnifier Shared { get { return m_Instance; } }

    void OnDestroy()
    {
        m_HintViewList.Clear();
        m_HintViewList = null;

        m_HintButtonList.Clear();
        m_HintButtonList = null;

        m_Instance = null;
    }

    void Awake()
    {
        m_Instance = this;

        for (int i = 0; i < m_HintButtonList.Count; ++i)
        {
            // Each button learns its list position, which is the index used for both lists.
            m_HintButtonList[i].Set_Index(i);
        }
    }

    void Start()
    {
        // The stage number comes from the scene name: Stage_07 gives 7, which is formatted back as
        // 07 in the save paths.
        curStageNum = int.Parse(LoadingSceneManager.GetCurrentSceneName().Replace("Stage_",string.Empty));

        // 힌트 잠금해제 상태를 불러옴
        int cnt = XmlManager.instance.GetSaveDataCount("HintData/Stage_" + curStageNum.ToString("00"));
        for (int i = 0; i < cnt; ++i)
        {
            // Hint entries are numbered from 01, so save entry i + 1 maps to view i; the saved
            // count must not exceed the view list.
            string _loadState = XmlManager.instance.LoadSavedData("HintData/Stage_" + curStageNum.ToString("00") + "/Hint_" + (i + 1).ToString("00"), "State");
            if (_loadState.Equals("Open"))
            {
                m_HintViewList[i].Set_Unlock();
            }
        }

        m_HintButtonList[m_SelectIndex].Set_Button_Select();
        Select_Hint(m_SelectIndex);
    }

    /// <summary>
    /// Select_Hint does not hide the view it replaces, so this hides the current one and unselects
    /// its button before a new index is chosen.
    /// </summary>
    public void PrevButtonOff()
    {
        m_HintButtonList[m_SelectIndex].Set_Button_UnSelect();
        m_HintViewList[m_SelectIndex].gameObject.SetActive(false);
    }

    public void Select_Hint(int _index)
    {
        m_SelectIndex = _index;
        m_HintViewList[m_SelectIndex].gameObject.SetActive(true);
        m_HintViewList[m_SelectIndex].Set_Select();
    }

    public void Use_AskPopup()
    { 
            uI_askPopup.Show(AskPopupType.useHint, ClickUseHint_YesButton, ClickUseHint_NoButton);
    }

    void ClickUseHint_YesButton() // Yes버튼
    {
        // Unlocks only when a hint item is owned; the popup's first button then spends it. The
        // state is saved before the view updates.
        if (uI_askPopup.Get_UseItemCount(false))
        { // 힌트를 가지고 있다면 (사용)
            
            // 사용중인 힌트 잠금해제를 Xml에저장
            XmlManager.instance.SaveData("HintData/Stage_" + curStageNum.ToString("00") + "/Hint_" + (m_SelectIndex + 1).ToString("00"), "State", "Open");

            // 힌트 잠금해제 활성화시키기
            m_HintViewList[m_SelectIndex].Set_Unlock();
        }
    }

    void ClickUseHint_NoButton() // No버튼
    {

    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
