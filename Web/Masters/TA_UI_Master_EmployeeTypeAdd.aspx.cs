/*
 * Lets a user add an employee type under a category taken from the query string. Every request
 * rebuilds the resource manager from the session language, fills in the localized labels and
 * rechecks add rights for id 95, redirecting if none are granted. The first request also wires the
 * save confirmation and the max-length script. Saving checks the name for a duplicate in the
 * category, inserts the type with the flexible-timings flag, then shows an alert and sends the
 * browser to the type list.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DataAccessLayer;
using System.Data.SqlClient;
using System.Resources;
using System.Globalization;
using System.Reflection;
using System.Threading;
using DevExpress.Web;

public partial class Masters_TA_UI_Master_EmployeeTypeAdd : Base.BasePage
{
    #region "Declaration"
    ResourceManager rm;
    CultureInfo ci;
    string strSetAlert = "";
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    cls_Common objcommon = new cls_Common();
   
    #endregion
    #region "validsation"
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        string strActiveLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
        // This must run before LoadStrings and before any GetString call below, because they all
        // read rm.
        rm = new ResourceManager(strActiveLanguage, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        LoadStrings(ci);
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        // This runs on postbacks too, so rights are checked again on every save.
        UserRights();
        txtType.Focus();
        if (!IsPostBack)
        {
            // Client validators run first. The confirm box appears only if they pass, and
            // returning false in every other case cancels the postback.
            btn_save.OnClientClick = "if(Page_ClientValidate()) return confirm('" + rm.GetString("Alert_ConfirmSave", ci) + "');return false;";

            strSetAlert += "<script language='javascript'>";

            strSetAlert += "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
            strSetAlert += "</script>";
            Page.RegisterStartupScript("MaxLengthh", strSetAlert);
            objcommon.menu("EmployeeMaster", "95");
        }
    }//End of Page_Load
    #endregion
    #region " LookUp "
    private void UserRights()
    {
        ds_Checkuser = objCheckUser.checkRights(95, Convert.ToInt32(Session["userGroup_Id"]), "addPrv");
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("MasterLandingPage.aspx");
        }
    }
    #endregion
    #region "btn_Save"
    protected void btn_save_Click(object sender, EventArgs e)
    {
        int CatID = 0;
        // A missing CatID converts to 0, so the duplicate check and the insert then use category
        // 0.
        CatID = Convert.ToInt32(Request.QueryString["CatID"]);
        // Single quotes are doubled before the name goes to the data layer. The insert below
        // applies the same trim and escaping.
        string strType = Convert.ToString(txtType.Text.Trim().Replace("'", "''"));
        DataSet ds = new DataSet();
        TypeEventData objstype = new TypeEventData();
        bool flexibleValue = false;


        // Any state other than Yes, including neither button checked, saves as false.
        if (rbtnFlexibleYes.Checked)
        {
            flexibleValue = true;
        }

        ds = objstype.CheckDuplicate("I", strType, CatID);
        // If no result table comes back at all, neither the insert nor any alert happens.
        if (ds.Tables.Count > 0)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_EmployeeTypealreadyexists", ci) + "');", true);
                return;
            }

            objstype.InsertUpdate("I", txtType.Text.Trim().Replace("'", "''"), Convert.ToString(Session["EmpAutoID"]), CatID, flexibleValue);
            string strscript = "";
            strscript += "<script language='javascript'>";
            strscript += "alert('" + rm.GetString("Alert_EmployeeTypesavedsuccessfully", ci) + "');";
            // location.replace swaps this page out of the browser history, so Back does not return
            // to the submitted form.
            strscript += "location.replace('TA_UI_Master_EmployeeTypelist.aspx');";
            strscript += "</script>";
            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strscript, false);

        }
    }
    #region "Load Strings"
    private void LoadStrings(CultureInfo ci)
    {
        this.lbl_Type.Text = rm.GetString("Master_Type", ci);
        this.lbl_Header.Text = rm.GetString("Master_Type", ci);


        this.lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        this.btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        this.btn_save.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);

        lblFlexibleTimings.Text = rm.GetString("FlexibleTimings", ci);
        rbtnFlexibleYes.Text = rm.GetString("Yes", ci);
        rbtnFlexibleNo.Text = rm.GetString("Grid_False", ci);

        this.RequiredFieldValidator3.ErrorMessage = rm.GetString("Validator_EnterType", ci);
    }
    #endregion
    #endregion
    #region "btnBack_Click"
    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_EmployeeTypelist.aspx");
    }
    #endregion
}
