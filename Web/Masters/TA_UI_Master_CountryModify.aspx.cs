/*
 * Edits the name of one country, identified by the ID query string. Page_Load runs on every
 * request: it sets the language resources, the site map provider and the labels, then requires
 * modify rights and reads the country id. On the first load only, it fills the textbox from
 * Getcountry and registers a max-length script. Saving first asks CheckCountryInsertUpdate whether
 * the name is already taken. If it is not, the handler updates the record and uses a client script
 * to show an alert and then open the list page.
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
using System.Resources;
using System.Globalization;
using System.Threading;
using System.Reflection;
using System.Data.SqlClient;

public partial class Masters_TA_UI_Master_CountryModify : Base.BasePage
{
    #region Variable Declaration

    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    cls_Common objcommon = new cls_Common();
    GenericEventdata objgeneric = new GenericEventdata();
    ResourceManager rm;
    CultureInfo ci;
    string strSetAlert;

    /// <summary>
    /// Read from the query string on every request; a missing ID converts to 0.
    /// </summary>
    int CID;
    /// <summary>
    /// Passed to Updatecountry as the employee making the change.
    /// </summary>
    int EmpID;
    #endregion

    #region Events

    #region Page Event Handlers

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        // The session must hold EmpAutoID; if the entry is missing, ToString throws.
        EmpID = Convert.ToInt32(Session["EmpAutoID"].ToString());
        rm = new ResourceManager(Convert.ToString(Session["Session_ActiveLanguage"]), Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        // The site map control takes its provider name from the session.
        this.site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        LoadStrings(ci);

        // Redirects to the landing page unless the user group has modify rights on menu 225.
        UserRights();

        CID = Convert.ToInt32(Request.QueryString["ID"]);

        txt_CountryName.Focus();

        // Page_ClientValidate runs the page validators first; the handler ends with return false,
        // so the page is posted back only when validation passes and the user confirms.
        btn_save.OnClientClick = "if(Page_ClientValidate()) return confirm('" + rm.GetString("Alert_ConfirmSave", ci) + "');return false;";
        // The textbox is filled only on the first load, so a postback does not overwrite the
        // user's edit with the stored name.
        if (!IsPostBack)
        {
            DataSet ds = new DataSet();
            string strUserGroupName = string.Empty;

            strUserGroupName = Convert.ToString(Session["UserGroupName"]);
            // The lookup also receives the user group name; if it returns no rows, the textbox
            // stays empty.
            ds = objgeneric.Getcountry(CID, strUserGroupName);
            if (ds.Tables[0].Rows.Count > 0)
                txt_CountryName.Text = ds.Tables[0].Rows[0]["country"].ToString();
            ds.Dispose();

            // Registers a startup call to MaxLengthh, passing it the localised maximum-length
            // message.
            strSetAlert += "<script language='javascript'>";
            strSetAlert = strSetAlert + "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
            strSetAlert += "</script>";
            Page.RegisterStartupScript("MaxLengthh", strSetAlert);
            objcommon.menu("EmployeeMaster", "225");
        }
    }

    #endregion Page Event Handlers

    #region Button Event Handlers

    /// <summary>
    /// To update the Country
    /// </summary>
    /// <param name="sender">The source of the event</param>
    /// <param name="e">E is event argument</param>
    protected void btn_save_Click(object sender, EventArgs e)
    {
        int Count;
        // The name is trimmed and each single quote is doubled, e.g. Cote d'Ivoire becomes Cote
        // d''Ivoire; this same string is used for both the duplicate check and the update.
        string Country = txt_CountryName.Text.Trim().Replace("'", "''");

        // Mode "M" checks the name against the other records for this CID; a positive count means
        // the name is taken, and no update happens.
        Count = objgeneric.CheckCountryInsertUpdate("M", CID, Country);

        if (Count > 0)
        {
            Message(rm.GetString("Masters_Generic_Country_Already_Declared", ci));
        }
        else
        {
            objgeneric.Updatecountry(CID, Country, EmpID);

            // location.replace opens the list page in place of this one in the browser history,
            // after the alert has been dismissed.
            string jsalert = "alert('" + rm.GetString("Alert_Countrymodifiedsuccessfully", ci) + "');location.replace('TA_UI_Master_CountryList.aspx');";
            Page.ClientScript.RegisterStartupScript(this.GetType(), "alertBox", jsalert, true);
        }
    }

    /// <summary>
    /// To redirect to the country List Page.
    /// </summary>
    /// <param name="sender">The source of the event</param>
    /// <param name="e">E is event argument</param>
    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_CountryList.aspx");
    }
    #endregion Button Event Handlers

    #endregion

    #region Methods

    /// <summary>
    /// Loads the labels into the language associated with the selected culture
    /// </summary>
    /// <param name="ci">The selected culture</param>
    /// <returns>Returns nothing</returns>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_CountryName.Text = rm.GetString("Country_Name", ci);
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        RequiredFieldValidator3.ErrorMessage = rm.GetString("Validator_Country_Country", ci);
        lbl_HeaderCountry.Text = rm.GetString("Masters_Generic_Country", ci);
        btn_save.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
    }

    #endregion Methods

    #region Custom Methods

    /// <summary>
    /// To get the user rights from Menu_OperationRights By checking  group id
    /// </summary>
    private void UserRights()
    {
        // An empty result for the modifyPrv privilege on menu 225 sends the user to the landing
        // page.
        ds_Checkuser = objCheckUser.checkRights(225, Convert.ToInt32(Session["userGroup_Id"]), "modifyPrv");
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("MasterLandingPage.aspx");
        }
    }
   #endregion

}
