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

-- Employees as the data-process service reads them; Employee_Code_Id is also the swipe-card number
-- (Clk_EmpId). Shift_Id is the employee's shift; WeeklyOff_Day ('Sunday' ... 'Saturday') his weekly off;
-- EmpCategoryID his employee category.
CREATE TABLE TA_Tbl_Employee_Master (
    Employee_Id INT AUTO_INCREMENT PRIMARY KEY,
    Employee_Code_Id VARCHAR(50) NOT NULL UNIQUE,
    LevelId INT NOT NULL,
    EmpCategoryID INT NULL,
    Shift_Id INT NULL,
    WeeklyOff_Day VARCHAR(10) NULL,
    IsFlexible BOOLEAN NOT NULL DEFAULT 0,
    OT_Eligible BOOLEAN NOT NULL DEFAULT 0,
    CompOff_Eligible BOOLEAN NOT NULL DEFAULT 0,
    IsActive BOOLEAN NOT NULL DEFAULT 1
);

-- Shifts. Times are text as the service parses them: '09:00 AM' (hh:mm tt), durations 'HH:mm'.
CREATE TABLE TA_Tbl_Shift_Master (
    Shift_Id INT AUTO_INCREMENT PRIMARY KEY,
    Shift_StartTime VARCHAR(8) NOT NULL,
    Shift_EndTime VARCHAR(8) NOT NULL,
    Shift_TotalWorkingHours VARCHAR(5) NOT NULL,
    Shift_FirstHalf_EndTime VARCHAR(8) NOT NULL,
    Shift_SecondHalf_StartTime VARCHAR(8) NOT NULL,
    Shift_FirstHalfWorkingHours VARCHAR(5) NOT NULL,
    Shift_SecondHalfWorkingHours VARCHAR(5) NOT NULL,
    Shift_BreakStartTime1 VARCHAR(8) NULL,
    Shift_BreakEndTime1 VARCHAR(8) NULL,
    Shift_BreakStartTime2 VARCHAR(8) NULL,
    Shift_BreakEndTime2 VARCHAR(8) NULL,
    Shift_BreakStartTime3 VARCHAR(8) NULL,
    Shift_BreakEndTime3 VARCHAR(8) NULL,
    Shift_GraceInTime VARCHAR(5) NOT NULL DEFAULT '00:00',
    Shift_GraceOutTime VARCHAR(5) NOT NULL DEFAULT '00:00',
    Shift_MinTimeOT VARCHAR(5) NOT NULL DEFAULT '00:00',
    Shift_MaxTimeOT VARCHAR(5) NOT NULL DEFAULT '00:00',
    Shift_WorkingDay_OverTime DOUBLE NOT NULL DEFAULT 0,
    `24HrsShift` BOOLEAN NOT NULL DEFAULT 0,
    ShiftType BOOLEAN NOT NULL DEFAULT 1,
    isStraightShift BOOLEAN NOT NULL DEFAULT 0,
    BreakMins DOUBLE NOT NULL DEFAULT 0
);

-- Clock punches: one in/out pair a row; Clk_Date is the attendance day the pair belongs to.
CREATE TABLE TA_Tbl_ClockDetails (
    Clk_Id INT AUTO_INCREMENT PRIMARY KEY,
    Clk_EmpId VARCHAR(50) NOT NULL,
    Clk_Date DATE NOT NULL,
    Clk_InDate DATE NULL,
    Clk_InTime TIME NULL,
    Clk_OutDate DATE NULL,
    Clk_OutTime TIME NULL,
    Clk_InPunchType VARCHAR(50) NULL,
    Clk_OutPunchType VARCHAR(50) NULL,
    IsVoid BOOLEAN NOT NULL DEFAULT 0,
    KEY (Clk_EmpId, Clk_Date)
);

-- One row an employee and day. ProcessFlag: 0 to process, 1 processed, 2 skipped (ErrorMessage says why).
-- Times and hours are text as the service writes them ('9:05 AM', 'HH:mm', Indate 'MM/dd/yyyy').
CREATE TABLE TA_Tbl_ProcessedData (
    Process_Rec_ID BIGINT AUTO_INCREMENT PRIMARY KEY,
    Employee_Id INT NOT NULL,
    Employee_Code_Id VARCHAR(50) NOT NULL,
    Date DATE NOT NULL,
    ProcessFlag INT NOT NULL DEFAULT 0,
    ErrorMessage TEXT NULL,
    Status VARCHAR(10) NULL,
    Shift_Id INT NULL,
    Shift_StartTime VARCHAR(20) NULL,
    Shift_EndTime VARCHAR(20) NULL,
    WorkHrs VARCHAR(10) NULL,
    WorkHoursInMins DOUBLE NULL,
    Attendance VARCHAR(50) NULL,
    FNAttendanceCode VARCHAR(50) NULL,
    ANAttendanceCode VARCHAR(50) NULL,
    LeaveCode VARCHAR(50) NULL,
    TotalDays DOUBLE NULL,
    InTime VARCHAR(20) NULL,
    OutTime VARCHAR(20) NULL,
    Indate VARCHAR(10) NULL,
    Outdate VARCHAR(10) NULL,
    Inpunch VARCHAR(50) NULL,
    Outpunch VARCHAR(50) NULL,
    LateIn VARCHAR(10) NULL,
    LateInMins DOUBLE NULL,
    EarlyOut VARCHAR(10) NULL,
    EarlyOutMins DOUBLE NULL,
    EarlyEntry BOOLEAN NULL,
    EarlyInmins DOUBLE NULL,
    EarlyInHrs VARCHAR(10) NULL,
    LateExit BOOLEAN NULL,
    LateExitMins DOUBLE NULL,
    LateExitHours VARCHAR(10) NULL,
    HrsWork VARCHAR(10) NULL,
    HoursWorkInMins DOUBLE NULL,
    HrsLess VARCHAR(10) NULL,
    LessHoursInMins DOUBLE NULL,
    HrsExtra VARCHAR(10) NULL,
    ExtraMins DOUBLE NULL,
    BreakHrs VARCHAR(30) NULL,
    BreakHrsInMins DOUBLE NULL,
    LunchHrs VARCHAR(30) NULL,
    LunchHrsInMins DOUBLE NULL,
    PermissionHrs VARCHAR(10) NULL,
    PermissionHrsInMins INT NULL,
    HrsOT VARCHAR(10) NULL,
    NormOT VARCHAR(10) NULL,
    OffOT VARCHAR(10) NULL,
    HolOT VARCHAR(10) NULL,
    OtMins DOUBLE NULL,
    OvertimeStatus VARCHAR(20) NULL,
    SPEC_NormOT1 VARCHAR(10) NULL,
    SPEC_NormOTMins1 BIGINT NULL,
    SPEC_NormOT2 VARCHAR(10) NULL,
    SPEC_NormOTMins2 BIGINT NULL,
    SPEC_OffOT1 VARCHAR(10) NULL,
    SPEC_OffOTMins1 BIGINT NULL,
    SPEC_OffOT2 VARCHAR(10) NULL,
    SPEC_OffOTMins2 BIGINT NULL,
    SPEC_HOLOT1 VARCHAR(10) NULL,
    SPEC_HOLOTMins1 BIGINT NULL,
    SPEC_HOLOT2 VARCHAR(10) NULL,
    SPEC_HOLOTMins2 BIGINT NULL,
    YearSettingId INT NULL,
    UNIQUE KEY (Employee_Id, Date)
);

-- Overtime approvals (the status of a processed row's overtime).
CREATE TABLE TA_Tbl_OverTimeStatus (
    Process_RecID BIGINT PRIMARY KEY,
    OverTimeStatus VARCHAR(20) NOT NULL
);

-- Temporary working days with an early closing, for the listed shifts (ShiftId '5,7') and levels.
CREATE TABLE TA_Tbl_TemWeekday (
    TempWeekday_Id INT AUTO_INCREMENT PRIMARY KEY,
    TempWeekday_FromDate DATE NOT NULL,
    TempWeekday_ToDate DATE NOT NULL,
    ClosingTime VARCHAR(8) NULL,
    ShiftId VARCHAR(200) NOT NULL,
    IsDeleted BOOLEAN NOT NULL DEFAULT 0
);

CREATE TABLE Ta_Tbl_Temporary_WeeklyOff_Levels (
    TempWeekday_Id INT NOT NULL,
    LevelId INT NOT NULL,
    PRIMARY KEY (TempWeekday_Id, LevelId)
);

-- A company's attendance policy (CompanyId: a level with ParentID 0). LateIn_Allowed: late-ins a
-- month that cost nothing, each further one costs the first half (NULL: no rule);
-- MarkAbsentOnOffHoliday: weekly offs and holidays between absent days count as absent;
-- BonusLeave_Days: unbroken present days that earn one bonus leave (NULL: none); SpecialOT1/2:
-- the time windows of the two special overtime bands (NULL: none).
CREATE TABLE TA_Tbl_BasicShiftSettings (
    ShiftSettingId INT AUTO_INCREMENT PRIMARY KEY,
    CompanyId INT NOT NULL UNIQUE,
    MonthClosure_EndDate DATE NULL,
    IsFlexible BOOLEAN NOT NULL DEFAULT 0,
    FlexibleFlag INT NOT NULL DEFAULT 0,
    HalfDayAttendance BOOLEAN NOT NULL DEFAULT 0,
    WeekOffOT DOUBLE NOT NULL DEFAULT 0,
    HolidayOT DOUBLE NOT NULL DEFAULT 0,
    otOption VARCHAR(20) NULL,
    OTRoundoffEnable BOOLEAN NOT NULL DEFAULT 0,
    LateExit BOOLEAN NOT NULL DEFAULT 0,
    EarlyExit BOOLEAN NOT NULL DEFAULT 0,
    LateEntry BOOLEAN NOT NULL DEFAULT 0,
    EarlyEntry BOOLEAN NOT NULL DEFAULT 0,
    AfterShiftTime BOOLEAN NOT NULL DEFAULT 0,
    BeforeShiftTime BOOLEAN NOT NULL DEFAULT 0,
    DefinedWorkhrs BOOLEAN NOT NULL DEFAULT 0,
    LateIn_Allowed INT NULL,
    MarkAbsentOnOffHoliday BOOLEAN NOT NULL DEFAULT 0,
    BonusLeave_Days INT NULL,
    SpecialOT1_FromTime TIME NULL,
    SpecialOT1_ToTime TIME NULL,
    SpecialOT2_FromTime TIME NULL,
    SpecialOT2_ToTime TIME NULL
);

-- Whether a company's overtime needs approval.
CREATE TABLE TA_Tbl_WorkflowSettings (
    CompanyId INT PRIMARY KEY,
    OTApproval BOOLEAN NOT NULL DEFAULT 0
);

-- Overtime round-off slabs of a shift setting: minutes past the hour in [FromMins, ToMins) become RoundedMins.
CREATE TABLE TA_Tbl_OTRoundOff (
    ShiftSettingId INT NOT NULL,
    FromMins INT NOT NULL,
    ToMins INT NOT NULL,
    RoundedMins INT NOT NULL
);

CREATE TABLE TA_Tbl_YearSettings (
    YearSettings_Id INT AUTO_INCREMENT PRIMARY KEY,
    FromDate DATE NOT NULL,
    ToDate DATE NOT NULL
);

-- Holidays of a level and every level under it; HolidayType 'G' is a general holiday.
CREATE TABLE TA_Tbl_Holiday (
    Holiday_Id INT AUTO_INCREMENT PRIMARY KEY,
    Holiday_Date DATE NOT NULL,
    HolidayType CHAR(1) NOT NULL DEFAULT 'G',
    LevelId INT NOT NULL
);

-- Additional weekly offs of a level, e.g. 'Second Week' / 'Saturday'.
CREATE TABLE TA_Tbl_Additional_WeekOff (
    LevelId INT NOT NULL,
    Addl_WeekOff_Day VARCHAR(10) NOT NULL,
    Addl_WeekOff_Week VARCHAR(12) NOT NULL
);

CREATE TABLE TA_Tbl_LeaveType (
    LeaveType_Id INT AUTO_INCREMENT PRIMARY KEY,
    LeaveType VARCHAR(20) NOT NULL
);

-- Leave applications. Sessions are 'First half' / 'Second half'; Type is 'Leave' (of LeaveType_id),
-- 'Restricted Holiday', 'Comp Off', 'ESI' or 'LOP'.
CREATE TABLE TA_Tbl_LeaveApplication (
    Leave_Id INT AUTO_INCREMENT PRIMARY KEY,
    Employee_Code_Id VARCHAR(50) NOT NULL,
    Leave_FromDate DATE NOT NULL,
    Leave_ToDate DATE NOT NULL,
    Leave_SessionFrom VARCHAR(20) NOT NULL,
    Leave_SessionTo VARCHAR(20) NOT NULL,
    Type VARCHAR(30) NOT NULL,
    LeaveType_id INT NOT NULL DEFAULT 0,
    IsApproved BOOLEAN NOT NULL DEFAULT 0
);

-- Permissions (short leave) within a day; No_Of_Hours 'HH:mm'.
CREATE TABLE TA_Tbl_Permission (
    Permission_Id INT AUTO_INCREMENT PRIMARY KEY,
    Employee_Code_Id VARCHAR(50) NOT NULL,
    Permission_FromTime DATETIME NOT NULL,
    Permission_ToTime DATETIME NOT NULL,
    No_Of_Hours VARCHAR(5) NULL,
    IsApproved BOOLEAN NOT NULL DEFAULT 0
);

-- Bonus leave: the balance earned and the first day of the present streak still counting.
CREATE TABLE TA_Tbl_BonusLeave (
    Employee_Code_Id VARCHAR(50) PRIMARY KEY,
    StreakFromDate DATE NULL,
    BL_Balance DOUBLE NOT NULL DEFAULT 0
);

-- The days the service has run on.
CREATE TABLE TA_Tbl_DailyProcessLog (
    ProcessDate DATE PRIMARY KEY,
    LastProcessedAt DATETIME NOT NULL
);

-- Work tables of the company being processed: its open days and its levels.
CREATE TABLE TA_Tbl_Temp_ProcessDates (
    ProcessDate DATE PRIMARY KEY
);

CREATE TABLE TA_Tbl_Temp_CompanyDetails (
    LevelId INT PRIMARY KEY
);

-- The site's user groups; the group named SuperAdmin may also restore and permanently delete.
CREATE TABLE TA_Tbl_UserGroups (
    Group_Id INT AUTO_INCREMENT PRIMARY KEY,
    GroupName VARCHAR(100) NOT NULL UNIQUE
);

-- The site's users: Employee_Id becomes Session["EmpAutoID"].
CREATE TABLE TA_Tbl_Users (
    User_Id INT AUTO_INCREMENT PRIMARY KEY,
    UserName VARCHAR(100) NOT NULL UNIQUE,
    Password VARCHAR(100) NOT NULL,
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

-- Raw data formats of the terminals' punch data (TerminalModify's format list).
CREATE TABLE TA_Tbl_TerminalDataType (
    TerminalDatatype_ID INT AUTO_INCREMENT PRIMARY KEY,
    Raw_Data_Format VARCHAR(100) NOT NULL
);

-- Terminals (readers). IsDeleted: deleted, restorable until permanently deleted.
CREATE TABLE TA_Tbl_Terminal (
    Terminal_Id INT AUTO_INCREMENT PRIMARY KEY,
    Terminal_ReaderID VARCHAR(50) NOT NULL,
    Terminal_Name VARCHAR(100) NOT NULL,
    Terminal_Description VARCHAR(500) NULL,
    TerminalDatatype_ID INT NOT NULL,
    IsDeleted BOOLEAN NOT NULL DEFAULT 0,
    ModifiedBy INT NULL,
    ModifiedDate DATETIME NULL
);

-- The face-recognition API's settings (TA_UI_Master_APIDetailsView / Modify); times as typed.
-- IsDeleted: deleted, restorable until permanently deleted.
CREATE TABLE TA_Tbl_APIDetails (
    API_Id INT AUTO_INCREMENT PRIMARY KEY,
    ClientID VARCHAR(200) NOT NULL,
    TagNames VARCHAR(500) NOT NULL,
    SecretKey VARCHAR(200) NOT NULL,
    CollectionName VARCHAR(200) NOT NULL,
    VersionNumber VARCHAR(50) NULL,
    StartTime VARCHAR(20) NULL,
    EndTime VARCHAR(20) NULL,
    IsDeleted BOOLEAN NOT NULL DEFAULT 0
);

-- Transportation vehicles; Isdeleted marks a deleted vehicle, which a SuperAdmin may restore or
-- delete for good.
CREATE TABLE TA_Tbl_Transportation_Vehicle (
    VehicleId INT AUTO_INCREMENT PRIMARY KEY,
    VehicleNo VARCHAR(50) NOT NULL,
    VehicleDescription VARCHAR(200) NULL,
    Isdeleted BOOLEAN NOT NULL DEFAULT 0,
    ModifiedBy INT NULL,
    ModifiedDate DATETIME NULL
);

-- The transportation mapping: a vehicle mapped to an employee is in use and cannot be deleted.
CREATE TABLE TA_Tbl_Transportation_Mapping (
    Mapping_Id INT AUTO_INCREMENT PRIMARY KEY,
    VehicleId INT NOT NULL,
    Employee_Id INT NOT NULL
);

-- The employees' (students') names and e-mail addresses, which the site shows and checks.
ALTER TABLE TA_Tbl_Employee_Master
    ADD COLUMN IF NOT EXISTS Employee_FirstName VARCHAR(100) NULL,
    ADD COLUMN IF NOT EXISTS Employee_EmailID VARCHAR(100) NULL;

-- Year transfers and inactivations of students (TA_UI_Master_StudentTransfer), one row a student:
-- TypeOfUpdate 1 transfer, 2 inactivation; the effective dates as they were typed.
CREATE TABLE TA_Tbl_StudentTransferLog (
    TransferLog_Id INT AUTO_INCREMENT PRIMARY KEY,
    Employee_Id INT NOT NULL,
    CurrentYearLevelId INT NOT NULL,
    NextYearLevelId INT NOT NULL,
    InActiveFlag INT NOT NULL,
    InActiveEffectiveDate VARCHAR(30) NULL,
    TransferEffectiveDate VARCHAR(30) NULL,
    TypeOfUpdate INT NOT NULL,
    CreatedBy INT NOT NULL,
    CreatedDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Countries; a deleted one (IsDeleted) is seen by the SuperAdmin group only. ModifiedBy: EmpAutoID.
CREATE TABLE TA_Tbl_Country (
    Country_Id INT AUTO_INCREMENT PRIMARY KEY,
    Country VARCHAR(100) NOT NULL,
    IsDeleted BOOLEAN NOT NULL DEFAULT 0,
    ModifiedBy INT NULL
);

-- Grades with their level (1 to 5). CreatedBy: EmpAutoID.
CREATE TABLE TA_Tbl_Grade (
    Grade_Id INT AUTO_INCREMENT PRIMARY KEY,
    GradeName VARCHAR(100) NOT NULL,
    GradeLevel INT NOT NULL,
    CreatedBy INT NULL
);

-- Religions; a deleted one (IsDeleted) is seen by the SuperAdmin group only.
CREATE TABLE TA_Tbl_Religion (
    Religion_Id INT AUTO_INCREMENT PRIMARY KEY,
    Name VARCHAR(100) NOT NULL,
    Description TEXT NOT NULL,
    IsDeleted BOOLEAN NOT NULL DEFAULT 0
);

-- Employee types of an employee category (CatID) and whether they work flexible timings.
-- CreatedBy / ModifiedBy: EmpAutoID.
CREATE TABLE TA_Tbl_EmployeeType (
    TypeID INT AUTO_INCREMENT PRIMARY KEY,
    TypeName VARCHAR(100) NOT NULL,
    CatID INT NOT NULL,
    IsFlexible BOOLEAN NOT NULL DEFAULT 0,
    CreatedBy INT NULL,
    ModifiedBy INT NULL
);

-- Timetable schedules of a course-year level; FacultyID is an employee, TotalHours the text the
-- page sends. IsDeleted: deleted from the view, restorable until permanently deleted.
CREATE TABLE TA_Tbl_Master_TimeTable (
    TimeTableID INT AUTO_INCREMENT PRIMARY KEY,
    CourseLevelID INT NOT NULL,
    ScheduleName VARCHAR(200) NOT NULL,
    LocationID INT NOT NULL,
    FromDateTime DATETIME NOT NULL,
    ToDateTime DATETIME NOT NULL,
    TotalHours VARCHAR(20) NULL,
    SubjectName VARCHAR(200) NOT NULL,
    FacultyID INT NOT NULL,
    Remarks VARCHAR(1000) NULL,
    IsDeleted BOOLEAN NOT NULL DEFAULT 0,
    CreatedBy INT NULL,
    ModifiedBy INT NULL
);

-- Location types the location pages offer (seed.sql).
CREATE TABLE TA_Tbl_LocationType_Master (
    LocationTypeId INT AUTO_INCREMENT PRIMARY KEY,
    LocationTypeName VARCHAR(100) NOT NULL
);

-- Locations (the location pages; the timetables' LocationId).
CREATE TABLE TA_Tbl_Location_Master (
    LocationId INT AUTO_INCREMENT PRIMARY KEY,
    LocationCode VARCHAR(50) NOT NULL,
    locationName VARCHAR(100) NOT NULL,
    Location_Description VARCHAR(500) NULL,
    LocationTypeId INT NOT NULL,
    CreatedBy INT NULL,
    ModifiedBy INT NULL
);

-- Entrances of an organisation level, and their IN and OUT terminals.
CREATE TABLE TA_Tbl_Entrance_Master (
    EntranceId INT AUTO_INCREMENT PRIMARY KEY,
    EntranceName VARCHAR(100) NOT NULL,
    EntranceDescription VARCHAR(500) NULL,
    OrgLevelId INT NOT NULL,
    NoOfInTerminals INT NOT NULL,
    NoOfOutTerminals INT NOT NULL,
    CreatedBy INT NULL
);

-- A terminal with a row here is mapped (TerminalEventData.GetTerminalMappingCount).
CREATE TABLE TA_Tbl_Entrance_Terminals (
    EntranceId INT NOT NULL,
    Terminal_Id INT NOT NULL,
    Direction VARCHAR(3) NOT NULL -- 'IN' or 'OUT'
);
