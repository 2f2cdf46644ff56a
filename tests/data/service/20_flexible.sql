-- Company FX on flexible hours (required: 04:00 + 04:00 of the 09:00 AM - 06:00 PM shift; overtime
-- 30 min to 4 h, x1.5, holidays x2, rounded down to the half hour; half-day attendance, late-in and
-- early-out on), closed up to 8 days ago; days are counted back from today. 3 days ago is a
-- holiday of plant A. FX01 (A, overtime) works in three pairs with an hour on duty 5 days ago and
-- on the holiday; FX02 (B) works 5, 3 and 4 hours; FX03 (A) is on CL up to 1 day ago's first half
-- and applies CL for its second half; FX04 (A) has a permission over the shift start 6 days ago and
-- over its end 5 days ago. FX05 (A, overtime, on a shift with no maximum) works 10 hours 5 days ago;
-- FX06 (A) works the night shift 5 days ago up to its closing at 04:00 AM; FX07 (A) punches only
-- in on the holiday.
INSERT INTO TA_Tbl_Org_Levels (ParentID, LevelName) VALUES (0, 'FX Company');
SET @fx = LAST_INSERT_ID();
INSERT INTO TA_Tbl_Org_Levels (ParentID, LevelName) VALUES (@fx, 'FX Plant A');
SET @a = LAST_INSERT_ID();
INSERT INTO TA_Tbl_Org_Levels (ParentID, LevelName) VALUES (@fx, 'FX Plant B');
SET @b = LAST_INSERT_ID();
INSERT INTO TA_Tbl_BasicShiftSettings (CompanyId, MonthClosure_EndDate, IsFlexible, FlexibleFlag, HalfDayAttendance,
    HolidayOT, OTRoundoffEnable, LateEntry, EarlyExit, AfterShiftTime, BeforeShiftTime)
VALUES (@fx, CURDATE() - INTERVAL 8 DAY, 1, 1, 1, 2, 1, 1, 1, 1, 1);
SET @setting = LAST_INSERT_ID();
INSERT INTO TA_Tbl_OTRoundOff (ShiftSettingId, FromMins, ToMins, RoundedMins) VALUES (@setting, 0, 30, 0), (@setting, 30, 60, 30);
INSERT INTO TA_Tbl_Shift_Master (Shift_StartTime, Shift_EndTime, Shift_TotalWorkingHours, Shift_FirstHalf_EndTime,
    Shift_SecondHalf_StartTime, Shift_FirstHalfWorkingHours, Shift_SecondHalfWorkingHours, Shift_GraceInTime,
    Shift_GraceOutTime, Shift_MinTimeOT, Shift_MaxTimeOT, Shift_WorkingDay_OverTime)
VALUES ('09:00 AM', '06:00 PM', '08:00', '01:00 PM', '02:00 PM', '04:00', '04:00', '00:10', '00:10', '00:30', '04:00', 1.5);
SET @shift = LAST_INSERT_ID();
INSERT INTO TA_Tbl_Shift_Master (Shift_StartTime, Shift_EndTime, Shift_TotalWorkingHours, Shift_FirstHalf_EndTime,
    Shift_SecondHalf_StartTime, Shift_FirstHalfWorkingHours, Shift_SecondHalfWorkingHours, Shift_GraceInTime,
    Shift_GraceOutTime, Shift_MinTimeOT, Shift_WorkingDay_OverTime)
VALUES ('09:00 AM', '06:00 PM', '08:00', '01:00 PM', '02:00 PM', '04:00', '04:00', '00:10', '00:10', '00:30', 1.5);
SET @otshift = LAST_INSERT_ID();
INSERT INTO TA_Tbl_Shift_Master (Shift_StartTime, Shift_EndTime, Shift_TotalWorkingHours, Shift_FirstHalf_EndTime,
    Shift_SecondHalf_StartTime, Shift_FirstHalfWorkingHours, Shift_SecondHalfWorkingHours, Shift_GraceInTime, Shift_GraceOutTime)
VALUES ('10:00 PM', '06:00 AM', '08:00', '02:00 AM', '02:00 AM', '04:00', '04:00', '00:10', '00:10');
SET @night = LAST_INSERT_ID();
INSERT INTO TA_Tbl_Employee_Master (Employee_Code_Id, LevelId, Shift_Id, OT_Eligible) VALUES
    ('FX01', @a, @shift, 1), ('FX02', @b, @shift, 0), ('FX03', @a, @shift, 0), ('FX04', @a, @shift, 0),
    ('FX05', @a, @otshift, 1), ('FX06', @a, @night, 0), ('FX07', @a, @shift, 0);
INSERT INTO TA_Tbl_TemWeekday (TempWeekday_FromDate, TempWeekday_ToDate, ClosingTime, ShiftId)
VALUES (CURDATE() - INTERVAL 5 DAY, CURDATE() - INTERVAL 5 DAY, '04:00 AM', @night);
INSERT INTO Ta_Tbl_Temporary_WeeklyOff_Levels (TempWeekday_Id, LevelId) VALUES (LAST_INSERT_ID(), @a);
INSERT INTO TA_Tbl_Holiday (Holiday_Date, LevelId) VALUES (CURDATE() - INTERVAL 3 DAY, @a);
INSERT INTO TA_Tbl_LeaveType (LeaveType) VALUES ('CL');
SET @cl = LAST_INSERT_ID();
INSERT INTO TA_Tbl_LeaveApplication (Employee_Code_Id, Leave_FromDate, Leave_ToDate, Leave_SessionFrom, Leave_SessionTo,
    Type, LeaveType_id, IsApproved) VALUES
    ('FX03', CURDATE() - INTERVAL 2 DAY, CURDATE() - INTERVAL 1 DAY, 'First half', 'First half', 'Leave', @cl, 1),
    ('FX03', CURDATE() - INTERVAL 1 DAY, CURDATE() - INTERVAL 1 DAY, 'Second half', 'Second half', 'Leave', @cl, 1);
INSERT INTO TA_Tbl_Permission (Employee_Code_Id, Permission_FromTime, Permission_ToTime, No_Of_Hours, IsApproved) VALUES
    ('FX04', CURDATE() - INTERVAL 6 DAY + INTERVAL 9 HOUR, CURDATE() - INTERVAL 6 DAY + INTERVAL 10 HOUR, '01:00', 1),
    ('FX04', CURDATE() - INTERVAL 5 DAY + INTERVAL 17 HOUR, CURDATE() - INTERVAL 5 DAY + INTERVAL 18 HOUR, '01:00', 1);
INSERT INTO TA_Tbl_ClockDetails (Clk_EmpId, Clk_Date, Clk_InTime, Clk_OutTime, Clk_InPunchType, Clk_OutPunchType) VALUES
    ('FX01', CURDATE() - INTERVAL 5 DAY, '09:00', '11:00', NULL, 'In Duty'),
    ('FX01', CURDATE() - INTERVAL 5 DAY, '12:00', '13:00', 'Out Duty', NULL),
    ('FX01', CURDATE() - INTERVAL 5 DAY, '13:30', '18:40', NULL, NULL),
    ('FX01', CURDATE() - INTERVAL 3 DAY, '09:00', '13:00', NULL, NULL),
    ('FX02', CURDATE() - INTERVAL 5 DAY, '09:00', '14:00', NULL, NULL),
    ('FX02', CURDATE() - INTERVAL 4 DAY, '09:00', '12:00', NULL, NULL),
    ('FX02', CURDATE() - INTERVAL 3 DAY, '09:00', '18:00', NULL, NULL),
    ('FX04', CURDATE() - INTERVAL 6 DAY, '10:05', '18:00', NULL, NULL),
    ('FX04', CURDATE() - INTERVAL 5 DAY, '09:00', '17:00', NULL, NULL),
    ('FX05', CURDATE() - INTERVAL 5 DAY, '09:00', '19:00', NULL, NULL);
UPDATE TA_Tbl_ClockDetails SET Clk_InDate = Clk_Date, Clk_OutDate = Clk_Date WHERE Clk_EmpId LIKE 'FX%';
INSERT INTO TA_Tbl_ClockDetails (Clk_EmpId, Clk_Date, Clk_InDate, Clk_InTime, Clk_OutDate, Clk_OutTime) VALUES
    ('FX06', CURDATE() - INTERVAL 5 DAY, CURDATE() - INTERVAL 5 DAY, '22:00', CURDATE() - INTERVAL 4 DAY, '04:00'),
    ('FX07', CURDATE() - INTERVAL 3 DAY, CURDATE() - INTERVAL 3 DAY, '09:00', NULL, NULL);
