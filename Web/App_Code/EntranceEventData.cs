using System;
using DataAccessLayer;

// Entrances of an organisation level (TA_Tbl_Entrance_Master) and their terminals.
public class EntranceEventData
{
    // The number of entrances with this name at the level (0: free).
    public int CheckEntrance_Insert(string entranceName, int orgLevelId)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("SELECT COUNT(*) FROM TA_Tbl_Entrance_Master WHERE EntranceName = ? AND OrgLevelId = ?", entranceName, orgLevelId));
    }

    // Mode 'I': adds the entrance with the terminals of the comma-separated id lists.
    public void InsertEntranceDetails(char mode, int entranceId, string entranceName, string description, int orgLevelId,
        int noOfInTerminals, int noOfOutTerminals, string inTerminalIds, string outTerminalIds, int employeeId)
    {
        entranceId = Convert.ToInt32(DBHelper.ExecuteScalar("INSERT INTO TA_Tbl_Entrance_Master (EntranceName, EntranceDescription, OrgLevelId,"
            + " NoOfInTerminals, NoOfOutTerminals, CreatedBy) VALUES (?, ?, ?, ?, ?, ?); SELECT LAST_INSERT_ID()",
            entranceName, description, orgLevelId, noOfInTerminals, noOfOutTerminals, employeeId));
        AddTerminals(entranceId, inTerminalIds, "IN");
        AddTerminals(entranceId, outTerminalIds, "OUT");
    }

    static void AddTerminals(int entranceId, string terminalIds, string direction)
    {
        foreach (string id in terminalIds.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            DBHelper.ExecuteScalar("INSERT INTO TA_Tbl_Entrance_Terminals (EntranceId, Terminal_Id, Direction) VALUES (?, ?, ?)",
                entranceId, Convert.ToInt32(id), direction);
    }
}
