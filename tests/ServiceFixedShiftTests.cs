using System.Data;
using System.Globalization;

// What the service's first tick made of company NF's fixed-shift days (data/service/10_fixed_shift.sql).
[Collection("service")]
public class ServiceFixedShiftTests(ServiceRun run)
{
    // The columns of an employee's row of the day that many days before today, joined with '|'.
    internal static string Day(string employee, int daysAgo, params string[] columns)
    {
        var row = Db.Query("SELECT * FROM TA_Tbl_ProcessedData WHERE Employee_Code_Id = ? AND Date = CURDATE() - INTERVAL ? DAY", employee, daysAgo).Rows[0];
        return string.Join("|", columns.Select(column => Convert.ToString(row[column], CultureInfo.InvariantCulture)));
    }

    internal static readonly string[] Codes = ["ProcessFlag", "Attendance", "FNAttendanceCode", "ANAttendanceCode"];

    [Fact]
    public void PunchedDaysGiveTheirTimesHoursAndCodes()
    {
        // 08:55 to 06:05 PM less the hour of lunch.
        Assert.Equal("1|Present|Present|Present", Day("NF01", 5, Codes));
        Assert.Equal("8:55 AM|6:05 PM|08:10|490|01:00|00:00|0|08:00", Day("NF01", 5, "InTime", "OutTime", "HrsWork", "HoursWorkInMins", "LunchHrs", "LateIn", "LateInMins", "WorkHrs"));
        // 25 minutes late, past the 10 minutes of grace; with no late-in allowed, the first half is lost.
        Assert.Equal("1|Present|Absent|Present", Day("NF01", 4, Codes));
        Assert.Equal("9:25 AM|00:25|25", Day("NF01", 4, "InTime", "LateIn", "LateInMins"));
    }

    [Fact]
    public void DaysWithoutPunchesAreAbsentOffHolidayOrLeave()
    {
        Assert.Equal("1|Absent|Absent|Absent", Day("NF03", 5, Codes));
        Assert.Equal("1|Weekly Off|Weekly Off|Weekly Off|-1", Day("NF01", 3, [.. Codes, "Shift_Id"]));
        Assert.Equal("1|Holiday|Holiday|Holiday", Day("NF01", 2, Codes));
        Assert.Equal("1|CL|CL|CL|1", Day("NF02", 5, [.. Codes, "TotalDays"]));
        Assert.Equal("1|Comp Off|Comp Off|Comp Off", Day("NF02", 4, Codes));
        // NF03's weekly off and the holiday lie between absent days: absent too.
        Assert.Equal("1|Absent|Absent|Absent", Day("NF03", 3, Codes));
        Assert.Equal("1|Absent|Absent|Absent", Day("NF03", 2, Codes));
    }

    [Fact]
    public void APermissionCountsOnceAndOnlyOnItsOwnDay()
    {
        // 08:55 to the permission at 5:00 PM less the hour of lunch; the permission is not taken off again.
        Assert.Equal("07:05|425", Day("NF05", 5, "HrsWork", "HoursWorkInMins"));
        Assert.Equal("01:00|60", Day("NF07", 6, "PermissionHrs", "PermissionHrsInMins"));
        // NF02's leave day is processed after NF07's absent day with its permission.
        Assert.Equal("00:00|0", Day("NF02", 5, "PermissionHrs", "PermissionHrsInMins"));
    }

    [Fact]
    public void OvertimeWithNoMaximumIsNotCapped()
    {
        // 10:10 worked of 8 h.
        Assert.Equal("02:10", Day("NF06", 5, "NormOT"));
    }

    [Fact]
    public void ARecordThatFailsIsSkippedWithItsMessage()
    {
        // In at 08:00 and out at 10:00 the next day: 25 hours worked do not read as a time of day.
        Assert.Matches(@"^2\|.*DateTime", Day("NF04", 5, "ProcessFlag", "ErrorMessage"));
        Assert.True(run.Running);
    }
}
