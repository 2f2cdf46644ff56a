// Stand-in for DevExpress.Web (the vendor's ASP.NET grid), which no registry serves: only the
// members the site's pages call, written from those callers.
using System.Web.UI.WebControls;

namespace DevExpress.Web
{
    public class ASPxGridView : WebControl
    {
    }
}
