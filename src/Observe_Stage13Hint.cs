/*
 * Shows the TrashBox puzzle solution as a hint in one of four styles chosen in the inspector. The
 * style picks a background from m_SpriteBGList by enum order (Memo 0, Pda 1, Plate 2, Cup 3) and
 * picks the sprite list used for the four hint images.
 */
using UnityEngine;
using UnityEngine.UI;

public class Observe_Stage13Hint : MonoBehaviour
{
    private enum HintType { Memo, Pda, Plate, Cup};
    [SerializeField] HintType m_HintType;

    [SerializeField] Image m_BG;
    [SerializeField] Image[] m_Hint;
	

    [SerializeField] Sprite[] m_SpriteBGList;
    [SerializeField] Sprite[] m_MemoSpriteList;
    [SerializeField] Sprite[] m_PdaSpriteList;
    [SerializeField] Sprite[] m_PlateSpriteList;
    [SerializeField] Sprite[] m_CupSpriteList;

    void Start()
    {
        // The solution is read once in Start, so a solution that changes later does not update the
        // hint.
        string solution = PuzzleDataBase.instance.GetSolution("TrashBox");

        switch(m_HintType)
        {
            case HintType.Memo:
                m_BG.sprite = m_SpriteBGList[0];
                // Solution digits are 1-based: digit 1 picks the first sprite and digit 4 the
                // fourth. A 0 gives index -1 and throws, so each of the first four characters must
                // be a digit from 1 up to the list's length.
                m_Hint[0].sprite = m_MemoSpriteList[int.Parse(solution[0].ToString()) - 1];
                m_Hint[1].sprite = m_MemoSpriteList[int.Parse(solution[1].ToString()) - 1];
                m_Hint[2].sprite = m_MemoSpriteList[int.Parse(solution[2].ToString()) - 1];
                m_Hint[3].sprite = m_MemoSpriteList[int.Parse(solution[3].ToString()) - 1];
                break;
            case HintType.Pda:
                m_BG.sprite = m_SpriteBGList[1];
                m_Hint[0].sprite = m_PdaSpriteList[int.Parse(solution[0].ToString()) - 1];
                m_Hint[1].sprite = m_PdaSpriteList[int.Parse(solution[1].ToString()) - 1];
                m_Hint[2].sprite = m_PdaSpriteList[int.Parse(solution[2].ToString()) - 1];
                m_Hint[3].sprite = m_PdaSpriteList[int.Parse(solution[3].ToString()) - 1];
                break;
            case HintType.Plate:
                m_BG.sprite = m_SpriteBGList[2];
                m_Hint[0].sprite = m_PlateSpriteList[int.Parse(solution[0].ToString()) - 1];
                m_Hint[1].sprite = m_PlateSpriteList[int.Parse(solution[1].ToString()) - 1];
                m_Hint[2].sprite = m_PlateSpriteList[int.Parse(solution[2].ToString()) - 1];
                m_Hint[3].sprite = m_PlateSpriteList[int.Parse(solution[3].ToString()) - 1];
                break;
            case HintType.Cup:
                m_BG.sprite = m_SpriteBGList[3];
                m_Hint[0].sprite = m_CupSpriteList[int.Parse(solution[0].ToString()) - 1];
                m_Hint[1].sprite = m_CupSpriteList[int.Parse(solution[1].ToString()) - 1];
                m_Hint[2].sprite = m_CupSpriteList[int.Parse(solution[2].ToString()) - 1];
                m_Hint[3].sprite = m_CupSpriteList[int.Parse(solution[3].ToString()) - 1];
                break;
        }
    }
}
