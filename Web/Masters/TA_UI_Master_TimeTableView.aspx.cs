/*
 * Shows one timetable schedule read-only, picked by the TimeTableID query-string value. It also
 * offers modify, delete, restore, permanent delete and back. Each request sets culture resources
 * and left-to-right or right-to-left stylesheets, then applies the user group's rights to button
 * visibility. It hides restore and permanent delete for groups other than SuperAdmin and fills the
 * detail labels from a view-mode data call. The delete buttons are disabled when CountTitle
 * reports linked records. The button handlers act on TitleId, which holds the same value as
 * TimeTableID; they run their own checks before calling the cls_Master_Title methods and then
 * redirect to the title list.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Resources;
using System.Globalization;
using System.Reflection;
using System.Threading;
public partial class Master_TA_Tbl_Master_TimeTableView : Base.BasePage
{
    #region Variables

    ResourceManager rm;
    CultureInfo ci;
    int TitleId;
    int auEmpId;
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    cls_Master_Title objTitle = new cls_Master_Title();
    cls_Common objClassCommon = new cls_Common();
    DataSet ds_Checkuser = new DataSet();
    DataSet ds_Title = new DataSet();
    int gradeMasterExists;
    string gstrUserGroupName = string.Empty;
    EmployeeEventData objEmployee = new EmployeeEventData();
    int TimeTableID;
    #endregion

    #region Events

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        string strSessionData = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(strSessionData, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        LoadStrings(ci);
        // loadcss builds the resource manager again the same way and sets the page's dir attribute
        // and its stylesheets.
        loadcss();
        auEmpId = Convert.ToInt32(Session["EmpAutoID"].ToString());
        UserRights();
        if (Session["UserGroupName"] != null)
        {
            gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);
        }
        // Must come after UserRights, which can make Restore and PermanentDelete visible; this
        // check then hides them for every group except SuperAdmin.
        if (gstrUserGroupName != "SuperAdmin")
        {
            btn_Restore.Visible = false;
            btn_PermanentDelete.Visible = false;
        }
        btn_Modify.Focus();
        // The page needs a numeric TimeTableID in the query string; a missing value or one
        // Convert.ToInt32 cannot parse throws here.
        TimeTableID = Convert.ToInt32(Request.QueryString["TimeTableID"].ToString());
        // The count here and every button handler act on the timetable shown.
        TitleId = TimeTableID;
        LoadTitle(TimeTableID);
        gradeMasterExists = objClassCommon.CheckPageExistsInLicense(228);
        int count = objTitle.CountTitle(TitleId);

        // Enabled is set rather than Visible, so the buttons stay shown as the rights allow but
        // cannot be clicked while the count is above zero.
        if (count > 0)
        {
            btn_Delete.Enabled = false;
            btn_PermanentDelete.Enabled = false;
        }
        if (!this.IsPostBack)
        {
            // The menu is selected only on the first request and not again on postbacks.
            objClassCommon.menu("EmployeeMaster", Convert.ToString(17));
        }
    }

    #endregion


    #region UserDefinedMethods

    private void LoadTitle(int id)
    {
        // Calls in "Vw" mode with the id; zero, empty-string and DateTime.Now are passed for the
        // remaining parameters, and only the first row of the first table is read.
        ds_Title = objEmployee.InsertUpdateStudentTimetableSheduleDetails("Vw",id, 0, "", 0, DateTime.Now, DateTime.Now, "",
            "", 0, "", 0);
        // With a null result or no rows, the labels keep whatever text the markup gives them.
        if (ds_Title != null)
        {
            if (ds_Title.Tables[0].Rows.Count > 0)
            {
                lbl_SchedulerName_Val.Text=ds_Title.Tables[0].Rows[0]["ScheduleName"].ToString();
                lbl_CourseName_Val.Text = ds_Title.Tables[0].Rows[0]["CourseName"].ToString();
                lbl_StartTime_Val.Text = ds_Title.Tables[0].Rows[0]["FromDateTime"].ToString();
                lbl_EndTime_Val.Text = ds_Title.Tables[0].Rows[0]["ToDateTime"].ToString();
                lblPlace_Val.Text = ds_Title.Tables[0].Rows[0]["locationName"].ToString();
                lblTotalHrs_Val.Text = ds_Title.Tables[0].Rows[0]["TotalHours"].ToString();
                lblSubject_Val.Text = ds_Title.Tables[0].Rows[0]["SubjectName"].ToString();
                lblFaculty_Val.Text = ds_Title.Tables[0].Rows[0]["FacultyName"].ToString();
                lblRemark_Val.Text = ds_Title.Tables[0].Rows[0]["Remarks"].ToString();
            }
            ds_Title.Dispose();
        }
    }
    private void LoadStrings(CultureInfo ci)
    {
        // These captions are literal English text and do not come from rm, so they stay the same
        // whatever the session language.
        lbl_SchedulerName.Text = "Timetable Name";
        lbl_CourseName.Text = "Course Details";
        lblPlace.Text = "Place";
        lbl_StartTime.Text = "From Date";
        lbl_EndTime.Text = "To Date";
        lblTotalHrs.Text = "Total Hours";
        lblSubject.Text = "Subject";
        lblFaculty.Text = "Faculty";
        lblRemark.Text = "Remarks";
    }
    private void UserRights()
    {
        // An empty privilege name is passed, and the returned row's viewPrv, modifyPrv and
        // deletePrv columns are read one by one; DBNull or any value other than 1 counts as no
        // right.
        ds_Checkuser = objCheckUser.checkRights(17, Convert.ToInt32(Session["userGroup_Id"]), "");
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] == DBNull.Value || Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) != 1)
            {
                // Without view rights the user is sent to the title list instead of seeing the
                // details.
                Response.Redirect("TA_UI_Master_TitleFirstList.aspx");
            }
            if (ds_Checkuser.Tables[0].Rows[0]["modifyPrv"] != DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["modifyPrv"]) == 1)
                btn_Modify.Visible = true;
            else
                btn_Modify.Visible = false;
            // The single deletePrv flag controls all three destructive buttons together.
            if (ds_Checkuser.Tables[0].Rows[0]["deletePrv"] != DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["deletePrv"]) == 1)
            {
                btn_Delete.Visible = true;
                btn_Restore.Visible = true;
                btn_PermanentDelete.Visible = true;
            }
            else
            {
                btn_Restore.Visible = false;
                btn_Delete.Visible = false;
                btn_PermanentDelete.Visible = false;
            }
        }
        else
        {
            Response.Redirect("MasterLandingPage.aspx");
        }
    }
    private void loadcss()
    {
        CultureInfo ci;
        string strSessionData = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(strSessionData, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        htmlTitle.Attributes.Add("dir", rm.GetString("Direction", ci));
        // Only the Arabic resource set name picks the right-to-left stylesheets; fonts.css is the
        // same in both branches.
        if (strSessionData == "Resources.Resource_AR")
        {
            //Style css----
            stylebootstrap.Href = "../bootstrap/css/bootstrap-rtl.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome-rtl.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min-rtl.css";
            stylecustom.Href = "../dist/css/custom-rtl.css";
            stylefonts.Href = "../dist/css/fonts.css";
        }
        else
        {
            //Style css----
            stylebootstrap.Href = "../bootstrap/css/bootstrap.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min.css";
            stylecustom.Href = "../dist/css/custom.css";
            stylefonts.Href = "../dist/css/fonts.css";
        }
    }
    #endregion

    #region Buttons

    protected void btn_Modify_Click(object sender, EventArgs e)
    {
        // The timetable id is passed as TitleId to the title modify page.
        Response.Redirect("TA_UI_Master_TitleFirstModify.aspx?TitleId=" + TitleId);
    }
    protected void btn_cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_TitleFirstList.aspx");
    }
    protected void btn_Delete_Click(object sender, EventArgs e)
    {
        // The count is queried again when the button is clicked, and deletion goes ahead only when
        // it is exactly zero.
        int count = objTitle.CountTitle(TitleId);
        if (count == 0)
        {
            objTitle.DeleteTitles(Convert.ToString(TitleId), auEmpId);
            base.MessageWithRedirect(rm.GetString("Alert_DesignationDeletedSuccessfully", ci), "TA_UI_Master_TitleFirstList.aspx");
        }
        else
        {
            base.Message(rm.GetString("Alert_DesignationCannotbeDeleted", ci));
        }
    }
    protected void btn_Restore_Click(object sender, EventArgs e)
    {
        // A positive result from CheckTitleName_Update blocks the restore and shows a message
        // instead.
        int count = objTitle.CheckTitleName_Update(TitleId);
        if (count > 0)
        {
            base.Message(rm.GetString("Message_Cannot_Restore", ci));

        }
        else
        {
            objTitle.RestoreTitles(TitleId.ToString(), auEmpId);
            base.MessageWithRedirect(rm.GetString("Alert_Designationrestoredsuccessfully", ci), "TA_UI_Master_TitleFirstList.aspx");
        }
    }
    protected void btn_PermanentDelete_Click(object sender, EventArgs e)
    {
        // Uses the same zero-count guard as the soft delete before removing the record
        // permanently.
        int count = objTitle.CountTitle(TitleId);
        if (count == 0)
        {
            objTitle.PermanentDeleteTitles(Convert.ToString(TitleId), auEmpId);
            base.MessageWithRedirect(rm.GetString("Alert_DesignationDeletedSuccessfully", ci), "TA_UI_Master_TitleFirstList.aspx");
        }
        else
        {
            base.Message(rm.GetString("Alert_DesignationCannotbeDeleted", ci));
        }
    }
    #endregion
}
