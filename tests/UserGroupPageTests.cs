/*
 * Drives the user-group list through a signed-in Browser against the site that the "web"
 * collection starts. Each test seeds groups, users, rights or licensed pages straight into the
 * database with Db before it loads the page, and then checks the rendered HTML. AddGroup returns
 * the new group's id, which becomes the Group_Id of seeded users and rights. Row narrows a check
 * to one group's row, so the delete and dashboard links are judged per group.
 */
using System.Text.RegularExpressions;

// The user-group list (Masters/TA_UI_Master_groupView.aspx).
[Collection("web")]
public class UserGroupPageTests
{
    const string Page = "Masters/TA_UI_Master_groupView.aspx";

    /// <summary>
    /// Both statements go in one Db.Scalar call, so LAST_INSERT_ID returns the id of this insert.
    /// </summary>
    static int AddGroup(string name) => Convert.ToInt32(Db.Scalar(
        "INSERT INTO TA_Tbl_UserGroups (GroupName) VALUES (?); SELECT LAST_INSERT_ID()", name));

    // The template cell of the group's row.
    static string Row(string html, string group) =>
        Regex.Match(html, $"<td>{group}</td><td>(.*?)</td>", RegexOptions.Singleline).Groups[1].Value;

    [Fact]
    public void ListsTheGroupsFiltersByNameAndOffersDeleteOnlyForGroupsWithoutUsers()
    {
        // Giving "UGV Clerks" a user while "UGV Guards" has none sets up the contrast that the
        // delete checks below rely on.
        Db.Execute("INSERT INTO TA_Tbl_Users (UserName, Password, Employee_Id, Group_Id) VALUES ('ugvclerk', 'x', 3, ?)", AddGroup("UGV Clerks"));
        AddGroup("UGV Guards");
        var browser = new Browser().SignIn();
        var html = browser.Get(Page);
        Assert.Contains("<td>SuperAdmin</td>", html);
        Assert.DoesNotContain("lblDele", Row(html, "UGV Clerks"));
        Assert.Contains("Delete</span>", Row(html, "UGV Guards"));
        // The dashboard link is still missing here because page 179 is not yet in
        // TA_Tbl_LIC_Pages.
        Assert.DoesNotContain("lblDashboard", html);

        // The padded, lower-case " ugv g " still finds "UGV Guards", so the search trims and
        // ignores case, and it drops every other group.
        html = browser.PostBack("btn_Search", "txt_GroupName", " ugv g ");
        Assert.Contains("<td>UGV Guards</td>", html);
        Assert.DoesNotContain("<td>UGV Clerks</td>", html);
        Assert.DoesNotContain("<td>SuperAdmin</td>", html);

        html = browser.PostBack("btn_Search", "txt_GroupName", "UGV none");
        Assert.Contains("No records found", html);
        // A search of only blanks brings an alert instead of a result.
        html = browser.PostBack("btn_Search", "txt_GroupName", " ");
        Assert.Contains("alert(\"Please type the group name to search\")", html);

        // Licensing page 179 makes the Dashboard Rights link appear, and btn_Clear reloads the
        // full list. The finally block deletes the row again, so other tests that share the
        // database do not see it.
        Db.Execute("INSERT INTO TA_Tbl_LIC_Pages (Page_Id) VALUES (179)");
        try
        {
            Assert.Contains("Dashboard Rights</span>", Row(browser.PostBack("btn_Clear"), "UGV Clerks"));
        }
        finally
        {
            Db.Execute("DELETE FROM TA_Tbl_LIC_Pages WHERE Page_Id = 179");
        }
    }

    [Fact]
    public void TheAddButtonNeedsTheAddRightAndThePageTheModuleRights()
    {
        var viewers = AddGroup("UGV Viewers");
        Db.Execute("INSERT INTO TA_Tbl_Users (UserName, Password, Employee_Id, Group_Id) VALUES ('ugvviewer', 'ugvviewer', 4, ?)", viewers);
        var viewer = new Browser().SignIn("ugvviewer", "ugvviewer");
        // The viewer's group holds no rights for the page yet, so the page sends the viewer back
        // to the landing page.
        viewer.Get(Page);
        Assert.EndsWith("/Masters/MasterLandingPage.aspx", viewer.Url.AbsolutePath);

        // View without add on module 21 is enough to open the list, but the add button stays
        // hidden.
        Db.Execute("INSERT INTO Menu_OperationRights (Module_Id, Group_Id, viewPrv, addPrv) VALUES (21, ?, 1, 0)", viewers);
        Assert.Contains("<td>UGV Viewers</td>", viewer.Get(Page));
        Assert.DoesNotContain("id=\"btn_add\"", viewer.Html);
        var admin = new Browser().SignIn();
        Assert.Contains("id=\"btn_add\"", admin.Get(Page));
        // The add page's address carries no session id.
        admin.PostBack("btn_add");
        // Exact equality on PathAndQuery fails if any query string is appended.
        Assert.Equal("/Masters/TA_UI_Master_groupAdd.aspx", admin.Url.PathAndQuery);
    }
}
