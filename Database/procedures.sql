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

-- Whether the company's overtime needs approval (no row: it does not).
CREATE PROCEDURE Proc_Ta_GetOverTimeApprovalStatusForService(pCompanyId INT)
BEGIN
    SELECT OTApproval FROM TA_Tbl_WorkflowSettings WHERE CompanyId = pCompanyId;
END //

-- The attendance policy of the company of a level (a company or any level under it).
CREATE PROCEDURE Proc_Ta_GetBasicShiftSettingDetailsForService(pCompanyId INT)
BEGIN
    SELECT MonthClosure_EndDate, IsFlexible, FlexibleFlag, HalfDayAttendance, WeekOffOT, HolidayOT, otOption,
           ShiftSettingId, OTRoundoffEnable, LateExit, EarlyExit, LateEntry, EarlyEntry,
           AfterShiftTime, BeforeShiftTime, DefinedWorkhrs
    FROM TA_Tbl_BasicShiftSettings
    WHERE CompanyId = (WITH RECURSIVE up AS (
                           SELECT Id, ParentID FROM TA_Tbl_Org_Levels WHERE Id = pCompanyId
                           UNION ALL
                           SELECT l.Id, l.ParentID FROM TA_Tbl_Org_Levels l JOIN up ON l.Id = up.ParentID)
                       SELECT Id FROM up WHERE ParentID = 0 LIMIT 1);
END //

-- The company's open days: those after its closed month (given as 'yyyy-MM-dd' or
-- 'MM/dd/yyyy h:mm:ss tt'; none given: today) up to today.
CREATE PROCEDURE Proc_Ta_GetMonthClosureEndDateForService(pCompanyId INT, pDefaultMonthClosureDate VARCHAR(30))
BEGIN
    DECLARE vClosed DATE;
    SET vClosed = CASE WHEN pDefaultMonthClosureDate LIKE '%/%'
                           THEN STR_TO_DATE(SUBSTRING_INDEX(pDefaultMonthClosureDate, ' ', 1), '%m/%d/%Y')
                       WHEN pDefaultMonthClosureDate <> '' THEN DATE(pDefaultMonthClosureDate) END;
    SET vClosed = COALESCE(vClosed, CURDATE());
    DELETE FROM TA_Tbl_Temp_ProcessDates;
    INSERT INTO TA_Tbl_Temp_ProcessDates (ProcessDate)
    WITH RECURSIVE d AS (SELECT vClosed + INTERVAL 1 DAY AS ProcessDate
                         UNION ALL SELECT ProcessDate + INTERVAL 1 DAY FROM d WHERE ProcessDate < CURDATE())
    SELECT ProcessDate FROM d WHERE ProcessDate <= CURDATE();
END //

CREATE PROCEDURE Proc_Ta_Delete_CompanyDetailsForService()
BEGIN
    DELETE FROM TA_Tbl_Temp_CompanyDetails;
END //

-- The company's levels: itself and every level under it.
CREATE PROCEDURE Proc_Ta_GetChildrenLevels(pParentID INT)
BEGIN
    INSERT IGNORE INTO TA_Tbl_Temp_CompanyDetails (LevelId)
    WITH RECURSIVE down AS (SELECT Id FROM TA_Tbl_Org_Levels WHERE Id = pParentID
                            UNION ALL SELECT l.Id FROM TA_Tbl_Org_Levels l JOIN down ON l.ParentID = down.Id)
    SELECT Id FROM down;
END //

CREATE PROCEDURE Proc_TA_DailyProcessLog()
BEGIN
    INSERT INTO TA_Tbl_DailyProcessLog (ProcessDate, LastProcessedAt) VALUES (CURDATE(), NOW())
    ON DUPLICATE KEY UPDATE LastProcessedAt = NOW();
END //

-- A row to process for every active employee of the company's levels and every open day that has none.
CREATE PROCEDURE PROC_TA_INSERT_PROCESSDATA_SERVICE()
BEGIN
    INSERT INTO TA_Tbl_ProcessedData (Employee_Id, Employee_Code_Id, Date, ProcessFlag)
    SELECT e.Employee_Id, e.Employee_Code_Id, d.ProcessDate, 0
    FROM TA_Tbl_Employee_Master e
    JOIN TA_Tbl_Temp_CompanyDetails c ON c.LevelId = e.LevelId
    CROSS JOIN TA_Tbl_Temp_ProcessDates d
    WHERE e.IsActive
      AND NOT EXISTS (SELECT 1 FROM TA_Tbl_ProcessedData p WHERE p.Employee_Id = e.Employee_Id AND p.Date = d.ProcessDate);
END //

-- The company's rows still to process on its open days, in date order.
CREATE PROCEDURE Proc_Ta_GettingUnProcessedDataForService()
BEGIN
    SELECT p.Process_Rec_ID, p.Employee_Id, p.Employee_Code_Id, p.Date, p.InTime, p.Status,
           e.IsFlexible, e.OT_Eligible, e.CompOff_Eligible, e.LevelId
    FROM TA_Tbl_ProcessedData p
    JOIN TA_Tbl_Employee_Master e ON e.Employee_Id = p.Employee_Id
    JOIN TA_Tbl_Temp_CompanyDetails c ON c.LevelId = e.LevelId
    JOIN TA_Tbl_Temp_ProcessDates d ON d.ProcessDate = p.Date
    WHERE p.ProcessFlag = 0
    ORDER BY p.Date, p.Employee_Id;
END //

CREATE PROCEDURE Proc_Ta_GetYearSettingIdForService(pdtmDate DATETIME)
BEGIN
    SELECT YearSettings_Id FROM TA_Tbl_YearSettings
    WHERE DATE(pdtmDate) BETWEEN FromDate AND ToDate ORDER BY YearSettings_Id LIMIT 1;
END //

-- The employee's level (the master keeps no history, so the date does not change it).
CREATE PROCEDURE Proc_Ta_GetLevelIdForService(pinClk_EmpId VARCHAR(50), pinClk_Date VARCHAR(30))
BEGIN
    SELECT LevelId FROM TA_Tbl_Employee_Master WHERE Employee_Code_Id = pinClk_EmpId;
END //

-- The employee's shift on the date: -1 on his weekly off, 0 when he has none.
CREATE PROCEDURE Proc_TA_SelectShiftIdForService(pEMPLOYEEAUTOID INT, pDATE DATETIME, pCOMPANYID INT)
BEGIN
    DECLARE vShiftId INT;
    SET vShiftId = COALESCE((SELECT CASE WHEN WeeklyOff_Day = DAYNAME(pDATE) THEN -1 ELSE COALESCE(Shift_Id, 0) END
                             FROM TA_Tbl_Employee_Master WHERE Employee_Id = pEMPLOYEEAUTOID), 0);
    SELECT vShiftId;
END //

CREATE PROCEDURE Proc_Ta_CheckAdditionalWeekOffForService(pSwipeCardNo VARCHAR(50), pdtmDate DATETIME)
BEGIN
    SELECT a.Addl_WeekOff_Day, a.Addl_WeekOff_Week
    FROM TA_Tbl_Additional_WeekOff a JOIN TA_Tbl_Employee_Master e ON e.LevelId = a.LevelId
    WHERE e.Employee_Code_Id = pSwipeCardNo;
END //

CREATE PROCEDURE Proc_TA_ShiftDetailsByIdForService(pintShiftId INT)
BEGIN
    SELECT * FROM TA_Tbl_Shift_Master WHERE Shift_Id = pintShiftId;
END //

-- The id of a holiday of that type on the date for the employee's level or a level above it, else 0.
CREATE PROCEDURE Proc_TA_CheckHolidayForService(pFromDate VARCHAR(10), pHolidayType VARCHAR(1), pEmployeeAutoId INT)
BEGIN
    DECLARE vHolidayId INT;
    SET vHolidayId = COALESCE((WITH RECURSIVE up AS (
                                   SELECT l.Id, l.ParentID FROM TA_Tbl_Org_Levels l
                                   JOIN TA_Tbl_Employee_Master e ON e.LevelId = l.Id WHERE e.Employee_Id = pEmployeeAutoId
                                   UNION ALL
                                   SELECT l.Id, l.ParentID FROM TA_Tbl_Org_Levels l JOIN up ON l.Id = up.ParentID)
                               SELECT MIN(h.Holiday_Id) FROM TA_Tbl_Holiday h JOIN up ON up.Id = h.LevelId
                               WHERE h.Holiday_Date = pFromDate AND h.HolidayType = pHolidayType), 0);
    SELECT vHolidayId;
END //

-- The employee's approved leave applications that cover the date.
CREATE PROCEDURE Proc_Ta_SelectLeaveDetailsForService(pinEmployee_Code_Id VARCHAR(50), pdtmDate DATETIME)
BEGIN
    SELECT Leave_FromDate, Leave_ToDate, Leave_SessionFrom, Leave_SessionTo, LeaveType_id, Type
    FROM TA_Tbl_LeaveApplication
    WHERE Employee_Code_Id = pinEmployee_Code_Id AND IsApproved AND DATE(pdtmDate) BETWEEN Leave_FromDate AND Leave_ToDate
    ORDER BY Leave_Id;
END //

CREATE PROCEDURE Proc_Ta_GetLeaveTypeForservice(pinLeaveTypeId BIGINT)
BEGIN
    SELECT LeaveType FROM TA_Tbl_LeaveType WHERE LeaveType_Id = pinLeaveTypeId;
END //

-- The employee's approved permissions on the date.
CREATE PROCEDURE Proc_Ta_GettingPermissionDetailsForService(pinEmployee_Code_Id VARCHAR(50), pdtmDate DATETIME)
BEGIN
    SELECT No_Of_Hours, Permission_FromTime, Permission_ToTime
    FROM TA_Tbl_Permission
    WHERE Employee_Code_Id = pinEmployee_Code_Id AND IsApproved AND DATE(Permission_FromTime) = DATE(pdtmDate)
    ORDER BY Permission_Id;
END //

-- The first in-punch (date and time) of the employee's attendance day.
CREATE PROCEDURE Proc_Ta_GetFirstInDetailsForService(pinSwipeCardNo VARCHAR(50), pinDate VARCHAR(10))
BEGIN
    SELECT TIMESTAMP(Clk_InDate, Clk_InTime) AS FirstIn FROM TA_Tbl_ClockDetails
    WHERE Clk_EmpId = pinSwipeCardNo AND Clk_Date = pinDate AND IsVoid = 0 AND Clk_InDate IS NOT NULL
    ORDER BY FirstIn LIMIT 1;
END //

-- The punch type of that first in-punch.
CREATE PROCEDURE Proc_Ta_GetFirstInPunchTypeForService(pinSwipeCardNo VARCHAR(50), pinDate VARCHAR(10))
BEGIN
    SELECT Clk_InPunchType AS FirstIn FROM TA_Tbl_ClockDetails
    WHERE Clk_EmpId = pinSwipeCardNo AND Clk_Date = pinDate AND IsVoid = 0 AND Clk_InDate IS NOT NULL
    ORDER BY TIMESTAMP(Clk_InDate, Clk_InTime) LIMIT 1;
END //

-- The last out-punch (date and time) of the employee's attendance day, which may fall on the next
-- calendar day; Clk_Date already ties it to its day, whatever the shift and level.
CREATE PROCEDURE Proc_Ta_GetLastOutForServiceDataProcess(pEmployeecode VARCHAR(50), pDate VARCHAR(10), pCompanyId VARCHAR(20), pintShiftId INT)
BEGIN
    SELECT TIMESTAMP(Clk_OutDate, Clk_OutTime) AS LastOut FROM TA_Tbl_ClockDetails
    WHERE Clk_EmpId = pEmployeecode AND Clk_Date = pDate AND IsVoid = 0 AND Clk_OutDate IS NOT NULL
    ORDER BY LastOut DESC LIMIT 1;
END //

-- Minutes between an out-punch and the next in-punch of the day.
CREATE PROCEDURE Proc_Ta_TotalBreakHours(pclk_empid VARCHAR(50), pclk_date VARCHAR(10))
BEGIN
    DECLARE vMins INT;
    SET vMins = COALESCE((SELECT ROUND(SUM(GREATEST(TIMESTAMPDIFF(SECOND, OutAt, NextIn), 0)) / 60)
                          FROM (SELECT TIMESTAMP(Clk_OutDate, Clk_OutTime) AS OutAt,
                                       LEAD(TIMESTAMP(Clk_InDate, Clk_InTime)) OVER (ORDER BY Clk_InDate, Clk_InTime, Clk_Id) AS NextIn
                                FROM TA_Tbl_ClockDetails
                                WHERE Clk_EmpId = pclk_empid AND Clk_Date = pclk_date AND IsVoid = 0 AND Clk_InDate IS NOT NULL) g
                          WHERE OutAt IS NOT NULL AND NextIn IS NOT NULL), 0);
    SELECT vMins;
END //

-- Lunch minutes to deduct: the shift's lunch break (break 2), none on a day without a shift or on
-- an additional weekly off.
CREATE PROCEDURE Proc_Ta_ToGetLunchHours(pEmployeeCodeId VARCHAR(50), pClockdate VARCHAR(10), pShiftId INT, plevelid VARCHAR(20), paddWeekOff INT)
BEGIN
    DECLARE vMins INT DEFAULT 0;
    IF pShiftId > 0 AND paddWeekOff = 0 THEN
        SET vMins = COALESCE((SELECT MOD(TIME_TO_SEC(STR_TO_DATE(Shift_BreakEndTime2, '%h:%i %p'))
                                         - TIME_TO_SEC(STR_TO_DATE(Shift_BreakStartTime2, '%h:%i %p')) + 86400, 86400) DIV 60
                              FROM TA_Tbl_Shift_Master WHERE Shift_Id = pShiftId), 0);
    END IF;
    SELECT vMins;
END //

-- Splits overtime minutes into normal and the company's two special bands. The overtime lies
-- between first-in and last-out on a weekly off or holiday (flag 'WH'), else just before the
-- last-out; the band windows are taken on the shift date (a window ending before it starts ends
-- the next day).
CREATE PROCEDURE CalculateSpecialOvertimeOnWeeklyAndHolidays(pFirstInDateTime DATETIME, pLastOutDateTime DATETIME, pCompanyID INT,
    pTotalOTMins DOUBLE, pflag VARCHAR(5), pShiftID INT, pShiftDate DATETIME)
BEGIN
    DECLARE vFrom DATETIME DEFAULT IF(pflag = 'WH', pFirstInDateTime, pLastOutDateTime - INTERVAL ROUND(pTotalOTMins * 60) SECOND);
    DECLARE vDay DATETIME DEFAULT DATE(pShiftDate);
    DECLARE vSpecial1 DOUBLE DEFAULT 0;
    DECLARE vSpecial2 DOUBLE DEFAULT 0;
    SELECT COALESCE(GREATEST(TIMESTAMPDIFF(SECOND, GREATEST(vFrom, vDay + INTERVAL TIME_TO_SEC(SpecialOT1_FromTime) SECOND),
                        LEAST(pLastOutDateTime, vDay + INTERVAL TIME_TO_SEC(SpecialOT1_ToTime) + IF(SpecialOT1_ToTime <= SpecialOT1_FromTime, 86400, 0) SECOND)), 0) / 60, 0),
           COALESCE(GREATEST(TIMESTAMPDIFF(SECOND, GREATEST(vFrom, vDay + INTERVAL TIME_TO_SEC(SpecialOT2_FromTime) SECOND),
                        LEAST(pLastOutDateTime, vDay + INTERVAL TIME_TO_SEC(SpecialOT2_ToTime) + IF(SpecialOT2_ToTime <= SpecialOT2_FromTime, 86400, 0) SECOND)), 0) / 60, 0)
    INTO vSpecial1, vSpecial2
    FROM TA_Tbl_BasicShiftSettings WHERE CompanyId = pCompanyID;
    SET vSpecial1 = LEAST(vSpecial1, pTotalOTMins);
    SET vSpecial2 = LEAST(vSpecial2, pTotalOTMins - vSpecial1);
    SELECT pTotalOTMins - vSpecial1 - vSpecial2 AS Normal, vSpecial1 AS Special1, vSpecial2 AS Special2;
END //

-- Overtime minutes rounded by the shift setting's slabs (on the minutes past the hour) when
-- round-off is on; unchanged otherwise.
CREATE PROCEDURE Proc_Ta_GettingOTRoundOffValuesForService(pinShiftSettingId BIGINT, pinOvertimeMins DOUBLE, pinIsOTRoundOff VARCHAR(10))
BEGIN
    SELECT COALESCE(IF(pinIsOTRoundOff = 'True',
                       (SELECT FLOOR(pinOvertimeMins / 60) * 60 + RoundedMins FROM TA_Tbl_OTRoundOff
                        WHERE ShiftSettingId = pinShiftSettingId AND MOD(pinOvertimeMins, 60) >= FromMins AND MOD(pinOvertimeMins, 60) < ToMins
                        LIMIT 1), NULL), pinOvertimeMins) AS RoundedOff;
END //

-- Runs the UPDATE of TA_Tbl_ProcessedData that the service built.
CREATE PROCEDURE Proc_Ta_UpdateProcessedDataForService(pUpdateQuery LONGTEXT)
BEGIN
    SET @ta_update_query = pUpdateQuery;
    PREPARE ta_update FROM @ta_update_query;
    EXECUTE ta_update;
    DEALLOCATE PREPARE ta_update;
END //

-- Marks a row whose processing failed as skipped, with the message.
CREATE PROCEDURE Proc_Ta_SkipErroredDataForService(pProcess_Rec_ID BIGINT, perrorMessage TEXT)
BEGIN
    UPDATE TA_Tbl_ProcessedData SET ProcessFlag = 2, ErrorMessage = perrorMessage WHERE Process_Rec_ID = pProcess_Rec_ID;
END //

-- A day the employee did not work (or a bonus-leave day he worked) breaks his present streak:
-- it counts again from the next day.
CREATE PROCEDURE Proc_Ta_ResetBonusLeaveForService(pEmployee_Code_Id VARCHAR(50), pdtmDate DATETIME)
BEGIN
    INSERT INTO TA_Tbl_BonusLeave (Employee_Code_Id, StreakFromDate) VALUES (pEmployee_Code_Id, DATE(pdtmDate) + INTERVAL 1 DAY)
    ON DUPLICATE KEY UPDATE StreakFromDate = GREATEST(COALESCE(StreakFromDate, VALUES(StreakFromDate)), VALUES(StreakFromDate));
END //

-- The company's late-in rule: once the employee's late-ins this month pass the allowed number,
-- a late day loses its first half.
CREATE PROCEDURE PROC_TA_AttendanceUpdationBasedOnLateIn(pShiftDate DATETIME, pEmployeeCodeId VARCHAR(50), pCompanyId INT)
BEGIN
    DECLARE vAllowed INT DEFAULT (SELECT LateIn_Allowed FROM TA_Tbl_BasicShiftSettings WHERE CompanyId = pCompanyId);
    IF vAllowed IS NOT NULL AND (SELECT COUNT(*) FROM TA_Tbl_ProcessedData
                                 WHERE Employee_Code_Id = pEmployeeCodeId AND LateInMins > 0 AND ProcessFlag = 1
                                   AND Date BETWEEN DATE(pShiftDate) - INTERVAL DAYOFMONTH(pShiftDate) - 1 DAY AND DATE(pShiftDate)) > vAllowed THEN
        UPDATE TA_Tbl_ProcessedData SET FNAttendanceCode = 'Absent'
        WHERE Employee_Code_Id = pEmployeeCodeId AND Date = DATE(pShiftDate) AND LateInMins > 0;
    END IF;
END //

-- When the company counts weekly offs and holidays between absent days as absent: an absent day
-- makes absent the offs and holidays just before it when the day before them was absent too.
CREATE PROCEDURE Proc_TA_MarkAbsentForWeekoffHoliday(pDate DATETIME, pEmployeeCodeId VARCHAR(50), pCompanyId INT)
BEGIN
    DECLARE vBefore DATE;
    IF (SELECT MarkAbsentOnOffHoliday FROM TA_Tbl_BasicShiftSettings WHERE CompanyId = pCompanyId)
       AND EXISTS (SELECT 1 FROM TA_Tbl_ProcessedData WHERE Employee_Code_Id = pEmployeeCodeId AND Date = DATE(pDate) AND Attendance = 'Absent') THEN
        SET vBefore = (SELECT MAX(Date) FROM TA_Tbl_ProcessedData
                       WHERE Employee_Code_Id = pEmployeeCodeId AND Date < DATE(pDate)
                         AND COALESCE(Attendance, '') NOT IN ('Weekly Off', 'Holiday'));
        IF vBefore < DATE(pDate) - INTERVAL 1 DAY AND EXISTS (SELECT 1 FROM TA_Tbl_ProcessedData
                WHERE Employee_Code_Id = pEmployeeCodeId AND Date = vBefore AND Attendance = 'Absent') THEN
            UPDATE TA_Tbl_ProcessedData SET Attendance = 'Absent', FNAttendanceCode = 'Absent', ANAttendanceCode = 'Absent'
            WHERE Employee_Code_Id = pEmployeeCodeId AND Date > vBefore AND Date < DATE(pDate);
        END IF;
    END IF;
END //

-- Bonus leave of the company just processed: every BonusLeave_Days present days of an unbroken
-- streak earn one, and the streak then counts from the day after.
CREATE PROCEDURE Proc_Ta_UpdateBonusLeavesForService()
BEGIN
    DECLARE vDays INT DEFAULT (SELECT s.BonusLeave_Days FROM TA_Tbl_BasicShiftSettings s
                               JOIN TA_Tbl_Temp_CompanyDetails c ON c.LevelId = s.CompanyId LIMIT 1);
    IF vDays > 0 THEN
        INSERT INTO TA_Tbl_BonusLeave (Employee_Code_Id, BL_Balance, StreakFromDate)
        SELECT Employee_Code_Id, FLOOR(MAX(Total) / vDays),
               MAX(CASE WHEN Nth = FLOOR(Total / vDays) * vDays THEN Date END) + INTERVAL 1 DAY
        FROM (SELECT p.Employee_Code_Id, p.Date,
                     ROW_NUMBER() OVER (PARTITION BY p.Employee_Code_Id ORDER BY p.Date) AS Nth,
                     COUNT(*) OVER (PARTITION BY p.Employee_Code_Id) AS Total
              FROM TA_Tbl_ProcessedData p
              JOIN TA_Tbl_Employee_Master e ON e.Employee_Id = p.Employee_Id
              JOIN TA_Tbl_Temp_CompanyDetails c ON c.LevelId = e.LevelId
              LEFT JOIN TA_Tbl_BonusLeave b ON b.Employee_Code_Id = p.Employee_Code_Id
              WHERE p.ProcessFlag = 1 AND p.FNAttendanceCode = 'Present' AND p.ANAttendanceCode = 'Present'
                AND p.Date >= COALESCE(b.StreakFromDate, p.Date)) streak
        GROUP BY Employee_Code_Id
        HAVING MAX(Total) >= vDays
        ON DUPLICATE KEY UPDATE BL_Balance = BL_Balance + VALUES(BL_Balance), StreakFromDate = VALUES(StreakFromDate);
    END IF;
END //

-- The number of holidays of that type from one date to the other for the employee's level or a level
-- above it.
CREATE PROCEDURE Proc_TA_CheckHolidayBasedOnLevel(pFromDate VARCHAR(10), pToDate VARCHAR(10), pHolidayType VARCHAR(1), pEmployeeAutoId INT)
BEGIN
    DECLARE vHolidays INT;
    SET vHolidays = (WITH RECURSIVE up AS (
                         SELECT l.Id, l.ParentID FROM TA_Tbl_Org_Levels l
                         JOIN TA_Tbl_Employee_Master e ON e.LevelId = l.Id WHERE e.Employee_Id = pEmployeeAutoId
                         UNION ALL
                         SELECT l.Id, l.ParentID FROM TA_Tbl_Org_Levels l JOIN up ON l.Id = up.ParentID)
                     SELECT COUNT(*) FROM TA_Tbl_Holiday h JOIN up ON up.Id = h.LevelId
                     WHERE h.Holiday_Date BETWEEN pFromDate AND pToDate AND h.HolidayType = pHolidayType);
    SELECT vHolidays;
END //

-- Minutes worked in the punch pairs (in and out) of the employee's attendance day.
CREATE PROCEDURE Proc_TA_CalculatePhysicalWorkHoursForService(pinSwipeCardNo VARCHAR(50), pDate VARCHAR(10))
BEGIN
    SELECT COALESCE(SUM(TIMESTAMPDIFF(SECOND, TIMESTAMP(Clk_InDate, Clk_InTime), TIMESTAMP(Clk_OutDate, Clk_OutTime))), 0) / 60 AS PhysicalMins
    FROM TA_Tbl_ClockDetails
    WHERE Clk_EmpId = pinSwipeCardNo AND Clk_Date = pDate AND IsVoid = 0 AND Clk_InDate IS NOT NULL AND Clk_OutDate IS NOT NULL;
END //

-- A client's rule (package 155): for an employee of the given category, the day's session codes,
-- in and out times ('' when there was no such punch) and shift are the ones given.
CREATE PROCEDURE Proc_TA_UpdateAttendance_Nordanix(pEmployeeCodeID VARCHAR(50), pDate DATETIME, pEmpCategoryID INT,
    pFirstSession VARCHAR(50), pSecondSession VARCHAR(50), pIntime VARCHAR(20), pOuttime VARCHAR(20), pShiftID INT)
BEGIN
    UPDATE TA_Tbl_ProcessedData p JOIN TA_Tbl_Employee_Master e ON e.Employee_Id = p.Employee_Id
    SET p.FNAttendanceCode = pFirstSession, p.ANAttendanceCode = pSecondSession,
        p.InTime = NULLIF(pIntime, ''), p.OutTime = NULLIF(pOuttime, ''), p.Shift_Id = pShiftID
    WHERE p.Employee_Code_Id = pEmployeeCodeID AND p.Date = DATE(pDate) AND e.EmpCategoryID = pEmpCategoryID;
END //

DELIMITER ;
