// The terminal pages (TerminalNew, TerminalModify) and the API-details pages (APIDetailsView, APIDetailsModify).
[Collection("web")]
public class TerminalPagesTests
{
    /// <summary>
    /// Inserts a terminal with data type 1 and returns its new Terminal_Id through
    /// LAST_INSERT_ID().
    /// </summary>
    static int Terminal(string readerId, string name) => Convert.ToInt32(Db.Scalar(
        "INSERT INTO TA_Tbl_Terminal (Terminal_ReaderID, Terminal_Name, TerminalDatatype_ID) VALUES (?, ?, 1); SELECT LAST_INSERT_ID()", readerId, name));

    /// <summary>
    /// Returns the values of the first row found for the one id parameter; Rows[0] throws when the
    /// query finds nothing.
    /// </summary>
    static object[] Row(string sql, int id) => Db.Query(sql, id).Rows[0].ItemArray;

    [Fact]
    public void TerminalModifySavesTheTerminalAndRefusesAnotherOnesReaderId()
    {
        // Two terminals, so that the second can later try to take the reader id that the first is
        // changed to.
        int a = Terminal("T10-A", "T10 Gate A"), b = Terminal("T10-B", "T10 Gate B");
        var browser = new Browser().SignIn();
        browser.Get($"Masters/TA_UI_Master_TerminalModify.aspx?Terminal_Id={a}");
        // The reader id box is prefilled from the row and limited to 50 characters.
        Assert.Contains("value=\"T10-A\" maxlength=\"50\" name=\"txt_TerId\" id=\"txt_TerId\"", browser.Html);
        browser.Click("btn_modify", "txt_TerId", "T10-A2", "txt_TerminalName", "T10 Gate A2", "txt_TerminalDescription", "Front", "ddl_DataFormat", "3");
        Assert.Contains("alert('Terminal modified successfully')", browser.Html);
        // Reloading the page shows the saved reader id and data type 3 selected, and the row below
        // confirms all four columns.
        browser.Get($"Masters/TA_UI_Master_TerminalModify.aspx?Terminal_Id={a}");
        Assert.Contains("value=\"T10-A2\"", browser.Html);
        Assert.Contains("<option selected=\"selected\" value=\"3\"", browser.Html);
        Assert.Equal(["T10-A2", "T10 Gate A2", "Front", 3], Row("SELECT Terminal_ReaderID, Terminal_Name, Terminal_Description, TerminalDatatype_ID FROM TA_Tbl_Terminal WHERE Terminal_Id = ?", a));

        browser.Get($"Masters/TA_UI_Master_TerminalModify.aspx?Terminal_Id={b}");
        // Terminal b posts T10-A2, now a's reader id, and is refused; the query below shows b's
        // row kept both old values.
        browser.Click("btn_modify", "txt_TerId", "T10-A2", "txt_TerminalName", "T10 Gate B2", "ddl_DataFormat", "1");
        Assert.Contains("alert('The terminal ID or name already exists')", browser.Html);
        Assert.Equal(["T10-B", "T10 Gate B"], Row("SELECT Terminal_ReaderID, Terminal_Name FROM TA_Tbl_Terminal WHERE Terminal_Id = ?", b));
    }

    // A browser posts no disabled field: the reader id stays, the name is saved.
    [Fact]
    public void AMappedTerminalsReaderIdIsLocked()
    {
        var id = Terminal("T10-M", "T10 Mapped");
        // Any row in TA_Tbl_Entrance_Terminals for the terminal makes it mapped; EntranceId 0 is
        // enough here.
        Db.Execute("INSERT INTO TA_Tbl_Entrance_Terminals (EntranceId, Terminal_Id, Direction) VALUES (0, ?, 'IN')", id);
        var browser = new Browser().SignIn();
        browser.Get($"Masters/TA_UI_Master_TerminalModify.aspx?Terminal_Id={id}");
        Assert.Contains("name=\"txt_TerId\" disabled=\"disabled\"", browser.Html);
        // txt_TerId is left out of the post, as a browser would leave out the disabled box.
        browser.Click("btn_modify", "txt_TerminalName", "T10 Mapped 2", "ddl_DataFormat", "1");
        Assert.Equal(["T10-M", "T10 Mapped 2"], Row("SELECT Terminal_ReaderID, Terminal_Name FROM TA_Tbl_Terminal WHERE Terminal_Id = ?", id));
    }

    [Fact]
    public void APIDetailsAreSavedAndShown()
    {
        // Inserts an API row and keeps its id for the FaceTagrID query string.
        var id = Convert.ToInt32(Db.Scalar("INSERT INTO TA_Tbl_APIDetails (ClientID, TagNames, SecretKey, CollectionName) VALUES ('t10c', 't10t', 't10s', 't10n'); SELECT LAST_INSERT_ID()"));
        var browser = new Browser().SignIn();
        browser.Get($"Masters/TA_UI_Master_APIDetailsModify.aspx?FaceTagrID={id}");
        Assert.Contains("value=\"t10c\"", browser.Html);
        // The page carries the time format HH:mm in a hidden field.
        Assert.Contains("id=\"hiddenTime\" type=\"hidden\" value=\"HH:mm\"", browser.Html);
        browser.Click("btn_modify", "txt_ClientId", "T10 client", "txt_TagName", "T10 tags", "txt_Secretkey", "T10 secret",
            "txt_CollectionName", "T10 faces", "txt_Version", "2.1", "txtFromtime", "07:30", "txtTotime", "19:45");
        Assert.Contains("alert('FaceTagr API Configuration Modified Successfully')", browser.Html);

        browser.Get($"Masters/TA_UI_Master_APIDetailsView.aspx?FaceTagrID={id}");
        foreach (var shown in new[] { "id=\"lbl_TerReaderID\">T10 client<", "id=\"lbl_TerminalName\">T10 tags<", "id=\"lbl_TerminalDescription\">T10 secret<",
            "id=\"lbl_RawDataFormat\">T10 faces<", "value=\"2.1\"", "value=\"07:30\"", "value=\"19:45\"" })
            Assert.Contains(shown, browser.Html);
    }

    // The view's buttons act on the API record; the terminal of the same id stays as it is.
    [Fact]
    public void APIDetailsViewDeletesAndRestoresUnlessTheLicenceFileIsUnreadable()
    {
        var id = Terminal("T10-V", "T10 Viewed");
        // The API row gets the same id as the new terminal, so the checks can tell which table the
        // view's buttons change.
        Db.Execute("INSERT INTO TA_Tbl_APIDetails (API_Id, ClientID, TagNames, SecretKey, CollectionName) VALUES (?, 'c', 't', 's', 'n')", id);
        object Deleted() => Row("SELECT IsDeleted FROM TA_Tbl_APIDetails WHERE API_Id = ?", id)[0];
        var view = $"Masters/TA_UI_Master_APIDetailsView.aspx?FaceTagrID={id}";
        var browser = new Browser().SignIn();
        browser.Get(view);
        // The modify button goes to the modify page for the same FaceTagrID.
        browser.Click("btn_modify");
        Assert.Equal($"/Masters/TA_UI_Master_APIDetailsModify.aspx?FaceTagrID={id}", browser.Url.PathAndQuery);

        browser.Get(view);
        browser.Click("btn_delete");
        Assert.Contains("alert(\"Terminal deleted successfully\")", browser.Html);
        Assert.Equal(true, Deleted());

        var licence = Path.Combine(Db.Root, "Web", "LicenseFile", "t10.lic");
        // An unreadable licence file is written into LicenseFile for a single restore click; the
        // finally deletes it even if the click throws, so the next restore runs without it.
        File.WriteAllText(licence, "not a licence");
        try { browser.Click("btn_Restore"); }
        finally { File.Delete(licence); }
        Assert.Contains("alert('The licence information is not correct')", browser.Html);
        // The refused restore leaves the record deleted.
        Assert.Equal(true, Deleted());

        browser.Click("btn_Restore");
        Assert.Contains("alert(\"Terminal restored successfully\")", browser.Html);
        Assert.Equal(false, Deleted());

        browser.Click("btn_PermanentDelete");
        // Permanent delete removes the API row, while the terminal with the same id keeps
        // IsDeleted false.
        Assert.Equal(0L, Db.Scalar("SELECT COUNT(*) FROM TA_Tbl_APIDetails WHERE API_Id = ?", id));
        Assert.Equal(false, Row("SELECT IsDeleted FROM TA_Tbl_Terminal WHERE Terminal_Id = ?", id)[0]);
    }

    [Fact]
    public void TerminalNewOpensOnlyWhenTheLicenceHasItsPageId()
    {
        var browser = new Browser().SignIn();
        browser.Get("Masters/TA_UI_Master_TerminalNew.aspx");
        // Without page 10 among the licensed pages, the page sends the browser back to the landing
        // page.
        Assert.Contains("location.replace(\"MasterLandingPage.aspx\")", browser.Html);

        // Page 10 is licensed only for one request; the finally removes it again so the other
        // tests see the table as before.
        Db.Execute("INSERT INTO TA_Tbl_LIC_Pages (Page_Id) VALUES (10)");
        try { browser.Get("Masters/TA_UI_Master_TerminalNew.aspx"); }
        finally { Db.Execute("DELETE FROM TA_Tbl_LIC_Pages WHERE Page_Id = 10"); }
        Assert.DoesNotContain("location.replace", browser.Html);
        Assert.Contains("<span id=\"lbl_TerminalMaster\">Terminal Master</span>", browser.Html);
        Assert.Contains("<span id=\"lbl_TerminalDataType\">Terminal Data Type</span>", browser.Html);
    }
}
