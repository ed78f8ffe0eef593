using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Code pad: each number button appends its digit; once the input is as long as the solution it
/// is checked.
/// </summary>
public class Puzzle_Button : Puzzle
{
    [SerializeField]
    private Text input_text;

    protected override void OnEnable()
    {
        base.OnEnable();

        // A pad closed during a result starts clean when shown again.
        result_image.gameObject.SetActive(false);
        inputValue = string.Empty;
        UpdateInputText();
    }

    public void ClickNumberButton(int number)
    {
        if (IsPlayState())
        {
            AudioManager.instance.Play_ButtonPuzzle_Sound();
            inputValue += number.ToString();
            UpdateInputText();

            if (inputValue.Length >= solution.Length)
            {
                StartCoroutine(Solution());
            }
        }
    }

    protected override void Fail()
    {
        AudioManager.instance.Play_ButtonPuzzle_fail_Sound();
        base.Fail();
        UpdateInputText();
    }

    protected override void Success()
    {
        AudioManager.instance.Play_ButtonPuzzle_Success_Sound();
        base.Success();
    }

    private void UpdateInputText()
    {
        input_text.text = inputValue;
    }
}
