/*
 * Edits one location record chosen by the LocationId query string. The first request binds the
 * location type list, with a "-Select-" placeholder in front, and then loads the stored values. A
 * save checks the type choice and runs a duplicate check on the code and name, then updates the
 * record with mode "U" and redirects to the list through a client script. Users with no modifyPrv
 * row for screen 300 are sent away in every Page_Load.
 */
using System;
using System.Data;
using System.Globalization;
using System.Threading;
using System.Resources;
using System.Reflection;
using System.Web.UI;
using System.Web.UI.WebControls;


   public partial class Masters_TA_UI_Master_LocationMasterModify : Base.BasePage
    {
 
       #region Initializations

       private Cls_CheckUser objCheckUser = new Cls_CheckUser();  
       private cls_Common objCommon = new cls_Common();
       DataSet ds_Checkuser = new DataSet();
       string gstrUserGroupName = string.Empty;

       ResourceManager rm;
       CultureInfo ci;
       string strSetAlert;          
       int intTerminal_ID;
       TerminalEventData objTerminalEventData = new TerminalEventData();
       int EmployeeID;
       /// <summary>
       /// Reassigned from the query string in Page_Load and again in the save handler.
       /// </summary>
       int intLocation_ID;

#endregion

#region Page Events

       protected override void Page_Load(object sender, EventArgs e)
       {
           base.Page_Load(sender, e);

           string strCultureName = Convert.ToString(Session["Session_ActiveLanguage"]);
           rm = new ResourceManager(strCultureName, Assembly.Load("App_GlobalResources"));
           ci = Thread.CurrentThread.CurrentCulture;
           // The site map provider name comes from the session.
           site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
           LoadStrings(ci);

           EmployeeID = Convert.ToInt32(Session["EmpAutoID"]);
           UserRights();

           if (Session["UserGroupName"] != null)
           {
               gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);
           }

           intLocation_ID = Convert.ToInt32(Request.QueryString["LocationId"]);
           txt_TerId.Focus();

           // Binding and loading happen only on the first request; on a postback, reloading would
           // overwrite the user's edits before btn_modify_Click reads them.
           if (!IsPostBack)
           {
               DataSet ds = new DataSet();
               ds = objTerminalEventData.SelectLocationTypeMaster();
               if (ds.Tables[0].Rows.Count > 0)
               {
                   ddl_DataFormat.DataSource = ds;
                   ddl_DataFormat.DataTextField = "LocationTypeName";
                   ddl_DataFormat.DataValueField = "LocationTypeId";
                   ddl_DataFormat.DataBind();
                   // The placeholder is inserted after DataBind so it stays at index 0. Its text
                   // and value are both "-Select-".
                   ddl_DataFormat.Items.Insert(0, "-Select-");
               }
               else
               {
                   ddl_DataFormat.Items.Clear();
                   ddl_DataFormat.Items.Insert(0, "-Select-");
               }
               foreach (ListItem li in ddl_DataFormat.Items)
               {
                   li.Attributes.Add("title", li.Text);
               }
               // The record is loaded after the list is bound, so setting SelectedValue can match
               // an existing item.
               GetTerminalDetails(Convert.ToInt32(Request.QueryString["LocationId"]));
               objCommon.menu("EmployeeMaster", "300");
           }
       }

       protected void btn_cancel_Click(object sender, EventArgs e)
       {
           Response.Redirect("TA_UI_Master_locationMaster.aspx");
       }

       protected void btn_modify_Click(object sender, EventArgs e)
       {
           string empId;
           string empName = string.Empty;

           // For a DropDownList, Text returns the selected value, so the placeholder is detected
           // by its value "-Select-".
           if (ddl_DataFormat.Text == "-Select-")
           {
               Message(rm.GetString("Please select Location type", ci));
               return;
           }
         
           // Single quotes are doubled before the values go to the data layer. The same
           // transformation is used for the update call.
           empId = txt_TerId.Text.Trim().Replace("'", "''");
           empName = txt_TerminalName.Text.Trim().Replace("'", "''");
           intLocation_ID = Convert.ToInt32(Request.QueryString["LocationId"]);
           int iEmpCount = 0;
           // A non-zero count stops the update and shows the "already exists" alert instead.
           iEmpCount = objTerminalEventData.Check_duplicateLocationUpdate(intLocation_ID, empId, empName);

           if (iEmpCount == 0)
           {
               // The placeholder check above ensures SelectedValue is numeric before
               // Convert.ToInt32. EmployeeID is passed as the acting user.
               objTerminalEventData.InsertLocationDetails("U", intLocation_ID, txt_TerId.Text.Trim().Replace("'", "''"), txt_TerminalName.Text.Trim().Replace("'", "''"),
                          txt_TerminalDescription.Text.Trim().Replace("'", "''"), Convert.ToInt32(ddl_DataFormat.SelectedValue), EmployeeID);

               string redirect = "TA_UI_Master_locationMaster.aspx";

               string gstrSecurity = "";
               gstrSecurity = gstrSecurity + "<script language='javascript'>";
               gstrSecurity = gstrSecurity + "alert('" + "Location Modified Successfully" + "');";
               // location.replace swaps the current history entry, so the browser's Back button
               // does not return to this form after a save.
               gstrSecurity = gstrSecurity + "location.replace('" + redirect + "');";
               gstrSecurity = gstrSecurity + "</script>";
               // The last argument is false because the script string already contains its own
               // script tags; the duplicate alert below passes true instead.
               ScriptManager.RegisterStartupScript(this, GetType(), "Alert", gstrSecurity, false);
               
           }
           else
           {
               ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('Location ID/Name already exists');", true);
           }
       }


#endregion

#region Methods Implementation

       // to bind values of location to the controls
       private void GetTerminalDetails(int intTerminal_ID)
       {
           DataSet ds = new DataSet();
           // Mode "Vw" reads the record; the text fields are empty and the type id is 0 for this
           // mode.
           ds = objTerminalEventData.InsertLocationDetails("Vw", intTerminal_ID, "", "", "", 0,
                        Convert.ToInt32(Session["EmpAutoID"]));
           // Both the table count and the row count are checked, so an empty result leaves the
           // controls unchanged.
           if ((ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0))
           {
               txt_TerId.Text = Convert.ToString(ds.Tables[0].Rows[0]["LocationCode"]).Trim();
               txt_TerminalName.Text = Convert.ToString(ds.Tables[0].Rows[0]["locationName"]).Trim();
               txt_TerminalDescription.Text = Convert.ToString(ds.Tables[0].Rows[0]["Location_Description"]).Trim();
               ddl_DataFormat.SelectedValue = Convert.ToString(ds.Tables[0].Rows[0]["LocationTypeId"]);

           }
       }
       
       #region loadStrings

       private void LoadStrings(CultureInfo ci)
       {
           lbl_TerminalId.Text = "Location Code";
           lbl_TerminalName.Text = "Location Name";
           lbl_TerminalDescription.Text = "Description";
           lbl_RawDataFormat.Text = "Location Type";

           lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
           RequiredFieldValidator2.ErrorMessage = "Enter the Location ID";
           RequiredFieldValidator1.ErrorMessage = "Enter the Location Name";
           RequiredFieldValidator3.ErrorMessage = "Select Location Type";

           lbl_TerminalMaster.Text = "Location Master-Modify";

           btn_modify.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
           btn_cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);

       }
       #endregion

       #region CheckUserRights

       private void UserRights()
       {
           //checks whether the logged in user has view/create.. rights.
           ds_Checkuser = objCheckUser.checkRights(300, Convert.ToInt32(Session["userGroup_Id"]), "modifyPrv");
           if (ds_Checkuser.Tables[0].Rows.Count == 0)
               Response.Redirect("MasterLandingPage.aspx");
           
       }
       #endregion
       #endregion

}
