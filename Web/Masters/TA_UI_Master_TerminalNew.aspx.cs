/*
 * Shows the terminal master page header. CheckPages(10) and the menu setup run only on the first
 * request. Every request then builds the resource manager from the session language, binds the
 * site map provider from session, and sets three labels from resources.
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

public partial class Masters_TA_UI_Master_TerminalNew : Base.BasePage
{
    cls_Common objCommon = new cls_Common();
    private ResourceManager rm;

    #region Page Load 
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        string source_Language;
        CultureInfo ci;
        if (!Page.IsPostBack)
        {
            CheckPages(10);
            // to call the common function

            objCommon.menu("Device", "224");          
        }

        source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        // bind SiteMap Provider
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);

        LoadStrings(ci);
       
    }
    #endregion

    #region LoadStrings

    /// <summary>
    /// The header label and the master label share the key "Masters_Terminal_TerminalMaster", so
    /// both show the same text.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_HeaderTerminal1.Text = rm.GetString("Masters_Terminal_TerminalMaster", ci); 
        lbl_TerminalDataType.Text = rm.GetString("Masters_Terminal_TerminalDataType", ci); 
        lbl_TerminalMaster.Text = rm.GetString("Masters_Terminal_TerminalMaster", ci);
   }

    #endregion
}
