/*
 * Works out one employee's attendance for one date on a flexible-hours shift and stores it in the
 * TA_Tbl_ProcessedData row with the given process record id. The method first collects the inputs
 * it needs: the year setting, the shift, whether the day is a holiday, the shift's settings row,
 * any leave, and the first-in and last-out punches. With both punches it computes late arrival,
 * early departure, late exit, required and worked minutes and overtime. It then builds one UPDATE
 * statement and passes it as the only parameter to a stored procedure. With just one punch it
 * records the day as absent (or as weekly off or holiday) and stores the punch it has. With no
 * punches it hands its state to UpdateAttendance_PunchesNotAvailed. Each stage has its own
 * try/catch that writes to the event log, and it reads the shared members strLeaveDay,
 * objDatafunction, gStrOverTimeStatus and gintCompanyId.
 */
using System;
using System.ServiceProcess;
using System.Data.OleDb;
using System.Data;

namespace TimecheckDataProcess
{
    public partial class TimeCheckDataProcessService : ServiceBase
    {
        /// <summary>
        /// The four eligibility and option flags (inOT_Eligible, InCompoffEligible, inIsOTRoundOff,
        /// inIsHalfDayAttendance) are compared with the exact text "True". lateEntryCalc and
        /// earlyOutCalc turn on their calculations only when equal to 1, while EarlyEntryCalc and
        /// lateExitCalc are only copied into the EarlyEntry and LateExit columns.
        /// inShftWeekOffOverTime and inShftHolyOverTime are multipliers applied to worked minutes,
        /// and inStatus "BL" triggers ResetBonusLeave.
        /// </summary>
        private void FlexibleHoursCalculation(long inProcess_Rec_ID, int inEmployee_Id, string inEmployee_Code_Id, string inDate, string inInTime, string inOT_Eligible, string inStatus, double inShftWeekOffOverTime, double inShftHolyOverTime, string inHolidayOnWeeklyOff, long inShiftSettingsId, string inIsOTRoundOff, string inIsHalfDayAttendance, string levelId, string InCompoffEligible, int lateEntryCalc, int earlyOutCalc, int EarlyEntryCalc, int lateExitCalc)
        {
            // This outer handler catches whatever the stage handlers do not, logs it with the
            // record and date, and swallows it, so the caller simply moves on to its next record
            // with nothing written for this one.
            try
            {
                bool blnFirstIn = false;
                bool blnLastOut = false;
                bool blnShiftisTwentyFour = false;

                string strInTime = string.Empty;
                // The whole-day code goes to the Attendance column only in the one-punch update;
                // the two-punch update writes the literal 'Present' there instead.
                string strDayAttendance = string.Empty;
                // strAttendance is the forenoon (FNAttendanceCode) value and
                // strAfternoonAttendance the afternoon (ANAttendanceCode) value; both start as
                // Absent until holiday, leave or presence replaces them.
                string strAttendance = "Absent";
                string strAfternoonAttendance = "Absent";
                string strFirstHalfEndTime = string.Empty;
                string strSecondHalfStartTime = string.Empty;
                // These half-day durations stay "00:00" when the shift column is null or empty,
                // which TimeSpan.Parse later reads as zero minutes.
                string strFirstHalfWorkingHours = "00:00";
                string strSecondHalfWorkingHours = "00:00";
                int intYearSettingId = 0;
                string strLeaveCode = string.Empty;
                DateTime dtmCurDate = default(DateTime);
                // A date that cannot be parsed throws into the outer handler, so no row is updated
                // for this record.
                dtmCurDate = DateTime.Parse(inDate);

                intYearSettingId = GetYearSettingId(dtmCurDate);
                int intShift_id = 0;
                // A shift id of -1 is handled everywhere below as a weekly off, a positive id as a
                // working shift, and 0 as neither, so no working-day or off-day calculation runs
                // for it.
                intShift_id = GetShiftId(inEmployee_Id, dtmCurDate, inEmployee_Code_Id);

                CheckAdditionalWeekOff(dtmCurDate, inEmployee_Code_Id);

                DataTable dtbl = new DataTable();
                DateTime SHIFT_TIME = default(DateTime);
                string min_working_hours = "00:00";
                bool blntotalworkinghours = false;
                string checkattendance = string.Empty;
                // checkattendance is the yyyy-MM-dd key used for punch lookups and for building
                // every shift DateTime. The temporary-weekday step can move it one day forward for
                // an overnight shift, and from then on every later date built from it points to
                // the next day.
                checkattendance = dtmCurDate.ToString("yyyy-MM-dd");
                int checkHolidayCount = 0;
                try
                {
                    // Any nonzero count makes both halves Holiday. If the check throws, the error
                    // is logged and the day is treated as a normal day, because the count stays 0.
                    checkHolidayCount = CheckHoliday(checkattendance, inEmployee_Id);
                    if (checkHolidayCount != 0)
                    {
                        strAfternoonAttendance = "Holiday";
                        strAttendance = "Holiday";
                    }
                }
                catch (Exception ex)
                {
                    WriteErrorToEventLog("DataProcess", "function : FlexibleHoursCalculation(Holiday); ProcessRecID : " + inProcess_Rec_ID + "; EmployeeId : " + inEmployee_Id + "; Date : " + inDate + "; Error : " + ex.ToString());
                }

                try
                {
                    // The shift row is always fetched, but total hours and the 24-hour flag are
                    // read from it only on a non-holiday with a real shift. Otherwise SHIFT_TIME
                    // stays default(DateTime), whose TimeOfDay is zero.
                    dtbl = GettingShiftDetailsUsingShiftId(intShift_id);
                    if ((checkHolidayCount == 0) && (intShift_id != -1) && (dtbl.Rows.Count > 0))
                    {
                        if (dtbl.Rows[0]["Shift_TotalWorkingHours"] != System.DBNull.Value && System.Convert.ToString(dtbl.Rows[0]["Shift_TotalWorkingHours"]) != string.Empty)
                        {
                            // Only the time of day of this value is used later, as the shift's
                            // required duration; for example, a stored "08:00" gives 480 required
                            // minutes.
                            SHIFT_TIME = System.Convert.ToDateTime(dtbl.Rows[0]["Shift_TotalWorkingHours"]);
                        }
                        if (dtbl.Rows[0]["24HrsShift"] != System.DBNull.Value && dtbl.Rows[0]["24HrsShift"].ToString() != string.Empty)
                        {
                            blnShiftisTwentyFour = System.Convert.ToBoolean(dtbl.Rows[0]["24HrsShift"]);
                        }
                    }
                }
                catch (Exception ex)
                {
                    WriteErrorToEventLog("DataProcess", "function : FlexibleHoursCalculation(Shift); ProcessRecID : " + inProcess_Rec_ID + "; EmployeeId : " + inEmployee_Id + "; Date : " + inDate + "; Error : " + ex.ToString());
                    // A failure here ends the method before any update, so the processed row keeps
                    // whatever it held before.
                    return;
                }
                // Applying Leave
                strLeaveDay = "";
                // FNLeaveType holds the leave category and ANLeaveType the specific leave type
                // name. Both keep the values of the last leave row processed, as does the shared
                // strLeaveDay, which CheckLeave sets to "Full Day", "First Session" or "Second
                // Session".
                string FNLeaveType = string.Empty;
                string ANLeaveType = string.Empty;
                DataTable dt_LeaveDetails = new DataTable();
                try
                {
                    // Every leave row for the employee and date is applied in turn. Because each
                    // row sets only the halves its sessions cover, a first-half row and a
                    // second-half row together can fill both codes.
                    dt_LeaveDetails = CheckLeaveAppliedorNot(inEmployee_Code_Id, dtmCurDate);

                    if (dt_LeaveDetails.Rows.Count > 0)
                    {
                        for (int j = 0; j < dt_LeaveDetails.Rows.Count; j++)
                        {
                            strLeaveDay = CheckLeave(dtmCurDate, dt_LeaveDetails.Rows[j]["Leave_FromDate"].ToString(), dt_LeaveDetails.Rows[j]["Leave_ToDate"].ToString(), dt_LeaveDetails.Rows[j]["Leave_SessionFrom"].ToString(), dt_LeaveDetails.Rows[j]["Leave_SessionTo"].ToString());
                            // A category of "Leave" means the code shown is the specific leave
                            // type looked up by LeaveType_id. Any other category text, including
                            // an empty one, is used as the code as it stands.
                            FNLeaveType = GetLeaveCategory(dt_LeaveDetails.Rows[j]["Type"].ToString());
                            if (FNLeaveType != string.Empty && FNLeaveType == "Leave")
                            {
                                // A LeaveType_id of zero or less leaves the codes untouched. A
                                // null or non-numeric id makes int.Parse throw, which aborts the
                                // method through the leave handler.
                                if (int.Parse(System.Convert.ToString(dt_LeaveDetails.Rows[j]["LeaveType_id"])) > 0)
                                {
                                    ANLeaveType = GetLeaveType(int.Parse(System.Convert.ToString(dt_LeaveDetails.Rows[j]["LeaveType_id"])));

                                    // Session values must match "First half" and "Second half"
                                    // exactly. A row running from Second half to First half
                                    // matches none of the three cases and changes no code.
                                    if (System.Convert.ToString(dt_LeaveDetails.Rows[j]["Leave_SessionFrom"]) == "First half" && System.Convert.ToString(dt_LeaveDetails.Rows[j]["Leave_SessionTo"]) == "Second half")
                                    {
                                        strAttendance = strAfternoonAttendance = ANLeaveType;
                                    }
                                    else if (System.Convert.ToString(dt_LeaveDetails.Rows[j]["Leave_SessionFrom"]) == "First half" && System.Convert.ToString(dt_LeaveDetails.Rows[j]["Leave_SessionTo"]) == "First half")
                                    {
                                        strAttendance = ANLeaveType;
                                    }
                                    else if (System.Convert.ToString(dt_LeaveDetails.Rows[j]["Leave_SessionFrom"]) == "Second half" && System.Convert.ToString(dt_LeaveDetails.Rows[j]["Leave_SessionTo"]) == "Second half")
                                    {
                                        strAfternoonAttendance = ANLeaveType;
                                    }
                                }
                            }
                            else if (System.Convert.ToString(dt_LeaveDetails.Rows[j]["Leave_SessionFrom"]) == "First half" && System.Convert.ToString(dt_LeaveDetails.Rows[j]["Leave_SessionTo"]) == "Second half")
                            {
                                strAttendance = strAfternoonAttendance = FNLeaveType;
                            }
                            else if (System.Convert.ToString(dt_LeaveDetails.Rows[j]["Leave_SessionFrom"]) == "First half" && System.Convert.ToString(dt_LeaveDetails.Rows[j]["Leave_SessionTo"]) == "First half")
                            {
                                strAttendance = FNLeaveType;
                            }
                            else if (System.Convert.ToString(dt_LeaveDetails.Rows[j]["Leave_SessionFrom"]) == "Second half" && System.Convert.ToString(dt_LeaveDetails.Rows[j]["Leave_SessionTo"]) == "Second half")
                            {
                                strAfternoonAttendance = FNLeaveType;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    WriteErrorToEventLog("DataProcess", "function : FlexibleHoursCalculation(Leave); ProcessRecID : " + inProcess_Rec_ID + "; EmployeeId : " + inEmployee_Id + "; Date : " + inDate + "; Error : " + ex.ToString());
                    // As with the shift step, a leave failure ends processing with nothing
                    // written.
                    return;
                }
                string strInTime1 = string.Empty;
                string strLateHours = "00:00";
                string strOutTime = string.Empty;
                string strEarlyleaveHours = "00:00";
                string strEarlyOutTime = string.Empty;
                string strLateoutHours = "00:00";
                // iNumberOfDays becomes TotalDays: 1 for a normal day and 0.5 when a one-session
                // leave applies.
                double iNumberOfDays = 1;

                double dblTotalHours = 0;
                // dblEarlyin holds the late-arrival minutes written to LateInMins, and dblLateout
                // holds the early-departure minutes written to EarlyOutMins.
                double dblEarlyin = 0;
                double dblLateout = 0;
                // This holds the minutes worked past the working end time, written to
                // LateExitMins.
                double dblLateExitMins = 0;
                string InPunch = "";
                string outPunch = "";
                // These hold the date part of each punch in the current culture's short date
                // format, and are written to Indate and Outdate.
                string strFirstInKey = string.Empty;
                string strLastOutKey = string.Empty;


                DateTime InTime = default(DateTime);
                DateTime OutTime = default(DateTime);
                // strEarlyExit is set to "Y" only on a holiday. It then suppresses late-in,
                // early-out and late-exit minutes and the before/after-shift overtime deductions.
                string strEarlyExit = "N";
                try
                {
                    // An empty string from GetFirstIn means there is no in punch. In that case
                    // InTime stays default(DateTime) and blnFirstIn stays false.
                    strInTime = GetFirstIn(inEmployee_Code_Id, checkattendance);
                    InPunch = GetFirstInPunchType(inEmployee_Code_Id, checkattendance);
                    if (strInTime != string.Empty)
                    {
                        InTime = DateTime.Parse(strInTime);
                        // This short-time text is what is written to the InTime column. It is also
                        // parsed again below, which drops any seconds from the punch.
                        strInTime1 = InTime.ToShortTimeString();
                        strFirstInKey = InTime.ToShortDateString();
                        blnFirstIn = true;
                    }
                }
                catch (Exception ex)
                {
                    WriteErrorToEventLog("DataProcess", "function : FlexibleHoursCalculation(GetFirstIn); ProcessRecID : " + inProcess_Rec_ID + "; EmployeeId : " + inEmployee_Id + "; Date : " + inDate + "; Error : " + ex.ToString());
                    return;
                }
                try
                {
                    // An empty result means there is no out punch, leaving OutTime at
                    // default(DateTime) and blnLastOut false.
                    strOutTime = GetLastOut(inEmployee_Code_Id, checkattendance, intShift_id);
                    outPunch = GetLastOutPunchType(inEmployee_Code_Id, checkattendance);
                    if (strOutTime != string.Empty)
                    {
                        OutTime = DateTime.Parse(strOutTime);
                        strEarlyOutTime = OutTime.ToShortTimeString();
                        strLastOutKey = OutTime.ToShortDateString();
                        blnLastOut = true;
                    }
                }
                catch (Exception ex)
                {
                    WriteErrorToEventLog("DataProcess", "function : FlexibleHoursCalculation(GetLastOut); ProcessRecID : " + inProcess_Rec_ID + "; EmployeeId : " + inEmployee_Id + "; Date : " + inDate + "; Error : " + ex.ToString());
                    return;
                }
                // With at least one punch the day is calculated here. With neither punch, the else
                // branch at the end delegates to UpdateAttendance_PunchesNotAvailed.
                if (strInTime != string.Empty || strOutTime != string.Empty)
                {
                    TimeSpan spnLI_Time = default(TimeSpan);
                    DateTime strInHour;
                    DateTime dtmTemp;
                    if (strInTime1 != string.Empty)
                    {
                        // spnLI_Time is the first-in time of day to the minute. The one-punch
                        // branch passes it to CalculateLateEntry.
                        strInHour = DateTime.Parse(strInTime1.ToString());
                        spnLI_Time = strInHour.TimeOfDay;
                    }

                    string strShiftStartTime = string.Empty;
                    string strShiftEndTime = string.Empty;
                    string strFirstInGracePeriod = "00:00";
                    string strLastoutGracePeriod = "00:00";
                    string strBreakTimeStart1 = "00:00";
                    string strBreakTimeEnd1 = "00:00";
                    string strBreakTimeStart2 = "00:00";
                    string strBreakTimeEnd2 = "00:00";
                    string strBreakTimeStart3 = "00:00";
                    string strBreakTimeEnd3 = "00:00";
                    string strMinimumOTHours = "00:00";
                    string strMaximumOTHours = "00:00";

                    double dblOTPercentage = 0;
                    double dblWeekOff_OTHours = 0;
                    double dblHoliday_OTHours = 0;
                    double dblHoursDifference = 0;
                    // Every shift setting falls back to its default when the row is missing or the
                    // column is null or empty. Breaks and graces default to "00:00"; start, end
                    // and half-boundary times default to empty text.
                    if (dtbl.Rows.Count > 0)
                    {
                        if ((dtbl.Rows[0]["Shift_StartTime"] != System.DBNull.Value) && ((System.Convert.ToString(dtbl.Rows[0]["Shift_StartTime"]) != string.Empty)))
                        {
                            strShiftStartTime = System.Convert.ToString(dtbl.Rows[0]["Shift_StartTime"]);
                        }
                        if ((dtbl.Rows[0]["Shift_EndTime"] != System.DBNull.Value) && ((System.Convert.ToString(dtbl.Rows[0]["Shift_EndTime"]) != string.Empty)))
                        {
                            strShiftEndTime = System.Convert.ToString(dtbl.Rows[0]["Shift_EndTime"]);
                        }
                        if ((dtbl.Rows[0]["Shift_BreakStartTime1"] != System.DBNull.Value) && ((System.Convert.ToString(dtbl.Rows[0]["Shift_BreakStartTime1"]) != string.Empty)))
                        {
                            strBreakTimeStart1 = System.Convert.ToString(dtbl.Rows[0]["Shift_BreakStartTime1"]);
                        }
                        if ((dtbl.Rows[0]["Shift_BreakEndTime1"] != System.DBNull.Value) && ((System.Convert.ToString(dtbl.Rows[0]["Shift_BreakEndTime1"]) != string.Empty)))
                        {
                            strBreakTimeEnd1 = System.Convert.ToString(dtbl.Rows[0]["Shift_BreakEndTime1"]);
                        }
                        if ((dtbl.Rows[0]["Shift_BreakStartTime2"] != System.DBNull.Value) && ((System.Convert.ToString(dtbl.Rows[0]["Shift_BreakStartTime2"]) != string.Empty)))
                        {
                            strBreakTimeStart2 = System.Convert.ToString(dtbl.Rows[0]["Shift_BreakStartTime2"]);
                        }
                        if ((dtbl.Rows[0]["Shift_BreakEndTime2"] != System.DBNull.Value) && ((System.Convert.ToString(dtbl.Rows[0]["Shift_BreakEndTime2"]) != string.Empty)))
                        {
                            strBreakTimeEnd2 = System.Convert.ToString(dtbl.Rows[0]["Shift_BreakEndTime2"]);
                        }
                        if ((dtbl.Rows[0]["Shift_BreakStartTime3"] != System.DBNull.Value) && ((System.Convert.ToString(dtbl.Rows[0]["Shift_BreakStartTime3"]) != string.Empty)))
                        {
                            strBreakTimeStart3 = System.Convert.ToString(dtbl.Rows[0]["Shift_BreakStartTime3"]);
                        }
                        if ((dtbl.Rows[0]["Shift_BreakEndTime3"] != System.DBNull.Value) && ((System.Convert.ToString(dtbl.Rows[0]["Shift_BreakEndTime3"]) != string.Empty)))
                        {
                            strBreakTimeEnd3 = System.Convert.ToString(dtbl.Rows[0]["Shift_BreakEndTime3"]);
                        }
                        if ((dtbl.Rows[0]["Shift_GraceInTime"] != System.DBNull.Value) && ((System.Convert.ToString(dtbl.Rows[0]["Shift_GraceInTime"]) != string.Empty)))
                        {
                            strFirstInGracePeriod = System.Convert.ToString(dtbl.Rows[0]["Shift_GraceInTime"]);
                        }
                        if ((dtbl.Rows[0]["Shift_GraceOutTime"] != System.DBNull.Value) && ((System.Convert.ToString(dtbl.Rows[0]["Shift_GraceOutTime"]) != string.Empty)))
                        {
                            strLastoutGracePeriod = System.Convert.ToString(dtbl.Rows[0]["Shift_GraceOutTime"]);
                        }
                        // This value multiplies normal overtime minutes later on. When it is zero,
                        // no normal overtime is paid at all.
                        if ((dtbl.Rows[0]["Shift_WorkingDay_OverTime"] != System.DBNull.Value) && ((System.Convert.ToString(dtbl.Rows[0]["Shift_WorkingDay_OverTime"]) != string.Empty)))
                        {
                            dblOTPercentage = System.Convert.ToDouble(dtbl.Rows[0]["Shift_WorkingDay_OverTime"]);
                        }
                        if ((dtbl.Rows[0]["Shift_MinTimeOT"] != System.DBNull.Value) && ((System.Convert.ToString(dtbl.Rows[0]["Shift_MinTimeOT"]) != string.Empty)))
                        {
                            strMinimumOTHours = System.Convert.ToString(dtbl.Rows[0]["Shift_MinTimeOT"]);
                        }
                        if ((dtbl.Rows[0]["shift_FirstHalf_EndTime"] != System.DBNull.Value) && ((System.Convert.ToString(dtbl.Rows[0]["shift_FirstHalf_EndTime"]) != string.Empty)))
                        {
                            strFirstHalfEndTime = System.Convert.ToString(dtbl.Rows[0]["shift_FirstHalf_EndTime"]);
                        }
                        if ((dtbl.Rows[0]["Shift_SecondHalf_StartTime"] != System.DBNull.Value) && ((System.Convert.ToString(dtbl.Rows[0]["Shift_SecondHalf_StartTime"]) != string.Empty)))
                        {
                            strSecondHalfStartTime = System.Convert.ToString(dtbl.Rows[0]["Shift_SecondHalf_StartTime"]);
                        }
                        if ((dtbl.Rows[0]["Shift_MaxTimeOT"] != System.DBNull.Value) && ((System.Convert.ToString(dtbl.Rows[0]["Shift_MaxTimeOT"]) != string.Empty)))
                        {
                            strMaximumOTHours = System.Convert.ToString(dtbl.Rows[0]["Shift_MaxTimeOT"]);
                        }
                        if ((dtbl.Rows[0]["Shift_FirstHalfWorkingHours"] != System.DBNull.Value) && ((System.Convert.ToString(dtbl.Rows[0]["Shift_FirstHalfWorkingHours"]) != string.Empty)))
                        {
                            strFirstHalfWorkingHours = System.Convert.ToString(dtbl.Rows[0]["Shift_FirstHalfWorkingHours"]);
                        }
                        if ((dtbl.Rows[0]["Shift_SecondHalfWorkingHours"] != System.DBNull.Value) && ((System.Convert.ToString(dtbl.Rows[0]["Shift_SecondHalfWorkingHours"]) != string.Empty)))
                        {
                            strSecondHalfWorkingHours = System.Convert.ToString(dtbl.Rows[0]["Shift_SecondHalfWorkingHours"]);
                        }
                        if ((dtbl.Rows[0]["ShiftType"] != System.DBNull.Value) && ((System.Convert.ToString(dtbl.Rows[0]["ShiftType"]) != string.Empty)))
                        {
                            System.Convert.ToBoolean(dtbl.Rows[0]["ShiftType"]);
                        }
                    }

                    TimeSpan Shift_MinTimeOT = default(TimeSpan);
                    TimeSpan Shift_MaxTimeOT = default(TimeSpan);
                    // A setting left at "00:00" means no OT limit was set. The TimeSpan then stays
                    // zero, and a zero maximum leaves normal OT uncapped further down.
                    if (strMinimumOTHours != "00:00")
                    {
                        // DateTime.Parse on time-only text such as "01:30" gives 01:30 on the
                        // current date. Only TimeOfDay is kept, so the minimum becomes 90 minutes.
                        dtmTemp = DateTime.Parse(strMinimumOTHours);
                        Shift_MinTimeOT = dtmTemp.TimeOfDay;
                    }
                    if (strMaximumOTHours != "00:00")
                    {
                        dtmTemp = DateTime.Parse(strMaximumOTHours);
                        Shift_MaxTimeOT = dtmTemp.TimeOfDay;
                    }
                    // A holiday overrides any leave codes set above and sets strEarlyExit, which
                    // holds back the lateness and early-exit figures further down.
                    if (checkHolidayCount != 0)
                    {
                        strEarlyExit = "Y";
                        strAfternoonAttendance = "Holiday";
                        strAttendance = "Holiday";
                    }
                    // Both punches present leads to the full calculation. If only one exists, the
                    // else branch records a partial day.
                    if ((strInTime1 != string.Empty) && (strEarlyOutTime != string.Empty))
                    {
                        Boolean blnShift24Variance = false;
                        string strPhysical_Hours_Worked = "00:00";
                        string strHoursLess = "00:00";
                        string strlaterexit = "00:00";
                        string strOT = "00:00";
                        string strWeekOffOT = "00:00";
                        string strHolidayOT = "00:00";
                        double dblPerDayWorkingTime = 0;
                        double dblHours_Worked = 0;
                        double dblHolidayOT = 0;
                        double dblWeekOffOT = 0;
                        double dblNormalOT = 0;

                        DateTime FirstIn_24DateTime = default(DateTime);
                        DateTime LastOut_24DateTime = default(DateTime);
                        // The shift's start and end are built on the attendance date so they can
                        // be compared with real punch DateTimes.
                        string strShift_FirstIn_24 = checkattendance + " " + strShiftStartTime;
                        FirstIn_24DateTime = DateTime.Parse(strShift_FirstIn_24);

                        string strShift_LastOut_24 = checkattendance + " " + strShiftEndTime;
                        LastOut_24DateTime = DateTime.Parse(strShift_LastOut_24);

                        string strFirsInTime_24 = FirstIn_24DateTime.ToString("hh:mm:ss tt");
                        string strLastOutTime_24 = LastOut_24DateTime.ToString("hh:mm:ss tt");

                        // The PM/AM test reads the two designator characters at positions 9 and 10
                        // of "hh:mm:ss tt", so it relies on a two-letter designator there. For
                        // example, a shift from 10:00 PM to 06:00 AM gets its end moved to 06:00
                        // the next morning.
                        if (strFirsInTime_24.Substring(9, 2) == "PM" && strLastOutTime_24.Substring(9, 2) == "AM")
                        {
                            blnShift24Variance = true;
                            LastOut_24DateTime = LastOut_24DateTime.AddDays(1);
                        }
                        // A 24-hour shift always has its end moved one day later. This is in
                        // addition to the overnight move above, when that move also applied.
                        if (blnShiftisTwentyFour)
                        {
                            LastOut_24DateTime = LastOut_24DateTime.AddDays(1);
                        }
                        dblWeekOff_OTHours = inShftWeekOffOverTime;
                        dblHoliday_OTHours = inShftHolyOverTime;
                        // Worked time comes back as minutes; it is compared with TotalMinutes
                        // values and formatted with ConvertMinutesToHoursMins. Each branch below
                        // raises a negative result to 0.
                        dblHours_Worked = CalculatePhysicalWorkHours(inEmployee_Code_Id, checkattendance);
                        CalculateTotalBreakHours(checkattendance, blnShift24Variance, strBreakTimeStart1, strBreakTimeEnd1, strBreakTimeStart2, strBreakTimeEnd2, strBreakTimeStart3, strBreakTimeEnd3);
                        // Holiday branch: the worked minutes, multiplied by the holiday
                        // multiplier, become holiday overtime when the employee is eligible for
                        // overtime or comp-off. For example, 240 minutes at a multiplier of 2
                        // gives 480.
                        if (checkHolidayCount != 0)
                        {
                            strAfternoonAttendance = "Holiday";
                            strAttendance = "Holiday";
                            strDayAttendance = "Holiday";
                            strEarlyExit = "Y";
                            if (dblHours_Worked < 0)
                            {
                                dblHours_Worked = 0;
                            }
                            if ((inOT_Eligible == "True") || (InCompoffEligible == "True"))
                            {
                                // A weekly-off day (shift -1) that is also a holiday flagged
                                // "WeeklyOff" is paid at the weekly-off multiplier instead of the
                                // holiday one.
                                if (intShift_id == -1 && inHolidayOnWeeklyOff == "WeeklyOff")
                                {
                                    dblHoliday_OTHours = dblWeekOff_OTHours;
                                }
                                if (dblHoliday_OTHours != 0)
                                {
                                    dblHolidayOT = (dblHours_Worked * dblHoliday_OTHours);
                                }
                                else
                                {
                                    dblHolidayOT = 0;
                                }
                                if (inIsOTRoundOff == "True")
                                {
                                    // Rounding is applied only when the round-off flag is "True",
                                    // using the shift settings id.
                                    dblHolidayOT = OverTimeRoundOff(dblHolidayOT, inShiftSettingsId, inIsOTRoundOff);
                                }
                                strHolidayOT = TimeFormat(dblHolidayOT);
                            }
                            else
                            {
                                strHolidayOT = "00:00";
                                dblHolidayOT = 0;
                            }
                            // On a holiday the per-day worked time is simply the physical minutes,
                            // since there is no shift target to compare with.
                            dblPerDayWorkingTime = dblHours_Worked;
                        }
                        else
                        {
                            int iAdditionalWeekOff = 0;
                            // A shift id of -1 or a result of 1 here sends the day through the
                            // weekly-off branch.
                            iAdditionalWeekOff = CheckAdditionalWeekOff(dtmCurDate, inEmployee_Code_Id);
                            if (intShift_id == -1 || iAdditionalWeekOff == 1)
                            {
                                GetWeeklyOffBreakMins(inEmployee_Id, dtmCurDate.ToString("yyyy-MM-dd"), inEmployee_Code_Id);

                                if (dblHours_Worked < 0)
                                {
                                    dblHours_Worked = 0;
                                }
                                if ((inOT_Eligible == "True") || (InCompoffEligible == "True"))
                                {
                                    if (dblWeekOff_OTHours != 0)
                                    {
                                        // For example, 300 worked minutes at a weekly-off
                                        // multiplier of 1.5 gives 450 overtime minutes before any
                                        // rounding.
                                        dblWeekOffOT = (dblHours_Worked * dblWeekOff_OTHours);
                                    }
                                    else
                                    {
                                        dblWeekOffOT = 0;
                                    }
                                    if (inIsOTRoundOff == "True")
                                    {
                                        dblWeekOffOT = OverTimeRoundOff(dblWeekOffOT, inShiftSettingsId, inIsOTRoundOff);
                                    }
                                    strWeekOffOT = TimeFormat(dblWeekOffOT);
                                }
                                else
                                {
                                    strWeekOffOT = "00:00";
                                    dblWeekOffOT = 0;
                                }
                                // Forcing -1 here makes an additional weekly off on a normal shift
                                // also store Shift_Id -1, WorkHrs NULL and HrsWork from the
                                // physical minutes.
                                intShift_id = -1;
                                strDayAttendance = "Weekly Off";
                                strAfternoonAttendance = "Weekly Off";
                                strAttendance = "Weekly Off";
                                dblPerDayWorkingTime = dblHours_Worked;
                            }
                            else if (intShift_id > 0)
                            {
                                // Check permission
                                DataTable dt_Permission = new DataTable();
                                TimeSpan TPermissionHours = default(TimeSpan);
                                string strPermissionDuration = "00:00";
                                DateTime dtm_PermissionFromTime = default(DateTime), dtm_PermissionToTime = default(DateTime);
                                try
                                {
                                    // Only the first permission row is used, and its length is To
                                    // minus From. A lookup failure is logged and processing
                                    // continues.
                                    dt_Permission = CheckPermissionAppliedorNot(inEmployee_Code_Id, dtmCurDate);
                                    if (dt_Permission.Rows.Count > 0)
                                    {
                                        dtm_PermissionFromTime = DateTime.Parse(System.Convert.ToString(dt_Permission.Rows[0]["Permission_FromTime"]));
                                        dtm_PermissionToTime = DateTime.Parse(System.Convert.ToString(dt_Permission.Rows[0]["Permission_ToTime"]));
                                        TPermissionHours = dtm_PermissionToTime.Subtract(dtm_PermissionFromTime);
                                        strPermissionDuration = TPermissionHours.ToString();
                                    }
                                }
                                catch (Exception ex)
                                {
                                    WriteErrorToEventLog("DataProcess", "function : FlexibleHoursCalculation(Permission); ProcessRecID : " + inProcess_Rec_ID + "; EmployeeId : " + inEmployee_Id + "; Date : " + inDate + "; Error : " + ex.ToString());
                                }
                                string strLateInTime1 = string.Empty;
                                // A first-session leave makes this a half day, and arrival is then
                                // judged against the second-half start time.
                                if (dt_LeaveDetails.Rows.Count > 0 && strLeaveDay == "First Session")
                                {
                                    iNumberOfDays = 0.5;
                                    strLateInTime1 = dtbl.Rows[0]["Shift_SecondHalf_StartTime"].ToString();
                                }
                                // Without leave, a permission can move the expected start. If it
                                // ends at the first-half end, the start becomes the second-half
                                // start. If it ends at the second break's start, the start becomes
                                // that break's end. If it covers the shift start, the start
                                // becomes the permission's end.
                                if (strLateInTime1 == string.Empty)
                                {
                                    if (dt_Permission.Rows.Count > 0)
                                    {
                                        dtmTemp = DateTime.Parse(dt_Permission.Rows[0]["Permission_ToTime"].ToString());
                                        string Permission_ToTime = dtmTemp.ToShortTimeString();
                                        dtmTemp = DateTime.Parse(dtbl.Rows[0]["Shift_FirstHalf_EndTime"].ToString());
                                        // The two times are compared as short-time text, so only
                                        // hours and minutes need to match.
                                        if (Permission_ToTime == dtmTemp.ToShortTimeString())
                                        {
                                            strLateInTime1 = dtbl.Rows[0]["Shift_SecondHalf_StartTime"].ToString();
                                        }
                                        else
                                        {
                                            dtmTemp = DateTime.Parse(dt_Permission.Rows[0]["Permission_ToTime"].ToString());
                                            string Permission_ToTime1 = dtmTemp.ToShortTimeString();
                                            dtmTemp = DateTime.Parse(strBreakTimeStart2);
                                            if (Permission_ToTime1 == dtmTemp.ToShortTimeString())
                                            {
                                                strLateInTime1 = strBreakTimeEnd2;
                                            }
                                            else if (FirstIn_24DateTime >= dtm_PermissionFromTime && FirstIn_24DateTime <= dtm_PermissionToTime)
                                            {
                                                strLateInTime1 = dt_Permission.Rows[0]["Permission_ToTime"].ToString();
                                            }
                                        }

                                    }
                                }
                                if (strLateInTime1 == string.Empty)
                                {
                                    // When neither leave nor permission moved it, the expected
                                    // start is the shift start.
                                    strLateInTime1 = strShiftStartTime;

                                }
                                dtmTemp = DateTime.Parse(strLateInTime1);
                                TimeSpan spnFirstHalfEDTime = dtmTemp.TimeOfDay;
                                DateTime strShift_Start_24 = default(DateTime), strShift_Start_24_End = default(DateTime);
                                TimeSpan CheckInTime = default(TimeSpan);
                                TimeSpan endtime;

                                dtmTemp = DateTime.Parse(strFirstInGracePeriod);
                                // The grace limit is the expected start plus the grace-in time.
                                // For example, 09:00 plus 00:10 gives 09:10.
                                endtime = spnFirstHalfEDTime.Add(dtmTemp.TimeOfDay);


                                // TimeSpan.ToString gives "hh:mm:ss", which is joined to the date
                                // text so both boundaries become DateTimes on the attendance day.
                                strShift_Start_24 = DateTime.Parse(checkattendance + " " + spnFirstHalfEDTime.ToString());
                                strShift_Start_24_End = DateTime.Parse(checkattendance + " " + endtime.ToString());

                                dtmTemp = DateTime.Parse(spnLI_Time.ToString().Substring(0, 5));
                                spnLI_Time = dtmTemp.TimeOfDay;
                                // Late arrival is counted only on a non-holiday without full-day
                                // leave, and only when lateEntryCalc is 1.
                                if (strEarlyExit != "Y" && strLeaveDay != "Full Day" && lateEntryCalc == 1)
                                {
                                    if (InTime > strShift_Start_24_End)
                                    {
                                        // Lateness is measured from the expected start, not from
                                        // the grace limit. With start 09:00, grace 00:10 and a
                                        // punch at 09:12, the result is 12 minutes, while a punch
                                        // at 09:08 gives none.
                                        CheckInTime = InTime.Subtract(strShift_Start_24);
                                        dblTotalHours = CheckInTime.TotalMinutes;
                                        dblEarlyin = double.Parse(dblTotalHours.ToString());
                                        strLateHours = GetTotalHours(CheckInTime);
                                    }
                                    else
                                    {
                                        strLateHours = "00:00";
                                        dblEarlyin = 0;
                                    }
                                }
                                else
                                {
                                    strLateHours = "00:00";
                                    dblEarlyin = 0;
                                }

                                string strWorkingEndTime = string.Empty;

                                // A second-session leave makes this a half day that ends at the
                                // first-half end time.
                                if (dt_LeaveDetails.Rows.Count > 0 && strLeaveDay == "Second Session")
                                {
                                    iNumberOfDays = 0.5;
                                    strWorkingEndTime = dtbl.Rows[0]["Shift_FirstHalf_EndTime"].ToString();
                                }
                                DataTable dt_FHUpdate = new DataTable();
                                string strfhdate = string.Empty;
                                string strfhendtime = string.Empty;
                                // This step looks for a temporary early closing for the employee's
                                // level in TA_Tbl_TemWeekday. The date test depends on the shift.
                                // For an overnight shift, the row must start between the shift's
                                // two dates and cover the first day. For a 24-hour shift, it must
                                // start on the first day. Otherwise, its range must cover the
                                // first day.
                                try
                                {
                                    string strDay = string.Empty;
                                    long lngLevelId = 0;
                                    // A levelId that is not a number leaves the level filter at 0.
                                    long.TryParse(levelId, out lngLevelId);
                                    if (blnShift24Variance)
                                    {
                                        strDay = "SELECT T.ClosingTime,T.ShiftId FROM TA_Tbl_TemWeekday T ";
                                        strDay = strDay + " inner join Ta_Tbl_Temporary_WeeklyOff_Levels TL on T.TempWeekday_Id = TL.TempWeekday_Id WHERE (T.TempWeekday_FromDate between '" + FirstIn_24DateTime.ToString("yyyy-MM-dd") + "' and '" + LastOut_24DateTime.ToString("yyyy-MM-dd") + "')";
                                        strDay = strDay + " AND T.IsDeleted = 0 AND TL.LevelId=" + lngLevelId + " AND '" + FirstIn_24DateTime.ToString("yyyy-MM-dd") + "' Between  T.TempWeekday_FromDate And T.TempWeekday_ToDate ";
                                    }
                                    else if (blnShiftisTwentyFour)
                                    {
                                        strDay = "SELECT T.ClosingTime,T.ShiftId FROM TA_Tbl_TemWeekday T ";
                                        strDay = strDay + " inner join Ta_Tbl_Temporary_WeeklyOff_Levels TL on T.TempWeekday_Id = TL.TempWeekday_Id WHERE (T.TempWeekday_FromDate = '" + FirstIn_24DateTime.ToString("yyyy-MM-dd") + "')";
                                        strDay = strDay + " AND T.IsDeleted = 0 AND TL.LevelId=" + lngLevelId;
                                    }
                                    else
                                    {
                                        strDay = "SELECT T.ClosingTime,T.ShiftId FROM TA_Tbl_TemWeekday T inner join Ta_Tbl_Temporary_WeeklyOff_Levels TL on T.TempWeekday_Id = TL.TempWeekday_Id WHERE (T.TempWeekday_FromDate <= '" + FirstIn_24DateTime.ToString("yyyy-MM-dd") + "' and T.TempWeekday_ToDate >= '" + FirstIn_24DateTime.ToString("yyyy-MM-dd") + "') AND T.IsDeleted = 0 AND TL.LevelId=" + lngLevelId + " ";
                                    }
                                    dt_FHUpdate = objDatafunction.ExeQuery(strDay, "TA_Tbl_TemWeekday");

                                    if (dt_FHUpdate.Rows.Count > 0)
                                    {
                                        for (int i2 = 0; i2 < dt_FHUpdate.Rows.Count; i2++)
                                        {
                                            // ShiftId holds a comma-separated list. A row applies
                                            // only when this shift's id is in the list and the row
                                            // has a ClosingTime. For example, "3,7,12" matches
                                            // shift 7.
                                            string str = System.Convert.ToString(dt_FHUpdate.Rows[i2]["ShiftId"]);
                                            Boolean flag = false;
                                            for (int i = 0; i < str.Split(',').Length; i++)
                                            {
                                                DateTime firsthalfendtime = DateTime.Parse(checkattendance + " " + strFirstHalfEndTime);
                                                if (dt_FHUpdate.Rows[i2]["ClosingTime"] != System.DBNull.Value && dt_FHUpdate.Rows[i2]["ClosingTime"].ToString() != string.Empty)
                                                {
                                                    if (System.Convert.ToString(str.Split(',')[i]) == System.Convert.ToString(intShift_id))
                                                    {
                                                        flag = true;
                                                        break;
                                                    }
                                                }
                                            }
                                            if (flag)
                                            {
                                                DateTime firsthalfendtime = DateTime.Parse(checkattendance + " " + strFirstHalfEndTime);
                                                if (dt_FHUpdate.Rows[i2]["ClosingTime"] != System.DBNull.Value && dt_FHUpdate.Rows[i2]["ClosingTime"].ToString() != string.Empty)
                                                {
                                                    dtmTemp = DateTime.Parse(dt_FHUpdate.Rows[i2]["ClosingTime"].ToString());
                                                    strfhdate = dtmTemp.ToShortTimeString();

                                                    // On an overnight shift an AM closing time belongs
                                                    // to the next day. Both the closing DateTime and
                                                    // checkattendance move forward one day, which also
                                                    // shifts every later date built from
                                                    // checkattendance.
                                                    if (blnShift24Variance && strfhdate.Contains("AM"))
                                                    {
                                                        strfhendtime = checkattendance + " " + strfhdate;
                                                        dtmTemp = DateTime.Parse(strfhendtime);
                                                        dtmTemp = dtmTemp.AddDays(1);
                                                        strfhendtime = dtmTemp.ToString();

                                                        dtmTemp = DateTime.Parse(checkattendance);
                                                        dtmTemp = dtmTemp.AddDays(1);
                                                        checkattendance = dtmTemp.ToString("yyyy-MM-dd");

                                                    }
                                                    else
                                                    {
                                                        strfhendtime = checkattendance + " " + strfhdate;
                                                    }
                                                    // A closing time outside the shift's own
                                                    // start-to-end window is discarded, so the working
                                                    // end time is not changed by it.
                                                    if (!(FirstIn_24DateTime <= DateTime.Parse(strfhendtime) && LastOut_24DateTime >= DateTime.Parse(strfhendtime)))
                                                    {
                                                        strfhdate = string.Empty;
                                                    }
                                                    // A first-half end marked AM is taken to be on the
                                                    // following day.
                                                    if (strFirstHalfEndTime.Contains("AM") == true)
                                                    {
                                                        firsthalfendtime = firsthalfendtime.AddDays(1);
                                                    }
                                                }
                                                // A closing at or before the first-half end means
                                                // the afternoon is already over, so the afternoon is
                                                // marked Present.
                                                if (System.DateTime.Parse(dt_FHUpdate.Rows[i2]["ClosingTime"].ToString()) <= System.DateTime.Parse(strFirstHalfEndTime)
                                                    || System.DateTime.Parse(strfhendtime) <= firsthalfendtime)
                                                {
                                                    strAfternoonAttendance = "Present";
                                                }
                                            }

                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // A failure here is logged and the day continues as if no
                                    // early closing applied.
                                    WriteErrorToEventLog("DataProcess", "function : NonFlexibleHoursCalculation(TemporaryWeekDay); ProcessRecID : " + inProcess_Rec_ID + "; EmployeeId : " + inEmployee_Id + "; Date : " + inDate + "; Error : " + ex.Message);
                                }

                                // The working end is chosen in order: a second-session leave end
                                // set above, then an early closing time, then the start of a
                                // permission that covers the shift end, then the shift end itself.
                                if (strWorkingEndTime == string.Empty)
                                {
                                    if (strfhdate != string.Empty)
                                    {
                                        strWorkingEndTime = strfhdate;
                                        // When the closing falls in the first half, required hours
                                        // are the first-half hours less the cut-off part. For
                                        // example, 04:00 less (13:00 − 12:00) gives 03:00, and
                                        // blntotalworkinghours makes WorkHrs use that figure.
                                        if (DateTime.Parse(strfhendtime) <= DateTime.Parse(checkattendance + " " + strFirstHalfEndTime))
                                        {
                                            DateTime dtm_FirstHalfWorkingHours = System.Convert.ToDateTime(dtbl.Rows[0]["Shift_FirstHalfWorkingHours"]);
                                            DateTime FirstHalfED = System.Convert.ToDateTime(strFirstHalfEndTime);
                                            DateTime FirstHalfST = System.Convert.ToDateTime(strWorkingEndTime);
                                            TimeSpan FHCalcu = FirstHalfED.Subtract(FirstHalfST);
                                            // The TimeSpan text is turned back into a DateTime on
                                            // the current date. Subtracting it from another
                                            // time-only value on the same date therefore gives a
                                            // plain duration.
                                            DateTime MyDateTimeFi = System.Convert.ToDateTime(FHCalcu.ToString());
                                            TimeSpan TH = dtm_FirstHalfWorkingHours.Subtract(MyDateTimeFi);
                                            SHIFT_TIME = System.Convert.ToDateTime(TH.ToString());
                                            min_working_hours = GetTotalHours(TH);
                                            blntotalworkinghours = true;
                                        }
                                        else
                                        {

                                            // Otherwise required hours are the shift total less
                                            // the time cut from the end. With 08:00 total, a 18:00
                                            // end and a 16:00 closing, that gives 06:00, and
                                            // SHIFT_TIME is reduced by the same two hours.
                                            DateTime FirstHalfED = System.Convert.ToDateTime(strLastOutTime_24);
                                            DateTime FirstHalfST = System.Convert.ToDateTime(strWorkingEndTime);
                                            TimeSpan FHCalcu = FirstHalfED.Subtract(FirstHalfST);
                                            DateTime MyDateTimeFi = System.Convert.ToDateTime(FHCalcu.ToString());
                                            TimeSpan TH = SHIFT_TIME.Subtract(MyDateTimeFi);
                                            min_working_hours = GetTotalHours(TH);

                                            blntotalworkinghours = true;


                                            SHIFT_TIME = SHIFT_TIME - (System.Convert.ToDateTime(strLastOutTime_24).Subtract(System.Convert.ToDateTime(strWorkingEndTime)));
                                        }
                                    }
                                    else if (dt_Permission.Rows.Count > 0)
                                    {

                                        // A permission that covers the shift end moves the end to
                                        // the permission start. For example, a 17:00–18:00
                                        // permission on an 18:00 shift gives a 17:00 end.
                                        if (LastOut_24DateTime >= dtm_PermissionFromTime && LastOut_24DateTime <= dtm_PermissionToTime)
                                        {
                                            strWorkingEndTime = dt_Permission.Rows[0]["Permission_FromTime"].ToString();
                                        }
                                        else
                                        {
                                            strWorkingEndTime = strShiftEndTime;
                                        }
                                    }
                                    else
                                    {
                                        strWorkingEndTime = strShiftEndTime;
                                    }
                                }
                                TimeSpan spnLO_Time_TimeSpan = default(TimeSpan);
                                dtmTemp = DateTime.Parse(strWorkingEndTime);
                                TimeSpan spnShiftLastOutTime = dtmTemp.TimeOfDay;
                                DateTime strShift_End_24 = System.DateTime.Parse(checkattendance + " " + spnShiftLastOutTime.ToString());
                                if ((dtbl.Rows[0]["Shift_GraceOutTime"] != System.DBNull.Value) && (dtbl.Rows[0]["Shift_GraceOutTime"].ToString() != string.Empty))
                                {
                                    strLastoutGracePeriod = dtbl.Rows[0]["Shift_GraceOutTime"].ToString();
                                }
                                dtmTemp = DateTime.Parse(strShiftEndTime);
                                dtmTemp = DateTime.Parse(checkattendance + " " + strLastoutGracePeriod);
                                // The early-out threshold is the working end less the grace-out
                                // time. With an 18:00 end and 00:15 grace that is 17:45.
                                DateTime Grace1 = (strShift_End_24.Subtract(dtmTemp.TimeOfDay));

                                // On a shift that crosses midnight, the end time built from the
                                // day's date is moved to the next day so it can be compared with
                                // the real out punch, unless an AM closing time already moved
                                // checkattendance there.
                                if (blnShift24Variance && checkattendance == dtmCurDate.ToString("yyyy-MM-dd"))
                                {
                                    Grace1 = Grace1.AddDays(1);
                                    strShift_End_24 = strShift_End_24.AddDays(1);
                                }

                                // Early Out
                                if (strEarlyExit != "Y" && strLeaveDay != "Full Day" && earlyOutCalc == 1)
                                {
                                    if (OutTime < Grace1)
                                    {

                                        // Early minutes are measured from the working end itself.
                                        // An out punch at 17:30 against an 18:00 end with a 17:45
                                        // threshold gives 30 minutes.
                                        spnLO_Time_TimeSpan = strShift_End_24.Subtract(OutTime);
                                        dblTotalHours = spnLO_Time_TimeSpan.TotalMinutes;
                                        dblLateout = double.Parse(dblTotalHours.ToString());
                                        strEarlyleaveHours = GetTotalHours(spnLO_Time_TimeSpan);
                                    }
                                    else
                                    {
                                        strEarlyleaveHours = "00:00";
                                        dblLateout = 0;
                                    }
                                }
                                else
                                {
                                    strEarlyleaveHours = "00:00";
                                    dblLateout = 0;
                                }

                                // A one-session leave replaces the required hours with the other
                                // half's hours. A permission instead subtracts No_Of_Hours when it
                                // is set, or otherwise the permission's own length; for example,
                                // 08:00 less 01:30 gives 06:30.
                                if (dt_LeaveDetails.Rows.Count > 0)
                                {
                                    switch (strLeaveDay)
                                    {
                                        case "Second Session":
                                            SHIFT_TIME = System.Convert.ToDateTime(dtbl.Rows[0]["Shift_FirstHalfWorkingHours"]);
                                            min_working_hours = System.Convert.ToString(dtbl.Rows[0]["Shift_FirstHalfWorkingHours"]);
                                            break;
                                        case "First Session":
                                            SHIFT_TIME = System.Convert.ToDateTime(dtbl.Rows[0]["Shift_SecondHalfWorkingHours"]);
                                            min_working_hours = System.Convert.ToString(dtbl.Rows[0]["Shift_SecondHalfWorkingHours"]);
                                            break;
                                    }
                                }
                                else if (dt_Permission.Rows.Count > 0)
                                {
                                    if (dt_Permission.Rows[0]["No_Of_Hours"] != System.DBNull.Value)
                                    {
                                        if (dt_Permission.Rows[0]["No_Of_Hours"].ToString() != string.Empty)
                                        {
                                            DateTime Th = System.Convert.ToDateTime(dt_Permission.Rows[0]["No_Of_Hours"].ToString());
                                            TimeSpan TCal = SHIFT_TIME.Subtract(Th);
                                            SHIFT_TIME = System.Convert.ToDateTime(TCal.ToString());
                                            min_working_hours = GetTotalHours(TCal);
                                        }
                                        else
                                        {
                                            DateTime PT = System.Convert.ToDateTime(dt_Permission.Rows[0]["Permission_ToTime"].ToString());
                                            DateTime PF = System.Convert.ToDateTime(dt_Permission.Rows[0]["Permission_FromTime"].ToString());
                                            TimeSpan PTimeCalu = PT.Subtract(PF);
                                            DateTime PH = System.Convert.ToDateTime(PTimeCalu.ToString());
                                            TimeSpan TH = SHIFT_TIME.Subtract(PH);
                                            SHIFT_TIME = System.Convert.ToDateTime(TH.ToString());
                                            min_working_hours = GetTotalHours(TH);
                                        }
                                    }
                                    else
                                    {
                                        DateTime PT = System.Convert.ToDateTime(dt_Permission.Rows[0]["Permission_ToTime"].ToString());
                                        DateTime PF = System.Convert.ToDateTime(dt_Permission.Rows[0]["Permission_FromTime"].ToString());
                                        TimeSpan PTimeCalu = PT.Subtract(PF);
                                        DateTime PH = System.Convert.ToDateTime(PTimeCalu.ToString());
                                        TimeSpan TH = SHIFT_TIME.Subtract(PH);
                                        SHIFT_TIME = System.Convert.ToDateTime(TH.ToString());
                                        min_working_hours = GetTotalHours(TH);
                                    }
                                }
                                // Late exit is counted whenever the out punch is after the working
                                // end, except on holidays. lateExitCalc is not checked here; it is
                                // only written to the LateExit column. For example, an 18:40 punch
                                // against 18:00 gives 40 minutes.
                                if (OutTime > strShift_End_24)
                                {
                                    TimeSpan LateExit = default(TimeSpan);

                                    if (strEarlyExit != "Y")
                                    {
                                        LateExit = OutTime.Subtract(strShift_End_24);
                                        dblTotalHours = LateExit.TotalMinutes;
                                        dblLateExitMins = double.Parse(dblTotalHours.ToString());
                                        strLateoutHours = GetTotalHours(LateExit);
                                    }
                                }

                                // Calculate Total hours should be worked
                                double dblSupposedWorkingTime_24 = 0;
                                double dblFirstHalfWorkHrs = 0;
                                double dblSecondHalfWorkHrs = 0;
                                TimeSpan ts_spnShift_24_TimeSpan = SHIFT_TIME.TimeOfDay;
                                if (strFirstHalfWorkingHours != string.Empty)
                                {
                                    // TimeSpan.Parse on "04:00" gives four hours, so the first
                                    // half contributes 240 minutes. The same variable is reused
                                    // for the second half just below.
                                    ts_spnShift_24_TimeSpan = System.TimeSpan.Parse(strFirstHalfWorkingHours);
                                    dblFirstHalfWorkHrs = ts_spnShift_24_TimeSpan.TotalMinutes;
                                }
                                if (strSecondHalfWorkingHours != string.Empty)
                                {
                                    ts_spnShift_24_TimeSpan = System.TimeSpan.Parse(strSecondHalfWorkingHours);
                                    dblSecondHalfWorkHrs = ts_spnShift_24_TimeSpan.TotalMinutes;
                                }

                                int iRequestedHours = 0;
                                if (dt_Permission.Rows.Count > 0)
                                {
                                    // Convert.ToString turns a null No_Of_Hours into empty text
                                    // before it is converted to requested minutes.
                                    iRequestedHours = ConvertHoursMinsToMinutes(System.Convert.ToString(dt_Permission.Rows[0]["No_Of_Hours"]));
                                }
                                // The required minutes come from the shift duration, both half
                                // durations, the leave session and any permission minutes
                                // together.
                                dblSupposedWorkingTime_24 = CalculateSupposedToWorkHours(SHIFT_TIME.TimeOfDay, dblFirstHalfWorkHrs, dblSecondHalfWorkHrs, strLeaveDay, iRequestedHours);

                                if (strPermissionDuration != string.Empty && strPermissionDuration != "00:00")
                                {
                                    dtmTemp = DateTime.Parse(strPermissionDuration);
                                }
                                if (dblHours_Worked < 0)
                                {
                                    dblHours_Worked = 0;
                                }
                                // This allows a 10-minute shortfall: with 480 required minutes,
                                // 470 or more still counts as a full day. If 10 or fewer minutes
                                // are required, any worked time qualifies.
                                int iEarlyInLessWorkedTimes = 10;
                                double dblLeastSupposedWorkingTimes = 0;
                                if (dblSupposedWorkingTime_24 > 0)
                                {
                                    dblLeastSupposedWorkingTimes = (((dblSupposedWorkingTime_24 - iEarlyInLessWorkedTimes) > 0) ? (dblSupposedWorkingTime_24 - iEarlyInLessWorkedTimes) : 0);
                                }
                                if (dblHours_Worked >= dblSupposedWorkingTime_24 || dblHours_Worked >= dblLeastSupposedWorkingTimes)
                                {
                                    dblPerDayWorkingTime = dblSupposedWorkingTime_24;
                                    // Normal overtime starts as worked minus required minutes and
                                    // can be negative inside the tolerance. For example, 472
                                    // worked against 480 required gives −8, which the minimum
                                    // check below turns into no overtime.
                                    dblNormalOT = dblHours_Worked - dblSupposedWorkingTime_24;
                                    int CompanyId = GetCompanyId(inEmployee_Code_Id, dtmCurDate.ToString("yyyy-MM-dd"));

                                    DataTable dt_OTRule = new DataTable();
                                    try
                                    {
                                        dt_OTRule = OverTimeStatus(CompanyId);
                                        if (dt_OTRule != null && dt_OTRule.Rows.Count > 0)
                                        {
                                            // When the company rule's AfterShiftTime is "False",
                                            // minutes past the working end are removed from
                                            // overtime. For example, 60 extra minutes with a punch
                                            // 40 minutes late leaves 20.
                                            if (System.Convert.ToString(dt_OTRule.Rows[0]["AfterShiftTime"]) == "False" && strEarlyExit != "Y" && OutTime > strShift_End_24)
                                            {
                                                TimeSpan LateExit1 = default(TimeSpan);
                                                LateExit1 = OutTime.Subtract(strShift_End_24);
                                                dblTotalHours = LateExit1.TotalMinutes;
                                                double dblNormalOTAfterShiftTime = double.Parse(dblTotalHours.ToString());
                                                dblNormalOT = dblNormalOT - dblNormalOTAfterShiftTime;
                                            }
                                            // Likewise, when BeforeShiftTime is "False", minutes
                                            // worked before the expected start are removed from
                                            // overtime.
                                            if (System.Convert.ToString(dt_OTRule.Rows[0]["BeforeShiftTime"]) == "False" && strEarlyExit != "Y" && InTime < strShift_Start_24)
                                            {
                                                TimeSpan LateExit1 = default(TimeSpan);
                                                LateExit1 = strShift_Start_24.Subtract(InTime);
                                                dblTotalHours = LateExit1.TotalMinutes;
                                                double dblNormalOTAfterShiftTime = double.Parse(dblTotalHours.ToString());
                                                dblNormalOT = dblNormalOT - dblNormalOTAfterShiftTime;
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        WriteErrorToEventLog("DataProcess", "function : FlexibleHoursCalculation(ShiftSettings); ProcessRecID : " + inProcess_Rec_ID + "; EmployeeId : " + inEmployee_Id + "; Date : " + inDate + "; Error : " + ex.ToString());
                                    }
                                    // Both halves are set to Present here, which replaces any
                                    // leave codes from the leave loop. The leave overlay below
                                    // then restores the codes for one-session leave.
                                    strAfternoonAttendance = "Present";
                                    strAttendance = "Present";
                                }
                                else
                                {
                                    string strFlag = "False";

                                    // The shortfall in minutes goes to HrsLess and
                                    // LessHoursInMins. For example, 480 required minutes with 300
                                    // worked gives 180.
                                    dblHoursDifference = (dblSupposedWorkingTime_24 - dblHours_Worked);
                                    strHoursLess = TimeFormat(dblHoursDifference);
                                    dblNormalOT = 0;
                                    // With half-day attendance on, meeting the first-half minutes
                                    // gives Present in the forenoon and Absent in the afternoon.
                                    // For example, 300 worked minutes against a 240-minute first
                                    // half qualifies.
                                    if (inIsHalfDayAttendance == "True")
                                    {
                                        if (dblHours_Worked >= dblFirstHalfWorkHrs)
                                        {
                                            strAttendance = "Present";
                                            strAfternoonAttendance = "Absent";
                                        }
                                        else
                                        {
                                            strFlag = "True";
                                        }
                                    }
                                    else
                                    {
                                        strFlag = "True";
                                    }
                                    if (strFlag == "True")
                                    {
                                        strAfternoonAttendance = "Absent";
                                        strAttendance = "Absent";
                                    }
                                }
                                // The leave overlay sets the affected half's code and TotalDays
                                // 0.5 for session leave, or TotalDays 1 for a full day. A full-day
                                // leave keeps whatever codes the presence check just set.
                                if (dt_LeaveDetails.Rows.Count > 0)
                                {
                                    if (FNLeaveType != string.Empty)
                                    {
                                        if (FNLeaveType == "Leave")
                                        {
                                            if (ANLeaveType != string.Empty)
                                            {
                                                if (strLeaveDay == "Full Day")
                                                {
                                                    iNumberOfDays = 1;
                                                }
                                                else if (strLeaveDay == "First Session")
                                                {
                                                    strAttendance = ANLeaveType;
                                                    iNumberOfDays = 0.5;
                                                }
                                                else if (strLeaveDay == "Second Session")
                                                {
                                                    strAfternoonAttendance = ANLeaveType;
                                                    iNumberOfDays = 0.5;
                                                }
                                                strDayAttendance = ANLeaveType;
                                            }
                                        }
                                        else
                                        {
                                            strDayAttendance = FNLeaveType;
                                            if (strLeaveDay == "Full Day")
                                            {
                                                iNumberOfDays = 1;
                                            }
                                            else if (strLeaveDay == "First Session")
                                            {
                                                strAttendance = FNLeaveType;
                                                iNumberOfDays = 0.5;
                                            }
                                            else if (strLeaveDay == "Second Session")
                                            {
                                                strAfternoonAttendance = FNLeaveType;
                                                iNumberOfDays = 0.5;
                                            }
                                        }

                                    }
                                }

                                // The per-day time is replaced with the physical minutes, so
                                // HrsWork reflects time actually worked rather than the target.
                                dblPerDayWorkingTime = dblHours_Worked;
                                if ((inOT_Eligible == "True") || (InCompoffEligible == "True"))
                                {
                                    if (dblOTPercentage != 0)
                                    {
                                        string strOTEligible = "N";
                                        double dbl_spnMinimum_24_TimeSpan = 0;
                                        double dbl_spnMaximum_24_TimeSpan = 0;
                                        dbl_spnMinimum_24_TimeSpan = Shift_MinTimeOT.TotalMinutes;
                                        dbl_spnMaximum_24_TimeSpan = Shift_MaxTimeOT.TotalMinutes;
                                        // Normal OT counts only at or above the minimum. Anything
                                        // above a maximum other than zero is cut down to it. When
                                        // OT falls below the minimum it becomes zero.
                                        if (dbl_spnMinimum_24_TimeSpan <= dblNormalOT && (dblNormalOT <= dbl_spnMaximum_24_TimeSpan || dbl_spnMaximum_24_TimeSpan == 0))
                                        {
                                            strOTEligible = "Y";
                                        }
                                        else if (dblNormalOT >= dbl_spnMaximum_24_TimeSpan)
                                        {
                                            dblNormalOT = dbl_spnMaximum_24_TimeSpan;
                                            strOTEligible = "Y";
                                        }
                                        if (strOTEligible == "Y")
                                        {
                                            if (dblOTPercentage != 0)
                                            {
                                                // The overtime multiplier scales the minutes before
                                                // rounding; for example, 90 minutes at 1.5 gives
                                                // 135, which is then formatted for NormOT.
                                                dblNormalOT = dblNormalOT * dblOTPercentage;
                                            }
                                            else
                                            {
                                                dblNormalOT = 0;
                                            }
                                            if (inIsOTRoundOff == "True")
                                            {
                                                dblNormalOT = OverTimeRoundOff(dblNormalOT, inShiftSettingsId, inIsOTRoundOff);
                                            }
                                            strOT = ConvertMinutesToHoursMins(dblNormalOT);
                                        }
                                        else
                                        {
                                            dblNormalOT = 0;
                                        }
                                    }
                                    else
                                    {
                                        dblNormalOT = 0;
                                    }
                                }
                                else
                                {
                                    dblNormalOT = 0;
                                }
                            }
                        }

                        // HrsWork text is built from the per-day minutes. On a weekly off it is
                        // built from the worked minutes, which hold the same value there.
                        strPhysical_Hours_Worked = ConvertMinutesToHoursMins(dblPerDayWorkingTime);
                        if (intShift_id == -1)
                        {
                            strPhysical_Hours_Worked = ConvertMinutesToHoursMins(dblHours_Worked);
                        }

                        TimeSpan ts_spn_TimeSpan = default(TimeSpan);
                        TimeSpan ts_spn_TimeSpan_temp = default(TimeSpan);
                        TimeSpan ts_spn_supphy = default(TimeSpan);
                        double iTempMins = 0;
                        dtmTemp = DateTime.Parse(strPhysical_Hours_Worked);
                        ts_spn_TimeSpan = dtmTemp.TimeOfDay;
                        // On a working shift outside holidays, extra time is the worked time
                        // beyond SHIFT_TIME. On holidays and off days, all worked time counts as
                        // extra. For example, 9:10 worked against an 8:00 shift gives 70 extra
                        // minutes.
                        if (intShift_id != -1 && strEarlyExit != "Y")
                        {
                            ts_spn_TimeSpan_temp = SHIFT_TIME.TimeOfDay;
                            if (ts_spn_TimeSpan > ts_spn_TimeSpan_temp)
                            {
                                ts_spn_supphy = ts_spn_TimeSpan - ts_spn_TimeSpan_temp;
                                strlaterexit = GetTotalHours(ts_spn_supphy);
                                iTempMins = ConvertHoursMinsToMinutes(strlaterexit);
                            }
                        }
                        else
                        {
                            ts_spn_supphy = ts_spn_TimeSpan;
                            strlaterexit = GetTotalHours(ts_spn_supphy);
                            iTempMins = ConvertHoursMinsToMinutes(strlaterexit);
                        }
                        double dblTotalOTAmount = 0;
                        // Only one of the three overtime figures can be nonzero, since each branch
                        // sets just its own. Their sum is rounded to whole minutes for OtMins.
                        dblTotalOTAmount = System.Math.Round(dblHolidayOT + dblWeekOffOT + dblNormalOT, 0);
                        if (inStatus == "BL")
                        {
                            // A bonus-leave status is reset whenever punches show the employee
                            // worked that day, and Status is cleared in the update.
                            ResetBonusLeave(inEmployee_Code_Id, dtmCurDate);
                        }
                        string strunionUpdateQuery = string.Empty;
                        string overtimequery = string.Empty;
                        try
                        {
                            // Minute values below zero are written as 0, and HrsWork is '00:00'
                            // when no minutes were worked. Apostrophes in attendance codes and
                            // punch types are doubled so the text stays inside its SQL quotes.
                            strunionUpdateQuery = "UPDATE TA_Tbl_ProcessedData SET InTime = '" + strInTime1 + "'" +
                                           ",OutTime = '" + strEarlyOutTime + "'" +
                                            ",Shift_Id = " + intShift_id +
                                           ",LateIn = '" + strLateHours + "'" +
                                           ",LateInMins = " + ((dblEarlyin > 0) ? (dblEarlyin) : 0) +
                                           ",EarlyOut = '" + strEarlyleaveHours + "'" +
                                           ",EarlyOutMins = " + ((dblLateout > 0) ? (dblLateout) : 0) +
                                           ",HrsOT = '00:00" +
                                           "', NormOT = '" + strOT + "',Status = NULL," +
                                           "HrsWork =N'" + ((dblHours_Worked > 0) ? (strPhysical_Hours_Worked) + "'," : "00:00',");

                            strunionUpdateQuery = strunionUpdateQuery + "OffOT = '" + strWeekOffOT + "', HolOT = '" + strHolidayOT
                                + "', Attendance =N'Present'," +
                                " FNAttendanceCode=N'" + strAttendance.Replace("'", "''") + "' , ANAttendanceCode=N'" + strAfternoonAttendance.Replace("'", "''") + "',";

                            strunionUpdateQuery = strunionUpdateQuery + "BreakHrs = '00:00'," +
                            "LunchHrs = '00:00'," +
                            "HoursWorkInMins = '" + ((dblHours_Worked > 0) ? (dblHours_Worked) : 0) + "'," +
                            "BreakHrsInMins = '0'," +
                            "LunchHrsInMins = '0',";
                            strunionUpdateQuery = strunionUpdateQuery + "YearSettingId = '" + intYearSettingId + "'," +
                                " Indate='" + strFirstInKey + "' , Outdate='" + strLastOutKey + "'," +
                                " Inpunch='" + InPunch.Replace("'", "''") + "' , Outpunch='" + outPunch.Replace("'", "''") + "',";
                            // On a real shift, start and end are stored as "hh:mm tt". WorkHrs is
                            // '00:00' for a full-day leave, the adjusted required hours after an
                            // early closing, and otherwise SHIFT_TIME zero-padded, so 8:30 becomes
                            // "08:30". Off days get WorkHrs NULL.
                            if (intShift_id > 0)
                            {
                                if (strFirsInTime_24 != "")
                                {
                                    strunionUpdateQuery = strunionUpdateQuery + "Shift_StartTime = '" + DateTime.Parse(strFirsInTime_24).ToString("hh:mm tt") + "',";
                                }
                                if (strLastOutTime_24 != "")
                                {
                                    strunionUpdateQuery = strunionUpdateQuery + "Shift_EndTime = '" + DateTime.Parse(strLastOutTime_24).ToString("hh:mm tt") + "',";
                                }
                                string Hrswrk_hr = string.Empty;
                                string Hrswrk_min = string.Empty;
                                if (strLeaveDay == "Full Day")
                                {
                                    strunionUpdateQuery = strunionUpdateQuery + "WorkHrs = '00:00'";
                                }
                                else if (blntotalworkinghours == true)
                                {
                                    strunionUpdateQuery = strunionUpdateQuery + "WorkHrs = '" + min_working_hours + "'";
                                }
                                else
                                {
                                    if (SHIFT_TIME.Hour.ToString().Length <= 1)
                                    {
                                        Hrswrk_hr = "0" + SHIFT_TIME.Hour.ToString();
                                    }
                                    else
                                    {
                                        Hrswrk_hr = SHIFT_TIME.Hour.ToString();
                                    }
                                    if (SHIFT_TIME.Minute.ToString().Length <= 1)
                                    {
                                        Hrswrk_min = "0" + SHIFT_TIME.Minute.ToString();
                                    }
                                    else
                                    {
                                        Hrswrk_min = SHIFT_TIME.Minute.ToString();
                                    }
                                    strunionUpdateQuery = strunionUpdateQuery + "WorkHrs = '" + Hrswrk_hr + ":" + Hrswrk_min + "'";
                                }
                            }
                            else
                            {
                                if (strFirsInTime_24 != "")
                                {
                                    strunionUpdateQuery = strunionUpdateQuery + "Shift_StartTime = '" + DateTime.Parse(strFirsInTime_24).ToString("hh:mm tt") + "',";
                                }
                                if (strLastOutTime_24 != "")
                                {
                                    strunionUpdateQuery = strunionUpdateQuery + "Shift_EndTime = '" + DateTime.Parse(strLastOutTime_24).ToString("hh:mm tt") + "',";
                                }
                                strunionUpdateQuery = strunionUpdateQuery + "WorkHrs = NULL";
                            }
                            DataTable dt_overTime = new DataTable();
                            // When there is overtime and a global status is set, an employee
                            // eligible for both overtime and comp-off keeps any existing
                            // TA_Tbl_OverTimeStatus value for this record, or else gets 'Pending'.
                            // An employee eligible for only one gets the global status. Without
                            // overtime the same keep-or-Pending rule applies to both-eligible
                            // employees, one-eligible employees get NULL, and ineligible ones
                            // leave the column untouched.
                            if (dblTotalOTAmount > 0 && gStrOverTimeStatus != string.Empty)
                            {
                                if (inOT_Eligible == "True" && InCompoffEligible == "True")
                                {
                                    overtimequery = "select * from TA_Tbl_OverTimeStatus where Process_RecID=" + inProcess_Rec_ID;
                                    dt_overTime = objDatafunction.ExeQuery(overtimequery, "TA_Tbl_OverTimeStatus");
                                    if (dt_overTime.Rows.Count > 0)
                                    {
                                        strunionUpdateQuery = strunionUpdateQuery + ",OvertimeStatus = (select OverTimeStatus from TA_Tbl_OverTimeStatus where Process_RecID=" + inProcess_Rec_ID + ")";
                                    }
                                    else
                                    {
                                        strunionUpdateQuery = strunionUpdateQuery + ",OvertimeStatus = 'Pending'";
                                    }
                                }
                                else if (inOT_Eligible == "True" || InCompoffEligible == "True")
                                {
                                    strunionUpdateQuery = strunionUpdateQuery + ",OvertimeStatus = '" + gStrOverTimeStatus.Replace("'", "''") + "'";
                                }
                            }
                            else if (inOT_Eligible == "True" && InCompoffEligible == "True")
                            {
                                overtimequery = "select * from TA_Tbl_OverTimeStatus where Process_RecID=" + inProcess_Rec_ID;
                                dt_overTime = objDatafunction.ExeQuery(overtimequery, "TA_Tbl_OverTimeStatus");
                                if (dt_overTime.Rows.Count > 0)
                                {
                                    strunionUpdateQuery = strunionUpdateQuery + ",OvertimeStatus = (select OverTimeStatus from TA_Tbl_OverTimeStatus where Process_RecID=" + inProcess_Rec_ID + ")";
                                }
                                else
                                {
                                    strunionUpdateQuery = strunionUpdateQuery + ",OvertimeStatus = 'Pending'";
                                }
                            }
                            else if (inOT_Eligible == "True" || InCompoffEligible == "True")
                            {
                                strunionUpdateQuery = strunionUpdateQuery + ",OvertimeStatus =NULL";
                            }

                            if (EarlyEntryCalc == 1)
                            {
                                strunionUpdateQuery = strunionUpdateQuery + ",EarlyEntry = 1";
                            }
                            else
                            {
                                strunionUpdateQuery = strunionUpdateQuery + ",EarlyEntry = 0";
                            }
                            if (lateExitCalc == 1)
                            {
                                strunionUpdateQuery = strunionUpdateQuery + ",LateExit = 1";
                            }
                            else
                            {
                                strunionUpdateQuery = strunionUpdateQuery + ",LateExit = 0";
                            }
                            // TotalDays, ExtraMins and OtMins are written as 0 when not positive,
                            // and ProcessFlag 1 marks the record as processed.
                            strunionUpdateQuery = strunionUpdateQuery + ",HrsLess = '" + strHoursLess + "'" +
                                ",HrsExtra = '" + strlaterexit + "'" +
                                ",ExtraMins = " + ((iTempMins > 0) ? (iTempMins) : 0) +
                                ",OtMins = " + ((dblTotalOTAmount > 0) ? (dblTotalOTAmount) : 0) +
                                ",TotalDays = " + ((iNumberOfDays > 0) ? (iNumberOfDays) : 0) +
                                ",LeaveCode = '" + strLeaveCode.Replace("'", "''") + "'" +
                                ",ProcessFlag = 1 ";

                            strunionUpdateQuery = strunionUpdateQuery + ",LateExitHours ='" + strLateoutHours + "'";
                            strunionUpdateQuery = strunionUpdateQuery + ",LateExitMins =" + ((dblLateExitMins > 0) ? (dblLateExitMins) : 0);

                            strunionUpdateQuery = strunionUpdateQuery + ",LessHoursInMins = '" + ((dblHoursDifference > 0) ? (dblHoursDifference) : 0) + "'";

                            strunionUpdateQuery = strunionUpdateQuery + " WHERE Process_Rec_ID = " + inProcess_Rec_ID;

                            if (strunionUpdateQuery != string.Empty)
                            {
                                // The finished statement text is passed as the single @UpdateQuery
                                // parameter to Proc_Ta_UpdateProcessedDataForService rather than
                                // run directly here.
                                System.Data.OleDb.OleDbParameter pUpdateQuery = new System.Data.OleDb.OleDbParameter("@UpdateQuery", strunionUpdateQuery);
                                System.Data.OleDb.OleDbParameter[] pProcess = { pUpdateQuery };
                                objDatafunction.SP_Execute(pProcess, "Proc_Ta_UpdateProcessedDataForService");
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure in building or sending the update is logged, and the
                            // method still goes on to the late-in and off-day updates.
                            WriteErrorToEventLog("DataProcess", "function : FlexibleHoursCalculation(UPDATE TA_Tbl_ProcessedData1); ProcessRecID : " + inProcess_Rec_ID + "; EmployeeId : " + inEmployee_Id + "; Date : " + inDate + "; Error : " + ex.ToString());
                        }
                    }
                    else
                    {
                        // With only one punch the day starts as Absent. Only a real shift outside
                        // holidays gets its start and end times recorded.
                        strAttendance = "Absent";
                        strAfternoonAttendance = "Absent";
                        strDayAttendance = "Absent";
                        string strShiftStartText = string.Empty;
                        string strShiftEndText = string.Empty;
                        if (intShift_id != -1 && intShift_id != 0)
                        {
                            if (strEarlyExit != "Y")
                            {
                                DateTime dtmShiftStart = DateTime.Parse(checkattendance + " " + strShiftStartTime);
                                DateTime dtmShiftEnd = DateTime.Parse(checkattendance + " " + strShiftEndTime);
                                strShiftStartText = dtmShiftStart.ToString("hh:mm:ss tt");
                                strShiftEndText = dtmShiftEnd.ToString("hh:mm:ss tt");
                                // When only the in punch exists, late entry is worked out by
                                // CalculateLateEntry from the shift start, grace, second-half
                                // start and punch time, provided lateEntryCalc is 1.
                                if (blnFirstIn && (!blnLastOut))
                                {
                                    TimeSpan LateIn = default(TimeSpan);
                                    if (strInTime1 == string.Empty)
                                    {
                                        strInTime1 = inInTime;
                                    }
                                    if (lateEntryCalc == 1)
                                    {
                                        LateIn = CalculateLateEntry(inEmployee_Code_Id, dtmCurDate, strShiftStartTime, strFirstInGracePeriod, strSecondHalfStartTime, spnLI_Time, InTime, checkattendance);
                                        dblTotalHours = LateIn.TotalMinutes;
                                        dblEarlyin = double.Parse(dblTotalHours.ToString());
                                        strLateHours = GetTotalHours(LateIn);
                                    }
                                    else
                                    {
                                        dblEarlyin = 0;
                                        strLateHours = "00:00";
                                    }
                                }
                            }
                        }
                        // A weekly off and then a holiday override the Absent codes; holiday is
                        // applied last, so it wins.
                        if (intShift_id == -1)
                        {
                            strAfternoonAttendance = "Weekly Off";
                            strAttendance = "Weekly Off";
                            strDayAttendance = "Weekly Off";
                        }
                        if (strEarlyExit == "Y")
                        {
                            strAfternoonAttendance = "Holiday";
                            strAttendance = "Holiday";
                            strDayAttendance = "Holiday";
                        }
                        try
                        {
                            string strAttendance1 = string.Empty;

                            strAttendance1 = "UPDATE TA_Tbl_ProcessedData SET Shift_Id = " + intShift_id;
                            // A missing in punch clears InTime, Indate, Inpunch and lateness. A
                            // missing out punch clears OutTime, early-out, extra time and every
                            // overtime column.
                            if (strInTime1 == string.Empty)
                            {
                                strAttendance1 = strAttendance1 + ",InTime = NULL,LateIn='00:00',LateInMins=0";
                                strAttendance1 = strAttendance1 + " ,Indate=NULL";
                                strAttendance1 = strAttendance1 + " ,Inpunch=NULL";
                            }
                            else
                            {
                                strAttendance1 = strAttendance1 + ",InTime = '" + strInTime1 + "',LateIn = '" + strLateHours + "',LateInMins = " + dblEarlyin + "";
                                strAttendance1 = strAttendance1 + " ,Indate='" + strFirstInKey + "'";
                                strAttendance1 = strAttendance1 + " ,Inpunch='" + InPunch.Replace("'", "''") + "' ";
                            }
                            if (strEarlyOutTime == string.Empty)
                            {
                                strAttendance1 = strAttendance1 + ",OutTime = NULL,EarlyOut='00:00',EarlyOutMins=0,HrsExtra='00:00',ExtraMins=0,OtMins=0,OvertimeStatus=NULL,NormOT='00:00',OffOT='00:00',HolOT='00:00'";
                                strAttendance1 = strAttendance1 + " ,Outdate=NULL";
                                strAttendance1 = strAttendance1 + " ,Outpunch=NULL";
                            }
                            else
                            {
                                strAttendance1 = strAttendance1 + ",OutTime = '" + strEarlyOutTime + "'";
                                strAttendance1 = strAttendance1 + " ,Outdate='" + strLastOutKey + "'";
                                strAttendance1 = strAttendance1 + " ,Outpunch='" + outPunch.Replace("'", "''") + "'";
                            }


                            // Having either punch clears Status and resets any bonus-leave status
                            // for the day.
                            if (strInTime1 != string.Empty || strEarlyOutTime != string.Empty)
                            {
                                if (inStatus == "BL")
                                {
                                    ResetBonusLeave(inEmployee_Code_Id, dtmCurDate);
                                }
                                strAttendance1 = strAttendance1 + ",Status = NULL";
                            }
                            if (strInTime1 == string.Empty && strEarlyOutTime == string.Empty && inStatus == "BL")
                            {
                                if (checkHolidayCount != 0)
                                {
                                    strDayAttendance = "Holiday";
                                    strAttendance = "Holiday";
                                    strAfternoonAttendance = "Holiday";
                                    strAttendance1 = strAttendance1 + ",Status = NULL";
                                    ResetBonusLeave(inEmployee_Code_Id, dtmCurDate);
                                }
                                else if (intShift_id == -1)
                                {
                                    strDayAttendance = "Weekly Off";
                                    strAttendance = "Weekly Off";
                                    strAfternoonAttendance = "Weekly Off";
                                    strAttendance1 = strAttendance1 + ",Status = NULL";
                                    ResetBonusLeave(inEmployee_Code_Id, dtmCurDate);
                                }
                                else if (dt_LeaveDetails.Rows.Count > 0)
                                {
                                    if (FNLeaveType != string.Empty)
                                    {
                                        if (FNLeaveType == "Leave")
                                        {
                                            if (ANLeaveType != string.Empty)
                                            {
                                                if (strLeaveDay == "Full Day")
                                                {
                                                    iNumberOfDays = 1;
                                                }
                                                else if (strLeaveDay == "First Session")
                                                {
                                                    strAttendance = ANLeaveType;
                                                    iNumberOfDays = 0.5;
                                                }
                                                else if (strLeaveDay == "Second Session")
                                                {
                                                    strAfternoonAttendance = ANLeaveType;
                                                    iNumberOfDays = 0.5;
                                                }
                                                strDayAttendance = ANLeaveType;
                                            }
                                        }
                                        else
                                        {
                                            strDayAttendance = FNLeaveType;
                                            if (strLeaveDay == "Full Day")
                                            {
                                                iNumberOfDays = 1;
                                            }
                                            else if (strLeaveDay == "First Session")
                                            {
                                                strAttendance = FNLeaveType;
                                                iNumberOfDays = 0.5;
                                            }
                                            else if (strLeaveDay == "Second Session")
                                            {
                                                strAfternoonAttendance = FNLeaveType;
                                                iNumberOfDays = 0.5;
                                            }
                                        }
                                    }
                                    strAttendance1 = strAttendance1 + ",LeaveCode = '" + strLeaveCode.Replace("'", "''") + "',Status = NULL";
                                    ResetBonusLeave(inEmployee_Code_Id, dtmCurDate);
                                }
                                else
                                {
                                    strAttendance = "Present";
                                    strAfternoonAttendance = "Present";
                                }
                            }
                            if (EarlyEntryCalc == 1)
                            {
                                strAttendance1 = strAttendance1 + ",EarlyEntry = 1";
                            }
                            else
                            {
                                strAttendance1 = strAttendance1 + ",EarlyEntry = 0";
                            }
                            if (lateExitCalc == 1)
                            {
                                strAttendance1 = strAttendance1 + ",LateExit = 1";
                            }
                            else
                            {
                                strAttendance1 = strAttendance1 + ",LateExit = 0";
                            }
                            // With early-out calculation off, an existing out punch gets zero
                            // early-out recorded.
                            if (earlyOutCalc == 0 && strEarlyOutTime != string.Empty)
                            {
                                strAttendance1 = strAttendance1 + ",EarlyOut = '00:00',EarlyOutMins=0";
                            }
                            // A real shift stores its full duration in WorkHrs as "HH:mm", plus
                            // its start and end text when they were built above. Other shifts
                            // store WorkHrs NULL.
                            if (intShift_id > 0)
                            {
                                strAttendance1 = strAttendance1 + ",WorkHrs = '" + SHIFT_TIME.ToString("HH:mm") + "'";
                                if (strShiftStartText != "")
                                {
                                    strAttendance1 = strAttendance1 + ",Shift_StartTime = '" + DateTime.Parse(strShiftStartText).ToString("hh:mm tt") + "'";
                                }
                                if (strShiftEndText != "")
                                {
                                    strAttendance1 = strAttendance1 + ",Shift_EndTime = '" + DateTime.Parse(strShiftEndText).ToString("hh:mm tt") + "'";
                                }
                            }
                            else
                            {
                                strAttendance1 = strAttendance1 + ",WorkHrs = NULL";
                                if (strShiftStartText != "")
                                {
                                    strAttendance1 = strAttendance1 + ",Shift_StartTime = '" + DateTime.Parse(strShiftStartText).ToString("hh:mm tt") + "'";
                                }
                                if (strShiftEndText != "")
                                {
                                    strAttendance1 = strAttendance1 + ",Shift_EndTime = '" + DateTime.Parse(strShiftEndText).ToString("hh:mm tt") + "'";
                                }
                            }

                            // A one-punch day records no worked, break or lunch time: HrsWork is
                            // NULL, HoursWorkInMins is 0, and Attendance takes the whole-day code
                            // (Absent, Weekly Off or Holiday).
                            strAttendance1 = strAttendance1 + ",HrsLess ='00:00'";
                            strAttendance1 = strAttendance1 + ",LateExitHours ='" + strLateoutHours + "'";
                            strAttendance1 = strAttendance1 + ",LateExitMins =" + dblLateExitMins;
                            strAttendance1 = strAttendance1 + ",LessHoursInMins = '" + dblHoursDifference + "'";

                            strAttendance1 = strAttendance1 + ",BreakHrs = '00:00'";
                            strAttendance1 = strAttendance1 + ",LunchHrs = '00:00'";
                            strAttendance1 = strAttendance1 + ",HoursWorkInMins = '0'";
                            strAttendance1 = strAttendance1 + ",BreakHrsInMins = '0'";
                            strAttendance1 = strAttendance1 + ",LunchHrsInMins = '0'";

                            strAttendance1 = strAttendance1 + ",YearSettingId = '" + intYearSettingId + "'";

                            strAttendance1 = strAttendance1 + ",HrsWork = NULL,Attendance =N'" + strDayAttendance.Replace("'", "''") + "',FNAttendanceCode =N'" + strAttendance.Replace("'", "''") + "',ANAttendanceCode =N'" + strAfternoonAttendance.Replace("'", "''") + "',TotalDays = " + iNumberOfDays + ",ProcessFlag = 1";
                            strAttendance1 = strAttendance1 + " WHERE Process_Rec_ID = " + inProcess_Rec_ID;

                            if (strAttendance1 != string.Empty)
                            {
                                System.Data.OleDb.OleDbParameter pUpdateQuery = new System.Data.OleDb.OleDbParameter("@UpdateQuery", strAttendance1);
                                System.Data.OleDb.OleDbParameter[] pProcess = { pUpdateQuery };
                                objDatafunction.SP_Execute(pProcess, "Proc_Ta_UpdateProcessedDataForService");
                            }
                        }
                        catch (Exception ex)
                        {
                            WriteErrorToEventLog("DataProcess", "function : FlexibleHoursCalculation(UPDATE TA_Tbl_ProcessedData2); ProcessRecID : " + inProcess_Rec_ID + "; EmployeeId : " + inEmployee_Id + "; Date : " + inDate + "; Error : " + ex.ToString());
                        }
                    }
                    // UpdateAttendanceLateIn runs for the employee and date after either punch
                    // branch, using the shared company id.
                    UpdateAttendanceLateIn(inEmployee_Code_Id, dtmCurDate, gintCompanyId);
                }
                else
                {
                    // With no punches at all, the shift row, required hours, holiday count, leave
                    // rows and flags gathered so far are passed on for that method to write the
                    // row.
                    UpdateAttendance_PunchesNotAvailed(inProcess_Rec_ID, inEmployee_Id, inEmployee_Code_Id, inDate, blntotalworkinghours, intYearSettingId, intShift_id, dtmCurDate, dtbl, SHIFT_TIME, min_working_hours, 0, checkHolidayCount, dt_LeaveDetails, EarlyEntryCalc, lateExitCalc, strLeaveCode, FNLeaveType);
                }

                // This runs after every path that reaches the end. The early returns from the
                // shift, leave and punch stages skip it.
                UpdateAttendanceAsAbsentOnOffAndHolidayDates(inEmployee_Code_Id, dtmCurDate, gintCompanyId);
            }
            catch (Exception ex)
            {
                WriteErrorToEventLog("DataProcess", "function : FlexibleHoursCalculation(); ProcessRecID : " + inProcess_Rec_ID + "; EmployeeId : " + inEmployee_Id + "; Date : " + inDate + "; Error : " + ex.ToString());
            }
        }
    }
}
