/*
 * Edits one terminal record named by the Terminal_Id query value. The first load fills the raw
 * data format list, copies the stored terminal into the form and locks the reader ID when the
 * terminal has mappings. Saving checks that the reader ID and name do not clash, updates the
 * record and sends the browser back to the terminal list. Captions and validator messages are
 * localized through a ResourceManager built on each request from the session language.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Resources;
using System.Globalization;
using System.Threading;
using System.Reflection;
using System.Data;

public partial class Masters_TA_UI_Master_TerminalModify : Base.BasePage
{
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    cls_Common objCommon = new cls_Common();
    DataSet ds_Checkuser = new DataSet();
    ResourceManager rm;
    CultureInfo ci;
    string gstrUserGroupName = string.Empty;
    string strSetAlert;
   
    /// <summary>
    /// intTerminal_ID is read from the query string and EmployeeID from the session on every
    /// request, so both are set before any click handler uses them.
    /// </summary>
    int  intTerminal_ID, EmployeeID;
    TerminalEventData objTerminalEventData = new TerminalEventData();
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        string strLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(strLanguage, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        // LoadStrings runs on every request, postbacks included, and before the rights check.
        LoadStrings(ci);
        EmployeeID = Convert.ToInt32(Session["EmpAutoID"]);
        UserRights();
        if (Session["UserGroupName"] != null)
        {
            gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);
        }
        // A missing Terminal_Id converts to 0.
        intTerminal_ID = Convert.ToInt32(Request.QueryString["Terminal_Id"]);

        txt_TerId.Focus();

        if (!Page.IsPostBack)
        {            
            int i = objTerminalEventData.GetTerminalMappingCount(intTerminal_ID);
            // A terminal with any mappings keeps its reader ID: the box is disabled so it cannot
            // be changed.
            if(i > 0)
            {txt_TerId.Enabled = false;}
            DataSet ds_master = new DataSet();
            ds_master = objTerminalEventData.SelectRawDataFormats();
            if (ds_master.Tables[0].Rows.Count > 0)
            {
                ddl_DataFormat.DataSource = ds_master;
                ddl_DataFormat.DataTextField = "Raw_Data_Format";
                ddl_DataFormat.DataValueField = "TerminalDatatype_ID";
                ddl_DataFormat.DataBind();
                // "-Select-" is inserted after binding so it sits at index 0. btn_modify_Click
                // refuses to save while it is chosen.
                ddl_DataFormat.Items.Insert(0, "-Select-");
            }
            else
            {
                ddl_DataFormat.Items.Clear();
                ddl_DataFormat.Items.Insert(0, "-Select-");
            }
            foreach (ListItem items in ddl_DataFormat.Items)
            {
                items.Attributes.Add("title", items.Text);
            }
            // Runs after the format list is filled, so the stored TerminalDatatype_ID can be
            // selected among its items.
            GetTerminalDetails();
            // The confirm only shows when client validation passes. The trailing return false
            // stops the postback when validation fails or the user cancels.
            btn_modify.OnClientClick = "if(Page_ClientValidate()) return confirm('" + rm.GetString("Alert_ConfirmSave", ci) + "');return false;";
            // strSetAlert starts null, and C# string concatenation treats null as empty, so the
            // script begins with the opening tag. It registers a call to the client MaxLengthh
            // function with the localized message.
            strSetAlert = strSetAlert + "<script language='javascript'>";
            strSetAlert = strSetAlert + "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
            strSetAlert = strSetAlert + "</script>";
            Page.RegisterStartupScript("MaxLengthh", strSetAlert);
            
            #region [Menu Hightlight]
            objCommon.menu("Terminal", "224");
            #endregion
        }
        
    }
    #region User Rights
    private void UserRights()
    {
        // Rights are checked for item 10 with "modifyPrv". No rows sends the user to the landing
        // page.
        ds_Checkuser = objCheckUser.checkRights(10, Convert.ToInt32(Session["userGroup_Id"]), "modifyPrv");
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("MasterLandingPage.aspx");
        }
    }
    #endregion
    protected void btn_cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_Terminal.aspx");
    }
    protected void btn_modify_Click(object sender, EventArgs e)
    {
        // The placeholder was inserted from a plain string, so its text and value are both
        // "-Select-". ddl_DataFormat.Text therefore matches it while it is selected.
        if (ddl_DataFormat.Text == "-Select-")
        {
            Message(rm.GetString("Alert_PleaseselectRawDataFormat", ci));
            return;
        }
        // Single quotes are doubled in each text value before it is passed on. The check passes
        // this terminal's id with the entered reader ID and name, and only a count of 0 lets the
        // update run.
        int i_count = objTerminalEventData.Check_duplicateTerminalupdate(intTerminal_ID, txt_TerId.Text.Trim().Replace("'", "''"), txt_TerminalName.Text.Trim().Replace("'", "''"));
        if (i_count == 0)
        {
           
            objTerminalEventData.UpdateTerminalDetails(intTerminal_ID, txt_TerId.Text.Trim().Replace("'", "''"), txt_TerminalName.Text.Trim().Replace("'", "''"), txt_TerminalDescription.Text.Trim().Replace("'", "''"), Convert.ToInt32(ddl_DataFormat.SelectedValue), EmployeeID);

             string Screen = "TA_UI_Master_Terminal.aspx";
            string myStringVariable = "";
            myStringVariable += "<script language='javascript'>";
            myStringVariable = myStringVariable + "alert('" + rm.GetString("Alert_Terminalmodifiedsuccessfully", ci) + "');";
            myStringVariable = myStringVariable + "location.replace('" + Screen + "');";
            myStringVariable += "</script>";
            // Shows the success alert, then location.replace sends the browser to the terminal
            // list.
            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", myStringVariable, false);
        }
        else
            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_TerminalIDAlreadyExists", ci) + "');", true);

            
    }
    #region FUNCTIONS
    private void GetTerminalDetails()
    {

        DataSet ds_master = new DataSet();
        // Reads the record by id, together with the user group name from the session. With no
        // table or no row, the form fields keep their current values.
        ds_master = objTerminalEventData.SelectTerminalDetailsBYId(intTerminal_ID, gstrUserGroupName);
        if (ds_master.Tables.Count > 0)
        {
            if (ds_master.Tables[0].Rows.Count > 0)
            {
                txt_TerId.Text = Convert.ToString(ds_master.Tables[0].Rows[0]["Terminal_ReaderID"]).Trim();
                txt_TerminalName.Text = Convert.ToString(ds_master.Tables[0].Rows[0]["Terminal_Name"]).Trim();
                txt_TerminalDescription.Text = Convert.ToString(ds_master.Tables[0].Rows[0]["Terminal_Description"]).Trim();
                ddl_DataFormat.SelectedValue = Convert.ToString(ds_master.Tables[0].Rows[0]["TerminalDatatype_ID"]);
            }
        }
    }
    private void LoadStrings(CultureInfo ci)
    {
        lbl_TerminalId.Text = rm.GetString("TerminalMaster_Terminal_Id", ci);
        lbl_TerminalName.Text = rm.GetString("TerminalMaster_Terminal_Name", ci);
        lbl_TerminalDescription.Text = rm.GetString("TerminalMaster_Terminal_Desc", ci);
        lbl_RawDataFormat.Text = rm.GetString("TerminalDataType_RawDataFormat", ci);
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        RequiredFieldValidator2.ErrorMessage = rm.GetString("Validator_Terminal_TerminalId", ci);
        RequiredFieldValidator1.ErrorMessage = rm.GetString("Validator_Terminal_TerminalName", ci);
        RequiredFieldValidator3.ErrorMessage = rm.GetString("Validator_Terminal_RawDataFormat", ci);
        lbl_TerminalMaster.Text = rm.GetString("Masters_Terminal_TerminalMaster", ci);
        // Button captions get two non-breaking spaces ahead of the localized text.
        btn_modify.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btn_cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
    }
    #endregion
}
