using System;
using System.Data;
using DataAccessLayer;

// Terminals (TA_Tbl_Terminal), their raw data formats, the face-recognition API's settings and
// locations (TA_Tbl_Location_Master).
public class TerminalEventData
{
    // The entrances that use the terminal.
    public int GetTerminalMappingCount(int terminalId)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("SELECT COUNT(*) FROM TA_Tbl_Entrance_Terminals WHERE Terminal_Id = ?", terminalId));
    }

    // terminalIds: one id or a comma-separated list.
    public void DeleteTerminals(string terminalIds, int employeeId)
    {
        DBHelper.ExecuteScalar("UPDATE TA_Tbl_Terminal SET IsDeleted = 1, ModifiedBy = ?, ModifiedDate = NOW() WHERE FIND_IN_SET(Terminal_Id, ?)", employeeId, terminalIds);
    }

    // The active terminals with the deleted one's reader id or name: more than 0 blocks its restore.
    public int CheckRestoreTerminal(int terminalId)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("SELECT COUNT(*) FROM TA_Tbl_Terminal t JOIN TA_Tbl_Terminal d ON d.Terminal_Id = ?"
            + " WHERE t.IsDeleted = 0 AND t.Terminal_Id <> d.Terminal_Id AND (t.Terminal_ReaderID = d.Terminal_ReaderID OR t.Terminal_Name = d.Terminal_Name)", terminalId));
    }

    public void RestoreTerminals(string terminalIds, int employeeId)
    {
        DBHelper.ExecuteScalar("UPDATE TA_Tbl_Terminal SET IsDeleted = 0, ModifiedBy = ?, ModifiedDate = NOW() WHERE FIND_IN_SET(Terminal_Id, ?)", employeeId, terminalIds);
    }

    public void PermanentDeleteTerminals(string terminalIds, int employeeId)
    {
        DBHelper.ExecuteScalar("DELETE FROM TA_Tbl_Terminal WHERE FIND_IN_SET(Terminal_Id, ?)", terminalIds);
    }

    // Mode "Vw": the settings row; "U": saves it; "D": marks it deleted, "R" restores it, "PD" deletes it for good.
    public DataSet InsertAPIDetails(string mode, int faceTagrId, string clientId, string tagNames, string secretKey, string collectionName, string versionNumber, string startTime, string endTime)
    {
        if (mode == "D" || mode == "R")
            return DBHelper.GetDataSet("UPDATE TA_Tbl_APIDetails SET IsDeleted = ? WHERE API_Id = ?", mode == "D", faceTagrId);
        if (mode == "PD")
            return DBHelper.GetDataSet("DELETE FROM TA_Tbl_APIDetails WHERE API_Id = ?", faceTagrId);
        if (mode == "U")
            return DBHelper.GetDataSet("UPDATE TA_Tbl_APIDetails SET ClientID = ?, TagNames = ?, SecretKey = ?, CollectionName = ?, VersionNumber = ?,"
                + " StartTime = ?, EndTime = ? WHERE API_Id = ?", clientId, tagNames, secretKey, collectionName, versionNumber, startTime, endTime, faceTagrId);
        return DBHelper.GetDataSet("SELECT ClientID, TagNames, SecretKey, CollectionName, VersionNumber, StartTime, EndTime FROM TA_Tbl_APIDetails WHERE API_Id = ?", faceTagrId);
    }

    public DataSet SelectRawDataFormats()
    {
        return DBHelper.GetDataSet("SELECT Raw_Data_Format, TerminalDatatype_ID FROM TA_Tbl_TerminalDataType ORDER BY TerminalDatatype_ID");
    }

    // Other active terminals with the reader id or the name: 0 when both are free.
    public int Check_duplicateTerminalupdate(int terminalId, string readerId, string name)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("SELECT COUNT(*) FROM TA_Tbl_Terminal WHERE IsDeleted = 0 AND Terminal_Id <> ? AND (Terminal_ReaderID = ? OR Terminal_Name = ?)",
            terminalId, readerId, name));
    }

    public void UpdateTerminalDetails(int terminalId, string readerId, string name, string description, int terminalDatatypeId, int employeeId)
    {
        DBHelper.ExecuteScalar("UPDATE TA_Tbl_Terminal SET Terminal_ReaderID = ?, Terminal_Name = ?, Terminal_Description = ?, TerminalDatatype_ID = ?, ModifiedBy = ?, ModifiedDate = NOW()"
            + " WHERE Terminal_Id = ?", readerId, name, description, terminalDatatypeId, employeeId, terminalId);
    }

    // A deleted terminal only for the SuperAdmin group, which may restore it.
    public DataSet SelectTerminalDetailsBYId(int terminalId, string userGroupName)
    {
        return DBHelper.GetDataSet("SELECT Terminal_ReaderID, Terminal_Name, Terminal_Description, TerminalDatatype_ID FROM TA_Tbl_Terminal"
            + " WHERE Terminal_Id = ? AND (IsDeleted = 0 OR ? = 'SuperAdmin')", terminalId, userGroupName);
    }

    public DataSet SelectLocationTypeMaster()
    {
        return DBHelper.GetDataSet("SELECT LocationTypeId, LocationTypeName FROM TA_Tbl_LocationType_Master ORDER BY LocationTypeName");
    }

    // The number of locations with this code (0: free).
    public int Check_duplicateLocationAdd(string locationCode)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("SELECT COUNT(*) FROM TA_Tbl_Location_Master WHERE LocationCode = ?", locationCode));
    }

    // The number of other locations with this code or name (0: free).
    public int Check_duplicateLocationUpdate(int locationId, string locationCode, string locationName)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("SELECT COUNT(*) FROM TA_Tbl_Location_Master WHERE LocationId <> ? AND (LocationCode = ? OR locationName = ?)",
            locationId, locationCode, locationName));
    }

    // Mode I: adds a location; U: updates it; Vw: the location; S: all locations.
    public DataSet InsertLocationDetails(string mode, int locationId, string locationCode, string locationName, string description, int locationTypeId, int employeeId)
    {
        switch (mode)
        {
            case "I":
                return DBHelper.GetDataSet("INSERT INTO TA_Tbl_Location_Master (LocationCode, locationName, Location_Description, LocationTypeId, CreatedBy) VALUES (?, ?, ?, ?, ?)",
                    locationCode, locationName, description, locationTypeId, employeeId);
            case "U":
                return DBHelper.GetDataSet("UPDATE TA_Tbl_Location_Master SET LocationCode = ?, locationName = ?, Location_Description = ?, LocationTypeId = ?, ModifiedBy = ? WHERE LocationId = ?",
                    locationCode, locationName, description, locationTypeId, employeeId, locationId);
            case "Vw":
                return DBHelper.GetDataSet("SELECT LocationId, LocationCode, locationName, Location_Description, LocationTypeId FROM TA_Tbl_Location_Master WHERE LocationId = ?", locationId);
            default:
                return DBHelper.GetDataSet("SELECT LocationId, LocationCode, locationName FROM TA_Tbl_Location_Master ORDER BY locationName");
        }
    }

    // The terminals an entrance may take: not deleted, and in no other entrance.
    public DataSet SelectTerminalDetailsForEntrance(string mode, int entranceId)
    {
        return DBHelper.GetDataSet("SELECT Terminal_Id, Terminal_ReaderID FROM TA_Tbl_Terminal WHERE IsDeleted = 0"
            + " AND Terminal_Id NOT IN (SELECT Terminal_Id FROM TA_Tbl_Entrance_Terminals WHERE EntranceId <> ?) ORDER BY Terminal_ReaderID", entranceId);
    }
}
