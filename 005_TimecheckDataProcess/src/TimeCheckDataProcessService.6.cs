/*
 * Partial of a ServiceBase class holding the attendance-processing helpers: most methods wrap a
 * stored procedure or query run through objDatafunction and reduce the first row's column to a
 * string, int or DataTable, while CheckLeave, TimeFormat, the minute converters and
 * CheckAdditionalWeekOff compute results locally. Company context comes from the fields
 * gintCompanyId, gstrCompanyId and gstrDefaultMonthClosureDate. CheckLeave reads and writes the
 * field strLeaveDay, so its result builds up across calls. Most methods log failures through
 * WriteErrorToEventLog and return an empty or zero default. GetLastOut, GetLastOutPunchType and
 * UpdateAttendance_NordaNix rethrow instead, and CheckPageExistsInLicense returns 0 without
 * logging.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.ServiceProcess;
using System.Data.OleDb;

namespace TimecheckDataProcess
{
    public partial class TimeCheckDataProcessService : ServiceBase
    {
        #region Leave Process

        /// <summary>
        /// Works out which part of dtmDate one leave record covers, returning "Full Day", "First
        /// Session" or "Second Session". Dates are compared through their "yyyy-MM-dd" text, so
        /// time parts are ignored. The result is written into the field strLeaveDay, which this
        /// method never clears. Whatever the field held before the call is returned when no branch
        /// applies, and a second record for the same day can widen an earlier half-day to a full
        /// day.
        /// </summary>
        public string CheckLeave(DateTime dtmDate, string inLeaveFromDate, string inLeaveToDate, string inLeaveFromSession, string inLeaveToSession)
        {
            // DateTime.Parse throws on unparsable text and nothing here catches it, so the caller
            // sees the exception.
            DateTime dtmLeaveFromDate = DateTime.Parse(inLeaveFromDate);
            DateTime dtmLeaveToDate = DateTime.Parse(inLeaveToDate);
            string strLeaveFromSession = inLeaveFromSession;
            string strLeaveToSession = inLeaveToSession;

            // Case 1: the leave starts and ends on dtmDate, so both session names decide the
            // result.
            if (dtmLeaveFromDate.ToString("yyyy-MM-dd") == dtmDate.ToString("yyyy-MM-dd") && dtmLeaveToDate.ToString("yyyy-MM-dd") == dtmDate.ToString("yyyy-MM-dd"))
            {
                // An empty field means no earlier record has marked this day yet.
                if (strLeaveDay == string.Empty)
                {
                    if (strLeaveFromSession == "First half" && strLeaveToSession == "Second half")
                    {
                        strLeaveDay = "Full Day";
                    }
                    else if (strLeaveFromSession == "First half" && strLeaveToSession == "First half")
                    {
                        strLeaveDay = "First Session";
                    }
                    else if (strLeaveFromSession == "Second half" && strLeaveToSession == "Second half")
                    {
                        strLeaveDay = "Second Session";
                    }
                }
                else if ((strLeaveFromSession == "First half" && strLeaveToSession == "First half") ||
                   (strLeaveFromSession == "Second half" && strLeaveToSession == "Second half"))
                {
                    strLeaveDay = "Full Day";
                }
            }
            else if (dtmLeaveFromDate.ToString("yyyy-MM-dd") == dtmDate.ToString("yyyy-MM-dd") && dtmLeaveToDate.ToString("yyyy-MM-dd") != dtmDate.ToString("yyyy-MM-dd"))
            {
                if (strLeaveFromSession == "First half")
                {
                    strLeaveDay = "Full Day";
                }
                else if (strLeaveFromSession == "Second half")
                {
                    strLeaveDay = "Second Session";
                }
            }
            else if (dtmLeaveFromDate.ToString("yyyy-MM-dd") != dtmDate.ToString("yyyy-MM-dd") && dtmLeaveToDate.ToString("yyyy-MM-dd") == dtmDate.ToString("yyyy-MM-dd"))
            {
                if (strLeaveToSession == "First half")
                {
                    strLeaveDay = "First Session";
                }
                else if (strLeaveToSession == "Second half")
                {
                    strLeaveDay = "Full Day";
                }
            }
            else if (DateTime.Parse(dtmLeaveFromDate.ToString("yyyy-MM-dd")) < dtmDate && DateTime.Parse(dtmLeaveToDate.ToString("yyyy-MM-dd")) > dtmDate)
            {
                strLeaveDay = "Full Day";
            }
            return strLeaveDay;
        }

        /// <summary>
        /// Maps a leave type name to its category code. Only "Restricted Holiday" changes, becoming
        /// "RH". The other four listed names map to themselves, and any other input, case
        /// differences included, gives an empty string.
        /// </summary>
        public string GetLeaveCategory(string inType)
        {
            string strLeaveCategory = string.Empty;
            switch (inType)
            {
                case "Leave":
                    strLeaveCategory = "Leave";
                    break;
                case "Restricted Holiday":
                    strLeaveCategory = "RH";
                    break;
                case "Comp Off":
                    strLeaveCategory = "Comp Off";
                    break;
                case "ESI":
                    strLeaveCategory = "ESI";
                    break;
                case "LOP":
                    strLeaveCategory = "LOP";
                    break;
            }
            return strLeaveCategory;
        }

        /// <summary>
        /// Looks up the leave type text for a leave type id. It returns an empty string when no row
        /// comes back, the column is null or empty, or the call fails; failures are logged.
        /// </summary>
        public string GetLeaveType(long inLeaveTypeId)
        {
            string strLeaveType = string.Empty;
            try
            {
                DataTable dtLeaveType = new DataTable();
                OleDbParameter[] spnewcode = {
                                                 new OleDbParameter("@inLeaveTypeId", inLeaveTypeId)
                                             };
                dtLeaveType = objDatafunction.SelectDatas(spnewcode, "Proc_Ta_GetLeaveTypeForservice");

                if (dtLeaveType.Rows.Count > 0)
                {
                    if (dtLeaveType.Rows[0]["LeaveType"] != DBNull.Value && Convert.ToString(dtLeaveType.Rows[0]["LeaveType"]) != string.Empty)
                    {
                        strLeaveType = Convert.ToString(dtLeaveType.Rows[0]["LeaveType"]);
                    }
                }
            }
            catch (Exception ex)
            {
                WriteErrorToEventLog("DataProcess", "Proc.Name:Proc_Ta_GetLeaveTypeForservice(" + inLeaveTypeId + "); Error : " + ex.ToString());
            }
            return strLeaveType;
        }

        #endregion


        #region Fill Process Table

        /// <summary>
        /// Finds the year-settings id in effect for a date. It returns 0 when nothing matches, the
        /// column is null or empty, or the value fails int.Parse; parse and database errors are
        /// logged.
        /// </summary>
        public int GetYearSettingId(DateTime dtmDate)
        {
            int intYearSettingId = 0;
            try
            {
                DataTable dtYearSettingId = new DataTable();
                OleDbParameter[] spnewcode = {
                                                 new OleDbParameter("@dtmDate", (object) dtmDate)
                                             };
                dtYearSettingId = objDatafunction.SelectDatas(spnewcode, "Proc_Ta_GetYearSettingIdForService");
                if (dtYearSettingId.Rows.Count > 0)
                {
                    if (dtYearSettingId.Rows[0]["YearSettings_Id"] != DBNull.Value && Convert.ToString(dtYearSettingId.Rows[0]["YearSettings_Id"]) != string.Empty)
                    {
                        intYearSettingId = int.Parse(Convert.ToString(dtYearSettingId.Rows[0]["YearSettings_Id"]));
                    }
                }
            }
            catch (Exception ex)
            {
                WriteErrorToEventLog("DataProcess", "function : GetYearSettingId ; Date : " + dtmDate + "; Error : " + ex.ToString());
            }
            return intYearSettingId;
        }

        /// <summary>
        /// Gets the first-in time for a swipe card on a date, passed to the procedure as text. An
        /// empty string means no punch was found or the call failed.
        /// </summary>
        public string GetFirstIn(string inSwipeCardNo, string inDate)
        {
            DataTable dtFirstIn = new DataTable();
            string strFirstIn = string.Empty;
            try
            {
                OleDbParameter[] spnewcode = {
                                                 new OleDbParameter("@inSwipeCardNo", inSwipeCardNo),
                                                 new OleDbParameter("@inDate", inDate)                                    
                                             };
                dtFirstIn = objDatafunction.SelectDatas(spnewcode, "Proc_Ta_GetFirstInDetailsForService");
                if (dtFirstIn.Rows.Count > 0)
                {
                    if (dtFirstIn.Rows[0]["FirstIn"] != DBNull.Value && Convert.ToString(dtFirstIn.Rows[0]["FirstIn"]) != string.Empty)
                    {
                        strFirstIn = Convert.ToString(dtFirstIn.Rows[0]["FirstIn"]);
                    }
                }
            }
            catch (Exception ex)
            {
                WriteErrorToEventLog("DataProcess", "Function : GetFirstIn(Proc.Name:Proc_Ta_GetFirstInDetailsForService(" +
                                                       inSwipeCardNo + "," + inDate + "); Error : " + ex.ToString());
            }
            return strFirstIn;
        }

        /// <summary>
        /// Gets the last-out time for a card, date and shift, with the company taken from
        /// gstrCompanyId. Unlike its first-in counterpart it logs and then rethrows, so callers
        /// must handle the failure.
        /// </summary>
        public string GetLastOut(string inSwipeCardNo, string inDate, int intShiftId)
        {
            DataTable dtLastOut = new DataTable();
            string strLastOut = string.Empty;
            string strSQLCommand = string.Empty;
            try
            {
                OleDbParameter EmployeeCode = new OleDbParameter("@Employeecode", inSwipeCardNo);
                OleDbParameter Date = new OleDbParameter("@Date", inDate);
                OleDbParameter CompanyId = new OleDbParameter("@CompanyId", gstrCompanyId);
                OleDbParameter OleDB_intShiftId = new OleDbParameter("@intShiftId", intShiftId);

                OleDbParameter[] spnewcode = {
                                                 EmployeeCode, Date, CompanyId, OleDB_intShiftId
                                             };

                dtLastOut = objDatafunction.SelectDatas(spnewcode, "Proc_Ta_GetLastOutForServiceDataProcess");
                if (dtLastOut.Rows.Count > 0)
                {
                    if (dtLastOut.Rows[0]["LastOut"] != DBNull.Value && Convert.ToString(dtLastOut.Rows[0]["LastOut"]) != string.Empty)
                    {
                        strLastOut = Convert.ToString(dtLastOut.Rows[0]["LastOut"]);
                    }
                }
                return strLastOut;
            }
            catch (Exception Ex)
            {
                WriteErrorToEventLog("DataProcess", "function : GetLastOut; SwipeCardNo : " + inSwipeCardNo + "; Date : " + inDate + "; Error : " + Ex.ToString());
                throw Ex;
            }
        }

        /// <summary>
        /// Runs the month-closure procedure for the current company and default closure date held
        /// in class fields. Nothing is returned, and failures are only logged.
        /// </summary>
        public void FillTempProcessTable()
        {
            try
            {
                OleDbParameter[] spnewcode ={
                                             new OleDbParameter("@CompanyId", gintCompanyId),
                                             new OleDbParameter("@DefaultMonthClosureDate", gstrDefaultMonthClosureDate)                                            
                                           };
                objDatafunction.SP_Execute(spnewcode, "Proc_Ta_GetMonthClosureEndDateForService");
            }
            catch (Exception ex)
            {
                WriteErrorToEventLog("DataProcess", "Function : FillTempProcessTable(Proc.Name:Proc_Ta_GetMonthClosureEndDateForService(" + gintCompanyId + "," + gstrDefaultMonthClosureDate + ")) ; Error : " + ex.ToString());
            }
        }

        /// <summary>
        /// Runs four stored procedures in a fixed order: clear company details, rebuild child
        /// levels under gintCompanyId, write the daily process log, then insert process data. Each
        /// step sits in its own try block, so a failure is logged and the later steps still run.
        /// </summary>
        public void FillMissedOutEmployees()
        {
            try
            {
                objDatafunction.SP_Execute_NoParam("Proc_Ta_Delete_CompanyDetailsForService");
            }
            catch (Exception Ex)
            {
                WriteErrorToEventLog("DataProcess", "Function : FillMissedOutEmployees() ; Error : " + Ex.ToString());
            }
            OleDbParameter[] spnewcode = {
                                             new OleDbParameter("@ParentID", gintCompanyId)                                    
                                         };
            try
            {
                objDatafunction.SP_Execute(spnewcode, "Proc_Ta_GetChildrenLevels");
            }
            catch (Exception ex)
            {
                WriteErrorToEventLog("DataProcess", "Function : FillMissedOutEmployees(Proc.Name: Proc_Ta_GetChildrenLevels(" + gintCompanyId + ")) ; Error : " + ex.ToString());
            }

            try
            {
                objDatafunction.SP_Execute_NoParam("Proc_TA_DailyProcessLog");
            }
            catch (Exception ex)
            {
                WriteErrorToEventLog("DataProcess", "function : FillMissedOutEmployees(PROC_TA_INSERT_PROCESSDATA_SERVICE) ; Error : " + ex.Message.ToString());
            }

            try
            {
                objDatafunction.SP_Execute_NoParam("PROC_TA_INSERT_PROCESSDATA_SERVICE");
            }
            catch (Exception ex)
            {
                WriteErrorToEventLog("DataProcess", "Function : FillMissedOutEmployees(Proc.Name:PROC_TA_INSERT_PROCESSDATA_SERVICE) ; Error : " + ex.ToString());
            }
        }

        #endregion


        #region WorkDay Process

        /// <summary>
        /// Resolves the shift id for an employee on a date. The company id comes first from
        /// GetLevelId, given the employee code id and the date as text, and is then passed with the
        /// employee id and date to a scalar procedure. Any failure, including a level id that
        /// Convert.ToInt32 cannot convert, is logged and gives 0.
        /// </summary>
        public int GetShiftId(int inEmployeeId, DateTime dtmDate, string inEmployee_Code_Id)
        {
            int intShiftId = 0;
            int intCmpId = 0;
            try
            {
                intCmpId = Convert.ToInt32(GetLevelId(inEmployee_Code_Id, dtmDate.ToString()));

                OleDbParameter[] spnewcode = {
                                                  new OleDbParameter("@EMPLOYEEAUTOID", inEmployeeId),
                                                  new OleDbParameter("@DATE", dtmDate),
                                                  new OleDbParameter("@COMPANYID", intCmpId)
                                              };
                intShiftId = objDatafunction.SP_ExecuteScalar(spnewcode, "Proc_TA_SelectShiftIdForService");
            }
            catch (Exception Ex)
            {
                WriteErrorToEventLog("DataProcess", "Proc.Name:Proc_TA_SelectShiftIdForService(" + inEmployeeId + "," + dtmDate + "); Error : " + Ex.ToString());
            }
            return intShiftId;
        }

        /// <summary>
        /// Formats a minute count as "HH:mm" text. Example: 125 gives floor(125/60)=2 hours and
        /// 125%60=5 minutes, so "02:05". Hours above 99 simply print with more digits.
        /// </summary>
        public string TimeFormat(double TotMins)
        {
            string stOutput = string.Empty;

            Double iHrNum = Math.Floor(TotMins / 60f);
            double inSun = TotMins % 60f;

            // Convert.ToInt32 rounds a fractional remainder, so minutes can reach 60. Example:
            // 119.6 gives hours 1 and remainder 59.6, which rounds to 60.
            int iNowHrNum = Convert.ToInt32(iHrNum);
            int iNowminNum = Convert.ToInt32(inSun);
            // A remainder rounded up to 60 is carried into the hours, so 119.6 becomes "02:00"
            // rather than "01:60".
            if (Convert.ToInt32(inSun) >= 60)
            {
                iNowminNum = (Convert.ToInt32(inSun) % 60);
                iNowHrNum += (Convert.ToInt32(inSun)) / 60;
            }
            stOutput = iNowHrNum.ToString("00") + ":" + iNowminNum.ToString("00");
            return stOutput;
        }

        /// <summary>
        /// Turns "H:mm" text into total minutes, for example "08:30" gives 8*60+30 = 510. Only the
        /// first two colon-separated parts are used, so "08:30:15" also gives 510.
        /// </summary>
        public int ConvertHoursMinsToMinutes(string inHoursMins)
        {
            int intMins = 0;
            int intHrs = 0;
            int intMinutes = 0;
            string[] ant;

            String s = inHoursMins;

            // With no colon, ant has one element and ant[1] throws. short.Parse also throws on
            // non-numeric text or parts beyond the short range. Nothing here catches these
            // exceptions.
            ant = s.Split(':');

            intHrs = short.Parse(ant[0]);
            intMinutes = short.Parse(ant[1]);
            intMins = (intHrs * 60) + intMinutes;
            return intMins;
        }

        /// <summary>
        /// Same arithmetic and rounding carry as TimeFormat, for example 75 gives "01:15". The
        /// "00:00" starting value is always overwritten.
        /// </summary>
        public string ConvertMinutesToHoursMins(double inTotalMinutes)
        {
            string strTotalTime = "00:00";
            Double iHrNum = Math.Floor(inTotalMinutes / 60f);
            double inSun = inTotalMinutes % 60f;

            int iNowHrNum = Convert.ToInt32(iHrNum);
            int iNowminNum = Convert.ToInt32(inSun);
            if (Convert.ToInt32(inSun) >= 60)
            {
                iNowminNum = (Convert.ToInt32(inSun) % 60);
                iNowHrNum += (Convert.ToInt32(inSun)) / 60;
            }
            strTotalTime = iNowHrNum.ToString("00") + ":" + iNowminNum.ToString("00");
            return strTotalTime;
        }

        /// <summary>
        /// Returns 1 when dtmDate is an extra weekly off for the card, for example the second
        /// Monday of its month, and 0 otherwise or on error. Each returned row names a weekday and
        /// a week ordinal, and any one matching row is enough.
        /// </summary>
        public int CheckAdditionalWeekOff(DateTime dtmDate, string SwipeCardNo)
        {
            DateTime dt;
            string strDate;
            int iWeek;
            int week = 0;
            int day = 0;
            string result = "NE";
            try
            {
                OleDbParameter[] spnewcode = {
                                                 new OleDbParameter("@SwipeCardNo",SwipeCardNo),
                                                 new OleDbParameter("@dtmDate", dtmDate)
                                               };

                DataTable dt_weekday = new DataTable();
                dt_weekday = objDatafunction.SelectDatas(spnewcode, "Proc_Ta_CheckAdditionalWeekOffForService");
                // day and week are declared outside the loop, so a row with an empty column keeps
                // the value from the previous row.
                for (int i = 0; i < dt_weekday.Rows.Count; i++)
                {
                    if (dt_weekday.Rows[i]["Addl_WeekOff_Day"] != DBNull.Value && Convert.ToString(dt_weekday.Rows[i]["Addl_WeekOff_Day"]) != string.Empty)
                    {
                        day = GetWeekDay(Convert.ToString(dt_weekday.Rows[i]["Addl_WeekOff_Day"]));
                    }
                    if (dt_weekday.Rows[i]["Addl_WeekOff_Week"] != DBNull.Value && Convert.ToString(dt_weekday.Rows[i]["Addl_WeekOff_Week"]) != string.Empty)
                    {
                        string strWeek = Convert.ToString(dt_weekday.Rows[i]["Addl_WeekOff_Week"]);
                        switch (strWeek)
                        {
                            case "First Week":
                                week = 1;
                                break;
                            case "Second Week":
                                week = 2;
                                break;
                            case "Third Week":
                                week = 3;
                                break;
                            case "Fourth Week":
                                week = 4;
                                break;
                            case "Fifth Week":
                                week = 5;
                                break;
                            // A week label outside First–Fifth gives 0, which makes the check
                            // below skip the row.
                            default:
                                week = 0;
                                break;
                        }
                    }

                    // The target date is found from the first of the month. j = (day -
                    // firstWeekday) mod 7 is the offset to the first matching weekday, and
                    // (week-1)*7 steps to the requested occurrence. Example: the month starts on
                    // Wednesday (4) and the target is Monday (2), week 2: (4+5)%7=2, j=(7-2)%7=5,
                    // so the 1st plus 5 plus 7 days is the 13th.
                    if (week != 0 && day != 0)
                    {
                        strDate = dtmDate.Month + "/01/" + dtmDate.Year;
                        dt = DateTime.Parse(strDate);
                        string strWeekDay = dt.DayOfWeek.ToString();
                        iWeek = GetWeekDay(strWeekDay);
                        int j = (7 - ((iWeek + (7 - day)) % 7)) % 7;
                        DateTime dt1 = dt.AddDays(j + ((week - 1) * 7));
                        // An exact DateTime comparison, so a dtmDate with a time part never
                        // matches. A fifth occurrence that runs into the next month never matches
                        // either.
                        if (dt1 == dtmDate)
                        {
                            result = "E";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                WriteErrorToEventLog("DataProcess", "function : CheckAdditionalWeekOff ; SwipeCardNo : " + SwipeCardNo + "; Date : " + dtmDate + "; Error : " + ex.ToString());
            }
            if (result == "E") { return 1; } else { return 0; }

        }

        /// <summary>
        /// Numbers weekday names from Sunday=1 to Saturday=7, the same scale used in the offset
        /// arithmetic above. The names must match DayOfWeek.ToString() exactly, and anything else
        /// gives 0.
        /// </summary>
        public int GetWeekDay(string WeekDayName)
        {
            int iWeekDayNo = 0;
            try
            {

                switch (WeekDayName)
                {
                    case "Sunday":
                        iWeekDayNo = 1;
                        break;
                    case "Monday":
                        iWeekDayNo = 2;
                        break;
                    case "Tuesday":
                        iWeekDayNo = 3;
                        break;
                    case "Wednesday":
                        iWeekDayNo = 4;
                        break;
                    case "Thursday":
                        iWeekDayNo = 5;
                        break;
                    case "Friday":
                        iWeekDayNo = 6;
                        break;
                    case "Saturday":
                        iWeekDayNo = 7;
                        break;
                }
            }
            catch (Exception Ex)
            {
                WriteErrorToEventLog("DataProcess", "GetWeekDay()" + "\r\n" + Ex.Message);
            }
            return iWeekDayNo;
        }

        /// <summary>
        /// Fetches the settings rows for one shift. On failure the error is logged and an empty
        /// table with no columns is returned, so callers should check the row count before reading
        /// columns.
        /// </summary>
        public DataTable GettingShiftDetailsUsingShiftId(int intShiftId)
        {
            DataTable dtShiftDetails = new DataTable();
            try
            {
                OleDbParameter[] spnewcode = {
                                                 new OleDbParameter("@intShiftId", intShiftId)
                                             };
                dtShiftDetails = objDatafunction.SelectDatas(spnewcode, "Proc_TA_ShiftDetailsByIdForService");
            }
            catch (Exception Ex)
            {
                WriteErrorToEventLog("DataProcess", "Proc.Name:Proc_TA_ShiftDetailsByIdForService(" + intShiftId + ")" + "\r\n" + Ex.Message.ToString());
            }
            return dtShiftDetails;
        }

        #endregion


        #region Leave/Permission

        /// <summary>
        /// Returns the leave rows for an employee on a date, as used with CheckLeave. On error the
        /// table is empty and has no columns.
        /// </summary>
        public DataTable CheckLeaveAppliedorNot(string inEmployeeCodeId, DateTime dtmDate)
        {
            DataTable dtLeaveSource = new DataTable();
            try
            {
                OleDbParameter[] spnewcode = {
                                                     new OleDbParameter("@inEmployee_Code_Id", inEmployeeCodeId),
                                                     new OleDbParameter("@dtmDate", dtmDate)
                                                 };
                dtLeaveSource = objDatafunction.SelectDatas(spnewcode, "Proc_Ta_SelectLeaveDetailsForService");
            }
            catch (Exception Ex)
            {
                WriteErrorToEventLog("DataProcess", "Proc.Name:Proc_Ta_SelectLeaveDetailsForService(" + inEmployeeCodeId + "," + dtmDate + ")" + "\r\n" + Ex.Message);
            }
            return dtLeaveSource;
        }

        /// <summary>
        /// Returns the permission rows for an employee on a date. On error the table is empty and
        /// has no columns.
        /// </summary>
        public DataTable CheckPermissionAppliedorNot(string inEmployeeCodeId, DateTime dtmDate)
        {
            DataTable dtSource = new DataTable();
            try
            {
                OleDbParameter[] spnewcode = {
                                                     new OleDbParameter("@inEmployee_Code_Id", inEmployeeCodeId),
                                                     new OleDbParameter("@dtmDate", dtmDate)
                                                 };

                dtSource = objDatafunction.SelectDatas(spnewcode, "Proc_Ta_GettingPermissionDetailsForService");
            }
            catch (Exception Ex)
            {
                WriteErrorToEventLog("DataProcess", "Proc.Name:Proc_Ta_GettingPermissionDetailsForService(" + inEmployeeCodeId + "," + dtmDate + ")" + "\r\n" + Ex.Message);
            }
            return dtSource;
        }

        #endregion


        #region Holiday

        /// <summary>
        /// Checks for a holiday on one date by passing it as both the from and to bound, with
        /// holiday type "G" and the employee's id. The procedure's return value is passed back, and
        /// 0 is returned on failure.
        /// </summary>
        public int CheckHoliday(string Date, int inEmployee_Id)
        {
            int iOutput = 0;
            try
            {
                OleDbParameter[] spnewcode ={
                                             new OleDbParameter("@FromDate", Date),
                                             new OleDbParameter("@ToDate", Date),
                                             new OleDbParameter("@HolidayType","G"),                                            
                                             new OleDbParameter("@EmployeeAutoId",inEmployee_Id)      
                                           };
                iOutput = objDatafunction.SP_ExecuteWithReturn(spnewcode, "Proc_TA_CheckHolidayBasedOnLevel");
            }
            catch (Exception Ex)
            {
                WriteErrorToEventLog("DataProcess", "CheckHoliday()" + "\r\n" + Ex.Message);
            }
            return iOutput;
        }

        #endregion


        #region OT

        /// <summary>
        /// Loads the basic shift-setting rows for a company. On failure it returns an empty table
        /// with no columns.
        /// </summary>
        public DataTable OverTimeStatus(int intCompanyId)
        {
            DataTable dtbl = new DataTable();
            try
            {
                OleDbParameter[] spnewcode ={
                                             new OleDbParameter("@CompanyId", intCompanyId)
                                           };
                dtbl = objDatafunction.SelectDatas(spnewcode, "Proc_Ta_GetBasicShiftSettingDetailsForService");
            }
            catch (Exception Ex)
            {
                WriteErrorToEventLog("DataProcess", "OverTimeStatus()" + "\r\n" + Ex.Message);
            }
            return dtbl;
        }

        #endregion


        #region CanteenPunchTypeUpdate

        /// <summary>
        /// Finds the punch type of the last completed out punch. It first takes the highest Clk_Id
        /// among the card's non-void records on the date that have an out date. It then reads that
        /// record's Clk_OutPunchType. Errors are logged and rethrown.
        /// </summary>
        public string GetLastOutPunchType(string inSwipeCardNo, string inDate)
        {
            string strLastOutPunch = string.Empty;
            string strSQLCommand = string.Empty;
            DataTable dtPunch = new DataTable();
            DataTable dt_PunchTypeCount = new DataTable();
            int intPunchId = 0;
            string strLastOut = string.Empty;
            try
            {
                // Both values are embedded as SQL string literals with any single quote doubled.
                // Clk_Date is matched against inDate as text.
                strSQLCommand = "SELECT MAX(Clk_Id) AS LastOut FROM TA_Tbl_ClockDetails WHERE Clk_EmpId = '" +
                                (inSwipeCardNo ?? string.Empty).Replace("'", "''") + "' AND Clk_Date = '" +
                                (inDate ?? string.Empty).Replace("'", "''") + "' AND Clk_OutDate IS NOT NULL AND IsVoid = 0";
                dtPunch = objDatafunction.ExeQuery(strSQLCommand, "TA_Tbl_ClockDetails");
                if (dtPunch.Rows.Count > 0 && dtPunch.Rows[0]["LastOut"] != DBNull.Value && dtPunch.Rows[0]["LastOut"].ToString() != string.Empty)
                {
                    intPunchId = Convert.ToInt32(dtPunch.Rows[0]["LastOut"]);
                    // The second query runs only for a positive id, and the integer id is appended
                    // directly to the SQL.
                    if (intPunchId > 0)
                    {
                        strSQLCommand = "SELECT Clk_OutPunchType AS LastOut FROM TA_Tbl_ClockDetails WHERE Clk_Id = " + intPunchId;
                        dt_PunchTypeCount = objDatafunction.ExeQuery(strSQLCommand, "TA_Tbl_ClockDetails");
                        if (dt_PunchTypeCount.Rows.Count > 0 && dt_PunchTypeCount.Rows[0]["LastOut"] != DBNull.Value &&
                            dt_PunchTypeCount.Rows[0]["LastOut"].ToString() != string.Empty)
                        {
                            strLastOutPunch = Convert.ToString(dt_PunchTypeCount.Rows[0]["LastOut"]);
                        }
                    }
                }
                return strLastOutPunch;
            }
            catch (Exception Ex)
            {
                WriteErrorToEventLog("DataProcess", "function : GetLastOutPunchType; SwipeCardNo : " + inSwipeCardNo + "; Date : " + inDate + "; Error : " + Ex.Message);
                throw Ex;
            }
        }

        /// <summary>
        /// Gets the punch type of the first-in punch through its own procedure. It returns an empty
        /// string when nothing is found or on error, which is logged and not rethrown.
        /// </summary>
        public string GetFirstInPunchType(string inSwipeCardNo, string inDate)
        {
            string strLastOutPunch = string.Empty;
            string strFirstIn = string.Empty;
            try
            {
                DataTable dtFirstIn = new DataTable();
                OleDbParameter[] spnewcode = {
                                                 new OleDbParameter("@inSwipeCardNo", inSwipeCardNo),
                                                 new OleDbParameter("@inDate", inDate)                                   
                                             };
                dtFirstIn = objDatafunction.SelectDatas(spnewcode, "Proc_Ta_GetFirstInPunchTypeForService");
                if (dtFirstIn.Rows.Count > 0)
                {
                    if (dtFirstIn.Rows[0]["FirstIn"] != DBNull.Value && Convert.ToString(dtFirstIn.Rows[0]["FirstIn"]) != string.Empty)
                    {
                        strFirstIn = Convert.ToString(dtFirstIn.Rows[0]["FirstIn"]);
                    }
                }
            }
            catch (Exception Ex)
            {
                WriteErrorToEventLog("DataProcess", "function : GetFirstInPunchType; SwipeCardNo : " + inSwipeCardNo + "; Date : " + inDate + "; Error : " + Ex.Message);
            }
            return strFirstIn;
        }

        #endregion


        #region Bonus Leaves

        /// <summary>
        /// Runs the bonus-leave update procedure with no parameters. Errors are logged, and the
        /// caller gets no signal.
        /// </summary>
        public void UpdateBLLeave()
        {
            try
            {
                objDatafunction.SP_Execute_NoParam("Proc_Ta_UpdateBonusLeavesForService");
            }
            catch (Exception Ex)
            {
                WriteErrorToEventLog("DataProcess", "function : Proc_Ta_UpdateBonusLeavesForService();Error : " + Ex.Message);
            }
        }

        #endregion


        #region License Check

        /// <summary>
        /// Returns the license procedure's result for a page id. Any exception gives 0 without
        /// logging, so a database failure reads the same as a page that is absent.
        /// </summary>
        public int CheckPageExistsInLicense(int pageID)
        {
            int intOutput = 0;
            try
            {
                OleDbParameter[] spnewcode ={
                                             new OleDbParameter("@pageID", pageID)                                            
                                           };
                intOutput = objDatafunction.SP_ExecuteWithReturn(spnewcode, "Proc_TA_CheckPageExistsInLicense");
            }
            catch
            {
                intOutput = 0;
            }
            return intOutput;
        }


        #endregion


        #region Client Customization

        /// <summary>
        /// Passes the day's attendance details, sessions, in/out times and shift to a
        /// client-specific procedure. Exceptions are rethrown without logging, so the caller is
        /// responsible for reporting them.
        /// </summary>
        public void UpdateAttendance_NordaNix(string EmployeeCodeID, DateTime Date, int EmpCategoryID, string FirstSession, string SecondSession, string Intime, string Outtime, int ShiftID)
        {
            try
            {
                OleDbParameter[] spnewcode ={
                                             new OleDbParameter("@EmployeeCodeID", EmployeeCodeID),     
                                             new OleDbParameter("@Date", Date),  
                                             new OleDbParameter("@EmpCategoryID", EmpCategoryID),     
                                             new OleDbParameter("@FirstSession", FirstSession),     
                                             new OleDbParameter("@SecondSession", SecondSession),     
                                             new OleDbParameter("@Intime", Intime),     
                                             new OleDbParameter("@Outtime", Outtime),     
                                             new OleDbParameter("@ShiftID", ShiftID)     
                                           };
                objDatafunction.SP_Execute(spnewcode, "Proc_TA_UpdateAttendance_Nordanix");
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }
        #endregion
    }
}
