/*
 * Places the camera on GameController's current room and keeps the two arrow buttons in step with
 * it. The arrow clicks only ask GameController to change room and never move the camera
 * themselves; the view moves and the arrows refresh only when MoveToRoom is called.
 */
using UnityEngine;

/// <summary>
/// Stage camera. Room n (from 1) lies at x = (n - 1) * ROOM_WIDTH; the arrows show only toward
/// existing rooms once control is on.
/// </summary>
public class CameraController : MonoBehaviour
{
    private const float ROOM_WIDTH = 20f;

    [SerializeField] private int roomCount = 1;
    [SerializeField] private GameObject leftArrow_obj;
    [SerializeField] private GameObject rightArrow_obj;

    private bool b_onControl = false;

    public void MoveToRoom()
    {
        Vector3 pos = transform.localPosition;
        // Example: current room 3 gives x = (3 - 1) * 20 = 40, and y and z are kept.
        transform.localPosition = new Vector3((GameController.instance.GetCurRoom() - 1) * ROOM_WIDTH, pos.y, pos.z);
        UpdateArrows();
    }

    public void OnControl()
    {
        b_onControl = true;
        UpdateArrows();
    }

    public void ClickLeftArrow()
    {
        if (b_onControl && GameController.instance.GetCurRoom() > 1)
        {
            GameController.instance.MovePreviousRoom(1, null);
        }
    }

    public void ClickRightArrow()
    {
        if (b_onControl && GameController.instance.GetCurRoom() < roomCount)
        {
            GameController.instance.MoveNextRoom(1, null);
        }
    }

    private void UpdateArrows()
    {
        int curRoom = GameController.instance.GetCurRoom();
        // With roomCount 1 and room 1, both arrows stay hidden even after OnControl.
        leftArrow_obj.SetActive(b_onControl && curRoom > 1);
        rightArrow_obj.SetActive(b_onControl && curRoom < roomCount);
    }
}
