/*
 * Base class for puzzle panels. Connect stores the Obj_Puzzle and loads its solution from
 * PuzzleDataBase by the object's name, and Show activates the panel in Play state. The Solution
 * coroutine compares inputValue with the solution. On success it notifies the object and closes
 * after 1.25 seconds; on failure it clears the input and returns to Play after 0.75 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public abstract class Puzzle : UI
{
    protected enum PuzzleState
    {
        None,
        Play,
        Effect,
        Success
    };
    protected PuzzleState m_puzzleState;

    // 입력값
    protected string inputValue;

    // 정답
    protected string solution;

    // 현재 연결된 퍼즐 박스 오브젝트(해당 퍼즐 박스에 퍼즐 data를 넘겨줌)
    private Obj_Puzzle connectedObj_puzzle;

    [SerializeField]
    protected Image result_image;

    [SerializeField]
    protected Sprite success_sprite;

    /// <summary>
    /// Close is refused while the result effect is showing. The delayed Close from Success still
    /// works, because by then the state is Success.
    /// </summary>
    public override void Close()
    {
        if (IsCanClose() && m_puzzleState != PuzzleState.Effect)
        {
            ChangePuzzleState(PuzzleState.None);
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Uses the dictionary indexer, so this object's name must be in the loaded puzzle data,
    /// otherwise KeyNotFoundException is thrown.
    /// </summary>
    public void Connect(Obj_Puzzle obj_puzzle)
    {
        connectedObj_puzzle = obj_puzzle;
        solution = PuzzleDataBase.instance.GetSolution(connectedObj_puzzle.name);
    }

    protected void ChangePuzzleState(PuzzleState puzzleState)
    {
        m_puzzleState = puzzleState;
    }

    protected bool IsPlayState()
    {
        return m_puzzleState == PuzzleState.Play;
    }

    // 퍼즐을 띄어줌
    public void Show()
    {
        gameObject.SetActive(true);
        ChangePuzzleState(PuzzleState.Play);
    }

    protected virtual bool CheckSolution()
    {
        return solution.Equals(inputValue.ToString());
    }
    protected virtual string GetSolutionString()
    {
        return solution;
    }
    protected virtual void Success()
    {
        AudioManager.instance.Play_Puzzle_Clear_Sound();
        ChangePuzzleState(PuzzleState.Success);
        result_image.gameObject.SetActive(true);
        connectedObj_puzzle.SuccessPuzzle();
        // Invoke calls Close by name after the delay, letting the success image stay visible
        // first.
        Invoke("Close", 1.25f);
    }

    protected virtual void Fail()
    {
        inputValue = string.Empty;
    }

    protected virtual IEnumerator Solution()
    {
        ChangePuzzleState(PuzzleState.Effect);
        result_image.gameObject.SetActive(true);

        if (CheckSolution())
        {
            result_image.sprite = success_sprite;
            Success();
        }
        else
        {
            Fail();
            yield return new WaitForSeconds(0.75f);
            result_image.gameObject.SetActive(false);
            ChangePuzzleState(PuzzleState.Play);
        }
    }
}
