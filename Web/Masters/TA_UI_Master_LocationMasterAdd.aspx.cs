/*
 * Adds a location record with a code, name, description and location type. The first request
 * checks add rights and page access for id 300, fills in the labels, loads the location-type list
 * with a "-Select-" placeholder and wires the save confirmation. Later postbacks skip all of that.
 * Saving rejects the placeholder and checks the code for a duplicate. It then inserts the record
 * with id 0 and the session employee id, and redirects to the location list. A separate helper
 * reads a license file to decide whether another terminal may be created.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using DataAccessLayer;
using System.Resources;
using System.Reflection;
using System.Globalization;
using System.Threading;

public partial class Masters_TA_UI_Master_LocationMasterAdd : Base.BasePage
{
    #region Declarations
    ResourceManager rm;
    CultureInfo ci;
    string strSetAlert = "";
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    cls_Common objCommon = new cls_Common();
    DataSet ds_Checkuser = new DataSet();
    TerminalEventData objTerminalEventData = new TerminalEventData();
    /// <summary>
    /// This is set from the session on every request and again just before saving.
    /// </summary>
    int EmployeeID;
    string strTerminalDescription = "";
    string strLocationName = "";
    string strLocationCode = "";
    int intlocationtypeid;
    #endregion
    #region Page Load
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        this.txt_TerId.Focus();
        string strActiveLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(strActiveLanguage, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        
        if (!IsPostBack)
        {
            UserRights();
            // The rights and page checks run only on the first request. Postbacks are not
            // rechecked here.
            base.CheckPages(300);
            objCommon.menu("EmployeeMaster", "300");
            LoadStrings(ci);
            BindDataFormat();
            btn_save.OnClientClick = "if(Page_ClientValidate()) return confirm('" + rm.GetString("Alert_ConfirmSave", ci) + "');return false;";

            strSetAlert += "<script language='javascript'>";

            strSetAlert += "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
            strSetAlert += "</script>";
            Page.RegisterStartupScript("MaxLengthh", strSetAlert);
        }
        EmployeeID = Convert.ToInt32(Session["EmpAutoID"]);
    }
    #endregion
    #region BindDataFormat
    private void BindDataFormat()
    {
        DataSet dsLocation = new DataSet();
        dsLocation = objTerminalEventData.SelectLocationTypeMaster();

        // Tables[0] is read without checking the table count, so the data layer must return at
        // least one table.
        if (dsLocation.Tables[0].Rows.Count > 0)
        {
            ddl_DataFormat.Items.Clear();
            ddl_DataFormat.DataSource = dsLocation;
            ddl_DataFormat.DataTextField = "LocationTypeName";
            ddl_DataFormat.DataValueField = "LocationTypeId";
            ddl_DataFormat.DataBind();
            ListItem li = new ListItem();
            // btn_save_Click tests for this placeholder value, so the two strings must match
            // exactly.
            li.Value = "-Select-";
            li.Text = rm.GetString("Select", ci);
            ddl_DataFormat.Items.Insert(0, li);
            foreach (ListItem item in ddl_DataFormat.Items)
            {
                // Each option gets a title attribute equal to its text, so the browser shows the
                // name as a tooltip.
                item.Attributes.Add("title", item.Text);
            }
        }
        else
        {
            ddl_DataFormat.Items.Clear();
            // With no location types, the only item has "-Select-" as both its text and its value,
            // so every save is refused with the placeholder alert.
            ddl_DataFormat.Items.Insert(0, "-Select-");
        }
    }
    #endregion
    #region "Save Button Click"
    protected void btn_cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_locationMaster.aspx");
    }
    protected void btn_save_Click(object sender, EventArgs e)
    {
        // For a drop-down list, Text returns the selected value, so this test matches the
        // placeholder item from either branch of BindDataFormat.
        if (ddl_DataFormat.Text == "-Select-")
        {
            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + "Please Select Location Type" + "');", true);
            return;
        }
        strLocationCode = txt_TerId.Text.Trim().Replace("'", "''");
        strLocationName = txt_TerminalName.Text.Trim().Replace("'", "''");
        strTerminalDescription = txt_TerminalDescription.Text.Trim().Replace("'", "''");
        // Every value other than the placeholder comes from LocationTypeId and must convert to an
        // integer here.
        intlocationtypeid = Convert.ToInt32(ddl_DataFormat.SelectedValue);

        EmployeeID = Convert.ToInt32(Session["EmpAutoID"]);

        // Only the location code is sent to the duplicate check. A result of 0 means no match was
        // found.
        int iCkeckDup = objTerminalEventData.Check_duplicateLocationAdd(strLocationCode);
        if (iCkeckDup == 0)//No Duplicate
        {
            int iLocationID = 0;
            // The call passes "I" and a location id of 0, together with the escaped text fields,
            // the type id and the employee id.
            objTerminalEventData.InsertLocationDetails("I", iLocationID, strLocationCode, strLocationName, strTerminalDescription, intlocationtypeid, EmployeeID);
            string strscript = "";
            strscript += "<script language='javascript'>";
            strscript += "alert('" + "Location saved successfully" + "');";
            strscript += "location.replace('TA_UI_Master_locationMaster.aspx');";
            strscript += "</script>";
            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strscript, false);
        }
        else
        {
            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + "Location ID/Name Already Exists" + "');", true);
        }
    }//End of Function
    private bool CheckNoOfTerminalForLicense()
    {
        DemoVersion objdemoVersion = new DemoVersion();
        bool value = false;
        // The path is relative to this page's folder. If the LicenseFile directory is missing,
        // GetFiles throws.
        string[] lickeyfile = System.IO.Directory.GetFiles(Server.MapPath("../LicenseFile"), "*.lic");
        int iCountkeyfile = lickeyfile.Length;
        // With no .lic file, the method skips this block and returns true.
        if (iCountkeyfile > 0)
        {
            // Only the last path in the returned array is read, however many files there are.
            string filepath = Convert.ToString(lickeyfile[iCountkeyfile - 1]);
            System.IO.FileStream fStream = new System.IO.FileStream(filepath, System.IO.FileMode.Open);
            System.IO.StreamReader streamReader = new System.IO.StreamReader(fStream);
            string licstring = streamReader.ReadToEnd();
            streamReader.Close();
            fStream.Close();
            string text = string.Empty;

            try
            {
                // Any exception during decryption shows the invalid-license alert, sends the
                // browser to ../Index.aspx and returns false.
                text = Cryptographys.Cryptography.Decrypt(licstring, "");
            }
            catch (Exception)
            {
                string strscript1 = "<script language='javascript' type='text/javascript'>";
                strscript1 += "alert('" + rm.GetString("Alert_Licenseinformationarenotcorrect", ci) + "');";

                strscript1 += "location.href='../Index.aspx';";
                strscript1 += " </script>";

                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strscript1, false);
                return false;
            }

            // The text before the first '#' is split on commas, and its ninth field must parse as
            // an integer. Fewer fields or a non-numeric value throws here, outside the try block.
            string[] words = text.Split('#');
            string usrpwd = Convert.ToString(words[0]);
            string[] usr = usrpwd.Split(',');
            int TerminalSet = Convert.ToInt32(usr[8]);
            // The parsed value and the string "License" go to DVCheckTerminalCreation. A true
            // result is returned as is; false also registers an alert saying no more terminals are
            // allowed.
            value = objdemoVersion.DVCheckTerminalCreation("License", TerminalSet);
            if (value == true)
            {
                return true;
            }
            else
            {
                string strscript1 = "<script language='javascript' type='text/javascript'>";
                strscript1 += "alert('" + rm.GetString("Alert_LicensenotallowtoAddmoreTerminal", ci) + "');";

                strscript1 += " </script>";
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strscript1, false);

                return false;
            }
        }
        return true;



    }
    private void LoadStrings(CultureInfo ci)
    {
        // The field labels and validator messages here are fixed English text. Only the
        // mandatory-fields note and the two button captions come from the resource file.
        this.lbl_TerminalId.Text = "Location Code ";
        this.lbl_TerminalName.Text = "Location Name";
        this.lbl_TerminalDescription.Text = "Description";
        this.lbl_RawDataFormat.Text = "Location Type";
        this.lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        this.RequiredFieldValidator2.ErrorMessage = "Enter Location Code";
        this.RequiredFieldValidator1.ErrorMessage = "Enter Location Name";
        this.RequiredFieldValidator3.ErrorMessage = "Select Location Type";
        this.lbl_TerminalMaster.Text = "Location Master-Add";
        // Two non-breaking spaces are placed in front of each button caption.
        this.btn_save.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        this.btn_cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
    }
    #endregion
    #region " LookUp "
    private void UserRights()
    {
        // If no rights row is found for page 300 with the add privilege, the user is redirected to
        // MasterLandingPage.aspx.
        ds_Checkuser = objCheckUser.checkRights(300, Convert.ToInt32(Session["userGroup_Id"]), "addPrv");
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("MasterLandingPage.aspx");
        }
    }
    #endregion
}
