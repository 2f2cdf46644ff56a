/*
 * Returns the level data for the "level" query string as raw XML, not as a page.
 */
using System;
using System.Data;
using System.Resources;
using System.Web.UI;
using System.Web.UI.WebControls;

    public partial class Masters_getLevel : Base.BasePage
    { 
             protected override void Page_Load(object sender, EventArgs e)
             {
                 base.Page_Load(sender, e);
                 if (!IsPostBack)
                 {
                     int para = Convert.ToInt32(Request.QueryString["level"]);
                     setLevel1(para);
                 }
             }

             protected void setLevel1(int para)
             {
                 cls_master_levels objlevels = new cls_master_levels();
                 DataSet ds = new DataSet();
                 ds = objlevels.getLevel(para);
                 // With no rows, nothing is written and the normal page renders.
                 if (ds.Tables[0].Rows.Count > 0)
                 {
                     Response.Clear();
                     Response.ContentType = "text/xml";
                     Response.Write(ds.GetXml());
                     // Response.End stops the page here, so only the DataSet XML reaches the
                     // client.
                     Response.End();

                     ds.Dispose();

                 }
             }

        
    }
