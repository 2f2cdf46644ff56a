/*
 * Shows the details of one transportation vehicle, chosen by the VehicleId query string, and
 * offers modify, back, delete, permanent delete and restore actions. Page_Load runs on every
 * request, postbacks included. It builds the resource manager from the session language, localises
 * the labels, checks the user's privileges, sets the stylesheets, adjusts the buttons for the user
 * group, loads the record and wires confirm prompts. Button visibility is set in layers, and each
 * later step can override an earlier one: first UserRights, then the SuperAdmin check, then the
 * deleted flag in LoadTransportationVehicle. The click handlers depend on VehId and auEmpId, which
 * Page_Load sets before any postback event is raised.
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

public partial class Master_TA_UI_MasterTransportationVehicleView : Base.BasePage
{
    #region Variable Declaration

    /// <summary>
    /// Reads the menu privileges that UserRights turns into redirects and button visibility.
    /// </summary>
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    cls_Common objCommon = new cls_Common();

    #region  Page Variabble

    ResourceManager rm;
    CultureInfo ci;
    DataSet ds_Checkuser = new DataSet();
    /// <summary>
    /// Data access object used for loading the record, the delete/restore guards and the delete,
    /// permanent delete and restore calls.
    /// </summary>
    cls_Master_Transportation objTransportationVehicle = new cls_Master_Transportation();
    /// <summary>
    /// Page fields are rebuilt on each request, so VehId is valid in the click handlers only
    /// because Page_Load reads it again from the query string.
    /// </summary>
    int VehId;
    String gstrUserGroupName = string.Empty;
    /// <summary>
    /// Shared by Page_Load and both delete handlers; btn_Restore_Click declares its own local Count
    /// instead.
    /// </summary>
    int Count;
    /// <summary>
    /// Employee id of the signed-in user, passed to Delete_Vehicles with each delete or restore.
    /// </summary>
    int auEmpId;

    #endregion

    #endregion

    #region Events

    #region Page Event Handler

    /// <summary>
    /// Page_Load
    /// </summary>
    /// <param name="sender">The source of the event</param>
    /// <param name="e">E is event argument</param>
    /// <returns>Returns nothing</returns>
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

        //Sets the controls appearence as per the current culture

        rm = new ResourceManager(Convert.ToString(Session["Session_ActiveLanguage"]), Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        LoadStrings(ci);

        // The session must hold EmpAutoID; if the entry is missing, ToString throws before the
        // page renders.
        auEmpId = Convert.ToInt32(Session["EmpAutoID"].ToString());

        

        // A user without view privilege is redirected here, and Response.Redirect ends the
        // request, so none of the following steps run.
        UserRights();

        #region Load Css file
        // loadcss creates its own resource manager and culture, so it does not depend on the two
        // lines above.
        loadcss();
        #endregion

        btn_Modify.Focus();

        gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);

        // Runs after UserRights, so it overrides deletePrv for Restore and PermanentDelete: a
        // SuperAdmin sees both, while any other group never sees them or the deleted-status
        // labels.
        if (gstrUserGroupName == "SuperAdmin")
        {
            btn_Restore.Visible = true;
            btn_PermanentDelete.Visible = true;
        }
        else
        {
            btn_Restore.Visible = false;
            btn_PermanentDelete.Visible = false;
            lblDeleted.Visible = false;
            lblDeletedData.Visible = false;
        }
        // A missing VehicleId makes ToString throw, and a non-numeric value makes Convert.ToInt32
        // throw a FormatException.
        VehId = Convert.ToInt32(Request.QueryString["VehicleId"].ToString());

        // Runs on postbacks too, so the labels and the Delete/Restore visibility always reflect
        // the current record.
        LoadTransportationVehicle(VehId);

        // If the user cancels the browser confirm dialog, it returns false and the postback never
        // reaches the server handler.
        btn_Delete.OnClientClick = "return confirm('" + rm.GetString("Alert_ConfirmDelete", ci) + "')";
        btn_Restore.OnClientClick = "return confirm('" + rm.GetString("Alert_Areyousuretorestore", ci) + "')";
        btn_PermanentDelete.OnClientClick = "return confirm('" + rm.GetString("Alert_AreyouwantDeleteRecordPermanently", ci) + "')";
        // A positive count disables both delete buttons while leaving them visible; Restore is not
        // affected.
        Count = objTransportationVehicle.CheckVehicleNoBYVehicleID(Convert.ToString(VehId));
        if (Count > 0)
        {
            btn_Delete.Enabled = false;
            btn_PermanentDelete.Enabled = false;
        }
        
        // The reporting menu is set only on the first load.
        if (!IsPostBack)
        {
            //Sets the menu for reporting

            objCommon.menu("Transportation", "230");
        }
    }

    #endregion

    #region Button Event Handler

    /// <summary>
    /// Called when button modify is clicked
    /// </summary>
    /// <param name="sender">The source of the event</param>
    /// <param name="e">E is event argument</param>
    /// <returns>Returns nothing</returns>
    protected void btn_Modify_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_MasterTransportationVehicleModify.aspx?VehicleId=" + VehId);
    }

    /// <summary>
    /// Calicked when button cancel is clicked
    /// </summary>
    /// <param name="sender">the source of the event</param>
    /// <param name="e">E is event argument</param>
    /// <returns>Returns nothing</returns>
    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_MasterTransportationVehicleList.aspx");
    }

    /// <summary>
    /// Called when delete button is clicked
    /// </summary>
    /// <param name="sender">The source of the event</param>
    /// <param name="e">E is event argument</param>
    /// <returns>Returns nothing</returns>
    protected void btn_Delete_Click(object sender, EventArgs e)
    {
        // The count is read again at click time, so a change made after the page was rendered
        // still blocks the delete.
        Count = objTransportationVehicle.CheckVehicleNoBYVehicleID(Convert.ToString(VehId));

        if (Count == 0)
        {
            // The mode string chooses the operation inside Delete_Vehicles; the same call with
            // "PermanentDelete" or "Restore" serves the other two buttons.
            objTransportationVehicle.Delete_Vehicles("TemporaryDelete", VehId.ToString(), auEmpId);
            base.MessageWithRedirect(rm.GetString("Alert_Vehicledeletedsuccessfully", ci), "TA_UI_MasterTransportationVehicleList.aspx");
        }
        else
        {
            base.Message(rm.GetString("Master_Vehicle_Cannot_Delete", ci));
        }
    }

    /// <summary>
    /// Called when btn_PermanentDelete_Click is clicked
    /// </summary>
    /// <param name="sender">The source of the event</param>
    /// <param name="e">E is event argument</param>
    /// <returns>Returns nothing</returns>
    protected void btn_PermanentDelete_Click(object sender, EventArgs e)
    {
        // Applies the same guard as btn_Delete_Click, so only the mode string differs between the
        // two handlers.
        Count = objTransportationVehicle.CheckVehicleNoBYVehicleID(Convert.ToString(VehId));
        if (Count == 0)
        {
            objTransportationVehicle.Delete_Vehicles("PermanentDelete", VehId.ToString(), auEmpId);
            base.MessageWithRedirect(rm.GetString("Alert_Vehicledeletedsuccessfully", ci), "TA_UI_MasterTransportationVehicleList.aspx");
        }
        else
        {
            base.Message(rm.GetString("Master_Vehicle_Cannot_Delete", ci));
        }
    }

    /// <summary>
    /// Called when btn_Restore_Click is clicked
    /// </summary>
    /// <param name="sender">The source of the event</param>
    /// <param name="e">E is event argument</param>
    /// <returns>Returns nothing</returns>
    protected void btn_Restore_Click(object sender, EventArgs e)
    {
        // Restore uses a separate check that takes the integer id; any positive result blocks the
        // restore and shows a message instead.
        int Count = objTransportationVehicle.CheckVehicleNO_Update(VehId);
        if (Count > 0)
        {
            base.Message(rm.GetString("Message_Cannot_Restore", ci));
        }
        else
        {
            objTransportationVehicle.Delete_Vehicles("Restore", VehId.ToString(), auEmpId);
            base.MessageWithRedirect(rm.GetString("Alert_Vehiclerestoredsuccessfully", ci), "TA_UI_MasterTransportationVehicleList.aspx");
        }
    }

    #endregion

    #endregion

    #region Methods

    /// <summary>
    /// to load transportaVehicle screen
    /// </summary>
    /// <param name="id"></param>
    private void LoadTransportationVehicle(int id)
    {
        // Only the first row is used; an empty table leaves the labels blank and the button
        // visibility as the earlier steps set it.
        DataSet ds = objTransportationVehicle.SelectTransportationVehicleDetailsById(id);

        if (ds.Tables[0].Rows.Count > 0)
        {
            lblVehNo.Text = ds.Tables[0].Rows[0]["VehicleNo"].ToString();
            lblVehDesc.Text = ds.Tables[0].Rows[0]["VehicleDescription"].ToString();
            // A boolean column converts to "True" or "False"; the comparisons also accept the
            // localised Grid_True/Grid_False text. For example, "True" hides Delete, and the label
            // then shows the Grid_True text.
            lblDeletedData.Text = ds.Tables[0].Rows[0]["Isdeleted"].ToString();
            if (lblDeletedData.Text == "True" || lblDeletedData.Text == rm.GetString("Grid_True", ci))
            {
                btn_Delete.Visible = false;
            }
            else if (lblDeletedData.Text == "False" || lblDeletedData.Text == rm.GetString("Grid_False", ci))
            {
                btn_Restore.Visible = false;
            }

            // The translation happens after the visibility check so that the raw values above are
            // still available for comparison.
            if (lblDeletedData.Text == "True")
            {
                lblDeletedData.Text = rm.GetString("Grid_True", ci);
            }
            else if (lblDeletedData.Text == "False")
            {
                lblDeletedData.Text = rm.GetString("Grid_False", ci);
            }
        }
    }
    /// <summary>
    /// Loads the labels into the language associated with the selected culture
    /// </summary>
    /// <param name="ci">The selected culture</param>
    /// <returns>Returns nothing</returns>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_VehicleNo.Text = rm.GetString("Vehicle_Master_Vehicle_No", ci);
        lbl_VehicleDescription.Text = rm.GetString("Vehicle_Master_Vehicle_Desc", ci);
        lbl_TransportationVehicle.Text = rm.GetString("Masters_Transportation_Vehicle_Master", ci);
        btn_Modify.Text = rm.GetString("btn_Modify", ci);
        // The two non-breaking spaces put a gap in front of the button caption.
        btn_Delete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        lblDeleted.Text = rm.GetString("DeleteStatus", ci);
        btn_PermanentDelete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_PermanentDelete", ci);
        btn_Restore.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Restore", ci);
    }

    /// <summary>
    /// To Get the User Rights from MENU_OPERATIONRIGHTS by checking Group_Id
    /// </summary>
    /// <returns>Returns nothing</returns>
    private void UserRights()
    {
        // Checks rights for menu 12 with an empty privilege name; the returned row carries the
        // viewPrv, modifyPrv and deletePrv columns read below.
        ds_Checkuser = objCheckUser.checkRights(12, Convert.ToInt32(Session["userGroup_Id"]), "");

        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            // A DBNull value or any value other than 1 counts as no view right, and the user is
            // sent back to the list.
            if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] == System.DBNull.Value || Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) != 1)
            {
                Response.Redirect("TA_UI_MasterTransportationVehicleList.aspx");
            }
            if (ds_Checkuser.Tables[0].Rows[0]["modifyPrv"] != System.DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["modifyPrv"]) == 1)
            {
                btn_Modify.Visible = true;
            }
            else
            {
                btn_Modify.Visible = false;
            }
            // deletePrv controls all three delete-related buttons; Page_Load later overrides
            // Restore and PermanentDelete by user group.
            if (ds_Checkuser.Tables[0].Rows[0]["deletePrv"] != System.DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["deletePrv"]) == 1)
            {
                btn_Delete.Visible = true;
                btn_PermanentDelete.Visible = true;
                btn_Restore.Visible = true;
            }
            else
            {
                btn_Delete.Visible = false;
                btn_PermanentDelete.Visible = false;
                btn_Restore.Visible = false;
            }
        }
        else
        {
            // When no rights row is returned, the user goes to the landing page.
            Response.Redirect("MasterLandingPage.aspx");
        }
    }

    /// <summary>
    /// Loads the CSS Style
    /// </summary>
    private void loadcss()
    {
        // This local ci shadows the field, but the rm field is replaced with an equivalent
        // manager.
        CultureInfo ci;
        string strPath;

        strPath = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(strPath, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        // The page's text direction comes from the "Direction" resource string of the active
        // language.
        htmlTransVehicle.Attributes.Add("dir", rm.GetString("Direction", ci));
        // Only the Resources.Resource_AR language switches to the right-to-left stylesheets; every
        // other value gets the left-to-right set, and fonts.css is used in both cases.
        if (strPath == "Resources.Resource_AR")
        {
            stylebootstrap.Href = "../bootstrap/css/bootstrap-rtl.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome-rtl.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min-rtl.css";
            stylecustom.Href = "../dist/css/custom-rtl.css";
            stylefonts.Href = "../dist/css/fonts.css";
        }
        else
        {
            stylebootstrap.Href = "../bootstrap/css/bootstrap.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min.css";
            stylecustom.Href = "../dist/css/custom.css";
            stylefonts.Href = "../dist/css/fonts.css";
        }
    }
    #endregion
}
