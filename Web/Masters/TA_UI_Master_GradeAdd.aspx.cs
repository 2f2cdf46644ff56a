/*
 * Adds a grade record from a name box and a level drop-down. On every request, including
 * postbacks, it localizes the page through a resource manager named in session and reads the
 * current employee id from session. It also checks the user group's add privilege for page 228 and
 * leaves the page when that privilege is missing. On the first request it adds a client-side
 * confirm to Save and a max-length script. The Save handler rejects a name that already exists,
 * otherwise inserts the grade and sends the browser back to the grade list.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Globalization;
using System.Resources;
using System.Threading;
using System.Reflection;
public partial class Masters_TA_UI_Master_GradeAdd : Base.BasePage
{

    #region Variables

    /// <summary>
    /// Built on every request from the resource set named in session, then used by LoadStrings and
    /// by every alert and message text, always together with ci.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;
    string strSetAlert = string.Empty;
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    GenericEventdata objGeneric = new GenericEventdata();
    cls_Common objcommon = new cls_Common();
    /// <summary>
    /// Taken from session in Page_Load and passed to InsertGrade as the employee recording the
    /// grade.
    /// </summary>
    int EmpId;

    #endregion

    #region Events

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        txt_GradeName.Focus();
        string strSessionData = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(strSessionData, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        LoadStrings(ci);
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        EmpId = Convert.ToInt32(Session["EmpAutoID"].ToString());
        if (!this.IsPostBack)
        {
            // ASP.NET validators run first, and the localized confirm appears only if they pass;
            // returning false on either path stops the postback.
            btn_add.OnClientClick = "if(Page_ClientValidate()) return confirm('" + rm.GetString("Alert_ConfirmSave", ci) + "');return false;";
            strSetAlert += "<script language='javascript'>";
            strSetAlert = strSetAlert + "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
            strSetAlert += "</script>";
            Page.RegisterStartupScript("MaxLengthh", strSetAlert);
            objcommon.menu("EmployeeMaster", Convert.ToString(228));
        }
        // Runs before any click handler, because control events fire after Page_Load, so a user
        // without add rights is redirected before Save can insert.
        UserRights();
    }
    protected void btn_add_Click(object sender, EventArgs e)
    {
        // Single quotes are doubled once, so the duplicate check and the insert both receive the
        // same text.
        string gradeName = txt_GradeName.Text.Trim().Replace("'", "''");
        int level = Convert.ToInt32(ddl_Grade.SelectedValue);
        int empId = EmpId;
        // A positive result means the name is already taken; the message is shown and the method
        // returns without inserting.
        int id = objGeneric.CheckGradeName_Insert(gradeName);
        if (id > 0)
        {
            base.Message(rm.GetString("Masters_Generic_Grade_Already_Declared", ci));
            return;
        }

        //Grade
        objGeneric.InsertGrade(gradeName, level, empId);
        // location.replace swaps the add page out of browser history, so Back does not return to a
        // form that was already submitted.
        string strJSAlert = "alert('" + rm.GetString("Alert_Gradesavedsuccessfully", ci) + "');location.replace('TA_UI_Master_GradeList.aspx');";

        Page.ClientScript.RegisterStartupScript(this.GetType(), "alertBox", strJSAlert, true);
    }
    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_GradeList.aspx");
    }
    private void UserRights()
    {

        // Zero rows for page 228, this user group and "addPrv" means no add right.
        ds_Checkuser = objCheckUser.checkRights(228, Convert.ToInt32(Session["userGroup_Id"]), "addPrv");

        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("MasterLandingPage.aspx");
        }

    }
    #endregion

    #region UserDefinedMethods

    private void LoadStrings(CultureInfo ci)
    {
        lbl_GradeName.Text = rm.GetString("Grade_GradeName", ci);
        lbl_GradeLevel.Text = rm.GetString("Grade_GradeLevel", ci);
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        RequiredFieldValidator2.ErrorMessage = rm.GetString("Validator_Grade_GradeName", ci);
        RequiredFieldValidator1.ErrorMessage = rm.GetString("Validator_Grade_GradeLevel", ci);
        lbl_HeaderGrade.Text = rm.GetString("Masters_Generic_Grade", ci);
        btn_add.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        // Renames the first drop-down entry, so the markup must declare at least one item.
        ddl_Grade.Items[0].Text = rm.GetString("Select", ci);
    }

    #endregion
}
