-- Rows the programs need to start: the SuperAdmin group with every right the pages check, the
-- administrator (user name admin, password admin) and one top organisation level.

INSERT INTO TA_Tbl_Org_Levels (Id, ParentID, LevelName) VALUES (1, 0, 'Company');

INSERT INTO TA_Tbl_UserGroups (Group_Id, GroupName) VALUES (1, 'SuperAdmin');

INSERT INTO TA_Tbl_Users (UserName, Password, Employee_Id, Group_Id) VALUES ('admin', 'admin', 1, 1);

-- Module ids of the pages' checkRights calls.
INSERT INTO Menu_OperationRights (Module_Id, Group_Id, viewPrv, addPrv, modifyPrv, deletePrv) VALUES
    (10, 1, 1, 1, 1, 1), (12, 1, 1, 1, 1, 1), (15, 1, 1, 1, 1, 1), (17, 1, 1, 1, 1, 1),
    (18, 1, 1, 1, 1, 1), (21, 1, 1, 1, 1, 1), (95, 1, 1, 1, 1, 1), (225, 1, 1, 1, 1, 1),
    (228, 1, 1, 1, 1, 1), (229, 1, 1, 1, 1, 1), (300, 1, 1, 1, 1, 1), (302, 1, 1, 1, 1, 1),
    (303, 1, 1, 1, 1, 1);

-- The raw data formats TerminalModify offers.
INSERT INTO TA_Tbl_TerminalDataType (Raw_Data_Format) VALUES ('Text file'), ('Database'), ('Excel file');

-- Location types the location pages offer.
INSERT INTO TA_Tbl_LocationType_Master (LocationTypeName) VALUES ('Building'), ('Floor'), ('Room');
