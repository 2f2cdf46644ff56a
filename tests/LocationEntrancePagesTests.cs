// The location add and modify pages, and the entrance add page with the level selector.
[Collection("web")]
public class LocationEntrancePagesTests
{
    /// <summary>
    /// Looks up a seeded location type's id by its name, so the tests post the dropdown value of
    /// "Room" or "Floor" without knowing the numbers the seed gave them.
    /// </summary>
    static object TypeId(string name) => Db.Scalar("SELECT LocationTypeId FROM TA_Tbl_LocationType_Master WHERE LocationTypeName = ?", name);

    [Fact]
    public void ALocationIsAddedOnceByItsCodeAndModified()
    {
        // Page 300 is added to the licensed pages; INSERT IGNORE lets the statement pass when the
        // row is already there, so the test runs in any order with the others.
        Db.Execute("INSERT IGNORE INTO TA_Tbl_LIC_Pages (Page_Id) VALUES (300)");
        var browser = new Browser().SignIn();
        browser.Get("Masters/TA_UI_Master_LocationMasterAdd.aspx");
        browser.Click("btn_save", "txt_TerId", "LOC-A1", "txt_TerminalName", "Location A1", "txt_TerminalDescription", "First", "ddl_DataFormat", $"{TypeId("Room")}");
        Assert.Contains("Location saved successfully", browser.Html);
        // Same code LOC-A1 but another name: the save is refused, so a code already in use is
        // enough to refuse a new location.
        browser.Click("btn_save", "txt_TerId", "LOC-A1", "txt_TerminalName", "Location B1", "ddl_DataFormat", $"{TypeId("Room")}");
        Assert.Contains("Location ID/Name Already Exists", browser.Html);
        var id = Db.Scalar("SELECT LocationId FROM TA_Tbl_Location_Master WHERE LocationCode = 'LOC-A1'");
        // After the refused save the code still has exactly one row, so the refusal wrote nothing.
        Assert.Equal(1L, Db.Scalar("SELECT COUNT(*) FROM TA_Tbl_Location_Master WHERE LocationCode = 'LOC-A1'"));

        // The modify page is opened by the id read back above and is expected to fill its boxes
        // from that row.
        browser.Get($"Masters/TA_UI_Master_LocationMasterModify.aspx?LocationId={id}");
        Assert.Contains("value=\"LOC-A1\"", browser.Html);
        Assert.Contains("value=\"Location A1\"", browser.Html);
        // Posting "-Select-" as the type is refused before anything is written.
        browser.Click("btn_modify", "ddl_DataFormat", "-Select-");
        Assert.Contains("Please select the location type", browser.Html);
        // The same name is kept: the duplicate check leaves this location out.
        browser.Click("btn_modify", "txt_TerId", "LOC-A2", "txt_TerminalName", "Location A1", "txt_TerminalDescription", "Second", "ddl_DataFormat", $"{TypeId("Floor")}");
        Assert.Contains("Location Modified Successfully", browser.Html);
        var row = Db.Query("SELECT LocationCode, locationName, Location_Description, LocationTypeId FROM TA_Tbl_Location_Master WHERE LocationId = ?", id).Rows[0];
        // All four columns are compared at once: the code, description and type changed, and the
        // name kept its old value.
        Assert.Equal(["LOC-A2", "Location A1", "Second", TypeId("Floor")], row.ItemArray);
    }

    [Fact]
    public void AnEntranceIsSavedForTheChosenLevelWithItsTerminals()
    {
        // Appends LAST_INSERT_ID() to the insert so each call returns the new row's key as an int.
        int Insert(string sql, params object[] values) => Convert.ToInt32(Db.Scalar(sql + "; SELECT LAST_INSERT_ID()", values));
        var level = Insert("INSERT INTO TA_Tbl_Org_Levels (ParentID, LevelName) VALUES (1, 'Entrance block')");
        var terminalIn = Insert("INSERT INTO TA_Tbl_Terminal (Terminal_ReaderID, Terminal_Name, TerminalDatatype_ID) VALUES ('ENT-IN', 'Entrance in', 1)");
        var terminalOut = Insert("INSERT INTO TA_Tbl_Terminal (Terminal_ReaderID, Terminal_Name, TerminalDatatype_ID) VALUES ('ENT-OUT', 'Entrance out', 1)");

        var browser = new Browser().SignIn();
        browser.Get("Masters/TA_UI_Master_EntranceAdd.aspx");
        // A save with a name but no organisation level is refused with the level message.
        browser.Click("btn_save", "txt_EntranceName", "Entrance gate");
        Assert.Contains("Select all organisation levels", browser.Html);

        // The counts' postback builds the terminal boxes.
        browser.Click("__EVENTTARGET", "ddl_NoOfINTerminals", "1", "ddl_NoOfOUTTerminals", "1");
        // Saves one IN and one OUT terminal for the level; ddl_InTerminal1 and ddl_OutTerminal1
        // are posted only after the postback above has set both counts to 1.
        browser.Click("btn_save", "orgLevel$ddl_OrgLevel", $"{level}", "txt_EntranceName", "Entrance gate", "txt_EntranceDescription", "Main",
            "ddl_InTerminal1", $"{terminalIn}", "ddl_OutTerminal1", $"{terminalOut}");
        Assert.Contains("Entrance saved successfully", browser.Html);
        var entrance = Db.Query("SELECT EntranceId, OrgLevelId, NoOfInTerminals, NoOfOutTerminals FROM TA_Tbl_Entrance_Master WHERE EntranceName = 'Entrance gate'");
        // Skips EntranceId and checks the level and both terminal counts of the only matching row.
        Assert.Equal([level, 1, 1], entrance.Rows.Cast<System.Data.DataRow>().Single().ItemArray.Skip(1));
        // Ordered by Direction so that the IN row comes before the OUT row in the flattened
        // comparison below.
        var terminals = Db.Query("SELECT Terminal_Id, Direction FROM TA_Tbl_Entrance_Terminals WHERE EntranceId = ? ORDER BY Direction", entrance.Rows[0][0]);
        Assert.Equal([terminalIn, "IN", terminalOut, "OUT"], terminals.Rows.Cast<System.Data.DataRow>().SelectMany(r => r.ItemArray));

        // A new signed-in browser starts from a fresh page, so the duplicate name is refused on
        // its own and not through state left by the first browser.
        var again = new Browser().SignIn();
        again.Get("Masters/TA_UI_Master_EntranceAdd.aspx");
        again.Click("btn_save", "orgLevel$ddl_OrgLevel", $"{level}", "txt_EntranceName", "Entrance gate");
        Assert.Contains("The entrance name already exists", again.Html);

        // A save the database refuses (the name, its quote doubled, is too long) says why and keeps the level.
        var refused = new Browser().SignIn();
        refused.Get("Masters/TA_UI_Master_EntranceAdd.aspx");
        // 99 letters and one quote make 100 characters typed, 101 once the quote is doubled.
        refused.Click("btn_save", "orgLevel$ddl_OrgLevel", $"{level}", "txt_EntranceName", new string('E', 99) + "'");
        Assert.Contains("Data too long", refused.Html);
        // The same browser then saves a valid name with the level posted again, showing the page
        // still works after the refusal.
        refused.Click("btn_save", "orgLevel$ddl_OrgLevel", $"{level}", "txt_EntranceName", "Entrance side");
        Assert.Contains("Entrance saved successfully", refused.Html);
    }
}
