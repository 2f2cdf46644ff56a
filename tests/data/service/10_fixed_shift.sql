-- Company NF on fixed shifts (09:00 AM - 06:00 PM, lunch 01:00 - 02:00 PM, grace 10 min), closed up
-- to 8 days ago; days are counted back from today. Late-ins cost the first half; weekly offs and
-- holidays between absent days count as absent. NF01 works 5 and 4 days ago (late), has his weekly
-- off 3 days ago; 2 days ago is a holiday; NF02 is on leave (CL 5 days ago, Comp Off 4 days ago);
-- NF03 never punches (weekly off 3 days ago); NF04's punch 5 days ago runs 26 hours. NF05 leaves
-- 5 days ago at 5:00 PM on a permission over the shift end with no hours stored; NF06 (overtime,
-- on a shift with no maximum) works to 8:05 PM 5 days ago; NF07 has a permission 6 days ago and
-- no punches.
INSERT INTO TA_Tbl_Org_Levels (ParentID, LevelName) VALUES (0, 'NF Company');
SET @nf = LAST_INSERT_ID();
INSERT INTO TA_Tbl_Org_Levels (ParentID, LevelName) VALUES (@nf, 'NF Plant');
SET @plant = LAST_INSERT_ID();
INSERT INTO TA_Tbl_BasicShiftSettings (CompanyId, MonthClosure_EndDate, LateIn_Allowed, MarkAbsentOnOffHoliday,
    DefinedWorkhrs, AfterShiftTime, BeforeShiftTime)
VALUES (@nf, CURDATE() - INTERVAL 8 DAY, 0, 1, 1, 1, 1);
INSERT INTO TA_Tbl_YearSettings (FromDate, ToDate) VALUES (CURDATE() - INTERVAL 1 YEAR, CURDATE() + INTERVAL 1 YEAR);
INSERT INTO TA_Tbl_Shift_Master (Shift_StartTime, Shift_EndTime, Shift_TotalWorkingHours, Shift_FirstHalf_EndTime,
    Shift_SecondHalf_StartTime, Shift_FirstHalfWorkingHours, Shift_SecondHalfWorkingHours, Shift_BreakStartTime2,
    Shift_BreakEndTime2, Shift_GraceInTime, Shift_GraceOutTime)
VALUES ('09:00 AM', '06:00 PM', '08:00', '01:00 PM', '02:00 PM', '04:00', '04:00', '01:00 PM', '02:00 PM', '00:10', '00:10');
SET @shift = LAST_INSERT_ID();
INSERT INTO TA_Tbl_Shift_Master (Shift_StartTime, Shift_EndTime, Shift_TotalWorkingHours, Shift_FirstHalf_EndTime,
    Shift_SecondHalf_StartTime, Shift_FirstHalfWorkingHours, Shift_SecondHalfWorkingHours, Shift_BreakStartTime2,
    Shift_BreakEndTime2, Shift_GraceInTime, Shift_GraceOutTime, Shift_MinTimeOT, Shift_WorkingDay_OverTime)
VALUES ('09:00 AM', '06:00 PM', '08:00', '01:00 PM', '02:00 PM', '04:00', '04:00', '01:00 PM', '02:00 PM', '00:10', '00:10', '00:30', 1);
SET @otshift = LAST_INSERT_ID();
INSERT INTO TA_Tbl_Employee_Master (Employee_Code_Id, LevelId, Shift_Id, WeeklyOff_Day, OT_Eligible) VALUES
    ('NF01', @plant, @shift, DAYNAME(CURDATE() - INTERVAL 3 DAY), 0), ('NF02', @plant, @shift, NULL, 0),
    ('NF03', @plant, @shift, DAYNAME(CURDATE() - INTERVAL 3 DAY), 0), ('NF04', @plant, @shift, NULL, 0),
    ('NF05', @plant, @shift, NULL, 0), ('NF06', @plant, @otshift, NULL, 1), ('NF07', @plant, @shift, NULL, 0);
INSERT INTO TA_Tbl_Permission (Employee_Code_Id, Permission_FromTime, Permission_ToTime, No_Of_Hours, IsApproved) VALUES
    ('NF05', CURDATE() - INTERVAL 5 DAY + INTERVAL 17 HOUR, CURDATE() - INTERVAL 5 DAY + INTERVAL 18 HOUR, NULL, 1),
    ('NF07', CURDATE() - INTERVAL 6 DAY + INTERVAL 10 HOUR, CURDATE() - INTERVAL 6 DAY + INTERVAL 11 HOUR, '01:00', 1);
INSERT INTO TA_Tbl_Holiday (Holiday_Date, LevelId) VALUES (CURDATE() - INTERVAL 2 DAY, @nf);
INSERT INTO TA_Tbl_LeaveType (LeaveType) VALUES ('CL');
INSERT INTO TA_Tbl_LeaveApplication (Employee_Code_Id, Leave_FromDate, Leave_ToDate, Leave_SessionFrom, Leave_SessionTo,
    Type, LeaveType_id, IsApproved) VALUES
    ('NF02', CURDATE() - INTERVAL 5 DAY, CURDATE() - INTERVAL 5 DAY, 'First half', 'Second half', 'Leave', LAST_INSERT_ID(), 1),
    ('NF02', CURDATE() - INTERVAL 4 DAY, CURDATE() - INTERVAL 4 DAY, 'First half', 'Second half', 'Comp Off', 0, 1);
INSERT INTO TA_Tbl_ClockDetails (Clk_EmpId, Clk_Date, Clk_InDate, Clk_InTime, Clk_OutDate, Clk_OutTime) VALUES
    ('NF01', CURDATE() - INTERVAL 5 DAY, CURDATE() - INTERVAL 5 DAY, '08:55', CURDATE() - INTERVAL 5 DAY, '18:05'),
    ('NF01', CURDATE() - INTERVAL 4 DAY, CURDATE() - INTERVAL 4 DAY, '09:25', CURDATE() - INTERVAL 4 DAY, '18:00'),
    ('NF04', CURDATE() - INTERVAL 5 DAY, CURDATE() - INTERVAL 5 DAY, '08:00', CURDATE() - INTERVAL 4 DAY, '10:00'),
    ('NF05', CURDATE() - INTERVAL 5 DAY, CURDATE() - INTERVAL 5 DAY, '08:55', CURDATE() - INTERVAL 5 DAY, '17:00'),
    ('NF06', CURDATE() - INTERVAL 5 DAY, CURDATE() - INTERVAL 5 DAY, '08:55', CURDATE() - INTERVAL 5 DAY, '20:05');
