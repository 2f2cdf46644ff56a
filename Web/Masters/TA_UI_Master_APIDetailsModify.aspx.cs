/*
 * Edits the FaceTagr API configuration record whose id comes from the FaceTagrID query-string
 * value. Each request builds a ResourceManager from the session language, fills labels and
 * validator messages, and checks the modify right, redirecting when the group lacks it. It also
 * picks the time-picker format from the session. On the first request GetTerminalDetails fills the
 * textboxes by calling InsertAPIDetails in mode "Vw". On save, btn_modify_Click sends the edited
 * fields through the same method in mode "U", then registers a script that alerts and navigates
 * back to the list page.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Resources;
using System.Threading;
using System.Globalization;
using System.Reflection;

public partial class Masters_TA_UI_Master_APIDetailsModify : Base.BasePage
{
    #region Defined Variables

    cls_Common objCommon = new cls_Common();
    TerminalEventData objTerminalEventData = new TerminalEventData();
    string gstrUserGroupName = string.Empty;
    string strClientId = "";
    string strCollectionName = "";
    string strSecretkey = "";
    string strTagname = "";
    string strVersion = "";
    string strfromTime = "";
    string strToTime = "";
    private ResourceManager rm;
    private CultureInfo ci;
    private string strSetAlert = "";  
    int intTerminal_ID;
    int EmployeeID;
    int intLocation_ID;
    int intFaceTagrID;

    private Cls_CheckUser objCheckUser = new Cls_CheckUser();
    private DataSet ds_Checkuser = new DataSet();
    string TimeFormat = "";
    #endregion

    #region Page Events

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        string source_Language;
        source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
        // rm and ci must be assigned before LoadStrings runs, because LoadStrings reads captions
        // through rm with this culture.
        rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        LoadStrings(ci);

        EmployeeID = Convert.ToInt32(Session["EmpAutoID"]);
        // The rights check runs before the record is loaded, so a group without the modify right
        // is redirected before any data reaches the form.
        UserRights();
        if (Session["UserGroupName"] != null)
        {
            gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);
        }

        // Convert.ToInt32 turns a missing query value into 0, and a non-numeric value throws a
        // FormatException.
        intFaceTagrID =Convert.ToInt32(Request.QueryString["FaceTagrID"]);       
        
        txt_ClientId.Focus();
        // The stored values are loaded only on the first request, so edits typed before a postback
        // are not overwritten from the database.
        if (!IsPostBack)
        {
            GetTerminalDetails(Convert.ToInt32(Request.QueryString["FaceTagrID"]));     
            objCommon.menu("Terminal", "303");
           
        }
        // The session format is mirrored into Hidden2 and decides hiddenTime. Exactly "HH:mm"
        // keeps the 24-hour pattern, and any other value, for example "hh:mm tt", switches it to
        // "LT".
        TimeFormat = Hidden2.Value = Convert.ToString(Session["ITimeFormat"]);        
        hiddenTime.Value = "HH:mm";
        switch (TimeFormat)
        {
            case "HH:mm":
                hiddenTime.Value = "HH:mm";
                break;
            default:
                hiddenTime.Value = "LT";
                break;
        }
    }

    #endregion

    #region Button Events

    protected void btn_cancel_Click(object sender, EventArgs e)
    {        
        Response.Redirect("TA_UI_Master_APIDetails.aspx");
    }

    protected void btn_modify_Click(object sender, EventArgs e)
    {
       
            // Single quotes are doubled in client id, tag name and secret key. Collection name,
            // version and the two times are only trimmed.
            strClientId = txt_ClientId.Text.Trim().Replace("'", "''");
            strTagname = txt_TagName.Text.Trim().Replace("'", "''");
            strSecretkey = txt_Secretkey.Text.Trim().Replace("'", "''");
            strCollectionName = txt_CollectionName.Text.ToString().Trim();
            strVersion = txt_Version.Text.ToString().Trim();
            strfromTime = txtFromtime.Text.ToString().Trim();
            strToTime = txtTotime.Text.ToString().Trim();
            // The id is read again because a new page instance serves each postback. The postback
            // keeps the same URL, so the same record is updated.
            intFaceTagrID = Convert.ToInt32(Request.QueryString["FaceTagrID"]);
            //----------Modify
            objTerminalEventData.InsertAPIDetails("U", intFaceTagrID, strClientId, strTagname, strSecretkey, strCollectionName, strVersion, strfromTime, strToTime);
            // The script is built after the "U" call returns. location.replace swaps the current
            // history entry, so going back does not return to this edit form.
            string targetPage = "TA_UI_Master_APIDetails.aspx";
            String script = "";
            script += "<script language='javascript'>";
            script += "alert('FaceTagr API Configuration Modified Successfully');";
            script += "location.replace('" + targetPage + "');";
            script += "</script>";
            // addScriptTags is false because the string already carries its own script tags.
            ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", script, false);
    }

    #endregion

    #region User defined functions

    /// <summary>
    /// Requests the record in mode "Vw" with empty strings for every data argument and reads only
    /// the first row of the first table. When no table or no row comes back, the textboxes keep
    /// their current text.
    /// </summary>
    private void GetTerminalDetails(int intTerminal_ID)
    {
        DataSet ds = new DataSet();
       ds = objTerminalEventData.InsertAPIDetails("Vw", intTerminal_ID, "","","","","","","");
        
        if (ds.Tables.Count > 0)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                txt_ClientId.Text = Convert .ToString(ds.Tables[0].Rows[0]["ClientID"]).Trim();
                txt_TagName.Text = Convert.ToString(ds.Tables[0].Rows[0]["TagNames"]).Trim();
                txt_Secretkey.Text = Convert.ToString(ds.Tables[0].Rows[0]["SecretKey"]).Trim();
                txt_CollectionName.Text = Convert.ToString(ds.Tables[0].Rows[0]["CollectionName"]).Trim();
                txt_Version.Text = Convert.ToString(ds.Tables[0].Rows[0]["VersionNumber"]).Trim();
                txtFromtime.Text = Convert.ToString(ds.Tables[0].Rows[0]["StartTime"]).Trim();
                txtTotime.Text = Convert.ToString(ds.Tables[0].Rows[0]["EndTime"]).Trim();
            }
        }

    }

    /// <summary>
    /// The field labels, validator messages and header are fixed English text. Only the
    /// mandatory-fields note and the two button captions come from the resource file, and each
    /// caption is prefixed with two non-breaking spaces.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_ClientId.Text = "Client Id";
        lbl_TagName.Text = "Tag Name";
        lbl_Secretkey.Text = "Secret Key";
        lbl_CollectionName.Text = "Collection Name";
        lblVersion.Text = "Version No.";
        lblFromTime.Text = "From Time";
        lblToTime.Text = "To Time";
       
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);      


        RequiredFieldValidator2.ErrorMessage = "Enter the Client Id";
        
        RequiredFieldValidator1.ErrorMessage = "Enter the Tag Name";

        RequiredFieldValidator3.ErrorMessage = "Enter the Collection Name";
        RequiredFieldValidator4.ErrorMessage = "Enter the SecretKey";
        lbl_TerminalMaster.Text = "FaceTagr API Configuration - Modify" ;

        btn_modify.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);      
        btn_cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);       
    }

    /// <summary>
    /// Asks for the "modifyPrv" right on page 303 for the session's user group. An empty first
    /// table counts as no right and sends the user to the landing page.
    /// </summary>
    private void UserRights()
    {
        ds_Checkuser = objCheckUser.checkRights(303, Convert.ToInt32(Session["userGroup_Id"]), "modifyPrv");
        if(ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("MasterLandingPage.aspx");
        }
    }

    #endregion
   
}
