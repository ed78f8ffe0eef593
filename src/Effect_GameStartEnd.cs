/*
 * Plays one of three banners, chosen by the serialized type, when the object is enabled: stage
 * start, stage clear or game over. Enabling first hides the button panel and the system message,
 * then plays the matching sound and starts the matching coroutine. Start slides the text to the
 * center, then opens the story dialog or enters Play. Clear fades the text in, spins a light for
 * four seconds and returns to stage select. Game over steps through sprite frames, shakes the
 * text, then offers a shield popup or exits. The popup's Yes callback resets the current stage's
 * hazard and resumes Play.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Effect_GameStartEnd : MonoBehaviour
{
    enum Type { gameStart = 0, gameClear, gameOver }
    enum MoveType { horizontal = 0, vertical }

    [SerializeField] private Type type = Type.gameStart;
    [SerializeField] private Image text_image;

    [Header("Game Clear")]
    [SerializeField] private Image light_image;

    [Header("Game Over")]
    [SerializeField] private Sprite[] gameOver_sprites;
    [SerializeField] private UI_AskPopup uI_askPopup;

    private void OnEnable()
    {
        UIManager.instance.ActiveButtonPanel(false);
        UIManager.instance.CloseSystemMessage();

        switch(type)
        {
            case Type.gameStart:
                AudioManager.instance.Play_StartSound();
                StartCoroutine(Effect_GameStart());
                break;

            case Type.gameClear:
                AudioManager.instance.Play_StageClearSound();
                StartCoroutine(Effect_gameClear());
                break;

            case Type.gameOver:
                AudioManager.instance.Play_GameOverSound();

                StopCoroutine(Effect_gameOver());
                StartCoroutine(Effect_gameOver());
                break;
        }
    }

    IEnumerator Effect_GameStart()
    {
        float elapsedTime = 0;
        float duration = 0.25f;

        // The slide begins wherever the text sits when the banner is enabled and ends at the local
        // origin.
        Vector3 fromPos = text_image.transform.localPosition;

        while(elapsedTime < duration)
        {
            // The coroutine yields before it advances, so the first frame still shows the start
            // position; because Lerp clamps t, the last frame reaches exactly zero.
            yield return null;

            elapsedTime += Time.deltaTime;
            text_image.transform.localPosition = Vector3.Lerp(fromPos, Vector3.zero, elapsedTime / duration);
        }

        yield return new WaitForSeconds(0.5f);

        // The stage number comes from the scene name with "Stage_" removed. For example,
        // "Stage_07" gives 7, which is 10 or less, so the story dialog opens; "Stage_12" goes
        // straight to Play.
        if(int.Parse(LoadingSceneManager.GetCurrentSceneName().Replace("Stage_", string.Empty)) <= 10)
        {
            UIManager.instance.ShowStoryPanel("Dialog");
        }
        else
        {
            GameController.instance.ChangeGameState(GameState.Play);
        }
        
        gameObject.SetActive(false);
    }

    void Exit()
    {
        // Sets a flag for the loading scene before returning to stage selection.
        LoadingSceneManager.b_needShowInterstitialAd = true;
        LoadingSceneManager.LoadScene("StageSelectScene", true);
    }

    IEnumerator Effect_gameClear()
    {
        float elapsedTime = 0;
        float duration = 0.5f;

        while(elapsedTime < duration)
        {
            yield return null;

            elapsedTime += Time.deltaTime;
            // Alpha rises from 0.2 to 0.8 over 0.5 s; at 0.25 s it is 0.5.
            text_image.color = Color.Lerp(new Color(1, 1, 1, 0.2f), new Color(1, 1, 1, 0.8f), elapsedTime / duration);
        }

        // RotateLight is started without yielding, so it runs alongside the 4-second wait and both
        // end together.
        StartCoroutine(RotateLight(4f));
        yield return new WaitForSeconds(4f);
        Exit();
    }

    IEnumerator RotateLight (float duration)
    {
        light_image.gameObject.SetActive(true);
        float elapsedTime = 0;

        while(elapsedTime < duration)
        {
            elapsedTime += Time.deltaTime;

            // The turn is a fixed 15 degrees per frame, so speed depends on frame rate; at 60 fps
            // it is 900 degrees per second.
            light_image.transform.Rotate(0, 0, -15f);
            // PingPong over 0.5 repeats once per second, so alpha swings between 0.5 and 1.
            light_image.color = new Color(1, 1, 1, 0.5f + Mathf.PingPong(Time.time, 0.5f));
            
            yield return null;
        }
    }

    IEnumerator Effect_gameOver()
    {
        int idx = 0;
        // Each sprite shows for 0.1 s, so N frames take about N × 0.1 s; an empty array goes
        // straight to the shake.
        while(idx < gameOver_sprites.Length)
        {
            text_image.sprite = gameOver_sprites[idx++];
            yield return new WaitForSeconds(0.1f);
        }

        yield return StartCoroutine(MoveLerpText(MoveType.horizontal, 0.8f));
        yield return new WaitForSeconds(0.7f);

        if (!UIManager.instance._isDeadCheck)
        {
            gameObject.SetActive(false);
            // The banner hides and the popup takes over; its Yes and No choices call
            // ClickUseShield_YesButton or ClickUseShield_NoButton.
            uI_askPopup.Show(AskPopupType.useShield, ClickUseShield_YesButton, ClickUseShield_NoButton);
        }
        else Exit();
    }

    void ClickUseShield_YesButton()
    {
        // The stage reset and the return to Play happen only when Get_UseItemCount(false) returns
        // true; otherwise this callback does nothing.
        if (uI_askPopup.Get_UseItemCount(false))
        {
            // Three stages reset a hazard object found by name, and an absent object is skipped;
            // any other stage only resumes Play.
            switch(LoadingSceneManager.GetCurrentSceneName())
            {
                case "Stage_02":
                    if(GameObject.Find("Panel_puzzleTimeBomb") != null)
                    {
                        GameObject.Find("Panel_puzzleTimeBomb").SendMessage("ResetTimeBomb");
                    }
                    break;

                case "Stage_06":
                    if (GameObject.Find("DynamiteLight") != null)
                    {
                        GameObject.Find("DynamiteLight").SendMessage("UseGodHand");
                    }
                    break;

                case "Stage_07":
                    if(GameObject.Find("Panel_puzzleSpiderWeb") != null)
                    {
                        GameObject.Find("Panel_puzzleSpiderWeb").SendMessage("ResetSpider");
                    }
                    break;
            }

            // Entering Play re-enables camera control and the button panel.
            GameController.instance.ChangeGameState(GameState.Play);
        }
    }

    void ClickUseShield_NoButton()
    {
        Exit();
    }

    IEnumerator MoveLerpText (MoveType moveType, float duration)
    {
        // point is incremented before use, so the first value is 2. For integers, PingPong(point,
        // 2) runs 2, 1, 0, 1, 2..., which gives x offsets of -15, 0, 15, 0, -15. Elapsed time is
        // counted in fixed 0.1 steps, about eight of them over 0.8.
        int point = 1;

        float term = 0.1f;
        float elapsedTime = 0;
        while(elapsedTime < duration)
        {
            point++;

            if(moveType == MoveType.horizontal)
            {
                text_image.rectTransform.localPosition = new Vector3(-15 * (Mathf.PingPong(point, 2) - 1), 0, 0);
            }
            else
            {
                text_image.rectTransform.localPosition = new Vector3(0, -15 * (Mathf.PingPong(point, 2) - 1), 0);
            }

            elapsedTime += term;
            yield return new WaitForSeconds(term);
        }
    }
}
