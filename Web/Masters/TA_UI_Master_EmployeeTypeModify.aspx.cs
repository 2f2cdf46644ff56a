/*
 * Lets a user edit one employee type's name and its flexible-timings flag. Each request loads
 * labels for the session language and checks modify rights for page 95, redirecting to
 * MasterLandingPage.aspx when no rights row comes back. On the first load, the TypeID query value
 * selects the record that fills the text box and checks one of the two radio buttons. Saving reads
 * the same TypeID again, rejects a name already used by another type, and then updates the record
 * before sending the browser back to the type list.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Globalization;
using System.Resources;
using System.Reflection;
using System.Configuration.Assemblies;
public partial class Masters_TA_UI_Master_EmployeeTypeModify : Base.BasePage
{
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    cls_Common objcls_Common = new cls_Common();
    DataSet ds_Checkuser = new DataSet();
    /// <summary>
    /// rm and ci are set near the start of every Page_Load, before LoadStrings and the click
    /// handlers use them, so nothing may read them before that point.
    /// </summary>
    ResourceManager rm;
    System.Globalization.CultureInfo ci;
    string strSetAlert;
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        string sLo = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(sLo, Assembly.Load("App_GlobalResources"));
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;
        LoadStrings(ci);
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        // Rights are checked on every request, postbacks included, so a save postback is also
        // redirected when the rights query returns no rows.
        UserRights();
        if (!IsPostBack)
        {
            objcls_Common.menu("EmployeeMaster", "95");
            if (Request.QueryString["TypeID"] != null)
            {
                int intTypeID = Convert.ToInt32(Request.QueryString["TypeID"]);
                TypeEventData ObjClass = new TypeEventData();
                System.Data.DataSet objds = new DataSet();
                objds = ObjClass.SelectType(intTypeID);
                // A missing dataset, an empty table or a null TypeName leaves the form empty
                // instead of throwing, and IsFlexible then decides which of the two radio buttons
                // starts checked.
                if (objds != null && objds.Tables.Count > 0 && objds.Tables[0].Rows.Count > 0 && objds.Tables[0].Rows[0]["TypeName"] != DBNull.Value)
                {
                    txtType.Text = Convert.ToString(objds.Tables[0].Rows[0]["TypeName"]);
                    string strscrip = objcls_Common.SelectAll(txtType);
                    if (Convert.ToBoolean(objds.Tables[0].Rows[0]["IsFlexible"]))
                    {
                        rbtnFlexibleYes.Checked = true;
                    }
                    else
                    {
                        rbtnFlexibleNo.Checked = true;
                    }
                    Page.RegisterStartupScript("SelectScript", strscrip);
                }
            }
            // The localized maximum-length text is handed to the client-side MaxLengthh function,
            // and the script is registered only on the first load.
            strSetAlert += "<script language='javascript'>";
            strSetAlert = strSetAlert + "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
            strSetAlert += "</script>";
            Page.Page.RegisterStartupScript("MaxLengthh", strSetAlert);
        }

    }
    //User Rights Check
    private void UserRights()
    {
        ds_Checkuser = objCheckUser.checkRights(95, Convert.ToInt32(Session["userGroup_Id"]), "modifyPrv");
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("MasterLandingPage.aspx");
        }

    }
    protected void btn_save_Click(object sender, EventArgs e)
    {
        if (Request.QueryString["TypeID"] != null)
        {
            int intTypeID = Convert.ToInt32(Request.QueryString["TypeID"]);
            // Each apostrophe is doubled, so O'Neil becomes O''Neil before the duplicate check,
            // and the update call below builds the same string again from the text box.
            string strTypeName = Convert.ToString(txtType.Text.Trim().Replace("'", "''"));
            bool blnFlexible = false;
            if (rbtnFlexibleYes.Checked) blnFlexible = true;
            DataSet Ds = new DataSet();
            TypeEventData TypeED = new TypeEventData();
            // Mode "U" with the current id: any returned row means the name is already taken, so
            // an alert shows and no update runs.
            Ds = TypeED.CheckDuplicate("U", strTypeName, intTypeID);
            // When the data layer returns no tables, neither the duplicate alert nor the update
            // runs, and the postback ends without a message.
            if (Ds.Tables.Count > 0)
            {
                if (Ds.Tables[0].Rows.Count > 0)           
                {
                    System.Web.UI.ScriptManager.RegisterStartupScript(Page, this.GetType(), "Alert", "alert('" + rm.GetString("Alert_EmployeeTypealreadyexists", ci) + "');", true);
                    return;
                }

                TypeED.InsertUpdate("U", txtType.Text.Trim().Replace("'", "''"), Convert.ToString(Session["EmpAutoID"]), intTypeID,blnFlexible);
                string str;
                str = "<script language='javascript'>";
                str = str + "alert('" + rm.GetString("Alert_EmployeeTypemodifiedsuccessfully", ci) + "');";
                // location.replace loads the list in place of the edit page in the browser
                // history, so Back does not return to this form.
                str += "location.replace('TA_UI_Master_EmployeeTypelist.aspx');";
                str += "</script>";
                System.Web.UI.ScriptManager.RegisterStartupScript(Page, this.GetType(), "Alert", str, false);
            }
        }

    }

    private void LoadStrings(System.Globalization.CultureInfo ci)
    {
        lbl_Type.Text = rm.GetString("Master_Type", ci);
        lbl_Header.Text = rm.GetString("Master_Type", ci);
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        // The leading non-breaking spaces pad the button captions, and Save uses the same padding.
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        btn_save.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        RequiredFieldValidator3.ErrorMessage = rm.GetString("Validator_EnterType", ci);
        lblFlexibleTimings.Text = rm.GetString("FlexibleTimings", ci);
        rbtnFlexibleYes.Text = rm.GetString("Yes", ci);
        rbtnFlexibleNo.Text = rm.GetString("Grid_False", ci);
    }


    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_EmployeeTypelist.aspx");
    }
}
