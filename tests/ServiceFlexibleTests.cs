using static ServiceFixedShiftTests;

// What the service's first tick made of company FX's flexible-hours days (data/service/20_flexible.sql).
[Collection("service")]
public class ServiceFlexibleTests
{
    [Fact]
    public void PunchPairsAndDutyAreSummedAndOvertimeIsMultipliedAndRounded()
    {
        // 2 h + 1 h + 5:10 in pairs and 1 h on duty: 9:10 of 8 h; the 70 min over, x1.5, rounded down to 1:30.
        Assert.Equal("1|Present|Present|Present|09:10|550|01:10|01:30|90|Approved",
            Day("FX01", 5, [.. Codes, "HrsWork", "HoursWorkInMins", "HrsExtra", "NormOT", "OtMins", "OvertimeStatus"]));
    }

    [Fact]
    public void OvertimeWithNoMaximumIsNotCapped()
    {
        // 10 h of 8 h: 120 min over, x1.5.
        Assert.Equal("03:00|180", Day("FX05", 5, "NormOT", "OtMins"));
    }

    [Fact]
    public void ShortDaysAreHalfDayOrAbsent()
    {
        Assert.Equal("Present|Absent|03:00", Day("FX02", 5, "FNAttendanceCode", "ANAttendanceCode", "HrsLess"));
        Assert.Equal("Absent|Absent|05:00", Day("FX02", 4, "FNAttendanceCode", "ANAttendanceCode", "HrsLess"));
    }

    [Fact]
    public void AHolidayOfTheEmployeesLevelIsMarkedHoliday()
    {
        // Worked on the holiday: all 4 h count, x2.
        Assert.Equal("Holiday|Holiday|08:00|480", Day("FX01", 3, "FNAttendanceCode", "ANAttendanceCode", "HolOT", "OtMins"));
        Assert.Equal("1|Holiday|Holiday|Holiday", Day("FX04", 3, Codes));
        Assert.Equal("Present|Present", Day("FX02", 3, "FNAttendanceCode", "ANAttendanceCode"));
        // A single punch on the holiday: no hours are due.
        Assert.Equal("00:00", Day("FX07", 3, "WorkHrs"));
    }

    [Fact]
    public void EveryLeaveRowOfTheDayCounts()
    {
        // The first half ends a longer CL, the second half is a CL of its own: a full day of leave.
        Assert.Equal("1|CL|CL|CL|1", Day("FX03", 1, [.. Codes, "TotalDays"]));
    }

    [Fact]
    public void APermissionMovesTheExpectedStartOrEnd()
    {
        // Due at 10:00 after the permission over the start; free from 5:00 PM by the one over the end.
        Assert.Equal("00:00|0", Day("FX04", 6, "LateIn", "LateInMins"));
        Assert.Equal("00:00|0", Day("FX04", 5, "EarlyOut", "EarlyOutMins"));
    }

    [Fact]
    public void AnEarlyClosingAfterMidnightEndsTheNightShift()
    {
        // Out at the 04:00 AM closing of the 10:00 PM - 06:00 AM shift: not early.
        Assert.Equal("00:00|0", Day("FX06", 5, "EarlyOut", "EarlyOutMins"));
    }
}
