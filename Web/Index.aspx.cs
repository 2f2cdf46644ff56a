/*
 * Checks the typed credentials with one parameterized query. On a match it turns the first
 * matching row into session values and then redirects; a miss only sets the message label and
 * leaves the session untouched.
 */
using System;
using System.Data;
using DataAccessLayer;

// Sign-in: a user name and password from TA_Tbl_Users; on success the session keys the pages
// read are filled and the user goes to the landing page.
public partial class Index : System.Web.UI.Page
{
    protected void btn_Login_Click(object sender, EventArgs e)
    {
        // The two ? markers are bound by position: first the user name, trimmed, then the password
        // exactly as typed.
        DataSet ds = DBHelper.GetDataSet("SELECT u.Employee_Id, u.Group_Id, g.GroupName FROM TA_Tbl_Users u"
            + " JOIN TA_Tbl_UserGroups g ON g.Group_Id = u.Group_Id WHERE u.UserName = ? AND u.Password = ?",
            txt_UserName.Text.Trim(), txt_Password.Text);
        if (ds.Tables[0].Rows.Count == 0)
        {
            lbl_Message.Text = "The user name or password is not correct.";
            return;
        }
        DataRow user = ds.Tables[0].Rows[0];
        Session["EmpAutoID"] = Convert.ToInt32(user["Employee_Id"]);
        Session["userGroup_Id"] = Convert.ToInt32(user["Group_Id"]);
        Session["UserGroupName"] = Convert.ToString(user["GroupName"]);
        Session["Session_ActiveLanguage"] = "Resources.Resource";
        Session["SiteMapProvider"] = "MastersSiteMap";
        Session["MDateFormat"] = "yyyy-MM-dd";
        Session["MTimeFormat"] = "HH:mm";
        Session["IDateFormat"] = "yyyy-MM-dd";
        Session["ITimeFormat"] = "HH:mm";
        Session["ApplnMode"] = false;
        // The smallest Id among levels whose ParentID is 0, or 0 when there are none, since
        // COALESCE turns MIN's null into 0.
        Session["TopLevel"] = Convert.ToInt32(DBHelper.ExecuteScalar("SELECT COALESCE(MIN(Id), 0) FROM TA_Tbl_Org_Levels WHERE ParentID = 0"));
        Session["LevelRights"] = "";
        Session["GradeLevel"] = "";
        Session["GridCSS"] = "";
        Response.Redirect("Masters/MasterLandingPage.aspx");
    }
}
