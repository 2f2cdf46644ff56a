/*
 * Builds a form for adding an entrance: the user enters a name and description, picks how many in
 * and out terminals it has, and that many terminal dropdowns are generated into Table1 and Table2
 * on every request. Page_Load localizes the labels, checks add rights and rebuilds those
 * dropdowns. They must exist before btn_save_Click runs so it can find them by ID and read their
 * posted selections. Saving takes the organization level from Session["parentLevelId"], rejects a
 * name already used at that level, joins the chosen terminal IDs into comma lists and inserts the
 * entrance.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Resources;
using System.Threading;
using System.Globalization;
using System.Reflection;


public partial class Masters_TA_UI_Master_EntranceAdd : Base.BasePage
{
    #region Declarations

    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    /// <summary>
    /// Filled by UserRights on each load; an empty first table means the user group lacks add
    /// rights for this screen.
    /// </summary>
    DataSet ds_Checkuser = new DataSet();
    TerminalEventData objTerminal = new TerminalEventData();

    /// <summary>
    /// rm and ci are set at the start of Page_Load and read by LoadStrings, both dropdown builders
    /// and every alert, so none of those may run before that assignment.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;


    cls_Common objcommon = new cls_Common();
    EntranceEventData objentrance = new EntranceEventData();
    /// <summary>
    /// Hold the entered name and description after single quotes are doubled; they are set only in
    /// btn_save_Click.
    /// </summary>
    string strEntranceName = string.Empty;
    string strEntranceDesc = string.Empty;

    /// <summary>
    /// Organization level copied from Session["parentLevelId"]; a zero there means no level has
    /// been chosen.
    /// </summary>
    int gintOrgLevel = 0;
    /// <summary>
    /// Employee ID from the session, passed to the insert as its last argument.
    /// </summary>
    int gintEmployeeID = 0;
    #endregion

    #region Events

    protected override void Page_Load(object sender, EventArgs e)
    {
        GC.Collect();
        base.Page_Load(sender, e);
        // The session's active language is used as the base name of the resource set, so labels
        // and alerts follow the language chosen for the session.
        string lang = System.Convert.ToString(Session["Session_ActiveLanguage"]);
        gintEmployeeID = Convert.ToInt32(Session["EmpAutoID"]);

        rm = new ResourceManager(lang, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        LoadStrings(ci);

        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);


        // Hands localized alert texts to the client functions MaxLengthh and SetAlertMessages so
        // the page's scripts can show them; this is registered on every request, postbacks
        // included.
        string strScript = "";
        strScript = strScript + "<script language='javascript'>";
        strScript = strScript + "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
        strScript = strScript + "SetAlertMessages('" + rm.GetString("Alert_SelectInTerminal") + "','" + rm.GetString("Alert_SelectOutTerminal") + "','"+ rm.GetString("Alert_ConfirmSave") +"');";
        strScript = strScript + "</script>";
        Page.RegisterStartupScript("SetAlertMessages", strScript);

        // Focus and menu setup happen only on first load; postbacks keep their state through view
        // state.
        if (!Page.IsPostBack)
        {
            txt_EntranceName.Focus();
            objcommon.menu("Device", "15");
        }
        // Runs on postbacks too, so a user without add rights is redirected before any save
        // handler runs, and Response.Redirect ends the request.
        UserRights();

        if (Page.IsPostBack)
        {
            gintOrgLevel =Convert.ToInt32( Session["parentLevelId"]); 
        }

        // Rebuilt on every request, postbacks included. Dynamic controls are not kept between
        // requests, so they must be recreated with the same IDs before the click event for ASP.NET
        // to restore their posted selections. The counts come from the current values of the two
        // count dropdowns.
        GenerateHtmlTableForInTerminals();
        GenerateHtmlTableForOutTerminals();
    }

    protected void btn_save_Click(object sender, EventArgs e)
    {
        // A missing level converts to 0, so this branch leads to the "select all organization
        // levels" alert instead of a save.
        if (Convert.ToInt32(Session["parentLevelId"]) != 0)
        {
            gintOrgLevel = Convert.ToInt32(Session["parentLevelId"]);
            // The session level is cleared at once, and the catch block below puts it back if the
            // insert fails.
            Session["parentLevelId"] = null;

            // Both the duplicate check and the insert receive the same text with single quotes
            // doubled, e.g. O'Hare becomes O''Hare.
            strEntranceName = txt_EntranceName.Text.Replace("'", "''");
            strEntranceDesc = txt_EntranceDescription.Text.Replace("'", "''");

            // A positive count means the name already exists at this level, so the save stops with
            // a localized alert.
            int intduplicate = objentrance.CheckEntrance_Insert(strEntranceName, gintOrgLevel);

            if (intduplicate > 0)
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("EntranceMaster_Entrance_Name_Duplicate", ci) + "');", true);
                return;
            }

            int i;

            #region In Terminals
            string strInTerm = string.Empty;
            string strOutTerm = string.Empty;

            try
            {

                // Convert.ToInt16 throws on a non-numeric count, and that exception lands in the
                // catch below.
                int intInT = Convert.ToInt16(ddl_NoOfINTerminals.SelectedValue);
                int intOutT = Convert.ToInt16(ddl_NoOfOUTTerminals.SelectedValue);

                // Each dropdown is looked up by the ID that GenerateHtmlTableForInTerminals gave
                // it, from ddl_InTerminal1 up to the count, and placeholder choices are skipped.
                // For example, three boxes set to 5, -Select- and 8 give strInTerm "5,8".
                for (i = 1; i <= intInT; i++)
                {
                    DropDownList ddl_terminal = new DropDownList();
                    ddl_terminal = (DropDownList)Table1.FindControl("ddl_InTerminal" + i);
                    if (ddl_terminal.SelectedValue != "-Select-")
                    {
                        if (strInTerm == string.Empty)
                            strInTerm = ddl_terminal.SelectedValue;
                        else
                            strInTerm = strInTerm + "," + ddl_terminal.SelectedValue;
                    }
                }
                #endregion

                #region Out Terminals
                // Collects the out terminals from Table2 the same way.
                for (i = 1; i <= intOutT; i++)
                {
                    DropDownList ddl_terminal = new DropDownList();
                    ddl_terminal = (DropDownList)Table2.FindControl("ddl_OutTerminal" + i);
                    if (ddl_terminal.SelectedValue != "-Select-")
                    {
                        if (strOutTerm == string.Empty)
                            strOutTerm = ddl_terminal.SelectedValue;
                        else
                            strOutTerm = strOutTerm + "," + ddl_terminal.SelectedValue;
                    }
                }
                #endregion

                // Mode 'I' with ID 0 is passed. Both counts are sent as selected even when some
                // boxes were left on the placeholder, so a count can exceed the number of IDs in
                // its list.
                objentrance.InsertEntranceDetails('I', 0, strEntranceName, strEntranceDesc, gintOrgLevel, intInT, intOutT, strInTerm, strOutTerm, gintEmployeeID);

                string strScript = "";
                strScript = strScript + "<script language='javascript'>";
                strScript = strScript + "alert('" + rm.GetString("Alert_Entrancesavedsuccessfully", ci) + "');";
                // location.replace sends the browser to the entrance list and replaces this form
                // in the browser history.
                strScript = strScript + "location.replace('TA_UI_Master_Entrance.aspx');";
                strScript = strScript + "</script>";

                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strScript, false);
            }
            catch (Exception ex)
            {
                // The level stays chosen for another try.
                Session["parentLevelId"] = gintOrgLevel;
                Message(ex.Message);
            }
        }
        else
        {
            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_Selectallorganizationlevels", ci) + "');", true);
        }
    }

    protected void btn_cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_Entrance.aspx");
    }


    #endregion

    #region Methods


    /// <summary>
    /// Fetches the terminal list for one dropdown; on error it shows the message and returns an
    /// empty DataSet. The builders call it once per generated dropdown, so N boxes mean N fetches.
    /// </summary>
    DataSet FillTerminalsDropdown()
    {
        DataSet ds_Terminals = new DataSet();
        try
        {
            ds_Terminals = objTerminal.SelectTerminalDetailsForEntrance("I", 0);
        }
        catch (Exception ex)
        {
            Message(ex.Message);
        }
        return ds_Terminals;
    }


    /// <summary>
    /// Builds the in-terminal rows in Table1 from the selected count.
    /// </summary>
    void GenerateHtmlTableForInTerminals()
    {
        try
        {
            int rows;
            int cols;
            int rowcounter;
            int count = 1;
            rows = Convert.ToInt16(ddl_NoOfINTerminals.SelectedValue);
            cols = 3;
            if (rows >= 1)
            {
                // Any integer modulo 1 is zero, so rows stays equal to the count, and counts below
                // 1 become one row. Cells are placed three per row until count passes the total.
                // For 4 terminals, row 1 holds boxes 1 to 3, row 2 holds box 4, and rows 3 and 4
                // are added empty.
                if ((rows % 1) == 0)
                {
                    rows = rows / 1;
                }
                else
                {
                    rows++;
                }
            }
            else
            {
                rows = 1;
            }
            for (rowcounter = 1; rowcounter <= rows; rowcounter++)
            {
                TableRow row = new TableRow();
                for (int colcounter = 1; colcounter <= cols; colcounter++)
                {

                    if (count <= Convert.ToInt16(ddl_NoOfINTerminals.SelectedValue))
                    {
                        TableCell cell = new TableCell();


                        DropDownList box = new DropDownList();
                        box.CssClass = "form-control select2";

                        // btn_save_Click searches for this exact ID, so the two must stay in step.
                        box.ID = "ddl_InTerminal" + count;

                        box.DataSource = FillTerminalsDropdown();
                        box.DataTextField = "Terminal_ReaderID";
                        box.DataValueField = "Terminal_Id";
                        box.DataBind();
                        ListItem itemAll = new ListItem();
                        // The placeholder's value -Select- is the one the save handler skips; only
                        // its text is localized.
                        itemAll.Value = "-Select-";
                        itemAll.Text = rm.GetString("Select", ci);
                        box.Items.Insert(0, itemAll);

                        // Each option's text is copied into a title attribute so it shows as a
                        // tooltip.
                        foreach (ListItem li in box.Items)
                        {
                            li.Attributes.Add("title", li.Text);
                        }


                        // Both branches add the same label, e.g. the localized In Terminal text
                        // followed by " 3".
                        if (count < 10)
                            cell.Controls.Add(new LiteralControl("<lable>" + rm.GetString("EntranceMaster_In_Terminal", ci) + " " + count + "</lable>"));
                        else
                            cell.Controls.Add(new LiteralControl("<lable>" + rm.GetString("EntranceMaster_In_Terminal", ci) + " " + count + "</lable>"));

                        cell.Controls.Add(box);
                        cell.CssClass = "col-md-4";
                        row.Cells.Add(cell);
                        row.CssClass = "row";

                        count = count + 1;
                    }
                }
                Table1.Rows.Add(row);
            }
        }
        catch (Exception ex)
        {
            // Only the HTML-encoded message is written to the response, and the remaining rows are
            // not built.
            Response.Write(HttpUtility.HtmlEncode(Convert.ToString(ex.Message)));
        }
    }


    /// <summary>
    /// Builds Table2 the same way as GenerateHtmlTableForInTerminals, with ddl_OutTerminal IDs. On
    /// error it reports the full exception text through Message.
    /// </summary>
    void GenerateHtmlTableForOutTerminals()
    {
        try
        {
            int rows;
            int cols;
            int rowcounter;
            int count = 1;
            rows = Convert.ToInt16(ddl_NoOfOUTTerminals.SelectedValue);
            cols = 3;
            if (rows >= 1)
            {
                if ((rows % 1) == 0)
                {
                    rows = rows / 1;
                }
                else
                {
                    rows++;
                }
            }
            else
            {
                rows = 1;
            }
            for (rowcounter = 1; rowcounter <= rows; rowcounter++)
            {
                TableRow row = new TableRow();
                for (int colcounter = 1; colcounter <= cols; colcounter++)
                {

                    if (count <= Convert.ToInt16(ddl_NoOfOUTTerminals.SelectedValue))
                    {
                        TableCell cell = new TableCell();


                        DropDownList box = new DropDownList();
                        box.CssClass = "form-control select2";
                        box.ID = "ddl_OutTerminal" + count;

                        box.DataSource = FillTerminalsDropdown();
                        box.DataTextField = "Terminal_ReaderID";
                        box.DataValueField = "Terminal_Id";
                        box.DataBind();
                        ListItem itemAll = new ListItem();
                        itemAll.Value = "-Select-";
                        itemAll.Text = rm.GetString("Select", ci);
                        box.Items.Insert(0, itemAll);

                        foreach (ListItem li in box.Items)
                        {
                            li.Attributes.Add("title", li.Text);
                        }

                        if (count < 10)
                            cell.Controls.Add(new LiteralControl("<lable>" + rm.GetString("EntranceMaster_Out_Terminal", ci) + " " + count + "</lable>"));
                        else
                            cell.Controls.Add(new LiteralControl("<lable>" + rm.GetString("EntranceMaster_Out_Terminal", ci) + " " + count + "</lable>"));
                        cell.Controls.Add(box);
                        cell.CssClass = "col-md-4";
                        row.Cells.Add(cell);
                        row.CssClass = "row";

                        count = count + 1;
                    }
                }
                Table2.Rows.Add(row);
            }
        }
        catch (Exception ex)
        {
            Message(ex.ToString());
        }
    }

    /// <summary>
    /// Sets every static label, validator message and button text from resources. It runs on each
    /// load, so the text follows the session language.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_EntranceName.Text = rm.GetString("EntranceMaster_Entrance_Name", ci);
        lbl_EntranceDescription.Text = rm.GetString("EntranceMaster_Entrance_Desc", ci);
        lbl_NoOfINTerminals.Text = rm.GetString("EntranceMaster_NoOfINTerminals", ci);
        lbl_NoOfOUTTerminals.Text = rm.GetString("EntranceMaster_NoOfOUTTerminals", ci);
        lbl_IndicatesMandatoryFields.Text  = rm.GetString("IndicatesMandatoryFields", ci);
        RequiredFieldValidator1.ErrorMessage = rm.GetString("Validator_Entrance_EntranceName", ci);
        rfvNoOfINTerminals.ErrorMessage = rm.GetString("Validator_Entrance_NoOfINTerminals", ci);
        rfvNoOfOUTTerminals.ErrorMessage = rm.GetString("Validator_Entrance_NoOfOUTTerminals", ci);
        lbl_EntranceMaster.Text = rm.GetString("Masters_Entrance_EntranceMaster", ci);
        btn_save.Text ="&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btn_cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);

        // Only the first item's text in each count dropdown is replaced; its value stays as
        // declared in the markup.
        ddl_NoOfINTerminals.Items[0].Text = rm.GetString("Select", ci);
        ddl_NoOfOUTTerminals.Items[0].Text = rm.GetString("Select", ci);

        lblImportNote.Text = rm.GetString("Field_ImportantNote", ci);

    }

    #endregion

    #region UserDefined function
    /// <summary>
    /// Checks the add privilege for menu ID 15 and the session's user group, keeping the result in
    /// ds_Checkuser.
    /// </summary>
    private void UserRights()
    {
        ds_Checkuser = objCheckUser.checkRights(15, Convert.ToInt32(Session["userGroup_Id"]), "addPrv");
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("MasterLandingPage.aspx");
        }

    }
    #endregion
   
}
