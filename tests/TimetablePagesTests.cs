// The timetable pages: add, list, modify, view and delete, and the list's exports.
[Collection("web")]
public class TimetablePagesTests
{
    /// <summary>
    /// Posted name of the level dropdown inside the OrgLevel selector.
    /// </summary>
    const string Level = "OrgLevel$ddl_OrgLevel";

    // A location and a faculty (an employee) of the test's own, by their ids.
    static (string location, string faculty) Seed(string name)
    {
        // Inserts a location of type 1 and an employee at level 1, both named after the test, and
        // returns their new ids as strings ready to post.
        var location = Db.Scalar("INSERT INTO TA_Tbl_Location_Master (LocationCode, locationName, LocationTypeId) VALUES (?, ?, 1); SELECT LAST_INSERT_ID()", name, name + " hall");
        var faculty = Db.Scalar("INSERT INTO TA_Tbl_Employee_Master (Employee_Code_Id, LevelId, Employee_FirstName) VALUES (?, 1, ?); SELECT LAST_INSERT_ID()", name, name + " teacher");
        return (location.ToString(), faculty.ToString());
    }

    [Fact]
    public void ATimetableIsAddedListedModifiedViewedAndDeleted()
    {
        // Fixed ids build a two-level branch under level 1: 1201 is the branch, 1202 its year
        // below it.
        Db.Execute("INSERT INTO TA_Tbl_Org_Levels (Id, ParentID, LevelName) VALUES (1201, 1, 'Timetable branch'), (1202, 1201, 'Timetable year')");
        var (location, faculty) = Seed("TT-CRUD");
        var browser = new Browser().SignIn();
        // hdf_RemainingHrs posts 2.5, the hours from 09:00 to 11:30, and is stored as the
        // TotalHours text "2.5".
        string[] Fields(string level) => [Level, level, "txtSchedulerName", "TT-CRUD week", "ddllocation", location,
            "txt_StartTime", "2031-03-04 09:00", "txt_EndTime", "2031-03-04 11:30", "hdf_RemainingHrs", "2.5",
            "txtSubject", "Algebra", "ddl_Faculty", faculty, "txtRemarks", "first"];

        // A level picked in the selector posts back at once.
        void Pick(string level) => browser.Click("pick", "__EVENTTARGET", Level, Level, level);

        browser.Get("Masters/Ta_Tbl_Master_TimeTableAdd.aspx");
        Pick("1201");
        browser.Click("btnSave", Fields("1201"));
        // Level 1201 stops short of the course year, so the save is refused; picking 1202 then
        // lets the same fields save.
        Assert.Contains("alert('Select the organization levels upto Course Year')", browser.Html);
        Pick("1202");
        browser.Click("btnSave", Fields("1202"));
        Assert.Contains("Timetable Master saved Successfully", browser.Html);
        // Single makes the test fail if the name matched no row or more than one.
        var row = Db.Query("SELECT * FROM TA_Tbl_Master_TimeTable WHERE ScheduleName = 'TT-CRUD week'").Rows.Cast<System.Data.DataRow>().Single();
        Assert.Equal((1202, new DateTime(2031, 3, 4, 9, 0, 0), new DateTime(2031, 3, 4, 11, 30, 0), "2.5", "first"),
            ((int)row["CourseLevelID"], (DateTime)row["FromDateTime"], (DateTime)row["ToDateTime"], (string)row["TotalHours"], (string)row["Remarks"]));
        var id = row["TimeTableID"].ToString();

        browser.Get("Masters/TA_Tbl_Master_TimeTable.aspx");
        // The list row shows the timetable's name followed by its level's name.
        Assert.Contains("<td>TT-CRUD week</td><td>Timetable year</td>", browser.Html);

        browser.Get("Masters/Ta_Tbl_Master_TimeTableModify.aspx?TimeTableID=" + id);
        Assert.Contains("value=\"TT-CRUD week\"", browser.Html);
        Pick("1202");
        // The modify page's hours field is named hdn_RemainingHrs, unlike the add page; only the
        // name and hours are posted, and the check below shows the remarks kept "first".
        browser.Click("btnSave", Level, "1202", "txtSchedulerName", "TT-CRUD renamed", "hdn_RemainingHrs", "3");
        Assert.Contains("Timetable Master Modified Successfully", browser.Html);
        Assert.Equal("TT-CRUD renamed|3|first", Db.Scalar("SELECT CONCAT_WS('|', ScheduleName, TotalHours, Remarks) FROM TA_Tbl_Master_TimeTable WHERE TimeTableID = ?", id));

        // The view shows the timetable, and its buttons act on it.
        var view = "Masters/TA_UI_Master_TimeTableView.aspx?TimeTableID=" + id;
        browser.Get(view);
        foreach (var value in new[] { "TT-CRUD renamed", "Timetable year", "TT-CRUD hall", "TT-CRUD teacher", "Algebra" })
            Assert.Contains($">{value}</span>", browser.Html);
        browser.Click("btn_Modify");
        Assert.Equal($"/Masters/TA_UI_Master_TitleFirstModify.aspx?TitleId={id}", browser.Url.PathAndQuery);
        object Deleted() => Db.Scalar("SELECT IsDeleted FROM TA_Tbl_Master_TimeTable WHERE TimeTableID = ?", id);
        browser.Get(view);
        browser.Click("btn_Delete");
        // The view's delete only sets IsDeleted, and the list then leaves the timetable out.
        Assert.Equal(true, Deleted());
        Assert.DoesNotContain("TT-CRUD renamed", browser.Get("Masters/TA_Tbl_Master_TimeTable.aspx"));
        browser.Get(view);
        browser.Click("btn_Restore");
        // Restore clears IsDeleted on the same row.
        Assert.Equal(false, Deleted());

        browser.Get("Masters/TA_Tbl_Master_TimeTable.aspx");
        // Finds the list row whose checkbox value is the id, then the first postback target after
        // it that ends in btnDelete; &#39; is the HTML-encoded quote around the control name.
        var delete = System.Text.RegularExpressions.Regex.Match(browser.Html, $"value=\"{id}\" />.*?__doPostBack\\(&#39;([^&]*btnDelete)&#39;").Groups[1].Value;
        browser.Click(delete);
        Assert.Contains("Timetable Master Deleted Successfully", browser.Html);
        // The list's row delete removes the row outright, unlike the view's delete above.
        Assert.Equal(0L, Db.Scalar("SELECT COUNT(*) FROM TA_Tbl_Master_TimeTable WHERE TimeTableID = ?", id));
    }

    [Fact]
    public void TheListIsExportedAsCsvXlsxAndPdfAndSelectedRowsAreDeleted()
    {
        var (location, faculty) = Seed("TT-EXP");
        // Two timetables at level 1 with the same location, faculty and times, kept as string ids
        // to match the CSV.
        var ids = new[] { "TT-EXP one", "TT-EXP two" }.Select(name => Db.Scalar("INSERT INTO TA_Tbl_Master_TimeTable (CourseLevelID, ScheduleName, LocationID, FromDateTime,"
            + " ToDateTime, TotalHours, SubjectName, FacultyID, Remarks) VALUES (1, ?, ?, '2031-05-06 08:00', '2031-05-06 10:00', '2', 'Physics', ?, 'r');"
            + " SELECT LAST_INSERT_ID()", name, location, faculty).ToString()).ToArray();
        var browser = new Browser().SignIn();
        // Reloads the list before each export and posts the link as the event target, returning
        // the body that comes back.
        string Export(string link) { browser.Get("Masters/TA_Tbl_Master_TimeTable.aspx"); return browser.Click(link, "__EVENTTARGET", link); }

        var csv = Export("lnk_CSV");
        Assert.Contains("\"Id\",\"Timetable Name\",\"Course Details\"", csv);
        foreach (var (id, name) in ids.Zip(new[] { "one", "two" }))
            Assert.Matches($"\"{id}\",\"TT-EXP {name}\",\"Company\",\"[^\"]+\",\"[^\"]+\",\"TT-EXP hall\",\"2\",\"Physics\",\"TT-EXP teacher\",\"r\"\r\n", csv);
        var xlsx = Export("lnk_Excel");
        // An .xlsx is a zip archive, so the body starts with the zip local-file signature and
        // names its content-types and first-sheet parts.
        Assert.StartsWith("PK\u0003\u0004", xlsx);
        Assert.Contains("[Content_Types].xml", xlsx);
        Assert.Contains("xl/worksheets/sheet1.xml", xlsx);
        Assert.StartsWith("%PDF-", Export("lnk_PDF"));

        // After a search, an export writes the rows found.
        Db.Execute("INSERT INTO TA_Tbl_Master_TimeTable (CourseLevelID, ScheduleName, LocationID, FromDateTime, ToDateTime, SubjectName, FacultyID)"
            + " VALUES (1, 'TT-ELSEWHERE', ?, '2031-05-06 08:00', '2031-05-06 10:00', 'Physics', ?)", Seed("TT-ELSE").location, faculty);
        browser.Get("Masters/TA_Tbl_Master_TimeTable.aspx");
        // Level 1 is picked by postback before the search, as in the add page.
        browser.Click("pick", "__EVENTTARGET", Level, Level, "1");
        Assert.Contains("TT-EXP one", browser.PostBack("btn_Search", "ddllocation", location));
        // The export after the search holds the rows found for the location and leaves out the
        // timetable at the other location.
        csv = browser.PostBack("lnk_CSV");
        Assert.Contains("TT-EXP one", csv);
        Assert.DoesNotContain("TT-ELSEWHERE", csv);

        browser.Get("Masters/TA_Tbl_Master_TimeTable.aspx");
        // hdnSelectRow carries the ids of both rows, joined by commas, for one permanent delete.
        browser.Click("btn_PermanentDelete", "hdnSelectRow", string.Join(",", ids));
        Assert.Contains("Timetable Master Deleted Successfully", browser.Html);
        Assert.Equal(0L, Db.Scalar("SELECT COUNT(*) FROM TA_Tbl_Master_TimeTable WHERE ScheduleName LIKE 'TT-EXP%'"));
    }

    [Fact]
    public void TheViewDeletesTheTimetableShownForGood()
    {
        var (location, faculty) = Seed("TT-VIEW");
        var coming = Db.Scalar("INSERT INTO TA_Tbl_Master_TimeTable (CourseLevelID, ScheduleName, LocationID, FromDateTime, ToDateTime, SubjectName, FacultyID)"
            + " VALUES (1, 'TT-VIEW coming', ?, '2031-01-06 08:00', '2031-01-06 09:00', 'Physics', ?); SELECT LAST_INSERT_ID()", location, faculty).ToString();
        var browser = new Browser().SignIn();
        browser.Get("Masters/TA_UI_Master_TimeTableView.aspx?TimeTableID=" + coming);
        browser.Click("btn_PermanentDelete");
        Assert.Contains("Designation deleted successfully", browser.Html);
        // The row shown in the view is gone from the table, not only flagged.
        Assert.Equal(0L, Db.Scalar("SELECT COUNT(*) FROM TA_Tbl_Master_TimeTable WHERE TimeTableID = ?", coming));
    }
}
