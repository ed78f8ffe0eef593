/*
 * Tracks a daily claim streak kept in UserData. A claim is allowed once per calendar day, and each
 * claim raises the day counter and stamps today's date at midnight. The counter can be reset once
 * it equals MAX_ATTENDANCE_DAY.
 */
using UnityEngine;
using System;

public class AttendanceManager
{
    public static readonly int MAX_ATTENDANCE_DAY = 7;
    private static AttendanceManager _instance;

    public static AttendanceManager instance
    {
        get
        {
            if (_instance == null)
                _instance = new AttendanceManager();
            return _instance;
        }
    }

    public bool IsCanAttendance()
    {
        // The comparison is against today's midnight. A claim stamped yesterday or earlier allows
        // a new one, while a claim stamped any time today blocks it.
        return UserData.attendanceData.lastAttendance_dateTime < new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
    }

    public void ResetAttendanceDay()
    {
        AttendanceData data = UserData.attendanceData;
        data.attendanceDay = 0;
        UserData.attendanceData = data;
    }

    public bool IsMaxAttendance()
    {
        // This is an equality test, so only a counter of exactly 7 counts as a full week.
        return UserData.attendanceData.attendanceDay == MAX_ATTENDANCE_DAY ? true : false;
    }

    public int GetAttendanceDay()
    {
        return UserData.attendanceData.attendanceDay;
    }

    public void Attendance()
    {
        // The guard makes a second call on the same day do nothing. The counter is not capped
        // here, so the reset at 7 is left to callers that check IsMaxAttendance.
        if (IsCanAttendance() == false)
        {
            return;
        }
        AttendanceData data = UserData.attendanceData;
        data.attendanceDay++;
        data.lastAttendance_dateTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
        UserData.attendanceData = data;
    }
}
