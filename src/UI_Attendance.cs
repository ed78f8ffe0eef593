/*
 * Drives the seven-day attendance board. On enable it marks claimed days and highlights the
 * current day using AttendanceManager, resets the board after a full week, and shows a banner ad
 * while the board is open. A day's button grants its reward only when that day is the next
 * unclaimed one and today is still unclaimed. The claim is then recorded and
 * attendanceAlram_handler fires.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Attendance : UI 
{
    [SerializeField]
    Button[] reward_buttons;
    GameObject[] active_image_objs;
    GameObject[] get_image_objs;
    public static vv_Handler attendanceAlram_handler;

    private void Awake()
    {
        active_image_objs = new GameObject[AttendanceManager.MAX_ATTENDANCE_DAY];
        get_image_objs = new GameObject[AttendanceManager.MAX_ATTENDANCE_DAY];

        // Each reward button needs at least two children: child 0 is the current-day marker and
        // child 1 is the claimed mark. The arrays hold 7 entries, so at most 7 buttons fit.
        for (int i = 0; i < reward_buttons.Length; ++i)
        {
            active_image_objs[i] = reward_buttons[i].transform.GetChild(0).gameObject;
            get_image_objs[i] = reward_buttons[i].transform.GetChild(1).gameObject;
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        // A claim is open today. After a full week the counter restarts at 0 and every button and
        // marker is reset, then claimed days are disabled and the next day is marked. Example: 3
        // claimed gives buttons 0–2 disabled and the marker on index 3.
        if (AttendanceManager.instance.IsCanAttendance())
        {
            if (AttendanceManager.instance.IsMaxAttendance())
            {
                AttendanceManager.instance.ResetAttendanceDay();
                for (int i = 0; i < reward_buttons.Length; ++i)
                {
                    reward_buttons[i].interactable = true;
                    active_image_objs[i].SetActive(false);
                    get_image_objs[i].SetActive(false);
                }
            }
            // Claimed days are disabled and show their claimed mark, and the marker moves to the
            // next day's index. Example: with 3 claimed, buttons 0–2 are disabled and the marker
            // is on index 3.
            for (int i = 0; i < AttendanceManager.instance.GetAttendanceDay(); ++i)
            {
                reward_buttons[i].interactable = false;
                get_image_objs[i].SetActive(true);
            }
            active_image_objs[AttendanceManager.instance.GetAttendanceDay()].SetActive(true);
        }
        else
        {
            // When today is already claimed, the marker goes on the last claimed day, at index
            // count-1. Example: with 3 claimed, the marker is on index 2.
            active_image_objs[AttendanceManager.instance.GetAttendanceDay()-1].SetActive(true);
            for (int i = 0; i < AttendanceManager.instance.GetAttendanceDay(); ++i)
            {
                reward_buttons[i].interactable = false;
                get_image_objs[i].SetActive(true);
            }
        }

        AdsManager.instance.ShowBanner();
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        AdsManager.instance.HideBanner();
    }

    public void ClickRewardButton(int day)
    {
        // The day argument is 1-based, and only day count+1 is accepted. Example: with 2 claimed,
        // only day 3 works, and clicks on claimed or later days do nothing.
        if (AttendanceManager.instance.IsCanAttendance() && AttendanceManager.instance.GetAttendanceDay() + 1 == day)
        {
            AudioManager.instance.Play_DayReward_Sound();

            // The reward is granted before Attendance records the claim, and both happen under the
            // same check.
            GetAttendanceReward(day);
            AttendanceManager.instance.Attendance();

            reward_buttons[day-1].interactable = false;
            get_image_objs[day-1].SetActive(true);
            // The handler is invoked directly, so it must be assigned before any successful claim.
            attendanceAlram_handler();
        }
    }

    private void GetAttendanceReward(int day)
    {
        // Day values outside 1–7 grant nothing.
        switch(day)
        {
            case 1:
                UserData.coin += 2;
                break;
            case 2:
                UserData.ticket += 1;
                break;
            case 3:
                UserData.shield += 1;
                break;
            case 4:
                UserData.coin += 3;
                break;
            case 5:
                UserData.sherlock += 1;
                break;
            case 6:
                UserData.coin += 5;
                break;
            case 7:
                UserData.godHand += 1;
                break;
        }
    }
}
