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
