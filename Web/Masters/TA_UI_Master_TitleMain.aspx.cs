/*
 * Page_Load is empty, so this code-behind adds no server-side behavior to the page.
 */
using System;
using System.Resources;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Master_TA_UI_Master_TitleMain : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
