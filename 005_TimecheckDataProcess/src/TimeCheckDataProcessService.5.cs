/*
 * Updates one processed-attendance record for a day with an absent, holiday or weekly-off style
 * status, and computes the time figures that feed such records: hour strings, weekly-off break
 * minutes, late entry, on-duty and physical work minutes, supposed-to-work minutes, overtime
 * rounding and company lookups. Database work goes through objDatafunction, either by stored
 * procedures with OleDb parameters or, in UpdateAttendance_Absent and CalculateOnDutyWorkHours, by
 * SQL text built with single quotes doubled. The field strLeaveDay links two methods:
 * CalculateLateEntry clears and refills it from the employee's leave for the date, and
 * UpdateAttendance_Absent reads it to choose WorkHrs, so the late-entry calculation for a day has
 * to run before that day's record is written. GetLevelId likewise keeps its result in the field
 * gstrCompanyId. Many of the methods catch exceptions, log them through WriteErrorToEventLog and
 * carry on with a default or partial value.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.ServiceProcess;

namespace TimecheckDataProcess
{
    public partial class TimeCheckDataProcessService : ServiceBase
    {
        private void UpdateAttendance_Absent(string gstrAttendance, int intShiftId, double dblTotalDays, string strLeaveCode, string strFNAttendanceCode, string strANAttendanceCode, string strFirstInDateTime, string strLastOutDateTime, bool isTempWeekday, string strWorkHrs, DateTime dtmWorkHrs, string strActualShiftStartTime, string strShift_EndTime, int intYearSettingId, int inProcess_Rec_ID, int EarlyEntryCalc, int lateExitCalc)
        {
            string strQuery = "UPDATE TA_Tbl_ProcessedData ";

            // The numbers are written in as ToString gives them in the current culture.
            // ProcessFlag is set to 1 and HrsWork and Status are cleared on every call.
            strQuery = strQuery + " SET Shift_Id = " + intShiftId + ""
                + ",TotalDays = " + dblTotalDays + ""
                + ",LeaveCode = '" + strLeaveCode.Replace("'", "''") + "'"
                + ",ProcessFlag = 1"
                + ",HrsWork = NULL,Status = NULL,";

            // An empty status falls back to the label Absent; the FN and AN codes are written as
            // given either way.
            if (gstrAttendance == string.Empty)
            {
                strQuery = strQuery + "Attendance =N'Absent',";
                strQuery = strQuery + " FNAttendanceCode=N'" + strFNAttendanceCode.Replace("'", "''") + "' , ANAttendanceCode=N'" + strANAttendanceCode.Replace("'", "''") + "',";
            }
            else
            {
                strQuery = strQuery + "Attendance =N'" + gstrAttendance.Replace("'", "''") + "',";
                strQuery = strQuery + " FNAttendanceCode=N'" + strFNAttendanceCode.Replace("'", "''") + "' , ANAttendanceCode=N'" + strANAttendanceCode.Replace("'", "''") + "',";
            }

            // A blank first punch zeroes the in time and late-in figures and clears the in punch
            // and in date; a non-blank value leaves those columns as they are.
            if (strFirstInDateTime == string.Empty)
            {
                strQuery = strQuery + "InTime = '00:00',LateIn='00:00',LateInMins=0,";
                strQuery = strQuery + "Inpunch=NULL,";
                strQuery = strQuery + "Indate=NULL,";
            }
            // A blank last punch zeroes the out time, early-out, extra, overtime and the three OT
            // buckets, and clears the out date and out punch.
            if (strLastOutDateTime == string.Empty)
            {
                strQuery = strQuery + "OutTime = '00:00',EarlyOut='00:00',EarlyOutMins=0,HrsExtra='00:00',ExtraMins=0,OtMins=0,OvertimeStatus=NULL,NormOT='00:00',OffOT='00:00',HolOT='00:00',";
                strQuery = strQuery + "Outdate=NULL,";
                strQuery = strQuery + "Outpunch=NULL,";
            }
            // A positive shift id writes work hours and the shift times; zero or less sets all
            // three to NULL.
            if (intShiftId > 0)
            {
                string strH = string.Empty;
                string strMM = string.Empty;
                // strLeaveDay is a field last set by CalculateLateEntry, not a parameter; a
                // full-day leave forces zero work hours.
                if (strLeaveDay == "Full Day")
                {
                    strQuery = strQuery + "WorkHrs = '00:00'";
                }
                else
                {
                    if (isTempWeekday)
                    {
                        // strWorkHrs is written as given, with only its quotes doubled.
                        strQuery = strQuery + "WorkHrs = '" + strWorkHrs.Replace("'", "''") + "'";
                    }
                    else
                    {
                        // Hour and minute are padded to two digits, so 7:05 becomes 07:05; the
                        // date part of dtmWorkHrs is ignored.
                        strH = (dtmWorkHrs.Hour.ToString().Length <= 1) ? ("0" + dtmWorkHrs.Hour).ToString() : dtmWorkHrs.Hour.ToString();
                        strMM = (dtmWorkHrs.Minute.ToString().Length <= 1) ? ("0" + dtmWorkHrs.Minute).ToString() : dtmWorkHrs.Minute.ToString();
                        strQuery = strQuery + "WorkHrs = '" + strH + ":" + strMM + "'";
                    }
                }
                // Shift times are parsed again and written in 12-hour form, so 18:30 is stored as
                // 06:30 PM. An empty string leaves the column untouched, and text that
                // DateTime.Parse cannot read throws.
                if (strActualShiftStartTime != "")
                {
                    strQuery = strQuery + ",Shift_StartTime = '" + DateTime.Parse(strActualShiftStartTime).ToString("hh:mm tt") + "'";
                }
                if (strShift_EndTime != "")
                {
                    strQuery = strQuery + ",Shift_EndTime = '" + DateTime.Parse(strShift_EndTime).ToString("hh:mm tt") + "'";
                }
            }
            else
            {
                strQuery = strQuery + "WorkHrs = NULL";
                strQuery = strQuery + ",Shift_StartTime = Null";
                strQuery = strQuery + ",Shift_EndTime = Null";
            }
            // Only the value 1 is kept for these two flags; any other number is written as 0.
            strQuery = strQuery + ",EarlyEntry =" + (EarlyEntryCalc == 1 ? EarlyEntryCalc : 0);
            strQuery = strQuery + ",LateExit = " + (lateExitCalc == 1 ? lateExitCalc : 0);
            // The remaining duration columns are reset to zero on every call, whatever the shift.
            strQuery = strQuery + ",HrsLess = '00:00'";
            strQuery = strQuery + ",BreakHrs = '00:00'";
            strQuery = strQuery + ",LunchHrs = '00:00'";
            strQuery = strQuery + ",HoursWorkInMins = '0'";
            strQuery = strQuery + ",BreakHrsInMins = '0'";
            strQuery = strQuery + ",LunchHrsInMins = '0'";
            strQuery = strQuery + ",YearSettingId = '" + intYearSettingId + "'";
            strQuery = strQuery + " WHERE Process_Rec_ID = " + inProcess_Rec_ID + "";


            if (strQuery != string.Empty)
            {
                OleDbParameter p_temp_strUpdateQuery = new OleDbParameter("@UpdateQuery", strQuery);
                OleDbParameter[] objAryParam = { p_temp_strUpdateQuery };
                // There is no try block here, so anything SP_Execute throws reaches the caller.
                objDatafunction.SP_Execute(objAryParam, "Proc_Ta_UpdateProcessedDataForService");
            }
        }

        /// <summary>
        /// Sets all three outputs to Absent, which UpdateAttendance_Absent can take as the day
        /// status and the two session codes.
        /// </summary>
        private static void GetAbsentAttendanceDetails(out string gstrAttendance, out string strFNAttendanceCode, out string strANAttendanceCode)
        {
            gstrAttendance = "Absent";
            strFNAttendanceCode = "Absent";
            strANAttendanceCode = "Absent";
        }

        /// <summary>
        /// Sets the day status and both session codes to Holiday.
        /// </summary>
        private static void GetHolidayAttendanceStatus(out string gstrAttendance, out string strFNAttendanceCode, out string strANAttendanceCode)
        {
            gstrAttendance = "Holiday";
            strANAttendanceCode = "Holiday";
            strFNAttendanceCode = "Holiday";
        }

        /// <summary>
        /// Sets the day status and both session codes to Weekly Off.
        /// </summary>
        private static void GetWeeklyOffAttendanceStatus(out string gstrAttendance, out string strFNAttendanceCode, out string strANAttendanceCode)
        {
            gstrAttendance = "Weekly Off";
            strANAttendanceCode = "Weekly Off";
            strFNAttendanceCode = "Weekly Off";
        }

        #region getting the hours

        /// <summary>
        /// Formats a span as total hours and minutes, folding days into hours and dropping seconds.
        /// For 1.02:30:00 the text splits on the dot into two parts, so hours are 1*24+2 and the
        /// result is 26:30; for 02:05:00 there is no dot and the result is 02:05. Hours above 99
        /// take more digits.
        /// </summary>
        public string GetTotalHours(TimeSpan tsDayHoursMins)
        {
            char chSeperator = '.';
            string[] strDayHoursMins;
            string strDHM = string.Empty;
            string strTemp = Convert.ToString(tsDayHoursMins);
            int intHours;
            strDayHoursMins = strTemp.Split(chSeperator);
            intHours = 0;
            // A '.' follows the day count of a span at least one day long, or comes before
            // fractional seconds. The whole days come from the Days property.
            if (strDayHoursMins.Length > 1)
            {
                // When the dot comes from fractional seconds, Days is 0 and nothing is added, so
                // 00:45:10.5 still gives 00:45.
                intHours = tsDayHoursMins.Days;
                intHours = intHours * 24;
            }
            intHours = intHours + tsDayHoursMins.Hours;
            strDHM = intHours.ToString("00") + ":" + tsDayHoursMins.Minutes.ToString("00");
            return strDHM;
        }

        #endregion

        #region Added For Allowing WeeklyOff's BreakHrs Consideration
        /// <summary>
        /// Asks GetShiftId for the date, and while it returns -1, calls itself for the day before,
        /// passed as yyyy-MM-dd. The result therefore comes from the nearest earlier date that has
        /// a shift. inClk_Date must be text that DateTime.Parse can read. The recursion only ends
        /// when some earlier date gives a value other than -1.
        /// </summary>
        public int GetWeeklyOffShiftId(int inEmployeeId, string inClk_Date, string inEmployee_Code_Id)
        {
            int intShiftId = 0;
            intShiftId = GetShiftId(inEmployeeId, DateTime.Parse(inClk_Date), inEmployee_Code_Id);

            if (intShiftId == -1)
            {
                intShiftId = GetWeeklyOffShiftId(inEmployeeId, DateTime.Parse(inClk_Date).AddDays(-1).ToString("yyyy-MM-dd"), inEmployee_Code_Id);
            }

            return intShiftId;
        }
        /// <summary>
        /// Returns the scheduled break minutes of the shift that GetWeeklyOffShiftId finds for a
        /// weekly-off date. Shift and break times come from the first row of
        /// GettingShiftDetailsUsingShiftId; a null or empty column keeps its default, which is
        /// 00:00 for breaks and empty for start and end. Whether the shift start and end cross
        /// midnight decides if CalculateTotalBreakHours moves AM break times to the next day. Any
        /// exception is logged and 0 is returned.
        /// </summary>
        public double GetWeeklyOffBreakMins(int inEmployeeId, string inClk_Date, string inEmployee_Code_Id)
        {
            double dblBreakMinsInWOff = 0;
            try
            {
                int intShiftId = 0;
                bool Flag24HrsShift = false;
                string strShift_StartTime = string.Empty;
                string strShift_EndTime = string.Empty;
                string strShift_BreakStartTime1 = "00:00";
                string strShift_BreakEndTime1 = "00:00";
                string strShift_BreakStartTime2 = "00:00";
                string strShift_BreakEndTime2 = "00:00";
                string strShift_BreakStartTime3 = "00:00";
                string strShift_BreakEndTime3 = "00:00";

                DataTable dtDataShiftValues = new DataTable();

                intShiftId = GetWeeklyOffShiftId(inEmployeeId, inClk_Date, inEmployee_Code_Id);

                dtDataShiftValues = GettingShiftDetailsUsingShiftId(intShiftId);

                if (dtDataShiftValues.Rows.Count > 0)
                {
                    if (dtDataShiftValues.Rows[0]["Shift_StartTime"] != DBNull.Value && Convert.ToString(dtDataShiftValues.Rows[0]["Shift_StartTime"]) != string.Empty)
                    {
                        strShift_StartTime = Convert.ToString(dtDataShiftValues.Rows[0]["Shift_StartTime"]);
                    }
                    if (dtDataShiftValues.Rows[0]["Shift_EndTime"] != DBNull.Value && Convert.ToString(dtDataShiftValues.Rows[0]["Shift_EndTime"]) != string.Empty)
                    {
                        strShift_EndTime = Convert.ToString(dtDataShiftValues.Rows[0]["Shift_EndTime"]);
                    }
                    if (dtDataShiftValues.Rows[0]["Shift_BreakStartTime1"] != DBNull.Value && Convert.ToString(dtDataShiftValues.Rows[0]["Shift_BreakStartTime1"]) != string.Empty)
                    {
                        strShift_BreakStartTime1 = Convert.ToString(dtDataShiftValues.Rows[0]["Shift_BreakStartTime1"]);
                    }
                    if (dtDataShiftValues.Rows[0]["Shift_BreakEndTime1"] != DBNull.Value && Convert.ToString(dtDataShiftValues.Rows[0]["Shift_BreakEndTime1"]) != string.Empty)
                    {
                        strShift_BreakEndTime1 = Convert.ToString(dtDataShiftValues.Rows[0]["Shift_BreakEndTime1"]);
                    }
                    if (dtDataShiftValues.Rows[0]["Shift_BreakStartTime2"] != DBNull.Value && Convert.ToString(dtDataShiftValues.Rows[0]["Shift_BreakStartTime2"]) != string.Empty)
                    {
                        strShift_BreakStartTime2 = Convert.ToString(dtDataShiftValues.Rows[0]["Shift_BreakStartTime2"]);
                    }
                    if (dtDataShiftValues.Rows[0]["Shift_BreakEndTime2"] != DBNull.Value && Convert.ToString(dtDataShiftValues.Rows[0]["Shift_BreakEndTime2"]) != string.Empty)
                    {
                        strShift_BreakEndTime2 = Convert.ToString(dtDataShiftValues.Rows[0]["Shift_BreakEndTime2"]);
                    }
                    if (dtDataShiftValues.Rows[0]["Shift_BreakStartTime3"] != DBNull.Value && Convert.ToString(dtDataShiftValues.Rows[0]["Shift_BreakStartTime3"]) != string.Empty)
                    {
                        strShift_BreakStartTime3 = Convert.ToString(dtDataShiftValues.Rows[0]["Shift_BreakStartTime3"]);
                    }
                    if (dtDataShiftValues.Rows[0]["Shift_BreakEndTime3"] != DBNull.Value && Convert.ToString(dtDataShiftValues.Rows[0]["Shift_BreakEndTime3"]) != string.Empty)
                    {
                        strShift_BreakEndTime3 = Convert.ToString(dtDataShiftValues.Rows[0]["Shift_BreakEndTime3"]);
                    }
                    // Convert.ToBoolean needs a boolean value or text such as True or False in
                    // this column.
                    if (dtDataShiftValues.Rows[0]["24HrsShift"] != DBNull.Value && dtDataShiftValues.Rows[0]["24HrsShift"].ToString() != string.Empty)
                    {
                        Flag24HrsShift = Convert.ToBoolean(dtDataShiftValues.Rows[0]["24HrsShift"]);
                    }
                }

                bool isCrossMidNignt = false;
                DateTime dtShiftStart = new DateTime();
                DateTime dtShiftEnd = new DateTime();

                // Start and end are both placed on the clock date so that their AM and PM
                // designators can be compared.
                dtShiftStart = DateTime.Parse(inClk_Date + " " + strShift_StartTime);
                dtShiftEnd = DateTime.Parse(inClk_Date + " " + strShift_EndTime);

                string strShiftStartTime = dtShiftStart.ToString("hh:mm:ss tt");
                string strShiftEndTime = dtShiftEnd.ToString("hh:mm:ss tt");

                // In hh:mm:ss tt text the designator starts at index 9, as in 10:00:00 PM. A shift
                // from 10:00 PM to 06:00 AM counts as crossing midnight, and its end moves to the
                // next day.
                if (strShiftStartTime.Substring(9, 2) == "PM" && strShiftEndTime.Substring(9, 2) == "AM")
                {
                    isCrossMidNignt = true;
                    dtShiftEnd = dtShiftEnd.AddDays(1);
                }

                // A 24-hour shift pushes the end one more day forward.
                if (Flag24HrsShift)
                {
                    dtShiftEnd = dtShiftEnd.AddDays(1);
                }

                dblBreakMinsInWOff = CalculateTotalBreakHours(inClk_Date, isCrossMidNignt, strShift_BreakStartTime1, strShift_BreakEndTime1, strShift_BreakStartTime2, strShift_BreakEndTime2, strShift_BreakStartTime3, strShift_BreakEndTime3);
            }
            catch (Exception ex)
            {
                WriteErrorToEventLog("DataProcess", "function : GetWeeklyOffBreakMins; EmployeeId : " + inEmployeeId + "; Date : " + inClk_Date + "; Error : " + ex.ToString());
            }

            return dblBreakMinsInWOff;
        }
        /// <summary>
        /// Adds the lengths of up to three breaks, in minutes. A break counts only when its start
        /// and end are both non-empty and neither is 00:00. When inIsPMAM is set, a break time
        /// whose two characters at index 6 read AM is moved to the next day, so times are expected
        /// as text such as 11:30 PM. For a shift crossing midnight, a break from 11:30 PM to 12:15
        /// AM then gives 45 minutes. An exception is logged, and the minutes summed before it are
        /// returned.
        /// </summary>
        private double CalculateTotalBreakHours(string inDate, bool inIsPMAM, string inFirstBreakStartTime, string inFirstBreakEndTime, string inSecondBreakStartTime, string inSecondBreakEndTime, string inThirdBreakStartTime, string inThirdBreakEndTime)
        {
            double dblBreakMins = 0;
            try
            {
                TimeSpan tsTimespan1 = new TimeSpan();
                TimeSpan tsTimespan2 = new TimeSpan();
                TimeSpan tsTimespan3 = new TimeSpan();

                //Calculating First BreakTime
                if (inFirstBreakStartTime != "" && inFirstBreakEndTime != "" && inFirstBreakStartTime != "00:00" && inFirstBreakEndTime != "00:00")
                {
                    DateTime dtFirstBreakStart = new DateTime();
                    DateTime dtFirstBreakEnd = new DateTime();

                    dtFirstBreakStart = DateTime.Parse(inDate + " " + inFirstBreakStartTime);
                    dtFirstBreakEnd = DateTime.Parse(inDate + " " + inFirstBreakEndTime);

                    if (inIsPMAM)
                    {
                        if (inFirstBreakStartTime.Substring(6, 2) == "AM")
                        {
                            dtFirstBreakStart = dtFirstBreakStart.AddDays(1);
                        }
                        if (inFirstBreakEndTime.Substring(6, 2) == "AM")
                        {
                            dtFirstBreakEnd = dtFirstBreakEnd.AddDays(1);
                        }
                    }

                    // If the end is earlier than the start, TotalMinutes is negative and lowers
                    // the sum.
                    tsTimespan1 = dtFirstBreakEnd.Subtract(dtFirstBreakStart);

                    dblBreakMins = dblBreakMins + tsTimespan1.TotalMinutes;
                }

                //Calculating Second BreakTime
                if (inSecondBreakStartTime != "" && inSecondBreakEndTime != "" && inSecondBreakStartTime != "00:00" && inSecondBreakEndTime != "00:00")
                {

                    DateTime dtSecondBreakStart = new DateTime();
                    DateTime dtSecondBreakEnd = new DateTime();

                    dtSecondBreakStart = DateTime.Parse(inDate + " " + inSecondBreakStartTime);
                    dtSecondBreakEnd = DateTime.Parse(inDate + " " + inSecondBreakEndTime);

                    if (inIsPMAM)
                    {
                        if (inSecondBreakStartTime.Substring(6, 2) == "AM")
                        {
                            dtSecondBreakStart = dtSecondBreakStart.AddDays(1);
                        }
                        if (inSecondBreakEndTime.Substring(6, 2) == "AM")
                        {
                            dtSecondBreakEnd = dtSecondBreakEnd.AddDays(1);
                        }
                    }
                    // Each break is measured on its own, so the time between breaks is never
                    // counted.
                    tsTimespan2 = dtSecondBreakEnd.Subtract(dtSecondBreakStart);

                    dblBreakMins = dblBreakMins + tsTimespan2.TotalMinutes;
                }

                //Calculating Third BreakTime
                if (inThirdBreakStartTime != "" && inThirdBreakEndTime != "" && inThirdBreakStartTime != "00:00" && inThirdBreakEndTime != "00:00")
                {
                    DateTime dtThirdBreakStart = new DateTime();
                    DateTime dtThirdBreakEnd = new DateTime();

                    dtThirdBreakStart = DateTime.Parse(inDate + " " + inThirdBreakStartTime);
                    dtThirdBreakEnd = DateTime.Parse(inDate + " " + inThirdBreakEndTime);

                    if (inIsPMAM)
                    {
                        if (inThirdBreakStartTime.Substring(6, 2) == "AM")
                        {
                            dtThirdBreakStart = dtThirdBreakStart.AddDays(1);
                        }
                        if (inThirdBreakEndTime.Substring(6, 2) == "AM")
                        {
                            dtThirdBreakEnd = dtThirdBreakEnd.AddDays(1);
                        }
                    }
                    tsTimespan3 = dtThirdBreakEnd.Subtract(dtThirdBreakStart);

                    dblBreakMins = dblBreakMins + tsTimespan3.TotalMinutes;
                }

            }
            catch (Exception ex)
            {
                WriteErrorToEventLog("DataProcess", "function : CalculateTotalBreakHours; Date : " + inDate + "; Error : " + ex.ToString());
            }
            return dblBreakMins;
        }
        #endregion

        #region OverTime Round off

        private double OverTimeRoundOff(double inOvertimeMins, long inShiftSettingId, string inIsOTRoundOff)
        {
            DataTable dtDataRound = new DataTable(); ;

            try
            {
                OleDbParameter p_inShiftSettingId = new OleDbParameter("@inShiftSettingId", inShiftSettingId);
                OleDbParameter p_inOvertimeMins = new OleDbParameter("@inOvertimeMins", inOvertimeMins);
                OleDbParameter p_inIsOTRoundOff = new OleDbParameter("@inIsOTRoundOff", inIsOTRoundOff);

                OleDbParameter[] objAryParam = { p_inShiftSettingId, p_inOvertimeMins, p_inIsOTRoundOff };
                dtDataRound = objDatafunction.SelectDatas(objAryParam, "Proc_Ta_GettingOTRoundOffValuesForService");
            }
            catch (Exception ex)
            {
                WriteErrorToEventLog("DataProcess", "Proc.Name:Proc_Ta_GettingOTRoundOffValuesForService(" + inShiftSettingId + "," + inOvertimeMins + "," + inIsOTRoundOff + "); Error : " + ex.ToString());
            }
            return Convert.ToDouble(dtDataRound.Rows[0]["RoundedOff"]);
        }
        #endregion

        #region Allowing Flexible Hours
        /// <summary>
        /// Decides whether flexible hours apply. Flag 1 allows them. Flag 2 allows them only when
        /// the employee setting is exactly the text True, compared case-sensitively. Any other
        /// flag, or any other text with flag 2, gives false.
        /// </summary>
        public bool AllowFlexibleHours(int inFlexibleFlag, string IsEmployeewiseFlexiHours)
        {
            bool Flag = false;
            if (inFlexibleFlag == 1)
            {
                Flag = true;
            }
            else if (inFlexibleFlag == 2)
            {
                if (IsEmployeewiseFlexiHours == "True")
                {
                    Flag = true;
                }
                else if (IsEmployeewiseFlexiHours == "False")
                {
                    Flag = false;
                }
            }
            else
            {
                Flag = false;
            }
            return Flag;
        }
        #endregion

        #region OnDuty Consideration
        /// <summary>
        /// Total minutes for a swipe card on a date: the first cell of the first row from
        /// Proc_TA_CalculatePhysicalWorkHoursForService plus the on-duty minutes from
        /// CalculateOnDutyWorkHours. If the procedure returns no rows or fails, its share is 0 and
        /// only the on-duty minutes remain. For 420 physical and 90 on-duty minutes the result is
        /// 510.
        /// </summary>
        public double CalculatePhysicalWorkHours(string inSwipeCardNo, string Date)
        {
            DataTable dtClkData = new DataTable();
            double TotalMints = 0;

            try
            {
                OleDbParameter p_inSwipeCardNo = new OleDbParameter("@inSwipeCardNo", inSwipeCardNo);
                OleDbParameter p_Date = new OleDbParameter("@Date", Date);

                OleDbParameter[] objAryParam = { p_inSwipeCardNo, p_Date };

                dtClkData = objDatafunction.SelectDatas(objAryParam, "Proc_TA_CalculatePhysicalWorkHoursForService");

                if (dtClkData.Rows.Count > 0)
                {
                    // The value is read by position and must convert to a double; a DBNull here
                    // throws and is caught below.
                    TotalMints = Convert.ToDouble(dtClkData.Rows[0][0]);
                }
            }
            catch (Exception ex)
            {
                WriteErrorToEventLog("DataProcess", "function : CalculatePhysicalWorkHours; SwipeCardNo : " + inSwipeCardNo + "; Date : " + Date + "; Error : " + ex.Message);
            }
            double dblOutDutyMints = CalculateOnDutyWorkHours(inSwipeCardNo, Date);
            ConvertMinutesToHoursMins(TotalMints + dblOutDutyMints);
            return TotalMints + dblOutDutyMints;
        }

        /// <summary>
        /// Sums the minutes spent away on duty for a card and date. Non-void clock rows are read in
        /// clk_id order. A row whose in punch type is Out Duty, paired with the row just before it
        /// whose out punch type is In Duty, adds the time from that earlier out to this in. The
        /// first row never forms a pair. Failures are logged with only the exception message, and
        /// the minutes summed before the failure are returned.
        /// </summary>
        public double CalculateOnDutyWorkHours(string inSwipeCardNo, string Date)
        {
            DataTable dtClkData = new DataTable();
            string strQuery = string.Empty;
            double dblTotalMints = 0;
            try
            {
                // Card number and date go into the SQL text with single quotes doubled, and a null
                // becomes an empty string.
                strQuery = "SELECT Clk_InDate,Clk_InTime,Clk_OutDate,Clk_OutTime,Clk_InPunchType, clk_outpunchtype FROM TA_Tbl_ClockDetails WHERE Clk_EmpId = '" + (inSwipeCardNo ?? string.Empty).Replace("'", "''") + "' AND Clk_Date = '" + (Date ?? string.Empty).Replace("'", "''") + "' AND IsVoid = 0 order by clk_id";

                dtClkData = objDatafunction.ExeQuery(strQuery, "TA_Tbl_ClockDetails");
                if (dtClkData.Rows.Count > 0)
                {
                    for (int i = 0; i < dtClkData.Rows.Count; i++)
                    {
                        if (dtClkData.Rows[i]["Clk_InDate"] != DBNull.Value && dtClkData.Rows[i]["Clk_InTime"] != DBNull.Value
                            && dtClkData.Rows[i]["Clk_InDate"].ToString() != string.Empty && dtClkData.Rows[i]["Clk_InTime"].ToString() != string.Empty
                              && dtClkData.Rows[i]["Clk_InPunchType"].ToString() != string.Empty && dtClkData.Rows[i]["Clk_InPunchType"].ToString() == "Out Duty")
                        {
                            if (i != 0)
                            {
                                if (dtClkData.Rows[i - 1]["Clk_OutDate"] != DBNull.Value && dtClkData.Rows[i - 1]["Clk_OutTime"] != DBNull.Value
                                    && dtClkData.Rows[i - 1]["Clk_OutPunchType"].ToString() == "In Duty"
                                    && dtClkData.Rows[i - 1]["Clk_OutDate"].ToString() != string.Empty && dtClkData.Rows[i - 1]["Clk_OutTime"].ToString() != string.Empty)
                                {
                                    // Each timestamp is rebuilt from its date column and the short
                                    // time text of its time column, so both sides are compared at
                                    // the precision of the culture's short time pattern. An
                                    // earlier out at 13:00 and this in at 14:30 give 90 minutes.
                                    string strClk_InTime = DateTime.Parse(dtClkData.Rows[i]["Clk_InDate"].ToString()).ToString("yyyy-MM-dd") + " " + DateTime.Parse(dtClkData.Rows[i]["Clk_InTime"].ToString()).ToShortTimeString();
                                    string strClk_PreOutTime = DateTime.Parse(dtClkData.Rows[i - 1]["Clk_OutDate"].ToString()).ToString("yyyy-MM-dd") + " " + DateTime.Parse(dtClkData.Rows[i - 1]["Clk_OutTime"].ToString()).ToShortTimeString();
                                    DateTime varClkInTime = DateTime.Parse(strClk_InTime);
                                    DateTime varClkPreOutTime = DateTime.Parse(strClk_PreOutTime);
                                    dblTotalMints = dblTotalMints + double.Parse(varClkInTime.Subtract(varClkPreOutTime).TotalMinutes.ToString());
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                WriteErrorToEventLog("DataProcess", "function : CalculateOnDutyWorkHours; SwipeCardNo : " + inSwipeCardNo + "; Date : " + Date + "; Error : " + ex.Message);
            }
            return dblTotalMints;
        }

        #endregion

        /// <summary>
        /// Minutes the employee is expected to work after leave and permission. A first-session
        /// leave keeps only the second-half minutes, a second-session leave only the first-half
        /// minutes, a full-day leave none, and any other text both halves. Permission minutes are
        /// then subtracted. Halves of 240 and 240 with First Session and 60 permission minutes give
        /// 240 - 60 = 180. A full day with 60 permission minutes gives -60.
        /// </summary>
        public double CalculateSupposedToWorkHours(TimeSpan ShiftWorkHrs, double inFirstHalfMins, double inSecondHalfMins, string LeaveDay, double permissionMints)
        {
            double SupposedToWorkMins = 0;
            SupposedToWorkMins = inFirstHalfMins + inSecondHalfMins;
            switch (LeaveDay)
            {
                case "First Session":
                    SupposedToWorkMins = inSecondHalfMins;
                    break;

                case "Second Session":
                    SupposedToWorkMins = inFirstHalfMins;
                    break;

                case "Full Day":
                    SupposedToWorkMins = 0;
                    break;

                default:
                    SupposedToWorkMins = inFirstHalfMins + inSecondHalfMins;
                    break;
            }
            return SupposedToWorkMins - permissionMints; // For Subtracting permission mints from supposed to work mints
        }

        #region Late Entry Calculation
        /// <summary>
        /// Returns how late the first punch was, measured from the effective shift start, or a zero
        /// span when the punch falls within grace. It clears the field strLeaveDay and refills it
        /// through CheckLeave from the first leave row for the date, and UpdateAttendance_Absent
        /// reads it later. The effective start is the second-half start for a first-session leave.
        /// Otherwise it is the permission end time when the shift start lies inside the window held
        /// by dtmPermissionFromDateTime and dtmPermissionToDateTime, and the shift start in all
        /// other cases. Failures are logged, not thrown.
        /// </summary>
        public TimeSpan CalculateLateEntry(string inEmployeeCodeId, DateTime dtmDate, string inActualShfInTime, string inShftGraceInTime, string inSecondHalfStartTime, TimeSpan tsFirstInTime, DateTime dtmFirstInDateTime, string strDate)
        {
            TimeSpan tsLateIn = new TimeSpan();
            string strLateIn = string.Empty;
            // Cleared before the lookups so that a leave found for an earlier date does not carry
            // over to this one.
            strLeaveDay = string.Empty;

            try
            {

                DataTable dtPermissionApplied = new DataTable();
                // The permission and leave lookups each have their own try block, so a failure in
                // one is logged and the other still runs; the empty table left behind is then
                // treated as no permission or no leave.
                try
                {
                    dtPermissionApplied = CheckPermissionAppliedorNot(inEmployeeCodeId, dtmDate);
                    if (dtPermissionApplied.Rows.Count > 0)
                    {
                        DateTime.Parse(dtPermissionApplied.Rows[0]["Permission_FromTime"].ToString());
                        DateTime.Parse(dtPermissionApplied.Rows[0]["Permission_ToTime"].ToString());
                    }
                }
                catch (Exception ex)
                {
                    WriteErrorToEventLog("DataProcess", "function : CalculateLateEntry(Permission) ; EmployeeCodeId : " + inEmployeeCodeId + "; Date : " + dtmDate + "; Error : " + ex.ToString());
                }
                DataTable dtLeaveApplied = new DataTable();
                try
                {
                    dtLeaveApplied = CheckLeaveAppliedorNot(inEmployeeCodeId, dtmDate);

                    if (dtLeaveApplied.Rows.Count > 0)
                    {
                        strLeaveDay = CheckLeave(dtmDate, dtLeaveApplied.Rows[0]["Leave_FromDate"].ToString(), dtLeaveApplied.Rows[0]["Leave_ToDate"].ToString(), dtLeaveApplied.Rows[0]["Leave_SessionFrom"].ToString(), dtLeaveApplied.Rows[0]["Leave_SessionTo"].ToString());
                    }
                }
                catch (Exception ex)
                {
                    WriteErrorToEventLog("DataProcess", "function : CalculateLateEntry(Leave) ; EmployeeCodeId : " + inEmployeeCodeId + "; Date : " + dtmDate + "; Error : " + ex.ToString());
                }
                string strActualShiftInTime = string.Empty;

                //  First session Leave , then Actual Shift Intime would be second half start time
                if (strLeaveDay == "First Session")
                {
                    strActualShiftInTime = inSecondHalfStartTime;
                }

                // Check the shift in time against the applied permission timings
                if (strActualShiftInTime == string.Empty)
                {
                    // Only the first permission row is consulted.
                    if (dtPermissionApplied.Rows.Count > 0)
                    {
                        DateTime dtmInTimeVerify = new DateTime();
                        string strTempInTimeVarify = dtmDate.ToString("yyyy-MM-dd") + " " + inActualShfInTime;
                        dtmInTimeVerify = DateTime.Parse(strTempInTimeVarify);
                        // Both bounds are inclusive, so a shift start of 09:00 inside a 09:00 to
                        // 10:00 permission moves the effective start to 10:00.
                        if (dtmInTimeVerify >= dtmPermissionFromDateTime && dtmInTimeVerify <= dtmPermissionToDateTime)
                        {
                            strActualShiftInTime = DateTime.Parse(dtPermissionApplied.Rows[0]["Permission_ToTime"].ToString()).ToShortTimeString();
                        }
                        else
                        {
                            strActualShiftInTime = inActualShfInTime;
                        }

                    }
                    else
                    {
                        strActualShiftInTime = inActualShfInTime;
                    }
                }

                // Only the time of day of the effective start is kept, and it is then placed on
                // strDate.
                TimeSpan varDummy = DateTime.Parse(strActualShiftInTime).TimeOfDay;
                TimeSpan varDummyShiftGrace = new TimeSpan();
                DateTime dtmActualShiftInTime = new DateTime();
                DateTime dtmAvoidingLateCheckInTime = new DateTime();

                // The grace text is read as a time of day and added to the start, so a start of
                // 09:00 with grace 00:15 gives a cutoff of 09:15.
                varDummyShiftGrace = varDummy.Add(DateTime.Parse(inShftGraceInTime).TimeOfDay);
                dtmActualShiftInTime = DateTime.Parse(strDate + " " + varDummy.ToString());
                dtmAvoidingLateCheckInTime = DateTime.Parse(strDate + " " + varDummyShiftGrace.ToString());

                tsFirstInTime = DateTime.Parse(tsFirstInTime.ToString().Substring(0, 5)).TimeOfDay;
                //Calculating Late mins
                if (dtmFirstInDateTime > dtmAvoidingLateCheckInTime)
                {
                    // Lateness counts from the shift start, not from the cutoff: a first punch at
                    // 09:20 past a 09:15 cutoff gives 20 minutes, while one at 09:10 gives zero.
                    tsLateIn = dtmFirstInDateTime.Subtract(dtmActualShiftInTime);
                    strLateIn = GetTotalHours(tsLateIn);
                }
                if (strLateIn == string.Empty)
                {
                    strLateIn = "00:00";
                }
            }
            catch (Exception ex)
            {
                WriteErrorToEventLog("DataProcess", "function : CalculateLateEntry ; EmployeeCodeId : " + inEmployeeCodeId + "; Date : " + dtmDate + "; Error : " + ex.ToString());
            }
            return tsLateIn;
        }
        #endregion

        /// <summary>
        /// Runs Proc_Ta_ResetBonusLeaveForService for one employee code and date, and the procedure
        /// decides what is reset. Failures are logged, not thrown, so the caller is not told
        /// whether it ran.
        /// </summary>
        public void ResetBonusLeave(string Employee_Code_Id, DateTime dtmDate)
        {
            try
            {

                OleDbParameter p_temp1 = new OleDbParameter("@Employee_Code_Id", Employee_Code_Id);
                OleDbParameter p_temp2 = new OleDbParameter("@dtmDate", dtmDate);

                OleDbParameter[] objAryParam = { p_temp1, p_temp2 };
                objDatafunction.SP_Execute(objAryParam, "Proc_Ta_ResetBonusLeaveForService");
            }
            catch (Exception ex)
            {
                WriteErrorToEventLog("DataProcess", "function : ResetBonusLeave ; EmployeeCodeId : " + Employee_Code_Id + "; Date : " + dtmDate + "; Error : " + ex.ToString());
            }
        }

        #region Getting CompanyId

        /// <summary>
        /// Returns the first cell of the first row from Proc_Ta_GetLevelIdForService as text and
        /// also stores it in the field gstrCompanyId; no row gives 0. On a failure the field is
        /// left unchanged, so the value kept from an earlier call is returned.
        /// </summary>
        public string GetLevelId(string inClk_EmpId, string inClk_Date)
        {
            try
            {
                DataTable l_dtGetCompanyId;

                OleDbParameter p_temp1 = new OleDbParameter("@inClk_EmpId", inClk_EmpId);
                OleDbParameter p_temp2 = new OleDbParameter("@inClk_Date", inClk_Date);

                OleDbParameter[] objAryParam = { p_temp1, p_temp2 };
                l_dtGetCompanyId = objDatafunction.SelectDatas(objAryParam, "Proc_Ta_GetLevelIdForService");

                if (l_dtGetCompanyId.Rows.Count != 0)
                {
                    gstrCompanyId = Convert.ToString(l_dtGetCompanyId.Rows[0][0]);
                }
                else
                {
                    gstrCompanyId = "0";
                }
            }
            catch (Exception ex)
            {
                WriteErrorToEventLog("DataProcess", "Function : GetLevelId(Proc.Name : Proc_Ta_GetLevelIdForService(" + inClk_EmpId + "," + inClk_Date + "); Error : " + ex.ToString());
            }

            return gstrCompanyId;
        }

        /// <summary>
        /// Converts GetLevelId's text to an integer. Text that is not a whole number makes
        /// Convert.ToInt32 throw, and this method does not catch it.
        /// </summary>
        public int GetCompanyId(string inClk_EmpId, string inClk_Date)
        {
            int intCompanyId = 0;
            intCompanyId = Convert.ToInt32(GetLevelId(inClk_EmpId, inClk_Date));
            return intCompanyId;
        }

        /// <summary>
        /// When no row is found or the call throws, 0 is returned.
        /// </summary>
        public int GetCompanyId(int LevelId)
        {
            int intCompanyId = 0;
            try
            {
                DataTable l_dtGetCompanyId = new DataTable();

                OleDbParameter p_temp1 = new OleDbParameter("@LevelId", LevelId);

                OleDbParameter[] objAryParam = { p_temp1 };
                l_dtGetCompanyId = objDatafunction.SelectDatas(objAryParam, "Proc_Ta_GetCompanyIdForService");

                if (l_dtGetCompanyId.Rows.Count > 0)
                {
                    // Only the Id column of the first row is read. It goes through its string
                    // form, so a DBNull value makes int.Parse throw into the catch below.
                    intCompanyId = int.Parse(Convert.ToString(l_dtGetCompanyId.Rows[0]["Id"]));
                }
            }
            catch (Exception ex)
            {
                WriteErrorToEventLog("DataProcess", "Function : GetCompanyId ; LevelId : " + LevelId + " ; Error : " + ex.ToString());
            }

            return intCompanyId;
        }

        #endregion

    }
}
