using System;
using System.Web;
using System.Web.UI;

namespace Base
{
    // The base of the site's pages: sends a visitor who has not signed in to the sign-in page,
    // and shows the pages' alerts.
    public class BasePage : Page
    {
        // The key of the site's encrypted settings (web.config's DBConnection) and of .lic files.
        public static string strEncryptionKey = "ENCRYPTION_KEY_PLACEHOLDER";

        protected virtual void Page_Load(object sender, EventArgs e)
        {
            if (Session["EmpAutoID"] == null)
                Response.Redirect("~/Index.aspx");
        }

        protected void Message(string message)
        {
            StartupScript("Message", "alert(" + HttpUtility.JavaScriptStringEncode(message, true) + ");");
        }

        protected void MessageWithRedirect(string message, string url)
        {
            StartupScript("MessageWithRedirect", "alert(" + HttpUtility.JavaScriptStringEncode(message, true)
                + ");location.replace(" + HttpUtility.JavaScriptStringEncode(url, true) + ");");
        }

        // A page whose id the licence does not cover goes back to the landing page.
        protected void CheckPages(int pageId)
        {
            if (new cls_Common().CheckPageExistsInLicense(pageId) == 0)
                MessageWithRedirect("This page is not licensed.", "MasterLandingPage.aspx");
        }

        // Through the page's ScriptManager when it has one (it also serves partial postbacks).
        void StartupScript(string key, string script)
        {
            if (ScriptManager.GetCurrent(this) != null)
                ScriptManager.RegisterStartupScript(this, GetType(), key, script, true);
            else
                ClientScript.RegisterStartupScript(GetType(), key, script, true);
        }
    }
}
