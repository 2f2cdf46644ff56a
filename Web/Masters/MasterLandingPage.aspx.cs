using System;

// The landing page: the links of the user's site map.
public partial class Masters_MasterLandingPage : Base.BasePage
{
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        siteMapSource.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
    }
}
