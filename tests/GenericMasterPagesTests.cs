// The country, grade, religion and employee-type pages: each saves, and refuses a name in use.
[Collection("web")]
public class GenericMasterPagesTests
{
    /// <summary>
    /// The INSERT yields no result set, so the scalar comes from the appended SELECT: the
    /// auto-increment id the same connection just generated, returned as int.
    /// </summary>
    static int Insert(string sql, params object[] values) => Convert.ToInt32(Db.Scalar(sql + "; SELECT LAST_INSERT_ID()", values));

    [Fact]
    public void CountryModifyRefusesANameInUseAndSaves()
    {
        var id = Insert("INSERT INTO TA_Tbl_Country (Country) VALUES ('Generic Ruritania')");
        // A second country whose name the edit below tries to take, to trigger the duplicate
        // check.
        Insert("INSERT INTO TA_Tbl_Country (Country) VALUES ('Generic Freedonia')");
        var browser = new Browser().SignIn();
        Assert.Contains("value=\"Generic Ruritania\"", browser.Get($"Masters/TA_UI_Master_CountryModify.aspx?ID={id}"));

        // The first postback asks for the other row's name and must be refused; the second asks
        // for a free one and must be saved.
        Assert.Contains("The country already exists", browser.PostBack("btn_save", "txt_CountryName", "Generic Freedonia"));
        browser.PostBack("btn_save", "txt_CountryName", "Generic Syldavia");
        var row = Db.Query("SELECT Country, ModifiedBy FROM TA_Tbl_Country WHERE Country_Id = ?", id).Rows[0];
        // The row is looked up by its original id, so finding the new name there shows the update
        // changed it in place rather than adding a row.
        Assert.Equal(("Generic Syldavia", 1), ((string)row["Country"], (int)row["ModifiedBy"]));
    }

    [Fact]
    public void GradeAddSavesAndRefusesANameInUse()
    {
        var browser = new Browser().SignIn();
        browser.Get("Masters/TA_UI_Master_GradeAdd.aspx");
        Assert.Contains("Grade saved successfully", browser.PostBack("btn_add", "txt_GradeName", "Generic A1", "ddl_Grade", "3"));
        browser.Get("Masters/TA_UI_Master_GradeAdd.aspx");
        Assert.Contains("The grade already exists", browser.PostBack("btn_add", "txt_GradeName", "Generic A1", "ddl_Grade", "2"));
        // GROUP_CONCAT joins the levels of all rows with this name, so "3" proves exactly one row
        // was saved, with level 3; had the refused second add been stored, the result would be
        // "3,2".
        Assert.Equal("3", Db.Scalar("SELECT GROUP_CONCAT(GradeLevel) FROM TA_Tbl_Grade WHERE GradeName = 'Generic A1'"));
    }

    [Fact]
    public void ReligionEditRefusesANameInUseAndSaves()
    {
        var id = Insert("INSERT INTO TA_Tbl_Religion (Name, Description) VALUES ('Generic Faith', 'old')");
        Insert("INSERT INTO TA_Tbl_Religion (Name, Description) VALUES ('Generic Creed', 'other')");
        var browser = new Browser().SignIn();
        Assert.Contains("value=\"Generic Faith\"", browser.Get($"Masters/TA_UI_Master_ReligionEdit.aspx?Id={id}"));

        Assert.Contains("The religion already exists", browser.PostBack("btn_save", "txt_religion", "Generic Creed", "txt_ReliguionDesc", "new"));
        browser.PostBack("btn_save", "txt_religion", "Generic Belief", "txt_ReliguionDesc", "new");
        var row = Db.Query("SELECT Name, Description FROM TA_Tbl_Religion WHERE Religion_Id = ?", id).Rows[0];
        Assert.Equal(("Generic Belief", "new"), ((string)row["Name"], (string)row["Description"]));
    }

    [Fact]
    public void EmployeeTypeAddSavesTheFlexibleFlagAndRefusesANameInUseInTheCategory()
    {
        // An existing type in category 13, the category the add page is opened for below, so the
        // same name there must be refused.
        Insert("INSERT INTO TA_Tbl_EmployeeType (TypeName, CatID) VALUES ('Generic Staff', 13)");
        var browser = new Browser().SignIn();
        browser.Get("Masters/TA_UI_Master_EmployeeTypeAdd.aspx?CatID=13");
        Assert.Contains("The employee type already exists", browser.PostBack("btn_save", "txtType", "Generic Staff", "Flexible", "rbtnFlexibleNo"));
        browser.PostBack("btn_save", "txtType", "Generic Shift", "Flexible", "rbtnFlexibleYes");
        // Counts only rows in category 13 with IsFlexible true, so 1 shows both the save and the
        // yes choice of the Flexible radio group.
        Assert.Equal(1, Convert.ToInt32(Db.Scalar("SELECT COUNT(*) FROM TA_Tbl_EmployeeType WHERE TypeName = 'Generic Shift' AND CatID = 13 AND IsFlexible")));
    }

    [Fact]
    public void EmployeeTypeModifyRefusesANameInUseAndSavesTheFlexibleFlag()
    {
        var id = Insert("INSERT INTO TA_Tbl_EmployeeType (TypeName, CatID, IsFlexible) VALUES ('Generic Day', 14, 1)");
        Insert("INSERT INTO TA_Tbl_EmployeeType (TypeName, CatID) VALUES ('Generic Night', 14)");
        var browser = new Browser().SignIn();
        var html = browser.Get($"Masters/TA_UI_Master_EmployeeTypeModify.aspx?TypeID={id}");
        Assert.Contains("value=\"Generic Day\"", html);
        // The row was inserted with IsFlexible 1, so the page must preselect the yes radio button.
        Assert.Contains("value=\"rbtnFlexibleYes\" checked=\"checked\"", html);

        Assert.Contains("The employee type already exists", browser.PostBack("btn_save", "txtType", "Generic Night", "Flexible", "rbtnFlexibleNo"));
        browser.PostBack("btn_save", "txtType", "Generic Evening", "Flexible", "rbtnFlexibleNo");
        var row = Db.Query("SELECT TypeName, IsFlexible FROM TA_Tbl_EmployeeType WHERE TypeID = ?", id).Rows[0];
        // IsFlexible is read through Convert.ToBoolean, which accepts either a bool or a numeric
        // column value.
        Assert.Equal(("Generic Evening", false), ((string)row["TypeName"], Convert.ToBoolean(row["IsFlexible"])));
    }

    [Fact]
    public void GradeAddSendsAGroupWithoutTheAddRightToTheLandingPage()
    {
        var group = Insert("INSERT INTO TA_Tbl_UserGroups (GroupName) VALUES ('Generic viewers')");
        Db.Execute("INSERT INTO TA_Tbl_Users (UserName, Password, Employee_Id, Group_Id) VALUES ('genericviewer', 'viewer', 2, ?)", group);
        // The group may view module 228 but not add to it.
        Db.Execute("INSERT INTO Menu_OperationRights (Module_Id, Group_Id, viewPrv, addPrv) VALUES (228, ?, 1, 0)", group);

        var viewer = new Browser().SignIn("genericviewer", "viewer");
        viewer.Get("Masters/TA_UI_Master_GradeAdd.aspx");
        // Url is the address after the redirect, so the grade page must have sent the viewer on
        // instead of showing the form.
        Assert.EndsWith("/Masters/MasterLandingPage.aspx", viewer.Url.AbsolutePath);
    }
}
