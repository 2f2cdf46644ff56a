-- Stored procedures of the database `ta` (MariaDB). Parameters are in the callers' order:
-- OLE DB binds them by position.
DELIMITER //

CREATE PROCEDURE Proc_TA_SelectTA_Tbl_LIC_Details()
BEGIN
    SELECT PackageVersion FROM TA_Tbl_LIC_Details ORDER BY LIC_Id LIMIT 1;
END //

-- The companies to process: the top organisation levels.
CREATE PROCEDURE Proc_Ta_GettingCompanyDetailsForService()
BEGIN
    SELECT Id AS CompanyId FROM TA_Tbl_Org_Levels WHERE ParentID = 0 ORDER BY Id;
END //

DELIMITER ;
