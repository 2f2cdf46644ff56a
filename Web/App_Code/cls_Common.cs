using System;
using System.Globalization;
using System.Web.UI.WebControls;
using DataAccessLayer;

public class cls_Common
{
    // The pages name their menu group and item; this site has no menu that marks the active item.
    public void menu(string menuGroup, string menuId)
    {
    }

    // 0 when the licence does not cover the page.
    public int CheckPageExistsInLicense(int pageId)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("SELECT COUNT(*) FROM TA_Tbl_LIC_Pages WHERE Page_Id = ?", pageId));
    }

    // Mode "B": a date-time typed in the user's format, as yyyy-MM-dd HH:mm:ss for
    // Convert.ToDateTime; any other mode: a date-time in the user's format.
    public string DateTimeConvertion(string format, string value, string mode)
    {
        if (mode == "B")
            return DateTime.ParseExact(value.Trim(), format, CultureInfo.InvariantCulture).ToString("yyyy-MM-dd HH:mm:ss");
        return Convert.ToDateTime(value).ToString(format, CultureInfo.InvariantCulture);
    }

    // A startup script, with its tags, that selects the text of the text box.
    public string SelectAll(TextBox txt)
    {
        return "<script language='javascript'>document.getElementById('" + txt.ClientID + "').select();</script>";
    }
}
