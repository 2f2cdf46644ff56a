using System.Data;
using DataAccessLayer;

// User groups (TA_Tbl_UserGroups) and their users, for the user-group pages.
public class userRightsEventData
{
    // The groups whose name holds the given text (all for an empty text): groupId, GroupName.
    public DataSet SelectUserGroups(string groupName)
    {
        return DBHelper.GetDataSet("SELECT Group_Id AS groupId, GroupName FROM TA_Tbl_UserGroups"
            + " WHERE GroupName LIKE CONCAT('%', ?, '%') ORDER BY GroupName", groupName ?? "");
    }

    // Mode "C": recCount, the number of users in the group (a group with users is not deleted).
    public DataSet CheckUserGroupForDel(int groupId, string mode)
    {
        return DBHelper.GetDataSet("SELECT COUNT(*) AS recCount FROM TA_Tbl_Users WHERE Group_Id = ?", groupId);
    }
}
