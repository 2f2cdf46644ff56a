using System;
using System.Data;
using System.Data.OleDb;
using System.ServiceProcess;
using System.Timers;



namespace TimecheckDataProcess
{
    public partial class TimeCheckDataProcessService : ServiceBase
    {
        // Non Flexible Hours Calculation

        private void NonFlexibleHoursCalculation(long inProcess_Rec_ID, int inEmployee_Id, String inEmployee_Code_Id, String inDate, string inInTime, string inOT_Eligible, string inStatus,
                                                 double inShftWeekOffOverTime, double inShftHolyOverTime, string inHolidayOnWeeklyOff, long inShiftSettingsId, string inIsOTRoundOff,
                                                 string levelId, string InCompoffEligible, int EarlyEntryCalc, int lateExitCalc)
        {
            // Everything below sits inside this outer handler; an exception that no inner handler
            // catches ends in the final catch, which records the row through the skip procedure
            // and logs it.
            try
            {
                // These instance fields carry overtime results between GetOvertimeDetails and this
                // method and feed the SPEC_ columns of the UPDATE; clearing them first keeps
                // figures from the previous employee or date out of this row when no overtime is
                // computed today.
                NormalOTmins = 0;
                Spec_OTmins1 = 0;
                Spec_OTmins2 = 0;
                strspecialOT1 = "00:00";
                strspecialOT2 = "00:00";
                strNormalOT = "00:00";
                // Set when a first-in or last-out punch is found; the one-punch path uses them to
                // compute late entry only when the day has an in punch but no out punch.
                bool tempFirstIn = false;
                bool tempLastOut = false;
                // Loaded from the shift's 24HrsShift column; when true the shift end is pushed one
                // more day forward and the temporary weekday lookup matches only rows starting on
                // the clock-in date.
                bool is24HrsShift = false;
                // Becomes true when a temporary weekday closing time shortens the shift; the
                // UPDATE then writes WorkHrs from TotalshiftHrs instead of from
                // dtmTotalWorkingHours.
                bool breakHalfday = false;
                string strAttendance = string.Empty;
                // FNAttCode holds the code for the first half of the day and ANAttCode for the
                // second half, matching the First half and Second half leave sessions below. Both
                // start as Absent and are overwritten in turn by holiday, week off, leave and
                // punch checks, so later steps win.
                string FNAttCode = "Absent", ANAttCode = "Absent";

                // Filled from Shift_FirstHalf_EndTime and Shift_SecondHalf_StartTime on working
                // days; they anchor after-shift overtime on a second-session leave day and
                // before-shift overtime on a first-session leave day. On holidays and week offs
                // they keep DateTime's default.
                DateTime dtmShiftBrStartTime = new DateTime();
                DateTime dtmShift1StartTime = new DateTime();
                DataTable dtLevelId = new DataTable();
                // strflag ends up as the effective shift start used for late-in and early entry,
                // and strflag1 as the effective shift end used for early-out and late exit;
                // half-day leave, permission and temporary closing times can each replace the
                // plain shift times.
                String strflag = string.Empty;
                String strflag1 = string.Empty;
                String strSecondHalfIn = string.Empty;
                String strLeaveCode = string.Empty;
                int intYearsettingId, shiftid;
                DateTime dtmTClinDate;
                DataTable TimeCheck_dt_Shift = new DataTable();
                // Expected working time for the day, kept as a DateTime whose time of day is the
                // duration: a shift of 08:30 hours is 08:30 on some date. Its default, midnight,
                // means zero expected minutes, which holidays and week offs keep.
                DateTime dtmTotalWorkingHours = new DateTime();
                // TotalshiftHrs is the hh:mm text written to WorkHrs when breakHalfday is set.
                string TotalshiftHrs = "00:00";
                string TotalShiftMins = "00:00";
                // DateTime.Parse uses the current culture, so inDate must be in a form that
                // culture reads; a bad value throws to the outer handler.
                dtmTClinDate = DateTime.Parse(inDate);

                // Written unchanged to the YearSettingId column on both punch paths.
                intYearsettingId = GetYearSettingId(dtmTClinDate);
                string fromdateTemp = string.Empty;
                // The yyyy-MM-dd form serves both as a procedure parameter and as the date prefix
                // when full date-times are built from shift time strings. In the overnight
                // temporary weekday case it moves one day forward, and every date-time built from
                // it afterwards moves too.
                fromdateTemp = dtmTClinDate.ToString("yyyy-MM-dd");
                int intAddWeekOff = 0;
                // Only the values 0 and 1 are tested: 0 lets the shift details load, 1 turns the
                // date into a weekly off.
                intAddWeekOff = CheckAdditionalWeekOff(dtmTClinDate, inEmployee_Code_Id);
                // A shift id of -1 is treated everywhere as a weekly off; only a positive id runs
                // the late-in, early-out and overtime steps.
                shiftid = GetShiftId(inEmployee_Id, dtmTClinDate, inEmployee_Code_Id);
                // Holds the holiday procedure's result; 0 means the date is not a holiday.
                int intempholiday = 0;


                try
                {
                    // The holiday procedure gets the clock-in date, the holiday type G and the
                    // employee's numeric id; any nonzero return marks the date as a holiday.
                    OleDbParameter Param2 = new OleDbParameter("@FromDate", fromdateTemp);
                    OleDbParameter Param3 = new OleDbParameter("@HolidayType", "G");
                    OleDbParameter Param4 = new OleDbParameter("@EmployeeAutoId", inEmployee_Id);
                    OleDbParameter[] ParamList = { Param2, Param3, Param4 };

                    intempholiday = objDatafunction.SP_ExecuteWithReturn(ParamList, "Proc_TA_CheckHolidayForService");

                    // Both halves become Holiday at once; later steps may overwrite them, so the
                    // holiday is asserted again once punches are known.
                    if (intempholiday != 0)
                    {
                        ANAttCode = "Holiday";
                        FNAttCode = "Holiday";
                    }
                }
                catch (Exception Ex)
                {
                    // On failure no UPDATE is sent for this row and the method stops.
                    WriteErrorToEventLog("DataProcess", "Proc.Name: Proc_TA_CheckHolidayForService(" + inProcess_Rec_ID + "," + inEmployee_Id + "," + fromdateTemp + "); Error : " + Ex.ToString());
                    return;
                }

                try
                {
                    // Shift details are read even for holidays and week offs, because the start,
                    // end, break and grace times below come from this table whatever the day type;
                    // with no row they all keep their defaults.
                    TimeCheck_dt_Shift = GettingShiftDetailsUsingShiftId(shiftid);
                    // Total hours, half boundaries and the 24-hour flag load only for a working
                    // day: a valid shift that is neither a holiday nor an additional week off.
                    if (shiftid != -1 && intempholiday == 0 && intAddWeekOff == 0)
                    {
                        if (TimeCheck_dt_Shift.Rows.Count > 0)
                        {

                            // The total is stored as a clock value, so a column value of 08:00
                            // becomes 08:00 on some date and stands for eight hours.
                            if (TimeCheck_dt_Shift.Rows[0]["Shift_TotalWorkingHours"] != DBNull.Value && Convert.ToString(TimeCheck_dt_Shift.Rows[0]["Shift_TotalWorkingHours"]) != string.Empty)
                                dtmTotalWorkingHours = Convert.ToDateTime(TimeCheck_dt_Shift.Rows[0]["Shift_TotalWorkingHours"]);

                            if (TimeCheck_dt_Shift.Rows[0]["Shift_FirstHalf_EndTime"] != DBNull.Value && Convert.ToString(TimeCheck_dt_Shift.Rows[0]["Shift_FirstHalf_EndTime"]) != string.Empty)
                                dtmShiftBrStartTime = Convert.ToDateTime(TimeCheck_dt_Shift.Rows[0]["Shift_FirstHalf_EndTime"]);

                            if (TimeCheck_dt_Shift.Rows[0]["Shift_SecondHalf_StartTime"] != DBNull.Value && Convert.ToString(TimeCheck_dt_Shift.Rows[0]["Shift_SecondHalf_StartTime"]) != string.Empty)
                                dtmShift1StartTime = Convert.ToDateTime(TimeCheck_dt_Shift.Rows[0]["Shift_SecondHalf_StartTime"]);

                            if (TimeCheck_dt_Shift.Rows[0]["24HrsShift"] != DBNull.Value && TimeCheck_dt_Shift.Rows[0]["24HrsShift"].ToString() != string.Empty)
                                is24HrsShift = Convert.ToBoolean(TimeCheck_dt_Shift.Rows[0]["24HrsShift"]);
                        }
                    }
                    else if (intAddWeekOff == 1 || shiftid == -1)
                    {
                        ANAttCode = "Weekly Off";
                        FNAttCode = "Weekly Off";
                    }
                }
                catch (Exception Ex)
                {
                    WriteErrorToEventLog("DataProcess", "Function : NonFlexibleHoursCalculation(Shift); ProcessRecID : " + inProcess_Rec_ID + "; EmployeeId : " + inEmployee_Id + "; Date : " + inDate + "; Error : " + Ex.ToString());
                    return;

                }


                // strLeaveDay is an instance field, so it is cleared before the leave rows are
                // read to stop a previous record's value carrying into this one.
                strLeaveDay = string.Empty;
                String strLeaveType = string.Empty, strLeaveCategory = string.Empty;
                // dtfleave stays in scope to the end; later steps test its row count to tell
                // whether any leave applies to the date.
                DataTable dtfleave = new DataTable();
                try
                {
                    // Returns the leave rows covering this employee and date; an empty table
                    // leaves the codes as they are.
                    dtfleave = CheckLeaveAppliedorNot(inEmployee_Code_Id, dtmTClinDate);
                    if (dtfleave.Rows.Count > 0)
                    {
                        // Rows are handled in order and each one overwrites the codes for the
                        // sessions it covers, so with several rows the last one wins; strLeaveDay
                        // and strLeaveCategory also keep the last row's values for later steps.
                        for (int ilv = 0; ilv < dtfleave.Rows.Count; ilv++)
                        {
                            // CheckLeave turns the row's range and sessions into a day-part label;
                            // later steps compare it with Full Day, First Session and Second
                            // Session.
                            strLeaveDay = CheckLeave(dtmTClinDate, Convert.ToString(dtfleave.Rows[ilv]["Leave_FromDate"]), Convert.ToString(dtfleave.Rows[ilv]["Leave_ToDate"]), Convert.ToString(dtfleave.Rows[ilv]["Leave_SessionFrom"]), Convert.ToString(dtfleave.Rows[ilv]["Leave_SessionTo"]));
                            // An empty category, the category Leave and any other category each
                            // take a different branch below.
                            strLeaveCategory = GetLeaveCategory(Convert.ToString(dtfleave.Rows[ilv]["Type"]));
                            if (strLeaveCategory != string.Empty)
                            {
                                if (strLeaveCategory == "Leave")
                                {
                                    // int.Parse throws when LeaveType_id is null or empty, and the
                                    // handler below logs it and returns without an UPDATE. A value
                                    // of 0 or less leaves the codes untouched.
                                    if (int.Parse(Convert.ToString(dtfleave.Rows[ilv]["LeaveType_id"])) > 0)
                                    {
                                        strLeaveType = GetLeaveType(int.Parse(Convert.ToString(dtfleave.Rows[ilv]["LeaveType_id"])));
                                        // First half to Second half covers the whole day and sets
                                        // both halves; First half alone sets the first half and
                                        // Second half alone the second. A range from Second half
                                        // to First half matches none of these and changes nothing.
                                        if (Convert.ToString(dtfleave.Rows[ilv]["Leave_SessionFrom"]) == "First half" && Convert.ToString(dtfleave.Rows[ilv]["Leave_SessionTo"]) == "Second half")
                                        {
                                            FNAttCode = ANAttCode = strLeaveType;
                                        }
                                        else if (Convert.ToString(dtfleave.Rows[ilv]["Leave_SessionFrom"]) == "First half" && Convert.ToString(dtfleave.Rows[ilv]["Leave_SessionTo"]) == "First half")
                                        {
                                            FNAttCode = strLeaveType;
                                        }
                                        else if (Convert.ToString(dtfleave.Rows[ilv]["Leave_SessionFrom"]) == "Second half" && Convert.ToString(dtfleave.Rows[ilv]["Leave_SessionTo"]) == "Second half")
                                        {
                                            ANAttCode = strLeaveType;
                                        }

                                    }
                                }
                                else
                                {
                                    // For a category other than Leave the category text itself
                                    // becomes the attendance code, under the same session rules.
                                    if (Convert.ToString(dtfleave.Rows[ilv]["Leave_SessionFrom"]) == "First half" && Convert.ToString(dtfleave.Rows[ilv]["Leave_SessionTo"]) == "Second half")
                                    {
                                        FNAttCode = ANAttCode = strLeaveCategory;
                                    }
                                    else if (Convert.ToString(dtfleave.Rows[ilv]["Leave_SessionFrom"]) == "First half" && Convert.ToString(dtfleave.Rows[ilv]["Leave_SessionTo"]) == "First half")
                                    {
                                        FNAttCode = strLeaveCategory;
                                    }
                                    else if (Convert.ToString(dtfleave.Rows[ilv]["Leave_SessionFrom"]) == "Second half" && Convert.ToString(dtfleave.Rows[ilv]["Leave_SessionTo"]) == "Second half")
                                    {
                                        ANAttCode = strLeaveCategory;
                                    }
                                }
                            }
                            else
                            {
                                // The category is empty in this branch, so the matching halves are
                                // set to an empty string.
                                if (Convert.ToString(dtfleave.Rows[ilv]["Leave_SessionFrom"]) == "First half" && Convert.ToString(dtfleave.Rows[ilv]["Leave_SessionTo"]) == "Second half")
                                {
                                    FNAttCode = ANAttCode = strLeaveCategory;
                                }
                                else if (Convert.ToString(dtfleave.Rows[ilv]["Leave_SessionFrom"]) == "First half" && Convert.ToString(dtfleave.Rows[ilv]["Leave_SessionTo"]) == "First half")
                                {
                                    FNAttCode = strLeaveCategory;
                                }
                                else if (Convert.ToString(dtfleave.Rows[ilv]["Leave_SessionFrom"]) == "Second half" && Convert.ToString(dtfleave.Rows[ilv]["Leave_SessionTo"]) == "Second half")
                                {
                                    ANAttCode = strLeaveCategory;
                                }
                            }

                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure while reading leave stops processing of this record without an
                    // UPDATE.
                    WriteErrorToEventLog("DataProcess", "ProcessRecID : " + inProcess_Rec_ID + "; EmployeeId : " + inEmployee_Id + "; Date : " + inDate + "; Error : " + ex.ToString());
                    return;
                }

                String tempFinalIn = string.Empty;
                String tempFinalOut = string.Empty;
                // Late-in, early-out, early entry and late exit default to zero, so a day without
                // such an event writes 00:00 and 0 minutes.
                String LateIn = "00:00";
                String EarlyOut = "00:00";
                String tempIn = "00:00";
                String tempOut = "00:00";
                // LeaveAppliedDays is written as TotalDays; it stays 1 unless a half-day leave
                // sets it to 0.5.
                double LateInMins = 0, earlyOutMins = 0, dblLateExitMins = 0, LeaveAppliedDays = 1, dblEarlyInMins = 0, shiftFinalExitLate = 0, OverTimeMins = 0;
                String tempFirstInTime = string.Empty;
                String tempLastOutTime = string.Empty;
                String tempFirstInPunch = string.Empty;
                String tempLastOutPunch = string.Empty;
                String tempIndate = string.Empty;
                String tempOutdate = string.Empty;
                DateTime tempFinalFirstIn = new DateTime();
                DateTime tempFinalLastOut = new DateTime();
                string strLunchStartTime = string.Empty, strLunchEndTime = string.Empty;
                // HolidayDay becomes Y only when the holiday check returned nonzero; later steps
                // test this flag to skip late, early and shortfall checks.
                string HolidayDay = "N";

                try
                {
                    // GetFirstIn returns an empty string when there is no punch. The short time
                    // and short date strings follow the current culture and are what the UPDATE
                    // stores in InTime and Indate.
                    tempFirstInTime = GetFirstIn(inEmployee_Code_Id, fromdateTemp);
                    tempFirstInPunch = GetFirstInPunchType(inEmployee_Code_Id, fromdateTemp);
                    if (tempFirstInTime != string.Empty)
                    {
                        tempFinalFirstIn = DateTime.Parse(tempFirstInTime);
                        tempFinalIn = tempFinalFirstIn.ToShortTimeString();
                        tempIndate = tempFinalFirstIn.ToShortDateString();
                        tempFirstIn = true;
                    }
                }
                catch (Exception Ex)
                {
                    WriteErrorToEventLog("DataProcess", "Function : NonFlexibleHoursCalculation(GetFirstIn); ProcessRecID : " + inProcess_Rec_ID + "; EmployeeId : " + inEmployee_Id + "; Date : " + inDate + "; Error : " + Ex.ToString());
                    return;
                }

                try
                {
                    // The last-out lookup also takes the shift id; its result is split into
                    // OutTime and Outdate the same way as the in punch.
                    tempLastOutTime = GetLastOut(inEmployee_Code_Id, fromdateTemp, shiftid);
                    tempLastOutPunch = GetLastOutPunchType(inEmployee_Code_Id, fromdateTemp);
                    if (tempLastOutTime != string.Empty)
                    {
                        tempFinalLastOut = DateTime.Parse(tempLastOutTime);
                        tempFinalOut = tempFinalLastOut.ToShortTimeString();
                        tempOutdate = tempFinalLastOut.ToShortDateString();
                        tempLastOut = true;
                    }
                }
                catch (Exception Ex)
                {
                    WriteErrorToEventLog("DataProcess", "Function : NonFlexibleHoursCalculation(GetLastOut); ProcessRecID : " + inProcess_Rec_ID + "; EmployeeId : " + inEmployee_Id + "; Date : " + inDate + "; Error : " + Ex.ToString());
                    return;
                }


                // At least one punch exists here; a day with no punches goes to
                // UpdateAttendance_PunchesNotAvailed in the final else.
                if (tempFirstInTime != string.Empty || tempLastOutTime != string.Empty)
                {
                    TimeSpan EmpinTime = new TimeSpan();
                    // EmpinTime is the first-in time of day, passed to CalculateLateEntry on the
                    // one-punch path.
                    if (tempFinalIn != string.Empty)
                    {
                        DateTime dtmtemp = DateTime.Parse(Convert.ToString(tempFinalIn));
                        EmpinTime = dtmtemp.TimeOfDay;
                    }

                    // strRestrictedStartTime and strRestrictedEndTime are the shift's start and
                    // end as text and stay empty when the shift has no row.
                    string strRestrictedStartTime = string.Empty, strRestrictedEndTime = string.Empty;
                    // Despite their names these two hold the shift's grace-in and grace-out times;
                    // 00:00 means no grace.
                    string strBreakStartTime = "00:00", strBreakEndTime = "00:00";
                    // 00:00 counts as unset for both overtime bounds: the bounds then stay zero,
                    // and a zero maximum means no cap.
                    string strMinTimeOT = "00:00", strMaxTimeOT = "00:00";

                    // Three break windows, each 00:00 when not set. Breaks 1 and 3 are summed for
                    // same-day shifts; break 2 serves only to match a permission that ends at its
                    // start.
                    string _dtmBrkHrs1FromTime = "00:00", _dtmBrkHrs1ToTime = "00:00", _dtmBrkHrs2FromTime = "00:00",
                     _dtmBrkHrs2ToTime = "00:00", _dtmBrkHrs3FromTime = "00:00", _dtmBrkHrs3ToTime = "00:00";

                    // Working-day overtime rate from the shift; zero switches working-day overtime
                    // off below. The week-off and holiday rates come from the caller.
                    double _intWorkingDayOT = 0;
                    double _intWeekOffOT = 0;
                    double _intHolOT = 0;
                    // BreakMins comes off the worked minutes only for straight shifts.
                    double intBreakMins = 0;
                    // Stays true when ShiftType is empty; true takes break time from the shift's
                    // windows, false asks Proc_Ta_TotalBreakHours.
                    bool sameday = true;
                    // A straight shift decides both halves from the whole span and uses BreakMins
                    // in place of the lunch procedure.
                    bool isStraightShift = false;

                    if (TimeCheck_dt_Shift.Rows.Count > 0)
                    {
                        if (TimeCheck_dt_Shift.Rows[0]["Shift_StartTime"] != DBNull.Value && Convert.ToString(TimeCheck_dt_Shift.Rows[0]["Shift_StartTime"]) != string.Empty)
                        {
                            strRestrictedStartTime = Convert.ToString(TimeCheck_dt_Shift.Rows[0]["Shift_StartTime"]);
                        }

                        if (TimeCheck_dt_Shift.Rows[0]["Shift_EndTime"] != DBNull.Value && Convert.ToString(TimeCheck_dt_Shift.Rows[0]["Shift_EndTime"]) != string.Empty)
                        {
                            strRestrictedEndTime = Convert.ToString(TimeCheck_dt_Shift.Rows[0]["Shift_EndTime"]);
                        }


                        if (TimeCheck_dt_Shift.Rows[0]["Shift_BreakStartTime1"] != DBNull.Value && Convert.ToString(TimeCheck_dt_Shift.Rows[0]["Shift_BreakStartTime1"]) != string.Empty)
                        {
                            _dtmBrkHrs1FromTime = Convert.ToString(TimeCheck_dt_Shift.Rows[0]["Shift_BreakStartTime1"]);
                        }

                        if (TimeCheck_dt_Shift.Rows[0]["Shift_BreakEndTime1"] != DBNull.Value && Convert.ToString(TimeCheck_dt_Shift.Rows[0]["Shift_BreakEndTime1"]) != string.Empty)
                        {
                            _dtmBrkHrs1ToTime = Convert.ToString(TimeCheck_dt_Shift.Rows[0]["Shift_BreakEndTime1"]);
                        }


                        if (TimeCheck_dt_Shift.Rows[0]["Shift_BreakStartTime2"] != DBNull.Value && Convert.ToString(TimeCheck_dt_Shift.Rows[0]["Shift_BreakStartTime2"]) != string.Empty)
                        {
                            _dtmBrkHrs2FromTime = Convert.ToString(TimeCheck_dt_Shift.Rows[0]["Shift_BreakStartTime2"]);
                        }

                        if (TimeCheck_dt_Shift.Rows[0]["Shift_BreakEndTime2"] != DBNull.Value && Convert.ToString(TimeCheck_dt_Shift.Rows[0]["Shift_BreakEndTime2"]) != string.Empty)
                        {
                            _dtmBrkHrs2ToTime = TimeCheck_dt_Shift.Rows[0]["Shift_BreakEndTime2"].ToString();
                        }


                        if (TimeCheck_dt_Shift.Rows[0]["Shift_BreakStartTime3"] != DBNull.Value && Convert.ToString(TimeCheck_dt_Shift.Rows[0]["Shift_BreakStartTime3"]) != string.Empty)
                        {
                            _dtmBrkHrs3FromTime = Convert.ToString(TimeCheck_dt_Shift.Rows[0]["Shift_BreakStartTime3"]);
                        }

                        if (TimeCheck_dt_Shift.Rows[0]["Shift_BreakEndTime3"] != DBNull.Value && Convert.ToString(TimeCheck_dt_Shift.Rows[0]["Shift_BreakEndTime3"]) != string.Empty)
                        {
                            _dtmBrkHrs3ToTime = Convert.ToString(TimeCheck_dt_Shift.Rows[0]["Shift_BreakEndTime3"]);
                        }


                        if (TimeCheck_dt_Shift.Rows[0]["Shift_GraceInTime"] != DBNull.Value && Convert.ToString(TimeCheck_dt_Shift.Rows[0]["Shift_GraceInTime"]) != string.Empty)
                        {
                            strBreakStartTime = Convert.ToString(TimeCheck_dt_Shift.Rows[0]["Shift_GraceInTime"]);
                        }


                        if (TimeCheck_dt_Shift.Rows[0]["Shift_GraceOutTime"] != DBNull.Value && Convert.ToString(TimeCheck_dt_Shift.Rows[0]["Shift_GraceOutTime"]) != string.Empty)
                        {
                            strBreakEndTime = Convert.ToString(TimeCheck_dt_Shift.Rows[0]["Shift_GraceOutTime"]);
                        }


                        if (TimeCheck_dt_Shift.Rows[0]["Shift_WorkingDay_OverTime"] != DBNull.Value && Convert.ToString(TimeCheck_dt_Shift.Rows[0]["Shift_WorkingDay_OverTime"]) != string.Empty)
                        {
                            _intWorkingDayOT = Convert.ToDouble(TimeCheck_dt_Shift.Rows[0]["Shift_WorkingDay_OverTime"]);
                        }

                        if (TimeCheck_dt_Shift.Rows[0]["Shift_MinTimeOT"] != DBNull.Value && Convert.ToString(TimeCheck_dt_Shift.Rows[0]["Shift_MinTimeOT"]) != string.Empty)
                        {
                            strMinTimeOT = Convert.ToString(TimeCheck_dt_Shift.Rows[0]["Shift_MinTimeOT"]);
                        }

                        // The column name differs only in case from the one read earlier;
                        // DataTable column lookup falls back to a case-insensitive match, so both
                        // read the first-half end. strLunchStartTime and strLunchEndTime, the
                        // first-half end and second-half start, are the boundaries that decide
                        // first-half and second-half presence.
                        if (TimeCheck_dt_Shift.Rows[0]["shift_FirstHalf_EndTime"] != DBNull.Value && Convert.ToString(TimeCheck_dt_Shift.Rows[0]["shift_FirstHalf_EndTime"]) != string.Empty)
                        {
                            strLunchStartTime = Convert.ToString(TimeCheck_dt_Shift.Rows[0]["shift_FirstHalf_EndTime"]);
                        }

                        if (TimeCheck_dt_Shift.Rows[0]["Shift_SecondHalf_StartTime"] != DBNull.Value && Convert.ToString(TimeCheck_dt_Shift.Rows[0]["Shift_SecondHalf_StartTime"]) != string.Empty)
                        {
                            strLunchEndTime = Convert.ToString(TimeCheck_dt_Shift.Rows[0]["Shift_SecondHalf_StartTime"]);
                        }

                        if (TimeCheck_dt_Shift.Rows[0]["Shift_MaxTimeOT"] != DBNull.Value && Convert.ToString(TimeCheck_dt_Shift.Rows[0]["Shift_MaxTimeOT"]) != string.Empty)
                        {
                            strMaxTimeOT = Convert.ToString(TimeCheck_dt_Shift.Rows[0]["Shift_MaxTimeOT"]);
                        }


                        // ShiftType is read as a boolean into sameday.
                        if (TimeCheck_dt_Shift.Rows[0]["ShiftType"] != DBNull.Value && Convert.ToString(TimeCheck_dt_Shift.Rows[0]["ShiftType"]) != string.Empty)
                        {
                            sameday = Convert.ToBoolean(TimeCheck_dt_Shift.Rows[0]["ShiftType"]);
                        }

                        if (TimeCheck_dt_Shift.Rows[0]["isStraightShift"] != DBNull.Value && Convert.ToString(TimeCheck_dt_Shift.Rows[0]["isStraightShift"]) != string.Empty)
                        {
                            isStraightShift = Convert.ToBoolean(TimeCheck_dt_Shift.Rows[0]["isStraightShift"]);
                        }



                        if (TimeCheck_dt_Shift.Rows[0]["BreakMins"] != DBNull.Value && Convert.ToString(TimeCheck_dt_Shift.Rows[0]["BreakMins"]) != string.Empty)
                        {
                            intBreakMins = Convert.ToDouble(TimeCheck_dt_Shift.Rows[0]["BreakMins"]);
                        }


                    }




                    // For package ids 128 and 153 working-day overtime is switched on with a rate
                    // of 1, whatever the shift row holds.
                    if (strPackageID != null && strPackageID.Length > 0 && strPackageID[0] != null)
                    {
                        if (strPackageID[0] == "128" || strPackageID[0] == "153")
                        {
                            _intWorkingDayOT = 1;
                        }
                    }

                    // Reasserts Holiday in case the week-off branch replaced it, and sets
                    // HolidayDay for the later checks.
                    if (intempholiday != 0)
                    {
                        HolidayDay = "Y";
                        ANAttCode = "Holiday";
                        FNAttCode = "Holiday";
                    }



                    // Both punches exist and the full computation runs; the else branch handles a
                    // day with only one punch.
                    if ((tempFinalIn != string.Empty) && (tempFinalOut != string.Empty))
                    {
                        bool is24Hrs = false;
                        bool isMidShift = false;
                        DateTime spanFirstInTime = new DateTime();
                        DateTime spanLastoutTime = new DateTime();
                        DateTime shiftFirstInTime = new DateTime();
                        // Shift start and end are placed on the clock-in date. If the start is PM
                        // and the end AM, the end moves to the next day: a 10:00 PM to 06:00 AM
                        // shift ends at 06:00 the morning after.
                        string strSpanFirstInTime = fromdateTemp + " " + strRestrictedStartTime;
                        spanFirstInTime = DateTime.Parse(strSpanFirstInTime);
                        string strSpanLastoutTime = fromdateTemp + " " + strRestrictedEndTime;
                        spanLastoutTime = DateTime.Parse(strSpanLastoutTime);

                        string strShiftFirstInTime = fromdateTemp + " " + strLunchStartTime;
                        shiftFirstInTime = DateTime.Parse(strShiftFirstInTime);
                        // hh:mm:ss tt puts the AM/PM designator at index 9, as in 10:00:00 PM. t1
                        // and t2 are reused later as the Shift_StartTime and Shift_EndTime written
                        // for a duty shift.
                        string t1 = spanFirstInTime.ToString("hh:mm:ss tt");
                        string t2 = spanLastoutTime.ToString("hh:mm:ss tt");
                        if (t1.Substring(9, 2) == "PM" && t2.Substring(9, 2) == "AM")
                        {
                            is24Hrs = true;
                            spanLastoutTime = spanLastoutTime.AddDays(1);
                        }
                        // A 24-hour shift adds one more day to the end; when it is also a PM-to-AM
                        // shift the end moves two days in total.
                        if (is24HrsShift)
                        {
                            spanLastoutTime = spanLastoutTime.AddDays(1);
                        }
                        // A mid shift starts in the PM with its first-half end in the AM, so the
                        // first-half end moves to the next day. The test reads the last two
                        // characters of the stored text, so that text must end in AM or PM.
                        if (t1.Substring(t1.Length - 2, 2) == "PM" && strLunchStartTime.Substring(strLunchStartTime.Length - 2, 2) == "AM")
                        {
                            isMidShift = true;
                            shiftFirstInTime = shiftFirstInTime.AddDays(1);
                        }

                        // A straight shift decides both halves together from the whole span; on a
                        // holiday the Holiday codes stay.
                        if (isStraightShift)
                        {
                            if (HolidayDay != "Y")
                            {
                                // TotalShiftMins is not reassigned in this method, so the
                                // threshold is zero minutes and a last out at or after the first
                                // in makes both halves Present. A straight working shift is set
                                // Present again before the UPDATE.
                                TimeSpan GraceTotalHrs = TimeSpan.Parse(TotalShiftMins);
                                if (tempFirstInTime != "" && tempLastOutTime != string.Empty)
                                {
                                    DateTime dtmtemp1 = DateTime.Parse(tempLastOutTime);

                                    TimeSpan CalTotalWorkingHrs = dtmtemp1.Subtract(DateTime.Parse(tempFirstInTime));
                                    string strAttCode = CalTotalWorkingHrs.TotalMinutes >= GraceTotalHrs.TotalMinutes ? "Present" : "Absent";
                                    FNAttCode = strAttCode;
                                    ANAttCode = strAttCode;
                                }
                            }
                        }
                        else if (strLeaveDay != "Full Day")
                        {
                            if (strLunchStartTime != "")
                            {
                                // Both sides are reparsed from their short time strings, which
                                // puts them on today's date, so only times of day are compared. A
                                // first in at 09:10 against a first-half end of 01:00 PM gives
                                // minus 230 minutes, which counts as Present.
                                DateTime dtmtemp1 = DateTime.Parse(tempFirstInTime);
                                dtmtemp1 = DateTime.Parse(dtmtemp1.ToShortTimeString());
                                DateTime dtmfinalshift1start = DateTime.Parse(strLunchStartTime);
                                TimeSpan TS = dtmtemp1.Subtract(DateTime.Parse(dtmfinalshift1start.ToShortTimeString()));

                                // On a PM-to-AM shift three cases apply: a PM first in with an AM
                                // first-half end, a mid shift, and the rest.
                                if (is24Hrs)
                                {
                                    // The day added to the boundary is lost when it is reparsed
                                    // from its short time, so this compares times of day; a first
                                    // in at 10:05 PM against 02:00 AM gives plus 1205 minutes, and
                                    // any positive gap counts as Present.
                                    if (tempFirstInTime.Substring(tempFirstInTime.Length - 2, 2) == "PM" && strLunchStartTime.Substring(strLunchStartTime.Length - 2, 2) == "AM")
                                    {
                                        dtmtemp1 = DateTime.Parse(tempFirstInTime);
                                        dtmtemp1 = DateTime.Parse(dtmtemp1.ToShortTimeString());
                                        dtmfinalshift1start = DateTime.Parse(strLunchStartTime);
                                        dtmfinalshift1start = dtmfinalshift1start.AddDays(1);
                                        TS = dtmtemp1.Subtract(DateTime.Parse(dtmfinalshift1start.ToShortTimeString()));
                                        FNAttCode = TS.TotalMinutes > 0 ? "Present" : "Absent";
                                    }
                                    else if (isMidShift)
                                    {
                                        // For a mid shift full date-times are compared: the first
                                        // in must fall between the shift start and the next-day
                                        // first-half end.
                                        FNAttCode = DateTime.Parse(tempFirstInTime) >= spanFirstInTime && DateTime.Parse(tempFirstInTime) <= shiftFirstInTime ? "Present" : "Absent";
                                    }
                                    else
                                    {
                                        // Otherwise, as on a day shift, the first half is Present
                                        // only when the first in comes before the first-half end.
                                        FNAttCode = TS.TotalMinutes < 0 ? "Present" : "Absent";
                                    }
                                }
                                else
                                {
                                    FNAttCode = TS.TotalMinutes < 0 ? "Present" : "Absent";
                                }
                            }

                            // The second half is Present when the last out is after the
                            // second-half start. On a PM-to-AM shift an AM second-half start is
                            // placed on the next day; otherwise it sits on the clock-in date. A
                            // last out exactly at the boundary counts as Absent.
                            if (strLunchEndTime != string.Empty)
                            {
                                if (is24Hrs)
                                {
                                    if (strLunchEndTime.Substring(strLunchEndTime.Length - 2, 2) == "AM")
                                    {
                                        DateTime dtmtemp = Convert.ToDateTime(tempLastOutTime);
                                        DateTime dtmfinalshift2start = dtmTClinDate.AddDays(1);
                                        TimeSpan TS = dtmtemp.Subtract(Convert.ToDateTime(dtmfinalshift2start.ToString("yyyy-MM-dd") + " " + strLunchEndTime));
                                        ANAttCode = TS.TotalMinutes > 0 ? "Present" : "Absent";
                                    }
                                    else
                                    {
                                        DateTime dtmtemp = Convert.ToDateTime(tempLastOutTime);
                                        TimeSpan TS = dtmtemp.Subtract(Convert.ToDateTime(dtmTClinDate.ToString("yyyy-MM-dd") + " " + strLunchEndTime));
                                        ANAttCode = TS.TotalMinutes > 0 ? "Present" : "Absent";
                                    }
                                }
                                else
                                {
                                    DateTime dtmtemp = Convert.ToDateTime(tempLastOutTime);
                                    TimeSpan TS = dtmtemp.Subtract(Convert.ToDateTime(dtmTClinDate.ToString("yyyy-MM-dd") + " " + strLunchEndTime));
                                    ANAttCode = TS.TotalMinutes > 0 ? "Present" : "Absent";
                                }

                            }
                        }

                        // Week-off and holiday overtime rates come from the caller, not from the
                        // shift row.
                        _intWeekOffOT = inShftWeekOffOverTime;
                        _intHolOT = inShftHolyOverTime;

                        String TotalWork = string.Empty;
                        double tempCLoutTotalMins = 0;
                        // strHrsOT is not reassigned below, so HrsOT is written as 00:00. OffOT
                        // and HolOT are filled only on week offs and holidays.
                        string HrsLess = "00:00", hrsExtra = "00:00", strHrsOT = "00:00", strNormOT = "00:00", OffOT = "00:00", HolOT = "00:00";
                        double dblHolOTMins = 0, dblOffOTMins = 0, dblNormOTMins = 0, _ddLunchTimeMins = 0;
                        TimeSpan tsOverTimeSpan = default(TimeSpan);
                        TimeSpan checkAfterShiftTimeSpan = default(TimeSpan);
                        TimeSpan checkBeforeShiftTimeSpan = default(TimeSpan);
                        TimeSpan _intMaxOTMins = default(TimeSpan);
                        TimeSpan _intMinOTMins = default(TimeSpan);
                        string IsOT = "N";
                        double _ddTotalOTMins = 0;
                        // Holds the worked span from first in to last out, net of any permission;
                        // tempCLoutTotalMins is that span in minutes and the base for every later
                        // deduction.
                        TimeSpan dtPermissionBreakTime = default(TimeSpan);

                        // Checking permission Should be include or not

                        dtPermissionEndtime = CheckPermissionAppliedorNot(inEmployee_Code_Id, dtmTClinDate);

                        // Only the first permission row is used; its times go into instance fields
                        // that later steps read again.
                        if (dtPermissionEndtime.Rows.Count > 0)
                        {

                            dtmPermissionFromDateTime = DateTime.Parse(Convert.ToString(dtPermissionEndtime.Rows[0]["Permission_FromTime"]));

                            dtmPermissionToDateTime = DateTime.Parse(Convert.ToString(dtPermissionEndtime.Rows[0]["Permission_ToTime"]));

                            // Permission covering the shift end: if the employee left after the
                            // permission began, work counts only up to the permission start; an
                            // out before the permission start counts the plain span.
                            if ((spanLastoutTime >= dtmPermissionFromDateTime) && (spanLastoutTime <= dtmPermissionToDateTime))
                            {
                                if (tempFinalLastOut > dtmPermissionFromDateTime)
                                {
                                    string strtemp = Convert.ToString(dtPermissionEndtime.Rows[0]["Permission_FromTime"]);
                                    DateTime dtmPermissionStart = DateTime.Parse(strtemp);

                                    dtPermissionBreakTime = dtmPermissionStart.Subtract(tempFinalFirstIn);

                                    tempCLoutTotalMins = dtPermissionBreakTime.TotalMinutes;
                                }
                                else if (tempFinalLastOut >= tempFinalFirstIn)
                                {
                                    dtPermissionBreakTime = tempFinalLastOut.Subtract(tempFinalFirstIn);
                                    tempCLoutTotalMins = dtPermissionBreakTime.TotalMinutes;
                                }
                            }
                            else if ((tempFinalFirstIn >= dtmPermissionFromDateTime) && (tempFinalFirstIn <= dtmPermissionToDateTime))
                            {
                                // First in during the permission: the first in itself moves to the
                                // permission end, which also changes the first in used for
                                // late-in, before-shift overtime and GetOvertimeDetails below.
                                tempFinalFirstIn = DateTime.Parse(Convert.ToString(dtPermissionEndtime.Rows[0]["Permission_ToTime"]));
                                dtPermissionBreakTime = tempFinalLastOut.Subtract(tempFinalFirstIn);
                                tempCLoutTotalMins = dtPermissionBreakTime.TotalMinutes;
                            }
                            else if ((dtmPermissionFromDateTime >= tempFinalFirstIn) && (dtmPermissionToDateTime <= tempFinalLastOut))
                            {
                                // Permission wholly inside the day: No_Of_Hours comes off the
                                // span. With in at 09:00, out at 18:00 and No_Of_Hours of 01:00
                                // the span of 540 minutes becomes 480.
                                dtPermissionBreakTime = tempFinalLastOut.Subtract(tempFinalFirstIn);
                                dtPermissionBreakTime = dtPermissionBreakTime - Convert.ToDateTime(Convert.ToString(dtPermissionEndtime.Rows[0]["No_Of_Hours"])).TimeOfDay;
                                tempCLoutTotalMins = dtPermissionBreakTime.TotalMinutes;
                            }
                            else if (tempFinalLastOut >= tempFinalFirstIn)
                            {
                                // A permission elsewhere leaves the plain span.
                                dtPermissionBreakTime = tempFinalLastOut.Subtract(tempFinalFirstIn);
                                tempCLoutTotalMins = dtPermissionBreakTime.TotalMinutes;
                            }
                        }
                        else
                        {
                            // With no permission, a last out before the first in leaves worked
                            // minutes at zero.
                            if (tempFinalLastOut >= tempFinalFirstIn)
                            {
                                dtPermissionBreakTime = tempFinalLastOut.Subtract(tempFinalFirstIn);
                                tempCLoutTotalMins = dtPermissionBreakTime.TotalMinutes;
                            }
                        }




                        // Despite the name this is in minutes: it is subtracted from minutes and
                        // later formatted as hours and minutes by dividing by 60.
                        double dblBreakHours = 0;

                        // Breaks come off only for a non-straight shift; straight shifts use
                        // BreakMins in the lunch step instead.
                        if (!isStraightShift)
                        {
                            if (sameday)
                            {
                                // Same-day shifts skip the break deduction on a holiday.
                                if (HolidayDay != "Y")
                                {

                                    // Break windows 1 and 3 are summed on the clock-in date; break
                                    // 2 is passed empty.
                                    dblBreakHours = CalculateTotalBreakHours(fromdateTemp, is24Hrs, _dtmBrkHrs1FromTime, _dtmBrkHrs1ToTime, "", "", _dtmBrkHrs3FromTime, _dtmBrkHrs3ToTime);
                                    if (dblBreakHours > 0)
                                    {
                                        // A deduction that would make worked minutes negative is
                                        // skipped, not clipped: 20 worked minutes with 30 break
                                        // minutes stay 20, while 480 with 30 become 450.
                                        if (tempCLoutTotalMins - dblBreakHours >= 0)
                                        {
                                            tempCLoutTotalMins = tempCLoutTotalMins - dblBreakHours;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // A shift that is not same-day gets its break minutes from
                                // Proc_Ta_TotalBreakHours for this employee and date, on holidays
                                // as well, under the same no-negative rule.
                                OleDbParameter p1 = new OleDbParameter("@clk_empid", inEmployee_Code_Id);
                                OleDbParameter p2 = new OleDbParameter("@clk_date", fromdateTemp);
                                OleDbParameter[] parameterList = { p1, p2 };
                                dblBreakHours = objDatafunction.SP_ExecuteWithReturn(parameterList, "Proc_Ta_TotalBreakHours");
                                if (dblBreakHours > 0)
                                {
                                    if (tempCLoutTotalMins - dblBreakHours >= 0)
                                    {
                                        tempCLoutTotalMins = tempCLoutTotalMins - dblBreakHours;
                                    }
                                }
                            }
                        }



                        // In effect lunch comes off only when neither half is Absent, which
                        // includes days coded Weekly Off or Holiday on both halves.
                        if ((ANAttCode != "Absent" && FNAttCode != "Absent") || (ANAttCode == "Weekly Off" && FNAttCode == "Weekly Off") || (ANAttCode == "Holiday" && FNAttCode == "Holiday"))
                        {
                            int intWeekOffAvailable = 0;
                            if (!isStraightShift)
                            {
                                // The additional week-off check runs again and is passed with
                                // shift, level and date to Proc_Ta_ToGetLunchHours, which returns
                                // lunch minutes; the same no-negative rule applies as for breaks.
                                intWeekOffAvailable = CheckAdditionalWeekOff(dtmTClinDate, inEmployee_Code_Id);
                                OleDbParameter v1 = new OleDbParameter("@EmployeeCodeId", inEmployee_Code_Id);
                                OleDbParameter v2 = new OleDbParameter("@Clockdate", fromdateTemp);
                                OleDbParameter v3 = new OleDbParameter("@ShiftId", shiftid);
                                OleDbParameter v4 = new OleDbParameter("@levelid", levelId);
                                OleDbParameter v5 = new OleDbParameter("@addWeekOff", intWeekOffAvailable);
                                OleDbParameter[] parameterList = { v1, v2, v3, v4, v5 };

                                _ddLunchTimeMins = objDatafunction.SP_ExecuteWithReturn(parameterList, "Proc_Ta_ToGetLunchHours");
                                if (_ddLunchTimeMins > 0)
                                {
                                    if (tempCLoutTotalMins - _ddLunchTimeMins >= 0)
                                    {
                                        tempCLoutTotalMins = tempCLoutTotalMins - _ddLunchTimeMins;
                                    }
                                }
                            }
                            else
                            {

                                // A straight shift subtracts its BreakMins unless either half is
                                // Holiday. There is no floor here, so the result can go negative
                                // and is clipped to zero just below.
                                if (ANAttCode != "Holiday" && FNAttCode != "Holiday")
                                {
                                    tempCLoutTotalMins = tempCLoutTotalMins - intBreakMins;
                                }


                            }

                        }



                        // Worked minutes stay at zero or above from here on; HrsWork,
                        // HoursWorkInMins and the overtime steps all use this value.
                        if (tempCLoutTotalMins < 0)
                        {
                            tempCLoutTotalMins = 0;
                        }


                        // Holiday, week off and working day are exclusive here, in that order of
                        // priority; the SPEC_ columns of the UPDATE follow the same order.
                        if (intempholiday != 0)
                        {
                            ANAttCode = "Holiday";
                            FNAttCode = "Holiday";
                            HolidayDay = "Y";
                            // Holiday overtime is computed only for employees eligible for
                            // overtime or comp-off. A holiday on a day with shift id -1 uses the
                            // week-off rate when inHolidayOnWeeklyOff is WeeklyOff.
                            if ((inOT_Eligible == "True") || (InCompoffEligible == "True"))
                            {

                                if (shiftid == -1 && inHolidayOnWeeklyOff == "WeeklyOff")
                                {
                                    _intHolOT = _intWeekOffOT;
                                }


                                // GetOvertimeDetails gets the worked minutes, the rate and the
                                // mode WH; its result is read back from strNormalOT and
                                // NormalOTmins into the holiday fields.
                                GetOvertimeDetails(tempFinalFirstIn, tempFinalLastOut, gintCompanyId, tempCLoutTotalMins, _intHolOT, inIsOTRoundOff, inShiftSettingsId, "WH", shiftid, dtmTClinDate);
                                HolOT = strNormalOT;
                                dblHolOTMins = NormalOTmins;
                            }
                            else
                            {
                                HolOT = "00:00";
                                dblHolOTMins = 0;
                            }
                        }
                        else if (shiftid == -1 || intAddWeekOff == 1)
                        {

                            // A weekly off, by shift id -1 or by an additional week off, gets
                            // week-off overtime on the same eligibility terms as a holiday.
                            if ((inOT_Eligible == "True") || (InCompoffEligible == "True"))
                            {
                                GetOvertimeDetails(tempFinalFirstIn, tempFinalLastOut, gintCompanyId, tempCLoutTotalMins, _intWeekOffOT, inIsOTRoundOff, inShiftSettingsId, "WH", shiftid, dtmTClinDate);
                                OffOT = strNormalOT;
                                dblOffOTMins = NormalOTmins;
                            }
                            else
                            {
                                OffOT = "00:00";
                                dblOffOTMins = 0;
                            }


                            // Forcing the shift id to -1 makes an additional week off behave as a
                            // week off for the rest of the method: Shift_Id is written as -1,
                            // shift times as NULL, and late, early and shortfall checks are
                            // skipped.
                            shiftid = -1;
                            strAttendance = "Weekly Off";
                            ANAttCode = "Weekly Off";
                            FNAttCode = "Weekly Off";

                        }
                        else if (shiftid > 0)
                        {
                            // Working duty shift: effective start and end, late-in, early-out,
                            // expected hours and overtime bounds are worked out in this branch.
                            DateTime dtmtemp = new DateTime();
                            strflag = string.Empty;
                            // A first-session leave moves the start to the second-half start; a
                            // second-session leave moves the end to the first-half end. Either one
                            // counts 0.5 days and puts the leave code on that half.
                            if (dtfleave.Rows.Count > 0)
                            {
                                if (strLeaveDay == "First Session")
                                {
                                    LeaveAppliedDays = 0.5;
                                    strLeaveCode = strLeaveCategory == "Leave" ? strLeaveType : strLeaveCategory;
                                    FNAttCode = strLeaveCode;
                                    strflag = TimeCheck_dt_Shift.Rows[0]["Shift_SecondHalf_StartTime"].ToString();
                                }
                                else if (strLeaveDay == "Second Session")
                                {
                                    LeaveAppliedDays = 0.5;
                                    strLeaveCode = strLeaveCategory == "Leave" ? strLeaveType : strLeaveCategory;
                                    ANAttCode = strLeaveCode;
                                    strflag1 = TimeCheck_dt_Shift.Rows[0]["Shift_FirstHalf_EndTime"].ToString();
                                }
                            }

                            // If no leave moved the start, a permission can: one ending at the
                            // first-half end starts the shift at the second-half start, one ending
                            // at the break 2 start starts it at the break 2 end, and one covering
                            // the shift start starts it at the permission end.
                            if (strflag == string.Empty && dtPermissionEndtime.Rows.Count > 0)
                            {
                                if (DateTime.Parse(Convert.ToString(dtPermissionEndtime.Rows[0]["Permission_ToTime"])).ToShortTimeString() == DateTime.Parse(Convert.ToString(TimeCheck_dt_Shift.Rows[0]["Shift_FirstHalf_EndTime"])).ToShortTimeString())
                                {
                                    strflag = Convert.ToString(TimeCheck_dt_Shift.Rows[0]["Shift_SecondHalf_StartTime"]);
                                }
                                else if (DateTime.Parse(Convert.ToString(dtPermissionEndtime.Rows[0]["Permission_ToTime"])).ToShortTimeString() == DateTime.Parse(_dtmBrkHrs2FromTime).ToShortTimeString())
                                {
                                    strflag = _dtmBrkHrs2ToTime;
                                }
                                else if (spanFirstInTime >= dtmPermissionFromDateTime && spanFirstInTime <= dtmPermissionToDateTime)
                                {
                                    strflag = Convert.ToString(dtPermissionEndtime.Rows[0]["Permission_ToTime"]);
                                }
                            }
                            // With no leave or permission the start is the plain shift start.
                            if (strflag == string.Empty)
                            {
                                strflag = strRestrictedStartTime;
                            }


                            // The latest on-time arrival is the start plus grace in: a 09:00 start
                            // with 00:10 grace gives 09:10. Outside the package 155 case, a sum
                            // past midnight has a positive TimeSpan.Days and the limit is placed
                            // on the next day.
                            dtmtemp = DateTime.Parse(strflag);
                            TimeSpan newstartTime = dtmtemp.TimeOfDay;

                            TimeSpan expTimeSpan = new TimeSpan();
                            DateTime finalShftEndTime = new DateTime();
                            DateTime shftFinalStartTime = new DateTime();
                            TimeSpan graceInWithExceedTime = new TimeSpan();
                            dtmtemp = System.DateTime.Parse(strBreakStartTime);
                            expTimeSpan = newstartTime.Add(dtmtemp.TimeOfDay);

                            // shftFinalStartTime is the effective start on the clock-in date;
                            // late-in is measured from it, not from the grace limit.
                            shftFinalStartTime = DateTime.Parse(fromdateTemp + " " + Convert.ToString(newstartTime));

                            // For package id 155 a first-session leave sets the limit to midnight
                            // at the start of the clock-in date, so every first in on that date
                            // enters the late-in calculation against the second-half start.
                            if (strPackageID != null)
                            {
                                if (strPackageID.Length > 0)
                                {
                                    if (Convert.ToString(strPackageID[0]) == "155")
                                    {
                                        if (strLeaveDay == "First Session")
                                        {
                                            finalShftEndTime = DateTime.Parse(fromdateTemp + " " + Convert.ToString("00:00"));
                                        }
                                        else
                                        {
                                            finalShftEndTime = DateTime.Parse(fromdateTemp + " " + Convert.ToString(expTimeSpan));
                                        }
                                    }
                                    else if (expTimeSpan.Days > 0)
                                    {
                                        dtmtemp = DateTime.Parse(fromdateTemp);
                                        dtmtemp = dtmtemp.AddDays(1);
                                        dtmtemp = dtmtemp.AddHours(expTimeSpan.Hours);
                                        finalShftEndTime = dtmtemp.AddMinutes(expTimeSpan.Minutes);
                                    }
                                    else
                                    {
                                        finalShftEndTime = DateTime.Parse(fromdateTemp + " " + Convert.ToString(expTimeSpan));
                                    }
                                }
                                else if (expTimeSpan.Days > 0)
                                {
                                    dtmtemp = DateTime.Parse(fromdateTemp);
                                    dtmtemp = dtmtemp.AddDays(1);
                                    dtmtemp = dtmtemp.AddHours(expTimeSpan.Hours);
                                    finalShftEndTime = dtmtemp.AddMinutes(expTimeSpan.Minutes);
                                }
                                else
                                {
                                    finalShftEndTime = DateTime.Parse(fromdateTemp + " " + Convert.ToString(expTimeSpan));
                                }
                            }
                            else if (expTimeSpan.Days > 0)
                            {
                                dtmtemp = DateTime.Parse(fromdateTemp);
                                dtmtemp = dtmtemp.AddDays(1);
                                dtmtemp = dtmtemp.AddHours(expTimeSpan.Hours);
                                finalShftEndTime = dtmtemp.AddMinutes(expTimeSpan.Minutes);
                            }
                            else
                            {
                                finalShftEndTime = DateTime.Parse(fromdateTemp + " " + Convert.ToString(expTimeSpan));
                            }

                            dtmtemp = DateTime.Parse(EmpinTime.ToString().Substring(0, 5));
                            EmpinTime = dtmtemp.TimeOfDay;

                            // Convert.ToString of a DateTime uses the culture's default format, so
                            // this finds AM only where that designator appears. On a PM-to-AM
                            // shift an AM limit moves both the limit and the start to the next
                            // day.
                            if (Convert.ToString(finalShftEndTime).Contains("AM"))
                            {
                                if (is24Hrs)
                                {
                                    finalShftEndTime = finalShftEndTime.AddDays(1);
                                    shftFinalStartTime = shftFinalStartTime.AddDays(1);
                                }
                            }

                            // Late-in applies only on a working day without full-day leave and
                            // only past the grace limit, but is measured from the start: with a
                            // 09:00 start, 10 minutes of grace and a first in at 09:25 it is 25
                            // minutes.
                            if (HolidayDay != "Y" && strLeaveDay != "Full Day")
                            {
                                if (tempFinalFirstIn > finalShftEndTime)
                                {
                                    graceInWithExceedTime = tempFinalFirstIn.Subtract(shftFinalStartTime);
                                    LateInMins = double.Parse(Convert.ToString(graceInWithExceedTime.TotalMinutes));
                                    LateIn = GetTotalHours(graceInWithExceedTime);
                                }
                            }
                            else
                            {
                                LateIn = "00:00";
                                LateInMins = 0;
                            }
                            //Early Entry check
                            DataTable dtWorkDATAHDs = new DataTable();
                            // strsTempFirstIn1 will hold a temporary closing time as short time
                            // text and strsTempFirstOut1 the same time as a full date-time; both
                            // stay empty when no temporary weekday applies.
                            string strsTempFirstIn1 = string.Empty;
                            string strsTempFirstOut1 = string.Empty;

                            try
                            {
                                string strShiftCheck = string.Empty;
                                // A levelId that is not numeric throws here and is caught below,
                                // which stops the record without an UPDATE.
                                long lngLevelId = Convert.ToInt64(levelId);
                                // Three queries pick temporary weekday rows for the level: for a
                                // PM-to-AM shift, rows starting between the shift's start and end
                                // dates that also cover the start date; for a 24-hour shift, rows
                                // starting on the start date; otherwise rows whose range covers
                                // the start date.
                                if (is24Hrs)
                                {
                                    strShiftCheck = @"SELECT T.ClosingTime,T.ShiftId FROM TA_Tbl_TemWeekday T ";
                                    strShiftCheck = strShiftCheck + " inner join Ta_Tbl_Temporary_WeeklyOff_Levels TL on T.TempWeekday_Id = TL.TempWeekday_Id WHERE (T.TempWeekday_FromDate between '"
                                        + spanFirstInTime.ToString("yyyy-MM-dd") + "' and '" + spanLastoutTime.ToString("yyyy-MM-dd") + "')";
                                    strShiftCheck = strShiftCheck + " AND T.IsDeleted = 0 AND TL.LevelId=" + lngLevelId + " AND '" + spanFirstInTime.ToString("yyyy-MM-dd") + "' Between  T.TempWeekday_FromDate And T.TempWeekday_ToDate ";
                                }
                                else if (is24HrsShift)
                                {
                                    strShiftCheck = @"SELECT T.ClosingTime,T.ShiftId FROM TA_Tbl_TemWeekday T ";
                                    strShiftCheck = strShiftCheck + " inner join Ta_Tbl_Temporary_WeeklyOff_Levels TL on T.TempWeekday_Id = TL.TempWeekday_Id WHERE (T.TempWeekday_FromDate = '"
                                        + spanFirstInTime.ToString("yyyy-MM-dd") + "')";
                                    strShiftCheck = strShiftCheck + " AND T.IsDeleted = 0 AND TL.LevelId=" + lngLevelId;
                                }
                                else
                                {

                                    strShiftCheck = "SELECT T.ClosingTime,T.ShiftId FROM TA_Tbl_TemWeekday T inner join Ta_Tbl_Temporary_WeeklyOff_Levels TL on T.TempWeekday_Id = TL.TempWeekday_Id WHERE (T.TempWeekday_FromDate <= '" + spanFirstInTime.ToString("yyyy-MM-dd") + "' and T.TempWeekday_ToDate >= '" + spanFirstInTime.ToString("yyyy-MM-dd") + "') AND T.IsDeleted = 0 AND TL.LevelId=" + lngLevelId + " ";
                                }


                                dtWorkDATAHDs = objDatafunction.ExeQuery(strShiftCheck, "TA_Tbl_TemWeekday");

                                if (dtWorkDATAHDs.Rows.Count > 0)
                                {

                                    // A row applies only when it has a closing time and its
                                    // comma-separated ShiftId list holds this shift id exactly as
                                    // text; an entry with a leading space does not match.
                                    for (int i = 0; i < dtWorkDATAHDs.Rows.Count; i++)
                                    {
                                        string strShiftCondition = Convert.ToString(dtWorkDATAHDs.Rows[i]["ShiftId"]);

                                        string[] strShiftCount = strShiftCondition.Split(',');
                                        bool temp1 = false;
                                        for (int j = 0; j < strShiftCount.Length; j++)
                                        {
                                            if (dtWorkDATAHDs.Rows[i]["ClosingTime"] != DBNull.Value && dtWorkDATAHDs.Rows[i]["ClosingTime"].ToString() != string.Empty && Convert.ToString(strShiftCount[j]) == Convert.ToString(shiftid))
                                            {
                                                temp1 = true;
                                                break;
                                            }
                                        }
                                        if (temp1)
                                        {
                                            // dtmLateTime is the first-half end on the clock-in
                                            // date, moved a day forward below when it is an AM
                                            // time.
                                            DateTime dtmLateTime = DateTime.Parse(fromdateTemp + " " + strLunchStartTime);

                                            if (dtWorkDATAHDs.Rows[i]["ClosingTime"] != DBNull.Value && dtWorkDATAHDs.Rows[i]["ClosingTime"].ToString() != string.Empty)
                                            {
                                                // Clearing strflag1 lets the closing time replace an
                                                // end set by a second-session leave.
                                                strflag1 = string.Empty;
                                                dtmtemp = DateTime.Parse(dtWorkDATAHDs.Rows[i]["ClosingTime"].ToString());
                                                strsTempFirstIn1 = dtmtemp.ToShortTimeString();
                                                // On a PM-to-AM shift an AM closing time falls on
                                                // the next day, and fromdateTemp itself moves a day
                                                // forward, shifting every date-time built from it
                                                // afterwards, including the shift-out time, the
                                                // second-half start and the before-shift overtime
                                                // checks.
                                                if (is24Hrs && strsTempFirstIn1.Contains("AM"))
                                                {
                                                    strsTempFirstOut1 = fromdateTemp + " " + strsTempFirstIn1;
                                                    dtmtemp = DateTime.Parse(strsTempFirstOut1);
                                                    dtmtemp = dtmtemp.AddDays(1);
                                                    strsTempFirstOut1 = dtmtemp.ToString();

                                                    dtmtemp = DateTime.Parse(fromdateTemp);
                                                    dtmtemp = dtmtemp.AddDays(1);
                                                    fromdateTemp = dtmtemp.ToString("yyyy-MM-dd");
                                                }
                                                else if (is24HrsShift)
                                                {
                                                    // A 24-hour shift also puts the closing time on the
                                                    // next day but keeps fromdateTemp as it is.
                                                    strsTempFirstOut1 = fromdateTemp + " " + strsTempFirstIn1;
                                                    dtmtemp = DateTime.Parse(strsTempFirstOut1);
                                                    dtmtemp = dtmtemp.AddDays(1);
                                                    strsTempFirstOut1 = dtmtemp.ToString();
                                                }
                                                else
                                                {
                                                    strsTempFirstOut1 = fromdateTemp + " " + strsTempFirstIn1;
                                                }

                                                // A closing time outside the shift span is dropped
                                                // as an end time, though strsTempFirstOut1 keeps its
                                                // value for the checks that follow.
                                                if (!(spanFirstInTime <= DateTime.Parse(strsTempFirstOut1) && spanLastoutTime >= DateTime.Parse(strsTempFirstOut1)))
                                                {
                                                    strsTempFirstIn1 = string.Empty;
                                                }

                                                if (strLunchStartTime.Contains("AM"))
                                                {
                                                    dtmLateTime = dtmLateTime.AddDays(1);
                                                }
                                            }
                                            // A closing time not later than the first-half end, or
                                            // a closing date-time not later than dtmLateTime,
                                            // marks the second half Present. With several matching
                                            // rows the last one decides strsTempFirstIn1.
                                            if (DateTime.Parse(dtWorkDATAHDs.Rows[i]["ClosingTime"].ToString()) <= DateTime.Parse(strLunchStartTime) || DateTime.Parse(strsTempFirstOut1) <= dtmLateTime)
                                            {
                                                ANAttCode = "Present";
                                            }
                                        }
                                    }
                                }

                            }
                            catch (Exception Ex)
                            {
                                // This handler logs only Ex.Message and stops the record without
                                // an UPDATE.
                                WriteErrorToEventLog("DataProcess", "function : NonFlexibleHoursCalculation(TemporaryWeekDay); ProcessRecID : " + inProcess_Rec_ID + "; EmployeeId : " + inEmployee_Id + "; Date : " + inDate + "; Error : " + Ex.Message);
                                return;
                            }

                            // If neither a second-session leave nor a closing time set the end, it
                            // comes from a permission or the shift end; a closing time also
                            // shortens the expected hours.
                            if (strflag1 == string.Empty)
                            {
                                if (strsTempFirstIn1 != string.Empty)
                                {
                                    strflag1 = strsTempFirstIn1;

                                    // Closing at or before the first-half end: expected hours
                                    // become the first-half hours less the time cut from the first
                                    // half. First-half hours of 04:00, a first-half end of 01:00
                                    // PM and closing at 12:00 PM give 03:00.
                                    if (DateTime.Parse(strsTempFirstOut1) <= DateTime.Parse(fromdateTemp + " " + strLunchStartTime))
                                    {
                                        DateTime dtmPbreakin = Convert.ToDateTime(TimeCheck_dt_Shift.Rows[0]["Shift_FirstHalfWorkingHours"]);

                                        DateTime dtmPbreakout = Convert.ToDateTime(strLunchStartTime);
                                        DateTime dtmdispbreakout = Convert.ToDateTime(strflag1);

                                        TimeSpan LTime1 = dtmPbreakout.Subtract(dtmdispbreakout);
                                        // A TimeSpan becomes a clock value through its text, so
                                        // 01:00:00 becomes 01:00 on some date; subtracting it from
                                        // another clock value yields the shortened duration.
                                        DateTime dtmCalLunchDateTime = Convert.ToDateTime(LTime1.ToString());

                                        TimeSpan Calculated_dtm = dtmPbreakin.Subtract(dtmCalLunchDateTime);
                                        dtmTotalWorkingHours = Convert.ToDateTime(Calculated_dtm.ToString());
                                        TotalshiftHrs = GetTotalHours(Calculated_dtm);
                                        breakHalfday = true;

                                    }
                                    else if ((DateTime.Parse(strsTempFirstOut1) >= DateTime.Parse(fromdateTemp + " " + _dtmBrkHrs1FromTime)) && (DateTime.Parse(strsTempFirstOut1) <= DateTime.Parse(fromdateTemp + " " + _dtmBrkHrs1ToTime)))
                                    {
                                        // Closing inside break 1: the end becomes the break 1
                                        // start, and the span from the effective start to that
                                        // break comes off the total. A total of 08:00, a 09:00
                                        // start and an 11:00 break start give 06:00.
                                        strSecondHalfIn = _dtmBrkHrs1FromTime;
                                        DateTime dtmPbreakin = Convert.ToDateTime(strflag);
                                        DateTime dtmPbreakout = Convert.ToDateTime(strSecondHalfIn);
                                        TimeSpan LTime1 = dtmPbreakout.Subtract(dtmPbreakin);
                                        DateTime dtmCalLunchDateTime = Convert.ToDateTime(LTime1.ToString());
                                        TimeSpan Calculated_dtm = dtmTotalWorkingHours.Subtract(dtmCalLunchDateTime);

                                        TotalshiftHrs = GetTotalHours(Calculated_dtm);
                                        breakHalfday = true;
                                        dtmTotalWorkingHours = Convert.ToDateTime(Calculated_dtm.ToString());
                                    }
                                    else
                                    {
                                        // Otherwise the part of the shift after the closing time
                                        // comes off: a total of 08:00, a shift end of 06:00 PM and
                                        // closing at 04:00 PM give 06:00. t2 is the shift-end text
                                        // built earlier.
                                        DateTime dtmPbreakout = Convert.ToDateTime(t2);
                                        DateTime dtmdispbreakIn = Convert.ToDateTime(strflag1);

                                        TimeSpan LTime1 = dtmPbreakout.Subtract(dtmdispbreakIn);
                                        DateTime dtmCalLunchDateTime = Convert.ToDateTime(LTime1.ToString());

                                        TimeSpan Calculated_dtm = dtmTotalWorkingHours.Subtract(dtmCalLunchDateTime);
                                        TotalshiftHrs = GetTotalHours(Calculated_dtm);
                                        breakHalfday = true;
                                        dtmTotalWorkingHours = dtmTotalWorkingHours - Convert.ToDateTime(t2).Subtract(Convert.ToDateTime(strflag1));
                                    }
                                }
                                else if (dtPermissionEndtime.Rows.Count > 0)
                                {

                                    // With a permission covering the shift end, the end is the
                                    // permission start; otherwise the shift end.
                                    if (spanLastoutTime >= dtmPermissionFromDateTime && spanLastoutTime <= dtmPermissionToDateTime)
                                    {
                                        strflag1 = dtPermissionEndtime.Rows[0]["Permission_FromTime"].ToString();
                                    }
                                    else
                                    {
                                        strflag1 = strRestrictedEndTime;
                                    }
                                }
                                else
                                {
                                    strflag1 = strRestrictedEndTime;
                                }
                            }

                            TimeSpan timespanEarlyOut = new TimeSpan();
                            // Time of day of the effective end; it gives the shift-out time when
                            // no closing time applies.
                            TimeSpan TimespanLunchIn = DateTime.Parse(strflag1).TimeOfDay;

                            DateTime dtmEarlyOutLimit = new DateTime();
                            // dtmShiftInTime is the first-half end on the current fromdateTemp;
                            // after-shift overtime starts there on a second-session leave day.
                            DateTime dtmShiftInTime = DateTime.Parse(fromdateTemp + " " + dtmShiftBrStartTime.TimeOfDay.ToString());

                            DateTime dtmShiftOutTime = new DateTime();
                            // Early-out, late exit and after-shift overtime are measured against
                            // this shift-out time: the closing time when one applies, else the
                            // effective end.
                            if (strsTempFirstIn1 != string.Empty)
                            {
                                dtmShiftOutTime = DateTime.Parse(fromdateTemp + " " + strsTempFirstIn1);
                            }
                            else
                            {
                                dtmShiftOutTime = DateTime.Parse(fromdateTemp + " " + TimespanLunchIn.ToString());
                            }

                            // This tests the last two characters of the culture's default DateTime
                            // text: when the effective start is PM and the first-half end AM, the
                            // first-half end goes to the next day. The second-half start below
                            // gets the same treatment.
                            if ((shftFinalStartTime.ToString().Substring(shftFinalStartTime.ToString().Length - 2, 2) == "PM") && (dtmShiftInTime.ToString().Substring(dtmShiftInTime.ToString().Length - 2, 2) == "AM"))
                            {
                                dtmShiftInTime = dtmShiftInTime.AddDays(1);
                            }

                            DateTime dtmSecondIn = DateTime.Parse(fromdateTemp + " " + dtmShift1StartTime.TimeOfDay.ToString());
                            if ((shftFinalStartTime.ToString().Substring(shftFinalStartTime.ToString().Length - 2, 2) == "PM") && dtmShift1StartTime.ToString().Substring(dtmShift1StartTime.ToString().Length - 2, 2) == "AM")
                            {
                                dtmSecondIn = dtmSecondIn.AddDays(1);
                            }
                            // Grace out is read again from the shift row and holds the value read
                            // earlier.
                            if (TimeCheck_dt_Shift.Rows[0]["Shift_GraceOutTime"] != DBNull.Value && TimeCheck_dt_Shift.Rows[0]["Shift_GraceOutTime"].ToString() != string.Empty)
                            {
                                strBreakEndTime = TimeCheck_dt_Shift.Rows[0]["Shift_GraceOutTime"].ToString();
                            }

                            // The early-out limit is the shift-out time less grace out: an end of
                            // 06:00 PM with 00:15 grace gives 05:45 PM.
                            dtmtemp = DateTime.Parse(fromdateTemp + " " + strBreakEndTime);
                            dtmEarlyOutLimit = dtmShiftOutTime.Subtract(dtmtemp.TimeOfDay);
                            if (is24Hrs || is24HrsShift)
                            {
                                // For overnight or 24-hour shifts: with no closing time and a
                                // second half not coded CL, limit and end move a day forward. An
                                // AM closing time inside the span whose date differs from the
                                // shift-end date moves only the limit. If neither moved the limit,
                                // an AM closing time moves only the end, unless the second half is
                                // coded CL.
                                bool isNightShiftAdjusted = false;
                                if (strsTempFirstOut1 == string.Empty && ANAttCode != "CL")
                                {
                                    dtmEarlyOutLimit = dtmEarlyOutLimit.AddDays(1);
                                    dtmShiftOutTime = dtmShiftOutTime.AddDays(1);
                                    isNightShiftAdjusted = true;
                                }
                                else if (strsTempFirstOut1 != string.Empty && strsTempFirstOut1.Contains("AM") && spanFirstInTime <= DateTime.Parse(strsTempFirstOut1) && spanLastoutTime >= DateTime.Parse(strsTempFirstOut1))
                                {
                                    // Only the date parts of the shift end and closing time are
                                    // compared here.
                                    DateTime dateQqqq = DateTime.Parse(spanLastoutTime.ToString("yyyy-MM-dd"));
                                    if (dateQqqq != DateTime.Parse(DateTime.Parse(strsTempFirstOut1).ToString("yyyy-MM-dd")))
                                    {
                                        dtmEarlyOutLimit = dtmEarlyOutLimit.AddDays(1);
                                        isNightShiftAdjusted = true;
                                    }
                                }
                                if (!isNightShiftAdjusted && strsTempFirstIn1.Contains("AM") && ANAttCode != "CL")
                                {
                                    dtmShiftOutTime = dtmShiftOutTime.AddDays(1);
                                }
                            }

                            // Early-out applies on a working day without full-day leave once the
                            // last out is before the limit, and is measured from the shift-out
                            // time: with a 06:00 PM end, 15 minutes of grace and an out at 05:30
                            // PM it is 30 minutes; an out at 05:50 PM gives none.
                            if (HolidayDay != "Y" && strLeaveDay != "Full Day")
                            {
                                if (tempFinalLastOut < dtmEarlyOutLimit)
                                {
                                    timespanEarlyOut = dtmShiftOutTime.Subtract(tempFinalLastOut);
                                    earlyOutMins = double.Parse(Convert.ToString(timespanEarlyOut.TotalMinutes));
                                    EarlyOut = GetTotalHours(timespanEarlyOut);
                                }
                                else
                                {
                                    EarlyOut = "00:00";
                                    earlyOutMins = 0;
                                }
                            }
                            else
                            {
                                EarlyOut = "00:00";
                                earlyOutMins = 0;
                            }
                            // A half-day leave day expects only the other half's hours: a
                            // second-session leave keeps the first-half hours and a first-session
                            // leave the second-half hours. Permission adjusts expected hours only
                            // when there are no leave rows at all.
                            if (dtfleave.Rows.Count > 0)
                            {
                                if (strLeaveDay == "Second Session")
                                {
                                    dtmTotalWorkingHours = Convert.ToDateTime(TimeCheck_dt_Shift.Rows[0]["Shift_FirstHalfWorkingHours"]);
                                    TotalshiftHrs = Convert.ToString(TimeCheck_dt_Shift.Rows[0]["Shift_FirstHalfWorkingHours"]);
                                }
                                else if (strLeaveDay == "First Session")
                                {
                                    dtmTotalWorkingHours = Convert.ToDateTime(TimeCheck_dt_Shift.Rows[0]["Shift_SecondHalfWorkingHours"]);
                                    TotalshiftHrs = Convert.ToString(TimeCheck_dt_Shift.Rows[0]["Shift_SecondHalfWorkingHours"]);
                                }
                            }
                            else if (dtPermissionEndtime.Rows.Count > 0)
                            {
                                // A permission with No_Of_Hours reduces expected hours by that
                                // value. Without it, or when it is empty, the from-to span is
                                // used. Worked minutes already stop at the start of a permission
                                // that covers the shift end.
                                if (dtPermissionEndtime.Rows[0]["No_Of_Hours"] != DBNull.Value)
                                {
                                    if (Convert.ToString(dtPermissionEndtime.Rows[0]["No_Of_Hours"]) != string.Empty)
                                    {
                                        // Expected hours of 08:00 with No_Of_Hours of 01:30 leave
                                        // 06:30.
                                        DateTime dtmNoOfHours = Convert.ToDateTime(Convert.ToString(dtPermissionEndtime.Rows[0]["No_Of_Hours"]));
                                        TimeSpan TPermissionBreak3 = dtmTotalWorkingHours.Subtract(dtmNoOfHours);
                                        dtmTotalWorkingHours = Convert.ToDateTime(TPermissionBreak3.ToString());
                                        TotalshiftHrs = GetTotalHours(TPermissionBreak3);
                                    }
                                    else
                                    {
                                        // With No_Of_Hours empty the permission's own span, to
                                        // time less from time, comes off instead.
                                        TimeSpan TimeDTM1 = Convert.ToDateTime(Convert.ToString(dtPermissionEndtime.Rows[0]["Permission_ToTime"])).Subtract(Convert.ToDateTime(Convert.ToString(dtPermissionEndtime.Rows[0]["Permission_FromTime"])));
                                        TimeSpan TMFW = dtmTotalWorkingHours.Subtract(Convert.ToDateTime(TimeDTM1.ToString()));
                                        dtmTotalWorkingHours = Convert.ToDateTime(TMFW.ToString());
                                        TotalshiftHrs = GetTotalHours(TMFW);
                                    }
                                }
                                else
                                {
                                    TimeSpan LTime1 = Convert.ToDateTime(Convert.ToString(dtPermissionEndtime.Rows[0]["Permission_ToTime"])).Subtract(Convert.ToDateTime(Convert.ToString(dtPermissionEndtime.Rows[0]["Permission_FromTime"])));
                                    TimeSpan Calmins = dtmTotalWorkingHours.Subtract(Convert.ToDateTime(LTime1.ToString()));
                                    dtmTotalWorkingHours = Convert.ToDateTime(Calmins.ToString());
                                    TotalshiftHrs = GetTotalHours(Calmins);
                                }
                            }
                            //OverTime Check Only Working Days
                            if (HolidayDay != "Y")
                            {
                                // The level is looked up for the clock-in date; its settings
                                // decide which sides of the shift count toward overtime.
                                int intLevelId = Convert.ToInt32(GetLevelId(inEmployee_Code_Id, dtmTClinDate.ToString("yyyy-MM-dd")));
                                try
                                {
                                    // The first row's AfterShiftTime, BeforeShiftTime and
                                    // DefinedWorkhrs are compared with the text True or False.
                                    dtLevelId = OverTimeStatus(intLevelId);

                                    if (dtLevelId.Rows.Count > 0)
                                    {
                                        if ((inOT_Eligible == "True") || (InCompoffEligible == "True"))
                                        {
                                            // When after-shift time counts, the time past the
                                            // shift-out time, or past the first-half end on a
                                            // second-session leave day, goes into tsOverTimeSpan.
                                            // When it does not, it goes into
                                            // checkAfterShiftTimeSpan so it can come off the
                                            // worked time.
                                            if (Convert.ToString(dtLevelId.Rows[0]["AfterShiftTime"]) == "True")
                                            {
                                                if (strLeaveDay == "Second Session")
                                                {
                                                    if (tempFinalLastOut > dtmShiftInTime)
                                                    {
                                                        // Measured from the first-half end, so on a
                                                        // second-session leave day all time after the first
                                                        // half counts as after-shift time.
                                                        tsOverTimeSpan = tempFinalLastOut.Subtract(dtmShiftInTime);
                                                    }
                                                }
                                                else if (tempFinalLastOut > dtmShiftOutTime)
                                                {
                                                    tsOverTimeSpan = tempFinalLastOut.Subtract(dtmShiftOutTime);
                                                }
                                            }
                                            else if (tempFinalLastOut > dtmShiftOutTime)
                                            {
                                                checkAfterShiftTimeSpan = tempFinalLastOut.Subtract(dtmShiftOutTime);
                                            }
                                            // Before-shift time works the same way, measured on
                                            // times of day from the first in to the effective
                                            // start, or to the second-half start on a
                                            // first-session leave day; when it does not count it
                                            // is kept in checkBeforeShiftTimeSpan.
                                            if (Convert.ToString(dtLevelId.Rows[0]["BeforeShiftTime"]) == "True")
                                            {
                                                if (strLeaveDay == "First Session")
                                                {
                                                    if (tempFinalFirstIn < dtmSecondIn)
                                                    {
                                                        // A first in at 12:40 PM before a 01:30 PM
                                                        // second-half start adds 50 minutes.
                                                        tsOverTimeSpan = tsOverTimeSpan + dtmSecondIn.TimeOfDay.Subtract(tempFinalFirstIn.TimeOfDay);
                                                    }
                                                }
                                                else if (tempFinalFirstIn < DateTime.Parse(fromdateTemp + " " + Convert.ToString(newstartTime)))
                                                {
                                                    // A first in at 08:30 before a 09:00 start adds 30
                                                    // minutes.
                                                    tsOverTimeSpan = tsOverTimeSpan + shftFinalStartTime.TimeOfDay.Subtract(tempFinalFirstIn.TimeOfDay);
                                                }
                                            }
                                            else if (tempFinalFirstIn < DateTime.Parse(fromdateTemp + " " + Convert.ToString(newstartTime)))
                                            {
                                                checkBeforeShiftTimeSpan = shftFinalStartTime.TimeOfDay.Subtract(tempFinalFirstIn.TimeOfDay);
                                            }
                                        }
                                    }
                                }
                                catch (Exception Ex)
                                {
                                    WriteErrorToEventLog("DataProcess", "function : NonFlexibleHoursCalculation(ShiftSettings); ProcessRecID : " + inProcess_Rec_ID + "; EmployeeId : " + inEmployee_Id + "; Date : " + inDate + "; Error : " + Ex.Message);
                                    // A failure loading the level settings stops the record
                                    // without an UPDATE.
                                    return;
                                }

                                #region after Shift OT
                                // Time past the shift-out time gives the first late-exit minutes
                                // and extra hours; both can be replaced by the extra-time
                                // calculation below.
                                if (tempFinalLastOut > dtmShiftOutTime)
                                {
                                    TimeSpan tempAfterShiftTimespan = new TimeSpan();
                                    tempAfterShiftTimespan = tempFinalLastOut.Subtract(dtmShiftOutTime);
                                    TimeSpan tempAfterShiftMinus = tempFinalLastOut.Subtract(dtmShiftOutTime);
                                    dblLateExitMins = double.Parse(Convert.ToString(tempAfterShiftMinus.TotalMinutes));

                                    hrsExtra = GetTotalHours(tempAfterShiftTimespan);
                                }

                                #endregion
                                #region OverTime
                                // The min and max OT bounds stay at zero unless the employee is
                                // eligible and working-day overtime is on. A zero max means no
                                // cap.
                                if ((inOT_Eligible == "True" || InCompoffEligible == "True") && _intWorkingDayOT != 0)
                                {
                                    // Bounds are read as clock values: a minimum of 00:30 gives 30
                                    // minutes and a maximum of 02:00 gives 120.
                                    if (strMinTimeOT != "00:00")
                                    {
                                        dtmtemp = DateTime.Parse(strMinTimeOT);
                                        _intMinOTMins = dtmtemp.TimeOfDay;
                                    }
                                    if (strMaxTimeOT != "00:00")
                                    {
                                        dtmtemp = DateTime.Parse(strMaxTimeOT);
                                        _intMaxOTMins = dtmtemp.TimeOfDay;
                                    }

                                }
                                #endregion
                            }
                            else
                            {
                                hrsExtra = "00:00";
                                OverTimeMins = 0;
                                dblLateExitMins = 0;
                                strNormOT = "00:00";
                                dblNormOTMins = 0;
                            }
                        }

                        // Shortfall minutes, written to HrsLess and LessHoursInMins, are expected
                        // minutes less worked minutes on a non-holiday day whose shift id is not
                        // -1: expected 08:00, that is 480, with 450 worked gives 30. Week offs
                        // keep zero because their shift id is -1.
                        double CalculatedValueMins = 0;

                        if (shiftid != -1)
                        {
                            if (HolidayDay != "Y")
                            {
                                double earlycombinedMins = 0;
                                earlycombinedMins = dtmTotalWorkingHours.Hour * 60 + dtmTotalWorkingHours.Minute;
                                if (earlycombinedMins > tempCLoutTotalMins)
                                {
                                    CalculatedValueMins = earlycombinedMins - tempCLoutTotalMins;
                                    HrsLess = TimeFormat(CalculatedValueMins);
                                }
                            }
                        }

                        // Worked minutes become HH:mm. Fractions are rounded by Convert.ToInt32,
                        // so 119.6 minutes give 1 hour and 59.6 minutes, which round to 60 and
                        // carry into the hours as 02:00; 455 minutes give 07:35.
                        double hours = Math.Floor(tempCLoutTotalMins / 60);
                        double minutes = tempCLoutTotalMins % 60;
                        int iHours = Convert.ToInt32(hours);
                        int iMinutes = Convert.ToInt32(minutes);
                        if (Convert.ToInt32(minutes) >= 60)
                        {
                            iMinutes = Convert.ToInt32(minutes) % 60;
                            iHours = iHours + (Convert.ToInt32(minutes) / 60);
                        }
                        TotalWork = iHours.ToString("00") + ':' + iMinutes.ToString("00");


                        // The text is read back into a TimeSpan to compare worked with expected
                        // time. DateTime.Parse of TotalWork further down reads it as a time of
                        // day, so those steps need a worked time below 24 hours.
                        int intshiftworkhr = int.Parse(TotalWork.Split(':')[0]);
                        int intshiftworkmin = int.Parse(TotalWork.Split(':')[1]);

                        TimeSpan tsTotalHoursWorked = new TimeSpan(intshiftworkhr, intshiftworkmin, 0);

                        TimeSpan dtmShiftWorktime = new TimeSpan();
                        TimeSpan dtmshiftALowedtime = new TimeSpan();
                        TimeSpan TSHrsEx = new TimeSpan();
                        bool isOTCalculated = false;
                        // Working-day overtime applies when the employee is eligible for overtime
                        // or comp-off and the rate is nonzero; otherwise the extra-hours branch
                        // below runs.
                        if (HolidayDay != "Y")
                        {
                            if (((inOT_Eligible == "True") || (InCompoffEligible == "True")) && _intWorkingDayOT != 0)
                            {
                                isOTCalculated = true;
                                if (shiftid != -1)
                                {
                                    TimeSpan tsOTWorked = new TimeSpan();
                                    TimeSpan tempDTMTime = new TimeSpan();

                                    // With DefinedWorkhrs on, overtime is measured against this
                                    // day's expected hours, and worked time at or under expected
                                    // gives none.
                                    if (Convert.ToString(dtLevelId.Rows[0]["DefinedWorkhrs"]) == "True")
                                    {
                                        if (tsTotalHoursWorked.TotalMinutes <= dtmTotalWorkingHours.TimeOfDay.TotalMinutes)
                                        {
                                            strNormOT = strspecialOT1 = strspecialOT2 = "00:00";
                                            dblNormOTMins = Spec_OTmins1 = Spec_OTmins2 = 0;
                                        }
                                        else
                                        {
                                            // Extra time is worked time less expected: 09:30
                                            // worked against 08:00 gives 90 minutes for HrsExtra,
                                            // late exit and ExtraMins.
                                            dtmshiftALowedtime = DateTime.Parse(TotalWork).TimeOfDay;
                                            dtmShiftWorktime = dtmTotalWorkingHours.TimeOfDay;
                                            IsOT = "N";
                                            if (dtmshiftALowedtime > dtmShiftWorktime)
                                            {
                                                TSHrsEx = dtmshiftALowedtime - dtmShiftWorktime;
                                                hrsExtra = GetTotalHours(TSHrsEx);
                                                dblLateExitMins = Convert.ToDouble(TSHrsEx.TotalMinutes);
                                                OverTimeMins = Convert.ToDouble(TSHrsEx.TotalMinutes);
                                            }
                                            // Overtime counts only when at least one side of the
                                            // shift counts; when only one side does, time on the
                                            // other side first comes off the worked time.
                                            if (Convert.ToString(dtLevelId.Rows[0]["AfterShiftTime"]) == "True" || Convert.ToString(dtLevelId.Rows[0]["BeforeShiftTime"]) == "True")
                                            {
                                                tsOTWorked = tsTotalHoursWorked;
                                                if (Convert.ToString(dtLevelId.Rows[0]["AfterShiftTime"]) == "True" && Convert.ToString(dtLevelId.Rows[0]["BeforeShiftTime"]) == "False")
                                                {
                                                    tsOTWorked = tsOTWorked.Subtract(checkBeforeShiftTimeSpan);
                                                }
                                                else if (Convert.ToString(dtLevelId.Rows[0]["AfterShiftTime"]) == "False" && Convert.ToString(dtLevelId.Rows[0]["BeforeShiftTime"]) == "True")
                                                {
                                                    tsOTWorked = tsOTWorked.Subtract(checkAfterShiftTimeSpan);
                                                }

                                                // The overtime candidate is that worked time less
                                                // expected hours: 10:00 worked with 00:30 of it
                                                // before the shift, only after-shift time counting
                                                // and 08:00 expected, gives 01:30.
                                                tempDTMTime = dtmTotalWorkingHours.TimeOfDay;
                                                tempDTMTime = tsOTWorked - tempDTMTime;

                                                // Extra time below the minimum gives no OT. Between
                                                // the minimum and maximum, or above the minimum with
                                                // a zero maximum, it counts in full. Above a maximum
                                                // it is capped, unless the employee is
                                                // eligible for both overtime and comp-off. For
                                                // example, a min of 00:30, a max of 02:00 and 03:00
                                                // of extra give 120 minutes when capped.
                                                if (tempDTMTime < _intMinOTMins)
                                                {
                                                    _ddTotalOTMins = 0;
                                                    IsOT = "N";
                                                }
                                                else if (tempDTMTime >= _intMinOTMins && (tempDTMTime <= _intMaxOTMins || _intMaxOTMins == TimeSpan.Zero))
                                                {
                                                    _ddTotalOTMins = double.Parse(tempDTMTime.TotalMinutes.ToString());
                                                    IsOT = "Y";
                                                }
                                                else if (tempDTMTime >= _intMaxOTMins)
                                                {
                                                    if (inOT_Eligible == "True" && InCompoffEligible == "True")
                                                    {
                                                        _ddTotalOTMins = double.Parse(tempDTMTime.TotalMinutes.ToString());
                                                        IsOT = "Y";
                                                    }
                                                    else
                                                    {
                                                        _ddTotalOTMins = double.Parse(_intMaxOTMins.TotalMinutes.ToString());
                                                        IsOT = "Y";
                                                    }
                                                }
                                                if (IsOT == "Y")
                                                {
                                                    // Accepted minutes go to GetOvertimeDetails with the
                                                    // working-day rate and an empty mode; its result in
                                                    // strNormalOT and NormalOTmins becomes NormOT and
                                                    // the normal overtime minutes.
                                                    GetOvertimeDetails(tempFinalFirstIn, tempFinalLastOut, gintCompanyId, _ddTotalOTMins, _intWorkingDayOT, inIsOTRoundOff, inShiftSettingsId, "", shiftid, dtmTClinDate);
                                                    strNormOT = strNormalOT;
                                                    dblNormOTMins = _ddTotalOTMins = NormalOTmins;
                                                }
                                                else
                                                {
                                                    // Without accepted overtime the normal and SPEC_
                                                    // overtime values are cleared.
                                                    strNormOT = strspecialOT1 = strspecialOT2 = "00:00";
                                                    dblNormOTMins = Spec_OTmins1 = Spec_OTmins2 = 0;
                                                }
                                            }
                                            else
                                            {
                                                strNormOT = strspecialOT1 = strspecialOT2 = "00:00";
                                                dblNormOTMins = Spec_OTmins1 = Spec_OTmins2 = 0;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // dblNormOTMins has not been set on this path, so
                                        // OverTimeMins becomes 0 and hrsExtra is whatever
                                        // ConvertMinutesToHoursMins returns for zero.
                                        hrsExtra = ConvertMinutesToHoursMins(dblNormOTMins);
                                        OverTimeMins = dblNormOTMins;
                                    }
                                }
                            }

                            // Without working-day overtime nothing is recorded as normal overtime,
                            // but extra hours still are: on a duty day the time worked past
                            // expected, on a week off all worked time, because dtmShiftWorktime is
                            // still zero there.
                            if (!isOTCalculated)
                            {
                                strNormOT = "00:00";
                                dblNormOTMins = 0;

                                if (shiftid != -1)
                                {
                                    dtmshiftALowedtime = DateTime.Parse(TotalWork).TimeOfDay;
                                    dtmShiftWorktime = dtmTotalWorkingHours.TimeOfDay;
                                    IsOT = "N";

                                    if (dtmshiftALowedtime > dtmShiftWorktime)
                                    {
                                        TSHrsEx = dtmshiftALowedtime - dtmShiftWorktime;
                                        hrsExtra = GetTotalHours(TSHrsEx);
                                        dblLateExitMins = Convert.ToDouble(TSHrsEx.TotalMinutes);
                                        OverTimeMins = Convert.ToDouble(TSHrsEx.TotalMinutes);
                                    }
                                }
                                else
                                {
                                    dtmshiftALowedtime = DateTime.Parse(TotalWork).TimeOfDay;
                                    TSHrsEx = dtmshiftALowedtime - dtmShiftWorktime;
                                    hrsExtra = GetTotalHours(TSHrsEx);
                                    dblLateExitMins = Convert.ToDouble(TSHrsEx.TotalMinutes);
                                    OverTimeMins = Convert.ToDouble(TSHrsEx.TotalMinutes);
                                }
                            }
                        }
                        else
                        {
                            // On a holiday all worked time is extra time.
                            dtmshiftALowedtime = DateTime.Parse(TotalWork).TimeOfDay;
                            TSHrsEx = dtmshiftALowedtime;
                            hrsExtra = GetTotalHours(TSHrsEx);
                            dblLateExitMins = Convert.ToDouble(TSHrsEx.TotalMinutes);
                            OverTimeMins = Convert.ToDouble(TSHrsEx.TotalMinutes);
                        }

                        // Total overtime minutes, rounded to whole minutes, go to OtMins and
                        // choose the OvertimeStatus branch.
                        double checkncalculateOT = 0;
                        checkncalculateOT = Math.Round(dblHolOTMins + dblOffOTMins + dblNormOTMins, 0);

                        // For a record whose status is BL, ResetBonusLeave runs once punches exist
                        // for the date.
                        if (inStatus == "BL")
                        {
                            ResetBonusLeave(inEmployee_Code_Id, dtmTClinDate);
                        }

                        // Any failure while building or sending the UPDATE is logged and ends the
                        // record.
                        try
                        {
                            string CommandText = string.Empty;
                            string str12 = string.Empty;
                            string strBreakHrs1 = "00", strBreakHrs2 = "00", strLunchHrs1 = "00", strLunchHrs2 = "00";

                            // Break minutes become HH:mm text: 75 minutes give 01:15 and 45 give
                            // 00:45. Lunch minutes are formatted the same way below.
                            if (dblBreakHours >= 60)
                            {
                                if (Convert.ToInt32(dblBreakHours / 60).ToString().Length <= 1)
                                {
                                    strBreakHrs1 = "0" + Convert.ToString(Math.Floor(dblBreakHours / 60));
                                }
                                else
                                {
                                    strBreakHrs1 = Convert.ToInt32(dblBreakHours / 60).ToString();
                                }
                                if (Convert.ToInt32(dblBreakHours % 60).ToString().Length <= 1)
                                {
                                    strBreakHrs2 = "0" + Convert.ToString(dblBreakHours % 60);
                                }
                                else
                                {
                                    strBreakHrs2 = Convert.ToInt32(dblBreakHours % 60).ToString();
                                }
                            }
                            else
                            {
                                strBreakHrs1 = "00";
                                if (Convert.ToInt32(dblBreakHours % 60).ToString().Length <= 1)
                                {
                                    strBreakHrs2 = "0" + Convert.ToString(dblBreakHours % 60);
                                }
                                else
                                {
                                    strBreakHrs2 = Convert.ToInt32(dblBreakHours % 60).ToString();
                                }
                            }

                            if (_ddLunchTimeMins >= 60)
                            {
                                if (Convert.ToInt32(_ddLunchTimeMins / 60).ToString().Length <= 1)
                                {
                                    strLunchHrs1 = "0" + Convert.ToString(Math.Floor(_ddLunchTimeMins / 60));
                                }
                                else
                                {
                                    strLunchHrs1 = Convert.ToInt32(_ddLunchTimeMins / 60).ToString();
                                }
                                if (Convert.ToInt32(_ddLunchTimeMins % 60).ToString().Length <= 1)
                                {
                                    strLunchHrs2 = "0" + Convert.ToString(_ddLunchTimeMins % 60);
                                }
                                else
                                {
                                    strLunchHrs2 = Convert.ToInt32(_ddLunchTimeMins % 60).ToString();
                                }
                            }
                            else
                            {
                                strLunchHrs1 = "00";
                                if (Convert.ToInt32(_ddLunchTimeMins % 60).ToString().Length <= 1)
                                {
                                    strLunchHrs2 = "0" + Convert.ToString(_ddLunchTimeMins % 60);
                                }
                                else
                                {
                                    strLunchHrs2 = Convert.ToInt32(_ddLunchTimeMins % 60).ToString();
                                }
                            }

                            TimeSpan shiftStartInEarly = new TimeSpan();
                            TimeSpan shiftStartOutLate = new TimeSpan();
                            // Early entry on a duty day is the time before the shift start,
                            // compared as times of day: a first in at 08:40 against a 09:00 start
                            // gives 20 minutes.
                            if (tempFinalIn != "" && shiftid != -1 && HolidayDay != "Y" && strLeaveDay != "Full Day" && DateTime.Parse(strRestrictedStartTime) > DateTime.Parse(tempFinalIn))
                            {
                                shiftStartInEarly = DateTime.Parse(strRestrictedStartTime).Subtract(DateTime.Parse(tempFinalIn));
                                dblEarlyInMins = double.Parse(Convert.ToString(shiftStartInEarly.TotalMinutes));
                                tempIn = GetTotalHours(shiftStartInEarly);
                            }

                            // Late-exit minutes are measured past strflag1, the effective end,
                            // which may be a permission start or closing time rather than the
                            // plain shift end.
                            if (tempFinalOut != "" && shiftid != -1 && HolidayDay != "Y" && strLeaveDay != "Full Day" && DateTime.Parse(strflag1) < DateTime.Parse(tempFinalOut))
                            {
                                shiftStartOutLate = DateTime.Parse(tempFinalOut).Subtract(DateTime.Parse(strflag1));
                                shiftFinalExitLate = double.Parse(Convert.ToString(shiftStartOutLate.TotalMinutes));
                                tempOut = GetTotalHours(shiftStartOutLate);
                            }

                            // A straight working shift with any punch has both halves Present,
                            // whatever the span test gave.
                            if (isStraightShift)
                            {
                                if (tempFinalIn != "" || tempFinalOut != "")
                                {
                                    if (HolidayDay != "Y" && shiftid != -1)
                                    {
                                        FNAttCode = "Present";
                                        ANAttCode = "Present";
                                    }
                                }
                            }

                            // Normal and SPEC_ overtime are cleared whenever worked time does not
                            // exceed expected time; on a holiday or week off expected time is
                            // zero, so this clears only when nothing was worked.
                            if (tsTotalHoursWorked.TotalMinutes <= dtmTotalWorkingHours.TimeOfDay.TotalMinutes)
                            {
                                strNormOT = strspecialOT1 = strspecialOT2 = "00:00";
                                dblNormOTMins = Spec_OTmins1 = Spec_OTmins2 = 0;
                            }

                            // The UPDATE is built as SQL text and sent as one parameter to
                            // Proc_Ta_UpdateProcessedDataForService. Attendance is always Present
                            // on this path, negative minutes are written as 0, and codes and punch
                            // types have single quotes doubled.
                            CommandText = "UPDATE TA_Tbl_ProcessedData " +
                                "SET InTime =N'" + tempFinalIn + "',OutTime =N'" + tempFinalOut + "',Shift_Id = " + shiftid + ",LateIn =N'" + LateIn +
                                "',LateInMins = " + (LateInMins > 0 ? LateInMins : 0) + ",EarlyOut =N'" + EarlyOut + "',EarlyOutMins = " + (earlyOutMins > 0 ? earlyOutMins : 0) +
                                ",HrsOT =N'" + strHrsOT + "', NormOT =N'" + strNormOT + "',Status = NULL,";

                            // HrsWork carries the HH:mm total only when some time was worked;
                            // otherwise 00:00.
                            if (tempCLoutTotalMins > 0)
                            {
                                CommandText = CommandText + "HrsWork =N'" + TotalWork + "',";
                            }
                            else
                            {
                                CommandText = CommandText + "HrsWork =N'00:00',";
                            }
                            CommandText = CommandText + "OffOT =N'" + OffOT +
                                "', HolOT =N'" + HolOT + "', Attendance =N'Present',";
                            CommandText = CommandText + "FNAttendanceCode=N'" + FNAttCode.Replace("'", "''") + "' , ANAttendanceCode=N'" + ANAttCode.Replace("'", "''") + "',";
                            CommandText = CommandText + "BreakHrs =N'" + strBreakHrs1 + ":" + strBreakHrs2 + "',";
                            CommandText = CommandText + "LunchHrs =N'" + strLunchHrs1 + ":" + strLunchHrs2 + "',";
                            CommandText = CommandText + "HoursWorkInMins=N'" + (tempCLoutTotalMins > 0 ? tempCLoutTotalMins : 0) + "',";
                            CommandText = CommandText + "BreakHrsInMins=N'" + (dblBreakHours > 0 ? dblBreakHours : 0) + "',";
                            CommandText = CommandText + "LunchHrsInMins=N'" + (_ddLunchTimeMins > 0 ? _ddLunchTimeMins : 0) + "',";
                            CommandText = CommandText + "YearSettingId=N'" + intYearsettingId + "',";
                            CommandText = CommandText + " Indate=N'" + tempIndate + "' , Outdate=N'" + tempOutdate + "',";
                            CommandText = CommandText + " Inpunch=N'" + Convert.ToString(tempFirstInPunch).Replace("'", "''") + "' , Outpunch=N'" + Convert.ToString(tempLastOutPunch).Replace("'", "''") + "',";
                            // Only the SPEC_ group matching the day type gets the special overtime
                            // values and the other two are zeroed, with the same holiday, week
                            // off, working day priority as the overtime step.
                            if (intempholiday != 0)
                            {

                                CommandText = CommandText + " SPEC_HOLOT1=N'" + strspecialOT1 + "',";
                                CommandText = CommandText + " SPEC_HOLOTMins1=N'" + (Spec_OTmins1 > 0 ? Convert.ToInt64(Spec_OTmins1) : 0) + "',";
                                CommandText = CommandText + " SPEC_HOLOT2=N'" + strspecialOT2 + "',";
                                CommandText = CommandText + " SPEC_HOLOTMins2=N'" + (Spec_OTmins2 > 0 ? Convert.ToInt64(Spec_OTmins2) : 0) + "',";

                                CommandText = CommandText + " SPEC_OffOT1=N'00:00',";
                                CommandText = CommandText + " SPEC_OffOTMins1=0,";
                                CommandText = CommandText + " SPEC_OffOT2=N'00:00',";
                                CommandText = CommandText + " SPEC_OffOTMins2=0,";
                                CommandText = CommandText + " SPEC_NormOT1=N'00:00',";
                                CommandText = CommandText + " SPEC_NormOTMins1=0,";
                                CommandText = CommandText + " SPEC_NormOT2=N'00:00',";
                                CommandText = CommandText + " SPEC_NormOTMins2=0,";
                            }
                            else if (shiftid == -1 || intAddWeekOff == 1)
                            {

                                CommandText = CommandText + " SPEC_OffOT1=N'" + strspecialOT1 + "',";
                                CommandText = CommandText + " SPEC_OffOTMins1=N'" + (Spec_OTmins1 > 0 ? Convert.ToInt64(Spec_OTmins1) : 0) + "',";
                                CommandText = CommandText + " SPEC_OffOT2=N'" + strspecialOT2 + "',";
                                CommandText = CommandText + " SPEC_OffOTMins2=N'" + (Spec_OTmins2 > 0 ? Convert.ToInt64(Spec_OTmins2) : 0) + "',";

                                CommandText = CommandText + " SPEC_HOLOT1=N'00:00',";
                                CommandText = CommandText + " SPEC_HOLOTMins1=0,";
                                CommandText = CommandText + " SPEC_HOLOT2=N'00:00',";
                                CommandText = CommandText + " SPEC_HOLOTMins2=0,";
                                CommandText = CommandText + " SPEC_NormOT1=N'00:00',";
                                CommandText = CommandText + " SPEC_NormOTMins1=0,";
                                CommandText = CommandText + " SPEC_NormOT2=N'00:00',";
                                CommandText = CommandText + " SPEC_NormOTMins2=0,";
                            }
                            else
                            {
                                CommandText = CommandText + " SPEC_NormOT1=N'" + strspecialOT1 + "',";
                                CommandText = CommandText + " SPEC_NormOTMins1=N'" + (Spec_OTmins1 > 0 ? Convert.ToInt64(Spec_OTmins1) : 0) + "',";
                                CommandText = CommandText + " SPEC_NormOT2=N'" + strspecialOT2 + "',";
                                CommandText = CommandText + " SPEC_NormOTMins2=N'" + (Spec_OTmins2 > 0 ? Convert.ToInt64(Spec_OTmins2) : 0) + "',";

                                CommandText = CommandText + " SPEC_OffOT1=N'00:00',";
                                CommandText = CommandText + " SPEC_OffOTMins1=0,";
                                CommandText = CommandText + " SPEC_OffOT2=N'00:00',";
                                CommandText = CommandText + " SPEC_OffOTMins2=0,";
                                CommandText = CommandText + " SPEC_HOLOT1=N'00:00',";
                                CommandText = CommandText + " SPEC_HOLOTMins1=0,";
                                CommandText = CommandText + " SPEC_HOLOT2=N'00:00',";
                                CommandText = CommandText + " SPEC_HOLOTMins2=0,";
                            }

                            // Permission minutes come from the to-from span via
                            // ConvertHoursMinsToMinutes, while PermissionHrs stores the
                            // No_Of_Hours text as given.
                            if (dtPermissionEndtime.Rows.Count > 0)
                            {
                                DateTime dtmPermissionTo = Convert.ToDateTime(Convert.ToString(dtPermissionEndtime.Rows[0]["Permission_ToTime"]));
                                DateTime dtmPermissionFrom = Convert.ToDateTime(Convert.ToString(dtPermissionEndtime.Rows[0]["Permission_FromTime"]));
                                TimeSpan TS = dtmPermissionTo.Subtract(dtmPermissionFrom);
                                CommandText = CommandText + "PermissionHrsInMins=N'" + ConvertHoursMinsToMinutes(Convert.ToString(TS)) + "',";
                                CommandText = CommandText + "PermissionHrs =N'" + Convert.ToString(dtPermissionEndtime.Rows[0]["No_Of_Hours"]).Replace("'", "''") + "',";
                            }
                            else
                            {
                                CommandText = CommandText + "PermissionHrsInMins= 0,";
                                CommandText = CommandText + "PermissionHrs =N'00:00',";
                            }

                            // A duty shift stores its shift times as hh:mm tt from t1 and t2.
                            // WorkHrs is 00:00 on full-day leave, the shortened TotalshiftHrs
                            // after a closing time, or else the expected hours; only the first and
                            // last cases also set WorkHoursInMins.
                            if (shiftid > 0) // DutyChart Based
                            {
                                string Shft_StrtTime = string.Empty, Shft_EndTime = string.Empty;
                                if (t1 != "")
                                {
                                    CommandText = CommandText + "Shift_StartTime =N'" + DateTime.Parse(t1).ToString("hh:mm tt") + "',";
                                }

                                if (t2 != "")
                                {
                                    CommandText = CommandText + "Shift_EndTime =N'" + DateTime.Parse(t2).ToString("hh:mm tt") + "',";
                                }

                                if (strLeaveDay == "Full Day")
                                {
                                    CommandText = CommandText + "WorkHrs =N'00:00'";
                                    CommandText = CommandText + ",WorkHoursInMins =N'" + 0 + "'";
                                }
                                else if (breakHalfday)
                                {
                                    CommandText = CommandText + "WorkHrs =N'" + Convert.ToString(TotalshiftHrs).Replace("'", "''") + "'";
                                }
                                else
                                {
                                    // Hour and minute are zero-padded by hand: 8 hours 5 minutes
                                    // give 08:05 and 485 minutes.
                                    if (Convert.ToString(dtmTotalWorkingHours.Hour).Length <= 1)
                                    {
                                        Shft_StrtTime = "0" + Convert.ToString(dtmTotalWorkingHours.Hour);
                                    }
                                    else
                                    {
                                        Shft_StrtTime = Convert.ToString(dtmTotalWorkingHours.Hour);
                                    }
                                    if (Convert.ToString(dtmTotalWorkingHours.Minute).Length <= 1)
                                    {
                                        Shft_EndTime = "0" + Convert.ToString(dtmTotalWorkingHours.Minute);
                                    }
                                    else
                                    {
                                        Shft_EndTime = Convert.ToString(dtmTotalWorkingHours.Minute);
                                    }

                                    CommandText = CommandText + "WorkHrs =N'" + Shft_StrtTime + ":" + Shft_EndTime + "'";
                                    CommandText = CommandText + ",WorkHoursInMins =N'" + (dtmTotalWorkingHours.Hour * 60 + dtmTotalWorkingHours.Minute) + "'";
                                }

                            }
                            else // Weekly , Holiday - Default
                            {
                                // Week offs, holidays and any shift id of 0 or less clear the
                                // shift times and WorkHrs.
                                CommandText = CommandText + "Shift_StartTime = NULL,";
                                CommandText = CommandText + "Shift_EndTime = NULL,";
                                CommandText = CommandText + "WorkHrs = NULL";
                            }

                            DataTable dtExistingRecord = new DataTable();
                            // With overtime and a global status text, an employee eligible for
                            // both overtime and comp-off keeps the status already in
                            // TA_Tbl_OverTimeStatus for this record, or Pending when none exists;
                            // one eligible for only one gets gStrOverTimeStatus.
                            if (checkncalculateOT > 0 && gStrOverTimeStatus != string.Empty)
                            {
                                if (inOT_Eligible == "True" && InCompoffEligible == "True")
                                {
                                    str12 = "select * from TA_Tbl_OverTimeStatus where Process_RecID=" + inProcess_Rec_ID;

                                    dtExistingRecord = objDatafunction.ExeQuery(str12, "TA_Tbl_OverTimeStatus");
                                    if (dtExistingRecord.Rows.Count > 0)
                                    {
                                        // The subquery copies the stored status into the row as
                                        // part of the same UPDATE.
                                        CommandText = CommandText + ",OvertimeStatus = (select OverTimeStatus from TA_Tbl_OverTimeStatus where Process_RecID=" + inProcess_Rec_ID + ")";
                                    }
                                    else
                                    {
                                        CommandText = CommandText + ",OvertimeStatus =N'Pending'";
                                    }
                                }
                                else if (inOT_Eligible == "True" || InCompoffEligible == "True")
                                {
                                    CommandText = CommandText + ",OvertimeStatus =N'" + Convert.ToString(gStrOverTimeStatus).Replace("'", "''") + "'";
                                }
                            }
                            else if (inOT_Eligible == "True" && InCompoffEligible == "True")
                            {
                                // Without overtime, or with no global status text, the
                                // both-eligible case still keeps an existing status or sets
                                // Pending, a single eligibility clears the status, and no
                                // eligibility leaves the column as it was.
                                str12 = "select * from TA_Tbl_OverTimeStatus where Process_RecID=" + inProcess_Rec_ID;

                                dtExistingRecord = objDatafunction.ExeQuery(str12, "TA_Tbl_OverTimeStatus");
                                if (dtExistingRecord.Rows.Count > 0)
                                {
                                    CommandText = CommandText + ",OvertimeStatus = (select OverTimeStatus from TA_Tbl_OverTimeStatus where Process_RecID=" + inProcess_Rec_ID + ")";
                                }
                                else
                                {
                                    CommandText = CommandText + ",OvertimeStatus =N'Pending'";
                                }
                            }
                            else if (inOT_Eligible == "True" || InCompoffEligible == "True")
                            {
                                CommandText = CommandText + ",OvertimeStatus =NULL";
                            }

                            // Early entry and late exit flags are set only on a working shift day;
                            // other days write zeros.
                            if (shiftid != -1 && HolidayDay != "Y") // Non Wkoff & Non holiday..
                            {
                                if (tempFinalIn != "")
                                {
                                    // The flag compares the first in with strflag, the effective
                                    // start, while EarlyInmins and EarlyInHrs were measured
                                    // against the shift start.
                                    if (DateTime.Parse(strflag) > DateTime.Parse(tempFinalIn))
                                    {
                                        CommandText = CommandText + ",EarlyEntry = 1";
                                        CommandText = CommandText + ",EarlyInmins = " + (dblEarlyInMins > 0 ? dblEarlyInMins : 0);
                                        CommandText = CommandText + ",EarlyInHrs =N'" + tempIn + "'";
                                    }
                                    else
                                    {
                                        CommandText = CommandText + ",EarlyEntry = 0";
                                        CommandText = CommandText + ",EarlyInmins = 0";
                                        CommandText = CommandText + ",EarlyInHrs =N'00:00'";
                                    }
                                }
                                else
                                {
                                    CommandText = CommandText + ",EarlyEntry = 0";
                                    CommandText = CommandText + ",EarlyInmins = 0";
                                    CommandText = CommandText + ",EarlyInHrs =N'00:00'";
                                }
                                // The LateExit flag follows dblLateExitMins, time past the
                                // shift-out time or extra over expected hours, while the minutes
                                // and hours written come from the value measured past strflag1.
                                if (dblLateExitMins > 0)
                                {
                                    CommandText = CommandText + ",LateExit = 1";
                                    CommandText = CommandText + ",lateExitMins =" + (shiftFinalExitLate > 0 ? shiftFinalExitLate : 0);
                                    CommandText = CommandText + ",lateExitHours =N'" + tempOut + "'";
                                }
                                else
                                {
                                    CommandText = CommandText + ",LateExit = 0";
                                    CommandText = CommandText + ",lateExitMins =0";
                                    CommandText = CommandText + ",lateExitHours =N'00:00'";
                                }
                            }
                            else
                            {
                                CommandText = CommandText + ",LateExit = 0,EarlyEntry = 0";
                                CommandText = CommandText + ",lateExitMins =0";
                                CommandText = CommandText + ",lateExitHours =0";
                                CommandText = CommandText + ",EarlyInmins = 0";
                                CommandText = CommandText + ",EarlyInHrs =N'00:00'";
                            }

                            // TotalDays is 1, or 0.5 after a half-day leave; ProcessFlag is set to
                            // 1 and the WHERE clause targets only this record.
                            CommandText = CommandText + ",HrsLess =N'" + HrsLess + "',HrsExtra =N'" + hrsExtra + "',ExtraMins = " + (OverTimeMins > 0 ? OverTimeMins : 0) +
                                       ",OtMins = " + (checkncalculateOT > 0 ? checkncalculateOT : 0) + ",TotalDays = " + (LeaveAppliedDays > 0 ? LeaveAppliedDays : 0) + ",LeaveCode =N'" + strLeaveCode.Replace("'", "''") + "',ProcessFlag = 1 ";
                            CommandText = CommandText + ",LessHoursInMins =N'" + ((CalculatedValueMins > 0) ? CalculatedValueMins : 0) + "'";

                            CommandText = CommandText + "WHERE Process_Rec_ID = " + inProcess_Rec_ID;
                            if (CommandText != string.Empty)
                            {
                                OleDbParameter objParam10 = new OleDbParameter("@UpdateQuery", CommandText);
                                OleDbParameter[] parameters5 = { objParam10 };
                                objDatafunction.SP_Execute(parameters5, "Proc_Ta_UpdateProcessedDataForService");
                            }

                        }
                        catch (Exception Ex)
                        {
                            // A failure here is logged with the full exception and ends the
                            // record.
                            WriteErrorToEventLog("DataProcess", "function : NonFlexibleHoursCalculation(UPDATE TA_Tbl_ProcessedData1); ProcessRecID : " + inProcess_Rec_ID + "; EmployeeId : " + inEmployee_Id + "; Date : " + inDate + "; Error : " + Ex.ToString());
                            return;
                        }
                    }
                    else
                    {
                        // Only one punch exists; this path writes the punch, late-in, presence
                        // codes and flags but no worked, break or lunch time.
                        try
                        {
                            bool isNightShift = false;
                            string strInTime = string.Empty;
                            string strOutTime = string.Empty;
                            DateTime dtmLastOUtComCL = new DateTime();
                            DateTime dtmFirstInComCL = new DateTime();
                            // Shift start and end are needed only on a working shift that is not a
                            // holiday; a PM start with an AM end puts the end on the next day, and
                            // a 24-hour shift adds another day.
                            if (shiftid != -1 && shiftid != 0 && HolidayDay != "Y")
                            {

                                string strTemp1_FirstHalf = fromdateTemp + " " + strRestrictedStartTime;
                                dtmFirstInComCL = DateTime.Parse(strTemp1_FirstHalf);
                                string strTemp2_FirstHalf = fromdateTemp + " " + strRestrictedEndTime;
                                dtmLastOUtComCL = DateTime.Parse(strTemp2_FirstHalf);
                                strInTime = dtmFirstInComCL.ToString("hh:mm:ss tt");
                                strOutTime = dtmLastOUtComCL.ToString("hh:mm:ss tt");
                                if (strInTime.Substring(9, 2) == "PM" && strOutTime.Substring(9, 2) == "AM")
                                {
                                    isNightShift = true;
                                    dtmLastOUtComCL = dtmLastOUtComCL.AddDays(1);
                                }

                                if (is24HrsShift)
                                {
                                    dtmLastOUtComCL = dtmLastOUtComCL.AddDays(1);
                                }
                                // With an in punch but no out punch, late-in comes from
                                // CalculateLateEntry, which gets the shift start, grace in and
                                // second-half start along with the punch.
                                if (tempFirstIn && !tempLastOut)
                                {
                                    TimeSpan timespanLateIn = new TimeSpan();
                                    if (tempFinalIn == string.Empty)
                                    {
                                        tempFinalIn = inInTime;
                                    }
                                    timespanLateIn = CalculateLateEntry(inEmployee_Code_Id, dtmTClinDate, strRestrictedStartTime, strBreakStartTime, strLunchEndTime, EmpinTime, tempFinalFirstIn, fromdateTemp);
                                    LateInMins = double.Parse(Convert.ToString(timespanLateIn.TotalMinutes));
                                    LateIn = GetTotalHours(timespanLateIn);
                                }
                            }
                            string CMDText = string.Empty;

                            // The UPDATE grows piece by piece. A missing in clears in time,
                            // late-in, in date and in punch; a missing out clears out time,
                            // early-out, extra time, OtMins, normal, week-off and holiday
                            // overtime, and OvertimeStatus.
                            CMDText = "UPDATE TA_Tbl_ProcessedData SET Shift_Id = " + shiftid;

                            if (tempFinalIn == string.Empty)
                            {
                                CMDText = CMDText + ",InTime = NULL,LateIn='00:00',LateInMins=0";
                                CMDText = CMDText + " ,Indate=NULL";
                                CMDText = CMDText + " ,Inpunch=NULL";
                            }
                            else
                            {
                                CMDText = CMDText + ",InTime = '" + tempFinalIn + "',LateIn = '" + LateIn + "',LateInMins = " + ((LateInMins > 0 ? LateInMins : 0));
                                CMDText = CMDText + " ,Indate='" + tempIndate + "'";
                                CMDText = CMDText + " ,Inpunch='" + Convert.ToString(tempFirstInPunch).Replace("'", "''") + "' ";
                            }
                            if (tempFinalOut == string.Empty)
                            {
                                CMDText = CMDText + ",OutTime = NULL,EarlyOut='00:00',EarlyOutMins=0,HrsExtra='00:00',ExtraMins=0,OtMins=0,OvertimeStatus=NULL,NormOT='00:00',OffOT='00:00',HolOT='00:00'";
                                CMDText = CMDText + " ,Outdate=NULL";
                                CMDText = CMDText + " ,Outpunch=NULL";
                            }
                            else
                            {
                                CMDText = CMDText + ",OutTime = '" + tempFinalOut + "'";
                                CMDText = CMDText + " ,Outdate='" + tempOutdate + "'";
                                CMDText = CMDText + " ,Outpunch='" + Convert.ToString(tempLastOutPunch).Replace("'", "''") + "'";
                            }

                            // As on the two-punch path, a PM start with an AM first-half end is a
                            // mid shift and puts the first-half end on the next day.
                            bool isMidShift = false;
                            DateTime spanShiftStart = new DateTime();
                            string strShiftFirstInTime = fromdateTemp + " " + strLunchStartTime;
                            spanShiftStart = DateTime.Parse(strShiftFirstInTime);
                            DateTime spanFirstEmpInTime = new DateTime();
                            string strSpanFirstInTime = fromdateTemp + " " + strRestrictedStartTime;
                            spanFirstEmpInTime = DateTime.Parse(strSpanFirstInTime);
                            string t1 = spanFirstEmpInTime.ToString("hh:mm:ss tt");
                            if (t1.Substring(t1.Length - 2, 2) == "PM" && strLunchStartTime.Substring(strLunchStartTime.Length - 2, 2) == "AM")
                            {
                                isMidShift = true;
                                spanShiftStart = spanShiftStart.AddDays(1);
                            }
                            //Check Leave On EndTime
                            if (shiftid != -1)
                            {
                                // Each half is decided from the punch that exists: the first half
                                // from the in punch, the second from the out punch. The half
                                // without a punch keeps its earlier code, Absent unless leave,
                                // holiday or week off set it.
                                if (strLeaveDay != "Full Day")
                                {
                                    if (tempFinalIn != string.Empty && strLunchStartTime != "")
                                    {
                                        // Times of day are compared as on the two-punch path: an
                                        // in before the first-half end makes the first half
                                        // Present.
                                        DateTime dtmtemp = DateTime.Parse(tempFirstInTime);
                                        dtmtemp = DateTime.Parse(dtmtemp.ToShortTimeString());
                                        DateTime dtmshiftendtime = DateTime.Parse(strLunchStartTime);
                                        TimeSpan TimespanFnLeave = dtmtemp.Subtract(DateTime.Parse(dtmshiftendtime.ToShortTimeString()));
                                        if (isNightShift)
                                        {
                                            if (tempFirstInTime.Substring(tempFirstInTime.Length - 2, 2) == "PM" && strLunchStartTime.Substring(strLunchStartTime.Length - 2, 2) == "AM")
                                            {
                                                dtmtemp = DateTime.Parse(tempFirstInTime);
                                                dtmtemp = DateTime.Parse(dtmtemp.ToShortTimeString());
                                                dtmshiftendtime = DateTime.Parse(strLunchStartTime);
                                                dtmshiftendtime = dtmshiftendtime.AddDays(1);
                                                TimespanFnLeave = dtmtemp.Subtract(DateTime.Parse(dtmshiftendtime.ToShortTimeString()));
                                                FNAttCode = TimespanFnLeave.TotalMinutes > 0 ? "Present" : "Absent";
                                            }
                                            else if (isMidShift)
                                            {
                                                FNAttCode = DateTime.Parse(tempFirstInTime) >= spanFirstEmpInTime && DateTime.Parse(tempFirstInTime) <= spanShiftStart ? "Present" : "Absent";
                                            }
                                            else
                                            {
                                                FNAttCode = TimespanFnLeave.TotalMinutes < 0 ? "Present" : "Absent";
                                            }
                                        }
                                        else
                                        {
                                            FNAttCode = TimespanFnLeave.TotalMinutes < 0 ? "Present" : "Absent";
                                        }
                                    }
                                    // An out after the second-half start makes the second half
                                    // Present; on a night shift an AM second-half start is placed
                                    // on the next day.
                                    if (tempFinalOut != string.Empty && strLunchEndTime != string.Empty)
                                    {
                                        if (isNightShift)
                                        {
                                            if (strLunchEndTime.Substring(strLunchEndTime.Length - 2, 2) == "AM")
                                            {
                                                DateTime dtmtemp = Convert.ToDateTime(tempLastOutTime);
                                                DateTime dtmfinalshift2start = dtmTClinDate.AddDays(1);
                                                TimeSpan TS = dtmtemp.Subtract(Convert.ToDateTime(dtmfinalshift2start.ToString("yyyy-MM-dd") + " " + strLunchEndTime));
                                                ANAttCode = TS.TotalMinutes > 0 ? "Present" : "Absent";
                                            }
                                            else
                                            {
                                                DateTime dtmtemp = Convert.ToDateTime(tempLastOutTime);
                                                TimeSpan TS = dtmtemp.Subtract(Convert.ToDateTime(dtmTClinDate.ToString("yyyy-MM-dd") + " " + strLunchEndTime));
                                                ANAttCode = TS.TotalMinutes > 0 ? "Present" : "Absent";
                                            }
                                        }
                                        else
                                        {
                                            DateTime dtmtemp = Convert.ToDateTime(tempLastOutTime);
                                            TimeSpan TS = dtmtemp.Subtract(Convert.ToDateTime(dtmTClinDate.ToString("yyyy-MM-dd") + " " + strLunchEndTime));
                                            ANAttCode = TS.TotalMinutes > 0 ? "Present" : "Absent";
                                        }


                                    }
                                }
                            }
                            else if (shiftid == -1)
                            {
                                // A weekly off overrides the punch-based codes.
                                FNAttCode = "Weekly Off";
                                ANAttCode = "Weekly Off";
                                strAttendance = "Weekly Off";
                            }

                            // A holiday overrides them in turn, so holiday wins over week off.
                            if (HolidayDay == "Y")
                            {
                                FNAttCode = "Holiday";
                                ANAttCode = "Holiday";
                                strAttendance = "Holiday";
                            }

                            // Leave is applied again from the first leave row, with strLeaveDay
                            // and strLeaveCategory from the last row read earlier. Half-day leave
                            // puts the leave type or category on its half and counts 0.5 days;
                            // full-day leave counts 1 day and keeps the codes set by the leave
                            // loop.
                            if (dtfleave.Rows.Count > 0 && strLeaveCategory != string.Empty)
                            {
                                if (strLeaveCategory == "Leave")
                                {
                                    if (dtfleave.Rows[0]["LeaveType_id"] != DBNull.Value)
                                    {
                                        if (int.Parse(dtfleave.Rows[0]["LeaveType_id"].ToString()) > 0)
                                        {
                                            strLeaveType = GetLeaveType(int.Parse(dtfleave.Rows[0]["LeaveType_id"].ToString()));
                                            if (strLeaveType != string.Empty)
                                            {
                                                if (strLeaveDay != null)
                                                {
                                                    switch (strLeaveDay)
                                                    {
                                                        case "Full Day":
                                                            LeaveAppliedDays = 1;
                                                            break;
                                                        case "First Session":
                                                            FNAttCode = strLeaveType;
                                                            LeaveAppliedDays = 0.5;
                                                            break;
                                                        case "Second Session":
                                                            ANAttCode = strLeaveType;
                                                            LeaveAppliedDays = 0.5;
                                                            break;
                                                    }
                                                }
                                                strAttendance = strLeaveType;
                                            }
                                        }
                                        else
                                        {
                                            if (strLeaveDay == "Full Day")
                                            {
                                                LeaveAppliedDays = 1;
                                            }
                                            strAttendance = Convert.ToString(dtfleave.Rows[0]["Type"]);
                                        }
                                    }
                                }
                                else
                                {
                                    strAttendance = strLeaveCategory;
                                    if (strLeaveDay != null)
                                    {
                                        switch (strLeaveDay)
                                        {
                                            case "Full Day":
                                                LeaveAppliedDays = 1;
                                                break;
                                            case "First Session":
                                                FNAttCode = strLeaveCategory;
                                                LeaveAppliedDays = 0.5;
                                                break;
                                            case "Second Session":
                                                ANAttCode = strLeaveCategory;
                                                LeaveAppliedDays = 0.5;
                                                break;
                                        }
                                    }
                                }
                            }

                            TimeSpan shiftStartInEarly = new TimeSpan();
                            TimeSpan shiftStartOutLate = new TimeSpan();
                            // Early entry is measured against the shift start and late exit
                            // against the shift end, both parsed as times, only on a working shift
                            // day without full-day leave.
                            if (tempFinalIn != "" && shiftid != -1 && HolidayDay != "Y" && strLeaveDay != "Full Day" && DateTime.Parse(strRestrictedStartTime) > DateTime.Parse(tempFinalIn))
                            {
                                shiftStartInEarly = DateTime.Parse(strRestrictedStartTime).Subtract(DateTime.Parse(tempFinalIn));
                                dblEarlyInMins = double.Parse(Convert.ToString(shiftStartInEarly.TotalMinutes));
                                tempIn = GetTotalHours(shiftStartInEarly);
                            }

                            if (tempFinalOut != "" && shiftid != -1 && HolidayDay != "Y" && strLeaveDay != "Full Day" && DateTime.Parse(strRestrictedEndTime) < DateTime.Parse(tempFinalOut))
                            {
                                shiftStartOutLate = DateTime.Parse(tempFinalOut).Subtract(DateTime.Parse(strRestrictedEndTime));
                                shiftFinalExitLate = double.Parse(Convert.ToString(shiftStartOutLate.TotalMinutes));
                                tempOut = GetTotalHours(shiftStartOutLate);
                            }

                            // With a punch the status is cleared, and a BL record has
                            // ResetBonusLeave called.
                            if (tempFinalIn != string.Empty || tempFinalOut != string.Empty)
                            {
                                if (inStatus == "BL")
                                {
                                    ResetBonusLeave(inEmployee_Code_Id, dtmTClinDate);
                                }
                                CMDText = CMDText + ",Status = NULL";
                            }

                            if (tempFinalIn == string.Empty && tempFinalOut == string.Empty)
                            {
                                if (inStatus == "BL")
                                {
                                    if (intempholiday != 0)
                                    {
                                        CMDText = CMDText + ",Attendance =N'Holiday',FNAttendanceCode =N'Holiday',ANAttendanceCode =N'Holiday',Status = NULL";
                                        ResetBonusLeave(inEmployee_Code_Id, dtmTClinDate);
                                    }
                                    else if (shiftid == -1)
                                    {
                                        CMDText = CMDText + ",Attendance =N'Weekly Off',FNAttendanceCode =N'Weekly Off',ANAttendanceCode =N'Weekly Off',Status = NULL";
                                        ResetBonusLeave(inEmployee_Code_Id, dtmTClinDate);
                                    }
                                    else if (dtfleave.Rows.Count > 0)
                                    {
                                        if (strLeaveCategory != string.Empty)
                                        {
                                            if (strLeaveCategory == "Leave")
                                            {
                                                if (dtfleave.Rows[0]["LeaveType_id"] != DBNull.Value && int.Parse(dtfleave.Rows[0]["LeaveType_id"].ToString()) > 0)
                                                {
                                                    strLeaveType = GetLeaveType(int.Parse(dtfleave.Rows[0]["LeaveType_id"].ToString()));
                                                    if (strLeaveType != string.Empty)
                                                    {
                                                        if (strLeaveDay != null)
                                                        {
                                                            switch (strLeaveDay)
                                                            {
                                                                case "Full Day":
                                                                    LeaveAppliedDays = 1;
                                                                    break;
                                                                case "First Session":
                                                                    FNAttCode = strLeaveType;
                                                                    LeaveAppliedDays = 0.5;
                                                                    break;
                                                                case "Second Session":
                                                                    ANAttCode = strLeaveType;
                                                                    LeaveAppliedDays = 0.5;
                                                                    break;
                                                            }
                                                        }
                                                        strAttendance = strLeaveType;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                strAttendance = strLeaveCategory;
                                                if (strLeaveDay != null)
                                                {
                                                    switch (strLeaveDay)
                                                    {
                                                        case "Full Day":
                                                            LeaveAppliedDays = 1;
                                                            break;
                                                        case "First Session":
                                                            FNAttCode = strLeaveCategory;
                                                            LeaveAppliedDays = 0.5;
                                                            break;
                                                        case "Second Session":
                                                            ANAttCode = strLeaveCategory;
                                                            LeaveAppliedDays = 0.5;
                                                            break;
                                                    }
                                                }
                                            }
                                        }
                                        CMDText = CMDText + ",Attendance =N'" + strAttendance.Replace("'", "''") + "',LeaveCode = N'" + strLeaveCode.Replace("'", "''") +
                                            "',Status = NULL  , FNAttendanceCode= N'" + FNAttCode.Replace("'", "''") + "' ,ANAttendanceCode=N'" + ANAttCode.Replace("'", "''") + "'";
                                        ResetBonusLeave(inEmployee_Code_Id, dtmTClinDate);
                                    }
                                }
                                else
                                {
                                    CMDText = CMDText + " ,FNAttendanceCode=N'" + FNAttCode.Replace("'", "''") + "' ,ANAttendanceCode=N'" + ANAttCode.Replace("'", "''") + "'";
                                }
                            }
                            else
                            {
                                // A straight working shift with a punch has both halves Present
                                // before the codes are written.
                                if (isStraightShift)
                                {
                                    if (tempFinalIn != "" || tempFinalOut != "")
                                    {
                                        FNAttCode = "Present";
                                        ANAttCode = "Present";
                                    }
                                }
                                CMDText = CMDText + " ,FNAttendanceCode=N'" + FNAttCode.Replace("'", "''") + "' ,ANAttendanceCode=N'" + ANAttCode.Replace("'", "''") + "'";
                            }

                            // Flags and shift times are written only on a working shift day. A
                            // missing in punch sets only EarlyEntry to 0, and a missing out punch
                            // leaves the late-exit columns as they were.
                            if (shiftid != -1 && HolidayDay != "Y")
                            {
                                if (tempFinalIn != "")
                                {
                                    if (DateTime.Parse(strRestrictedStartTime) > DateTime.Parse(tempFinalIn))
                                    {
                                        CMDText = CMDText + ",EarlyEntry = 1";
                                        CMDText = CMDText + ",EarlyInmins = " + (dblEarlyInMins > 0 ? dblEarlyInMins : 0);
                                        CMDText = CMDText + ",EarlyInHrs = '" + tempIn + "'";
                                    }
                                    else
                                    {
                                        CMDText = CMDText + ",EarlyEntry = 0";
                                        CMDText = CMDText + ",EarlyInmins = 0";
                                        CMDText = CMDText + ",EarlyInHrs = '00:00'";
                                    }
                                }
                                else
                                {
                                    CMDText = CMDText + ",EarlyEntry = 0";
                                }
                                if (tempFinalOut != "")
                                {
                                    if (DateTime.Parse(strRestrictedEndTime) < DateTime.Parse(tempFinalOut))
                                    {
                                        CMDText = CMDText + ",LateExit = 1";
                                        CMDText = CMDText + ",lateExitMins =" + (shiftFinalExitLate > 0 ? shiftFinalExitLate : 0);
                                        CMDText = CMDText + ",LateExitHours = '" + tempOut + "'";
                                    }
                                    else
                                    {
                                        CMDText = CMDText + ",LateExit = 0";
                                        CMDText = CMDText + ",lateExitMins = 0";
                                        CMDText = CMDText + ",LateExitHours = '00:00'";
                                    }
                                }

                                // strInTime and strOutTime stay empty unless the shift block above
                                // ran, so shift times are written only then.
                                if (strInTime != "")
                                {
                                    CMDText = CMDText + ",Shift_StartTime = '" + DateTime.Parse(strInTime).ToString("hh:mm tt") + "'";
                                }

                                if (strOutTime != "")
                                {
                                    CMDText = CMDText + ",Shift_EndTime = '" + DateTime.Parse(strOutTime).ToString("hh:mm tt") + "'";
                                }
                            }
                            else
                            {
                                CMDText = CMDText + ",LateExit = 0,EarlyEntry = 0";
                                CMDText = CMDText + ",Shift_StartTime = NULL";
                                CMDText = CMDText + ",Shift_EndTime = NULL";
                            }

                            // A one-punch day records no worked, break or lunch time, HrsWork is
                            // NULL and TotalDays follows any leave.
                            CMDText = CMDText + ",BreakHrs = '00:00'";
                            CMDText = CMDText + ",LunchHrs = '00:00'";
                            CMDText = CMDText + ",HoursWorkInMins = '0'";
                            CMDText = CMDText + ",BreakHrsInMins = '0'";
                            CMDText = CMDText + ",LunchHrsInMins = '0'";
                            CMDText = CMDText + ",YearSettingId = '" + intYearsettingId + "'";
                            CMDText = CMDText + ",HrsWork = NULL,TotalDays = " + (LeaveAppliedDays > 0 ? LeaveAppliedDays : 0);
                            CMDText = CMDText + ",ProcessFlag = 1 " + "WHERE Process_Rec_ID = " + inProcess_Rec_ID;
                            if (CMDText != string.Empty)
                            {
                                // The statement goes through the same procedure as on the
                                // two-punch path.
                                OleDbParameter objParam11 = new OleDbParameter("@UpdateQuery", CMDText);
                                OleDbParameter[] parameters6 = { objParam11 };
                                objDatafunction.SP_Execute(parameters6, "Proc_Ta_UpdateProcessedDataForService");
                            }


                        }
                        catch (Exception Ex)
                        {
                            WriteErrorToEventLog("DataProcess", "function : NonFlexibleHoursCalculation(UPDATE TA_Tbl_ProcessedData2); ProcessRecID : " + inProcess_Rec_ID + "; EmployeeId : " + inEmployee_Id + "; Date : " + inDate + "; Error : " + Ex.ToString());
                            return;
                        }
                    }

                    // For this package identifier, attendance is also written through
                    // UpdateAttendance_NordaNix.
                    if (strPackageID != null && strPackageID.Length > 0 && Convert.ToString(strPackageID[0]) != "" && Convert.ToString(strPackageID[0]) == "155")
                    {
                        UpdateAttendance_NordaNix(inEmployee_Code_Id, dtmTClinDate, 4, FNAttCode, ANAttCode, tempFinalIn, tempFinalOut, shiftid);
                    }
                    // Runs for every date with a punch, after the row has been updated.
                    UpdateAttendanceLateIn(inEmployee_Code_Id, dtmTClinDate, gintCompanyId);

                }
                else
                {
                    // Without punches the day-type, leave and shift context goes to
                    // UpdateAttendance_PunchesNotAvailed; strLeaveCode is still empty and
                    // breakHalfday still false at this point.
                    UpdateAttendance_PunchesNotAvailed(inProcess_Rec_ID, inEmployee_Id, inEmployee_Code_Id, inDate, breakHalfday,
                        intYearsettingId, shiftid, dtmTClinDate, TimeCheck_dt_Shift,
                        dtmTotalWorkingHours, TotalshiftHrs, intAddWeekOff, intempholiday, dtfleave, 0, 0, strLeaveCode, strLeaveCategory);

                    // The package 155 write also runs here, with empty punch times and the codes
                    // from the holiday, week-off and leave steps.
                    if (strPackageID != null && strPackageID.Length > 0 && Convert.ToString(strPackageID[0]) != "" && Convert.ToString(strPackageID[0]) == "155")
                    {
                        UpdateAttendance_NordaNix(inEmployee_Code_Id, dtmTClinDate, 4, FNAttCode, ANAttCode, tempFinalIn, tempFinalOut, shiftid);
                    }
                }
                // Runs after every path that did not return early.
                UpdateAttendanceAsAbsentOnOffAndHolidayDates(inEmployee_Code_Id, dtmTClinDate, gintCompanyId);

            }
            catch (Exception Ex)
            {
                // Single quotes are stripped from the message before it goes to
                // Proc_Ta_SkipErroredDataForService with the record id; the full exception then
                // goes to the event log.
                string strErrmsg = Ex.Message.ToString().Replace("'", "");
                OleDbParameter paramProcessRecID = new OleDbParameter("@Process_Rec_ID", inProcess_Rec_ID);
                OleDbParameter paramErrorMessage = new OleDbParameter("@errorMessage", strErrmsg);
                OleDbParameter[] Parameters = { paramProcessRecID, paramErrorMessage };
                objDatafunction.SP_Execute(Parameters, "Proc_Ta_SkipErroredDataForService");
                WriteErrorToEventLog("DataProcess", "function : NonFlexibleHoursCalculation(); ProcessRecID : " + inProcess_Rec_ID + "; EmployeeId : " + inEmployee_Id + "; Date : " + inDate + "; Error : " + Ex.ToString());
                return;
            }
        }
    }
}
