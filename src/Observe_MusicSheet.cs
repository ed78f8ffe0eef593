/*
 * Places five note markers on a music sheet to show the PianoPuzzle solution. Marker i sits at a
 * fixed x (-90 to 150, 60 apart) and at a height of -52 plus 11 times the solution's i-th digit,
 * so a digit 3 gives y -19. The solution must begin with five digit characters, or the parsing or
 * indexing throws.
 */
using UnityEngine;
using UnityEngine.UI;

public class Observe_MusicSheet : MonoBehaviour
{
    [SerializeField] RectTransform[] m_RectTransform;
    void Start()
    {
        string solution = PuzzleDataBase.instance.GetSolution("PianoPuzzle");

        m_RectTransform[0].localPosition = new Vector3(-90, -52 + 11 * int.Parse(solution[0].ToString()), 0);
        m_RectTransform[1].localPosition = new Vector3(-30, -52 + 11 * int.Parse(solution[1].ToString()), 0);
        m_RectTransform[2].localPosition = new Vector3(30, -52 + 11 * int.Parse(solution[2].ToString()), 0);
        m_RectTransform[3].localPosition = new Vector3(90, -52 + 11 * int.Parse(solution[3].ToString()), 0);
        m_RectTransform[4].localPosition = new Vector3(150, -52 + 11 * int.Parse(solution[4].ToString()), 0);
    }
}
