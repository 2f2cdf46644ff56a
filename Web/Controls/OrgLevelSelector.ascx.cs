using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;

// The organisation-level selector: the level tree as one list; the chosen level goes to
// Session["parentLevelId"], where the pages read it.
public partial class Controls_OrgLevelSelector : UserControl
{
    // The pages read the level in their own Page_Load, before this control's change event: the
    // postback of a level picked in the list stores it first.
    protected void Page_Init(object sender, EventArgs e)
    {
        if (IsPostBack && Request.Form["__EVENTTARGET"] == ddl_OrgLevel.UniqueID)
            Session["parentLevelId"] = Request.Form[ddl_OrgLevel.UniqueID];
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            ddl_OrgLevel.Items.Add(new ListItem("-Select-", "0"));
            AddLevels(0, 0);
            ListItem chosen = ddl_OrgLevel.Items.FindByValue(Convert.ToString(Session["parentLevelId"]));
            if (chosen != null)
                ddl_OrgLevel.SelectedValue = chosen.Value;
        }
    }

    void AddLevels(int parentId, int depth)
    {
        DataSet ds = new cls_master_levels().getLevel(parentId);
        foreach (DataRow level in ds.Tables[0].Rows)
        {
            ddl_OrgLevel.Items.Add(new ListItem(new string('\u00a0', 4 * depth) + level["LevelName"], Convert.ToString(level["Id"])));
            AddLevels(Convert.ToInt32(level["Id"]), depth + 1);
        }
    }

    protected void ddl_OrgLevel_SelectedIndexChanged(object sender, EventArgs e)
    {
        Session["parentLevelId"] = ddl_OrgLevel.SelectedValue;
    }
}
