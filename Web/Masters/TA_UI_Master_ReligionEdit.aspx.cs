/*
 * Edits one religion record's name and description, identified by the Id query value. Each request
 * loads localized strings for the session language, checks modify rights for page 229 and reads
 * the Id again, so the first load and the save postback both work on the same record. The first
 * load fills the two text boxes and puts a validate-then-confirm step on the save button. Saving
 * passes the apostrophe-doubled values to the data layer, which signals a duplicate name by
 * returning "-1". Any other result shows a success message and redirects to the religion list.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Globalization;
using System.Resources;
using System.Reflection;

public partial class Masters_TA_UI_Master_ReligionEdit : Base.BasePage
{
    // Variable Declarations
    ResourceManager objResourceManager;
    CultureInfo objCultureInfo;
    int intReligion;
    int intCount;
    ReligionMaster objReligion = new ReligionMaster();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    DataSet ds_Religion = new DataSet();
    cls_Common objCommon = new cls_Common();
    string gstrUserGroupName = string.Empty;
    int intEmployeeID;
    // End of Variable Declarations

    string strSetAlert;

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        
        #region Page Culture
        string sLo = Convert.ToString(Session["Session_ActiveLanguage"]);
        // Calling ToString on the session value needs EmpAutoID to be present; an empty session
        // entry throws here before the rights check runs.
        intEmployeeID = Convert.ToInt32(Session["EmpAutoID"].ToString());
        objResourceManager = new ResourceManager(sLo, Assembly.Load("App_GlobalResources"));
        objCultureInfo = System.Threading.Thread.CurrentThread.CurrentCulture;
        LoadStrings(objCultureInfo);
        #endregion
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        UserRights();
        gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);
        txt_religion.Focus();
        // The Id is read on every request rather than kept in ViewState, so the save handler
        // depends on the Id staying in the URL across the postback, and a missing Id throws here.
        intReligion = Convert.ToInt32(Request.QueryString["Id"].ToString());
        if (!IsPostBack)
        {
            // The text boxes are filled only on the first load; on a postback they keep the posted
            // edits, which are what the save handler reads.
            LoadLeaveType(intReligion);
            // Page_ClientValidate runs the page validators, and the user is asked to confirm only
            // when they pass; returning false stops the postback when validation fails or the user
            // declines.
            btn_save.OnClientClick = "if(Page_ClientValidate()) return confirm('" + objResourceManager.GetString("Alert_ConfirmSave", objCultureInfo) + "');return false;";

            #region MaxLenght
            strSetAlert += "<script language='javascript'>";
            strSetAlert = strSetAlert + "MaxLengthh('" + objResourceManager.GetString("Alert_MaximumLengthis", objCultureInfo) + "');";
            strSetAlert += "</script>";
            Page.Page.RegisterStartupScript("MaxLengthh", strSetAlert);
            #endregion

            objCommon.menu("EmployeeMaster", "229");
        }
    }

    #region "User Defined Methods"
    //Load Religion Details
    private void LoadLeaveType(int intid)
    {
        // The lookup is by id and the session's user group name. Only the first row is used, and
        // an empty table leaves both boxes blank.
        ds_Religion = objReligion.SelectReligionDetailsById(intid, gstrUserGroupName);
        if (ds_Religion.Tables[0].Rows.Count > 0)
        {
            txt_religion.Text = ds_Religion.Tables[0].Rows[0]["Name"].ToString();
            txt_ReliguionDesc.Text = ds_Religion.Tables[0].Rows[0]["Description"].ToString();
        }
    }


    //Load Strings from Resource File(PO File)
    private void LoadStrings(System.Globalization.CultureInfo objCultureInfo)
    {
        lbl_HeaderReligion.Text = objResourceManager.GetString("EmployeeMaster_Religion", objCultureInfo);
        lbl_Religion.Text = objResourceManager.GetString("EmployeeMaster_Religion", objCultureInfo);
        lbl_Des.Text = objResourceManager.GetString("Caption_ReligionName", objCultureInfo);
        lbl_Man.Text = objResourceManager.GetString("IndicatesMandatoryFields", objCultureInfo);

        Req_Religion.ErrorMessage = objResourceManager.GetString("EmployeeMaster_EnterReligion", objCultureInfo);
        Req_Desc.ErrorMessage = objResourceManager.GetString("EmployeeMaster_EnterReligionDescription", objCultureInfo);

        btn_save.Text = "&nbsp;&nbsp;" + objResourceManager.GetString("btn_Save", objCultureInfo);
        btn_cancel.Text = "&nbsp;&nbsp;" + objResourceManager.GetString("btn_Back", objCultureInfo);

    }

    //User Rights Check
    private void UserRights()
    {
        ds_Checkuser = objCheckUser.checkRights(229, Convert.ToInt32(Session["userGroup_Id"]), "modifyPrv");
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("MasterLandingPage.aspx");
        }
    }
    #endregion

    protected void btn_save_Click(object sender, EventArgs e)
    {
        string strResult = string.Empty;
        strResult = objReligion.UpdateReligionDetails(txt_religion.Text.Trim().Replace("'", "''"), txt_ReliguionDesc.Text.Trim().Replace("'", "''"), intReligion);
        // "-1" is the data layer's signal for a duplicate name; the message shows, the page stays
        // on the edit form and no redirect happens.
        if (strResult == "-1")
        {
            Message(objResourceManager.GetString("Alert_ReligionAlreadyExists", objCultureInfo));
            return;
        }
        // Any result other than "-1" counts as success and leads back to the list page.
        string strRedirectPage = "TA_UI_Master_ReligionList.aspx";
        MessageWithRedirect(objResourceManager.GetString("Alert_Religionmodifiedsuccessfully", objCultureInfo), strRedirectPage);
    }

    protected void btn_cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_ReligionList.aspx");
    }
}
