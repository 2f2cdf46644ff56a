/*
 * Lists user groups in a DevExpress grid bound to ObjectDataSource1, with search, clear and add
 * actions. On the first request it sets the menu, localized strings and site map. It also
 * registers a startup script that hands two alert texts to the client-side MaxLengthh function,
 * and checks the rights for page 21. Every request rebinds the grid's data source ID. For each
 * data row, grdViewUserGroup_HtmlRowCreated hides the dashboard link when licensed page 179 is
 * absent. It also hides the delete link when users still belong to the group, and localizes the
 * row's link texts and tooltips.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Resources;
using System.Reflection;
using System.Threading;
using System.Globalization;
using System.Data.SqlClient;
using DevExpress.Web;

public partial class Masters_TA_UI_Master_groupView : Base.BasePage
{
    #region Defined Variables

    cls_Common objcommon = new cls_Common();
    private ResourceManager rm;
    private CultureInfo ci;
    private string strSetAlert = "";
    string source_Language;
    int dashboard;
    #endregion

    #region Page Events

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        // The grid stylesheet path is taken from session on every request, before the grid
        // renders.
        grdViewUserGroup.Styles.CssFilePath = Convert.ToString(Session["GridCSS"]);
        source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
        // rm and ci are rebuilt on every request because instance fields do not survive a
        // postback. GetEmptyText and FillGrid_Search both depend on them.
        rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        // Postbacks skip the menu, labels, script registration and rights check. These run only
        // when the page is first requested.
        if (!(Page.IsPostBack))
        {
            objcommon.menu("Previlege", "21");            

            LoadStrings(ci);

            // bind SiteMap Provider
            site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);

            strSetAlert = strSetAlert + "<script language='javascript'>";
            // Both messages are resource texts placed inside single-quoted JavaScript string
            // arguments of the MaxLengthh call.
            strSetAlert = strSetAlert + "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "','" + rm.GetString("Alert_AreyousuretoDelete", ci) + "');";
            strSetAlert = strSetAlert + "</script>";
            // The "MaxLengthh" key means a second registration with the same key in one request
            // adds the script only once.
            Page.RegisterStartupScript("MaxLengthh", strSetAlert);
            CheckUserRights();
        }

        // Assigned outside the first-request block so the grid has its data source on postbacks
        // too.
        grdViewUserGroup.DataSourceID = ObjectDataSource1.ID;
       
    }

    #endregion

    #region User Defined Functions

    /// <summary>
    /// Requests rights for page 21 with a single space as the privilege argument and reads addPrv
    /// from the first row. A value of 1 shows the Add button, while null or any other value hides
    /// it. No rows at all redirects to the landing page.
    /// </summary>
    private void CheckUserRights()
    {
        Cls_CheckUser objLI = new Cls_CheckUser();
        DataSet dsRec = new DataSet();

        dsRec = objLI.checkRights(21, Convert.ToInt32(Session["userGroup_Id"]), " ");
        if (dsRec.Tables[0].Rows.Count > 0)
        {
            if (dsRec.Tables[0].Rows[0]["addPrv"] != System.DBNull.Value && Convert.ToInt32(dsRec.Tables[0].Rows[0]["addPrv"]) == 1)
            {
                btn_add.Visible = true;
            }
            else
            {
                btn_add.Visible = false;
            }
        }
        else
        {
            Response.Redirect("MasterLandingPage.aspx");
        }
    }

    private void LoadStrings(CultureInfo ci)
    {
        lbl_HeaderUserGroups.Text = rm.GetString("Menu_Masters_UserGroups", ci);
        btn_add.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Add", ci);
        // The grid's first column caption and the search label use the same resource key,
        // AddGroups_GroupName.
        grdViewUserGroup.Columns[0].Caption = rm.GetString("AddGroups_GroupName", ci);
        lbl_GroupName.Text = rm.GetString("AddGroups_GroupName", ci);

        btn_Search.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Search", ci);
        btn_Clear.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Clear", ci);
        // For Filter label
        lblFilter.Text = rm.GetString("lblFilter", ci);
    }

    /// <summary>
    /// Writes the trimmed text back to the textbox, so "  Admin " becomes "Admin". Empty input
    /// shows an alert, focuses the box and returns without touching the grid. Otherwise it only
    /// resets the grid's data source ID, as Page_Load already does.
    /// </summary>
    private void FillGrid_Search()
    {
        String strSearchContent = txt_GroupName.Text.Trim();
        txt_GroupName.Text = strSearchContent;
        if (strSearchContent == string.Empty)
        {
            Message(rm.GetString("Alert_Pleasetypethegroupnametosearch", ci));
            txt_GroupName.Focus();
            return;
        }
        grdViewUserGroup.DataSourceID = ObjectDataSource1.ID;
    }

    #endregion

    #region Control Events

    /// <summary>
    /// This method is used to show empty text as blank not with an empty row - Used in ASPx Grid  (Grid Event)
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void GetEmptyText(object sender, System.EventArgs e)
    {
        // rm and ci are set in Page_Load, which runs before this handler, so the lookup has a
        // resource manager to use.
        Label objlblEmpty = (Label)sender;
        objlblEmpty.Text = rm.GetString("Alert_Norecordsfound", ci);
    }

    protected void btn_Clear_Click(object sender, EventArgs e)
    {
        // The box is cleared before the data source ID is reset.
        txt_GroupName.Text = string.Empty;
        grdViewUserGroup.DataSourceID = ObjectDataSource1.ID;
    }

    protected void btn_Search_Click(object sender, EventArgs e)
    {
        FillGrid_Search();
    }

    protected void btn_add_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_groupAdd.aspx");
    }
    #endregion


    protected void grdViewUserGroup_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {
        // Header, footer and other non-data rows are skipped; only data rows get their links
        // adjusted.
        if (e.RowType == GridViewRowType.Data)
        {
            // The resource manager and license check are rebuilt for each data row with the same
            // session values that Page_Load used.
            source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
            rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
            ci = Thread.CurrentThread.CurrentCulture;
            // A result of 0 hides the dashboard label and its slash. Any other value leaves them
            // as the template defines.
            dashboard = objcommon.CheckPageExistsInLicense(179);
            //to hide dashboard and slash  label while delete
            Label lblDashboard = (Label)grdViewUserGroup.FindRowCellTemplateControl(e.VisibleIndex, null, "lblDashboard");
            Label lblslash = (Label)grdViewUserGroup.FindRowCellTemplateControl(e.VisibleIndex, null, "lblslash");
            if (dashboard == 0)
            {
                if (lblDashboard != null)
                {
                    lblDashboard.Visible = false;

                }

                if (lblslash != null)
                {
                    lblslash.Visible = false;

                }
            }         


            int groupId = Convert.ToInt32(e.GetValue("groupId"));
            userRightsEventData objEvent = new userRightsEventData();
            DataSet ds = new DataSet();
            // Mode "C" returns the count of users in the group as recCount. For example, a group
            // with 3 users gives recCount 3, which hides the delete and separator labels. A count
            // of 0 sets the separator to "/". A null count or no row leaves both labels as the
            // template defines.
            ds = objEvent.CheckUserGroupForDel(groupId, "C");  // for cheking users exist with the usergroup

            //to hide delete label while delete
            Label lblDele = (Label)grdViewUserGroup.FindRowCellTemplateControl(e.VisibleIndex, null, "lblDele");
            //to hide separator label while delete
            Label lblSep = (Label)grdViewUserGroup.FindRowCellTemplateControl(e.VisibleIndex, null, "lblSep");
            if (ds.Tables[0].Rows.Count > 0)
            {
                if (ds.Tables[0].Rows[0]["recCount"] != System.DBNull.Value)
                {
                    if (Convert.ToInt16(ds.Tables[0].Rows[0]["recCount"]) > 0)
                    {

                        if (lblDele != null)
                        {
                            lblDele.Visible = false;

                        }

                        if (lblSep != null)
                        {
                            lblSep.Visible = false;

                        }
                    }                   
                    else
                    {                     
                        if (lblSep != null)
                        {
                            lblSep.Text = "/";                           
                        }
                    }
                }
                
            }

            //for adding language
            Label lblEditLevel = (Label)grdViewUserGroup.FindRowCellTemplateControl(e.VisibleIndex, null, "lblEditLevel");
            if (lblEditLevel != null)
            {
                lblEditLevel.Text = rm.GetString("LevelWiseRights", ci);
                lblEditLevel.ToolTip = rm.GetString("lblEditLevelwiseRights", ci);
            }
            Label lblHId = (Label)grdViewUserGroup.FindRowCellTemplateControl(e.VisibleIndex, null, "lblHId");
            if (lblHId != null)
            {
                lblHId.ToolTip = rm.GetString("lblEditgrouprights", ci);
            }
           
            Label lblEdit = (Label)grdViewUserGroup.FindRowCellTemplateControl(e.VisibleIndex, null, "lblEdit");
            if (lblEdit != null)
            {
                lblEdit.Text = rm.GetString("ModuleRights", ci);
                lblEdit.ToolTip = rm.GetString("ModuleRightsTooltip", ci);
            }
            // The dashboard label is looked up again and gets its text and tooltip even when it
            // was hidden above.
            Label lblDashboard1 = (Label)grdViewUserGroup.FindRowCellTemplateControl(e.VisibleIndex, null, "lblDashboard");
            if (lblDashboard1 != null)
            {
                lblDashboard1.Text = rm.GetString("DashboardRights", ci);
                lblDashboard1.ToolTip = rm.GetString("DashboardRightsTooltip", ci);
            }

            Label lblAssignedText = (Label)grdViewUserGroup.FindRowCellTemplateControl(e.VisibleIndex, null, "lblAssignedText");
            if (lblAssignedText != null)
            {
                lblAssignedText.Text = rm.GetString("AssignedTo", ci);
                lblAssignedText.ToolTip = rm.GetString("AssignedToTooltip", ci);
            }
            // The delete label receives its caption and tooltip whether or not the user-count
            // check hid it.
            Label lblDele2 = (Label)grdViewUserGroup.FindRowCellTemplateControl(e.VisibleIndex, null, "lblDele");
            if (lblDele2 != null)
            {
                lblDele2.Text = rm.GetString("btn_Delete", ci);
                lblDele2.ToolTip = rm.GetString("DeleteUsergroupTooltip", ci);
            }

            //for adding tooltip
            if (lblslash != null)
            {
                // The slash and separator labels reuse the group-rights tooltip text.
                lblslash.ToolTip = rm.GetString("lblEditgrouprights", ci);
            }
            if (lblSep != null)
            {
                lblSep.ToolTip = rm.GetString("lblEditgrouprights", ci);
            }

        }
    }
}
