/*
 * Renders the generic masters menu page, filling its header and the City, Country, Grade, Religion
 * and State labels from the resource set named in the session. It also sets the site map provider
 * from the session.
 */
using System;
using System.Data;
using System.Globalization;
using System.Threading;
using System.Resources;
using System.Reflection;
using System.Web.UI;
using System.Web.UI.WebControls;
    public partial class Masters_TA_UI_Masters_Generic_List : Base.BasePage
    {
        protected override void Page_Load(object sender, EventArgs e)
        {
            base.Page_Load(sender, e);
            if(!Page.IsPostBack)
            {
                // Runs only on the first request.
                objCommon.menu("EmployeeMaster", "Generic ");
            }
            string strCultureName = Convert.ToString(Session["Session_ActiveLanguage"]);
            rm = new ResourceManager(strCultureName, Assembly.Load("App_GlobalResources"));
            CultureInfo ci = Thread.CurrentThread.CurrentCulture;

            site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
            LoadStrings(ci);
        }

        #region loadStrings

        private void LoadStrings(CultureInfo ci)
        {

            // Each label text comes from the culture-specific resources.
            lbl_HeaderGeneric.Text = rm.GetString("Masters_Generic_Generic", ci);
            lbl_CityMaster.Text = rm.GetString("Masters_Generic_City", ci);
            lbl_CountryMaster.Text = rm.GetString("Masters_Generic_Country", ci);
            lbl_GradeMaster.Text = rm.GetString("Masters_Generic_Grade", ci); 
            lbl_Religion.Text = rm.GetString("EmployeeMaster_Religion", ci);
            lbl_StateMaster.Text = rm.GetString("Masters_Generic_State", ci);
          }
        #endregion

        #region Separate Initializations

        private cls_Common objCommon = new cls_Common();
        ResourceManager rm;

        #endregion       


        
    }
