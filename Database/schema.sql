-- MariaDB schema of the database `ta` that the site and the data-process service share.

-- Licence row; ships empty (no package is licensed).
CREATE TABLE TA_Tbl_LIC_Details (
    LIC_Id INT AUTO_INCREMENT PRIMARY KEY,
    PackageVersion VARCHAR(512) NOT NULL
);

-- Errors that DataFunction.WriteToErrLog records.
CREATE TABLE TA_Tbl_ErrLog (
    ErrLogId INT AUTO_INCREMENT PRIMARY KEY,
    ErrMessage LONGTEXT,
    ErrSource VARCHAR(256),
    ErrStackTrace LONGTEXT,
    ErrException VARCHAR(256),
    ErrDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Organisation levels; a level whose ParentID is 0 is a company.
CREATE TABLE TA_Tbl_Org_Levels (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    ParentID INT NOT NULL DEFAULT 0,
    LevelName VARCHAR(100) NOT NULL
);

-- The site's user groups; the group named SuperAdmin may also restore and permanently delete.
CREATE TABLE TA_Tbl_UserGroups (
    Group_Id INT AUTO_INCREMENT PRIMARY KEY,
    GroupName VARCHAR(100) NOT NULL UNIQUE
);

-- The site's users: Employee_Id becomes Session["EmpAutoID"]; Password holds SHA2(password, 256).
CREATE TABLE TA_Tbl_Users (
    User_Id INT AUTO_INCREMENT PRIMARY KEY,
    UserName VARCHAR(100) NOT NULL UNIQUE,
    Password CHAR(64) NOT NULL,
    Employee_Id INT NOT NULL,
    Group_Id INT NOT NULL
);

-- Rights of a user group on a module (the page id the pages pass to checkRights); 1 = granted.
CREATE TABLE Menu_OperationRights (
    Rights_Id INT AUTO_INCREMENT PRIMARY KEY,
    Module_Id INT NOT NULL,
    Group_Id INT NOT NULL,
    viewPrv INT NULL,
    addPrv INT NULL,
    modifyPrv INT NULL,
    deletePrv INT NULL,
    UNIQUE (Module_Id, Group_Id)
);

-- Page ids the licence covers (cls_Common.CheckPageExistsInLicense); ships empty.
CREATE TABLE TA_Tbl_LIC_Pages (
    Page_Id INT PRIMARY KEY
);
