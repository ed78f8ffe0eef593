using System;

/// <summary>
/// Days attended in the current seven-day run and the date of the last claim.
/// </summary>
public struct AttendanceData
{
    public int attendanceDay;
    public DateTime lastAttendance_dateTime;
}
