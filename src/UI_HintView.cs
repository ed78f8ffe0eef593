/*
 * Shows a reward hint image that stays locked until Set_Unlock is called. Once unlocked, a
 * horizontal swipe of the first touch pages through m_RewardHintList. Set_TouchDown records where
 * the touch began and Set_TouchUp compares that with where it ended, so both must be wired to the
 * same touch.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_HintView : MonoBehaviour {
    public Image m_Image = null;

    public List<Sprite> m_RewardHintList = new List<Sprite>();

    public GameObject m_UnlockButton = null;

    private int m_HintIndex = 0;

    private Vector3 m_touchBeganPoint, m_touchEndPoint;

    private bool m_isUnLock = false;
    
    private void OnDestroy()
    {
        m_Image = null;

        m_RewardHintList.Clear();
        m_RewardHintList = null;

        m_UnlockButton = null;
    }

    /// <summary>
    /// Redraws only when already unlocked, hiding the unlock button and showing the current page.
    /// </summary>
    public void Set_Select()
    {
        if (m_isUnLock)
        {
            m_UnlockButton.SetActive(false);

            m_Image.sprite = m_RewardHintList[m_HintIndex];
        }
    }

    public void Set_TouchDown()
    {
        if (m_isUnLock == false)
            return;

        // Only the first touch is read, and only its Began position is stored.
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            switch (touch.phase)
            {
                case TouchPhase.Began:
                    m_touchBeganPoint = Input.GetTouch(0).position;
                    break;
            }
        }
    }

    public void Set_Unlock()
    {
        m_isUnLock = true;
        m_UnlockButton.SetActive(false);

        m_Image.sprite = m_RewardHintList[m_HintIndex];
    }

    public void Set_TouchUp()
    {
        if (m_isUnLock == false)
            return;

        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            switch (touch.phase) 
            {
                case TouchPhase.Ended:
                    m_touchEndPoint = Input.GetTouch(0).position;
                    // Moves shorter than 200 screen units are ignored. The distance is measured in
                    // a straight line, so a mostly vertical drag can also pass.
                    if (Vector3.Distance(m_touchBeganPoint, m_touchEndPoint) >= 200.0f)
                    {
                        AudioManager.instance.Play_HintPage_Sound();

                        // Dragging leftward, so the end x is smaller, goes forward; any other drag
                        // goes back. The index is clamped to 0..Count-1. Example with 3 pages: a
                        // left swipe at index 2 stays on 2.
                        if (m_touchBeganPoint.x > m_touchEndPoint.x)
                        {
                            m_HintIndex++;
                            if (m_HintIndex >= m_RewardHintList.Count)
                            {
                                m_HintIndex = m_RewardHintList.Count - 1;
                            }

                            m_Image.sprite = m_RewardHintList[m_HintIndex];
                        }
                        else
                        {
                            m_HintIndex--;
                            if (m_HintIndex <= 0)
                            {
                                m_HintIndex = 0;
                            }

                            m_Image.sprite = m_RewardHintList[m_HintIndex];
                        }
                    }
                    break;
            }
        }
    }
}
