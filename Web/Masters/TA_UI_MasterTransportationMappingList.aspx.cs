/*
 * Code-behind for the transportation mapping list page. On the first request it sets the menu
 * state through cls_Common. Every request then puts focus on the add button. The two buttons only
 * redirect, one to the add page and one to the main page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Resources;
using System.Data.SqlClient;

public partial class Master_TA_UI_MasterTransportationMappingList : System.Web.UI.Page
{  
    #region Defined Variables

    cls_Common objCommon=new cls_Common();
        
    #endregion

    #region Private Functions

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            objCommon.menu("OrgSettings", "Transportation ");            

        }
        // Focus is set on postbacks as well, so the add button stays focused after any round trip.
        btn_add.Focus();
    }

    #endregion

    #region Button Events

    protected void btn_add_Click(object sender, EventArgs e)
    {        
        Response.Redirect("TA_UI_MasterTransportationMappingAdd.aspx");       
        
    }
    protected void btn_cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_MasterTransportationMappingMain.aspx");       
        
    }
    #endregion
}
