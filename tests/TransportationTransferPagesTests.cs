// The vehicle view, the student transfer and the employee-code check, through the site.
[Collection("web")]
public class TransportationTransferPagesTests
{
    /// <summary>
    /// Runs an insert and returns the new key through LAST_INSERT_ID().
    /// </summary>
    static int Insert(string sql, params object[] values) => Convert.ToInt32(Db.Scalar(sql + "; SELECT LAST_INSERT_ID()", values));
    /// <summary>
    /// Adds an organisation level under the given parent and returns its id, so the tests can build
    /// chains of levels.
    /// </summary>
    static int Level(int parent, string name) => Insert("INSERT INTO TA_Tbl_Org_Levels (ParentID, LevelName) VALUES (?, ?)", parent, name);

    [Fact]
    public void VehicleViewDeletesAndRestoresAndRefusesToDeleteAVehicleInUse()
    {
        var id = Insert("INSERT INTO TA_Tbl_Transportation_Vehicle (VehicleNo, VehicleDescription) VALUES ('T14-BUS', 'Issue 14 bus')");
        // Reads the vehicle's Isdeleted flag as a bool.
        bool Deleted() => Convert.ToBoolean(Db.Scalar("SELECT Isdeleted FROM TA_Tbl_Transportation_Vehicle WHERE VehicleId = ?", id));
        var browser = new Browser().SignIn();
        var url = $"Masters/Master_TA_UI_MasterTransportationVehicleView.aspx?VehicleId={id}";
        Assert.Contains("<span id=\"lblVehNo\">T14-BUS</span>", browser.Get(url));

        browser.Click("btn_Delete");
        Assert.Contains("Vehicle deleted successfully", browser.Html);
        Assert.True(Deleted());

        // A second vehicle with the same number is added while the first is deleted; the restore
        // is then refused and only goes through once that twin is removed.
        var twin = Insert("INSERT INTO TA_Tbl_Transportation_Vehicle (VehicleNo) VALUES ('T14-BUS')");
        browser.Get(url);
        browser.Click("btn_Restore");
        Assert.Contains("cannot be restored", browser.Html);
        Assert.True(Deleted());
        Db.Execute("DELETE FROM TA_Tbl_Transportation_Vehicle WHERE VehicleId = ?", twin);
        browser.Get(url);
        browser.Click("btn_Restore");
        Assert.Contains("Vehicle restored successfully", browser.Html);
        Assert.False(Deleted());

        // The page is loaded before the mapping is added, so the delete button is still enabled
        // when it is clicked; the refusal therefore comes from the check made on the click.
        browser.Get(url);
        Db.Execute("INSERT INTO TA_Tbl_Transportation_Mapping (VehicleId, Employee_Id) VALUES (?, 1)", id);
        browser.Click("btn_Delete");
        Assert.Contains("The vehicle is in use and cannot be deleted", browser.Html);
        Assert.False(Deleted());
        // On a fresh load the mapped vehicle's delete button is rendered disabled.
        Assert.Contains("<a id=\"btn_Delete\" class=\"aspNetDisabled\"", browser.Get(url));
    }

    [Fact]
    public void StudentTransferNeedsItsLicenceAndALevelDownToTheCourseYear()
    {
        // Removing page 302 from the licensed pages makes the transfer page send the browser back
        // to the landing page.
        Db.Execute("DELETE FROM TA_Tbl_LIC_Pages WHERE Page_Id = 302");
        var browser = new Browser().SignIn();
        Assert.Contains("location.replace(\"MasterLandingPage.aspx\")", browser.Get("Masters/TA_UI_Master_StudentTransfer.aspx"));

        Db.Execute("INSERT IGNORE INTO TA_Tbl_LIC_Pages (Page_Id) VALUES (302)");
        // A course directly under level 1 is one level too shallow to reach a course year.
        var course = Level(1, "T14 Shallow course");
        browser.Get("Masters/TA_UI_Master_StudentTransfer.aspx");
        Assert.DoesNotContain("location.replace", browser.Html);
        browser.Click("btn_Search", "orgLevel_CurrentYear$ddl_OrgLevel", course.ToString(), "UpdateType", "rbtn_Transfer");
        // The expected alert has two spaces before "Course Year", as the page writes it.
        Assert.Contains("alert('Select the organization levels upto  Course Year')", browser.Html);
    }

    [Fact]
    public void StudentTransferSearchesTheYearsStudentsAndLogsTheirTransfer()
    {
        Db.Execute("INSERT IGNORE INTO TA_Tbl_LIC_Pages (Page_Id) VALUES (302)");
        var course = Level(1, "T14 Course");
        int year1 = Level(course, "T14 Year 1"), year2 = Level(course, "T14 Year 2");
        // S1 sits in year 1, S2 in a section under year 1, and S3 in year 2; the search for year 1
        // is expected to find S2 through its section but not S3.
        var students = new[] { ("T14-S1", year1), ("T14-S2", Level(year1, "T14 Section A")), ("T14-S3", year2) }
            .Select(s => Insert("INSERT INTO TA_Tbl_Employee_Master (Employee_Code_Id, LevelId) VALUES (?, ?)", s.Item1, s.Item2)).ToArray();

        var browser = new Browser().SignIn();
        browser.Get("Masters/TA_UI_Master_StudentTransfer.aspx");
        browser.Click("btn_Search", "orgLevel_CurrentYear$ddl_OrgLevel", year1.ToString(), "UpdateType", "rbtn_Transfer");
        Assert.Contains("T14-S2", browser.Html);
        Assert.DoesNotContain("T14-S3", browser.Html);

        var date = DateTime.Today.ToString("yyyy-MM-dd");
        browser.Click("Btn_Save", "orgLevel_NextYear$ddl_OrgLevel", year2.ToString(), "UpdateType", "rbtn_Transfer", "txt_Transfer_EffectiveDate", date);
        Assert.Contains("Student Data saved Successfully", browser.Html);
        var log = Db.Query("SELECT Employee_Id, CurrentYearLevelId, NextYearLevelId, InActiveFlag, TransferEffectiveDate, TypeOfUpdate"
            + " FROM TA_Tbl_StudentTransferLog WHERE CurrentYearLevelId = ? ORDER BY Employee_Id", year1);
        // students[..2] are S1 and S2; ordering by Employee_Id follows the order in which they
        // were inserted.
        Assert.Equal(students[..2], log.Rows.Cast<System.Data.DataRow>().Select(r => Convert.ToInt32(r["Employee_Id"])));
        // Each log row holds year 2 as the next level, InActiveFlag 0, today's date and
        // TypeOfUpdate 1.
        Assert.All(log.Rows.Cast<System.Data.DataRow>(), r => Assert.Equal($"{year2} 0 {date} 1",
            $"{r["NextYearLevelId"]} {r["InActiveFlag"]} {r["TransferEffectiveDate"]} {r["TypeOfUpdate"]}"));
    }

    [Fact]
    public void EmployeeCodeCheckFailsForATakenCodeOrEmailOnly()
    {
        var section = Level(Level(1, "T14 Check course"), "T14 Check year");
        var own = Insert("INSERT INTO TA_Tbl_Employee_Master (Employee_Code_Id, LevelId, Employee_EmailID) VALUES ('T14-TAKEN', ?, 't14@example.org')", section);
        var browser = new Browser().SignIn();
        // A taken code or email fails unless AutoID names the employee who holds it; AutoID 0
        // matches no employee, so the taken code still fails.
        foreach (var (query, answer) in new[] { ("EmpCode=T14-TAKEN", "Fail"), ("EmpCode=T14-FREE", "Success"),
            ($"EmpCode=T14-TAKEN&AutoID={own}", "Success"), ("EmpCode=T14-TAKEN&AutoID=0", "Fail"),
            ("EmailID=t14@example.org", "Fail"), ($"EmailID=t14@example.org&AutoID={own}", "Success") })
            Assert.Equal(answer, browser.Get("Masters/AjaxEmpCodeValid.aspx?" + query));
    }
}
