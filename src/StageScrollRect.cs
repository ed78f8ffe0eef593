/*
 * Scrolls the stage list's content to a chosen stage, and closes an open stage info panel when the
 * user starts a vertical drag. During the scroll the manager is put in its Effect state, which
 * blocks stage and menu clicks until the move ends.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class StageScrollRect : MonoBehaviour, IBeginDragHandler {
    private const float canMoveScrollDelta = 1.0f;

    private ScrollRect scrollRect;
    [SerializeField] private StageSelectSceneManager manager;

    private void Awake() {
        scrollRect = GetComponent<ScrollRect>();
    }

    public void OnBeginDrag(PointerEventData data) {
        if (manager.IsCanClickButton()) {
            // A drag whose vertical delta is 1 or less does not count as scrolling and leaves the
            // panel open.
            if (Mathf.Abs(data.delta.y) > canMoveScrollDelta) {
                manager.CloseStageInfoPanel();
            }
        }
    }

    private Vector3 GetPosForStage(int stage) {
        // Stages are 197 units apart: stage 1 is at y 0 and stage 3 at y 394.
        return new Vector3(0, 197 * (stage - 1), 0);
    }

    public void ShowStage(int stage) {
        StartCoroutine(Move(scrollRect.content.localPosition, GetPosForStage(stage)));
    }

    private IEnumerator Move(Vector3 from, Vector3 to) {
        manager.ChangeStateToEffect();

        float origin_decelerationRate = scrollRect.decelerationRate;
        // Zeroed so no leftover inertia moves the content during or after the move; the original
        // rate is restored at the end.
        scrollRect.decelerationRate = 0;

        const float duration = 0.15f;

        float elapsedTime = 0;

        while (elapsedTime < duration) {
            elapsedTime += Time.deltaTime;
            // On the last frame the ratio can pass 1, but Vector3.Lerp clamps it, so the content
            // ends exactly on the target.
            scrollRect.content.localPosition = Vector3.Lerp(from, to, elapsedTime / duration);
            yield return null;
        }

        yield return new WaitForSeconds(0.05f);

        scrollRect.decelerationRate = origin_decelerationRate;

        manager.ChangeStateToNone();
    }
}
