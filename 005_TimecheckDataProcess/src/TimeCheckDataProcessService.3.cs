/*
 * Writes the attendance result for an employee day with no punches into TA_Tbl_ProcessedData.
 * UpdateAttendance_PunchesNotAvailed picks the status in a fixed order: holiday first, then weekly
 * off, then leave, and otherwise absent. getAttendanceStatusUsingFlag turns short flags into the
 * status text. The method also uses class state shared with the rest of the service: the
 * strLeaveDay field chooses full-day or half-day handling, the dtPermission field holds any
 * permission found for the day, and objDatafunction runs the finished statement. Punch, late,
 * early, overtime and worked-hour columns are reset to zero, and the statement goes to a stored
 * procedure as one parameter.
 */
using System;
using System.Linq;
using System.ServiceProcess;
using System.Data;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Net.Mail;
using System.Security.Policy;

namespace TimecheckDataProcess
{
    public partial class TimeCheckDataProcessService : ServiceBase
    {
        /// <summary>
        /// Maps an attendance flag to the status text stored in Attendance. Any flag other than H,
        /// A, WO or P gives an empty string.
        /// </summary>
        private string getAttendanceStatusUsingFlag(string strflag)
        {
            string strAttendanceStatus="";
            switch (strflag) //----A, WO, H, P
            {
                case "H":
                    strAttendanceStatus = "Holiday";
                    break;
                case "A":
                    strAttendanceStatus = "Absent";
                    break;
                case "WO":
                    strAttendanceStatus = "Weekly Off";
                    break;
                case "P":
                    strAttendanceStatus = "Present";
                    break;
            }
            return strAttendanceStatus;
        }

        /// <summary>
        /// dtShift must hold the shift row whenever a half-day leave is found, because its half-day
        /// working hours are read from row 0 outside the try block. dtmWorkHrs starts as the
        /// shift's working time and is reduced by half-day leave or permission before it is
        /// written.
        /// </summary>
        private void UpdateAttendance_PunchesNotAvailed(long inProcess_Rec_ID, int inEmployee_Id, string inEmployee_Code_Id, string inDate, bool isTempWeekday, int intYearSettingId, int intShiftId, DateTime dtmDate, DataTable dtShift, DateTime dtmWorkHrs, String strWorkHrs, int isAdditionalWeeklyOff, int HolidayId, DataTable dtLeave , int EarlyEntryCalc , int lateExitCalc , string strLeaveCode , string strLeaveCategory)
        {
            // These defaults describe a full absent day. Each branch below overwrites only what it
            // decides, so any session it leaves untouched stays Absent.
            double double_TotalDays = 1;
            string LeaveType = "Absent";
            string strFNType = "Absent";
            string strANType = "Absent";
            string strLeaveTypeCode = "";
            string Query = string.Empty;
            string Shift_StartTime = string.Empty;
            string Shift_EndTime = string.Empty;
            // dtPermission is a field: it is cleared so that a day with no permission lookup
            // below does not write the permission of the record processed before it.
            dtPermission = new DataTable();

            // Shift times are copied only when present. An empty value keeps that column out of
            // the update even when a shift exists.
            if (dtShift.Rows.Count > 0)
            {
                if (dtShift.Rows[0]["Shift_StartTime"] != DBNull.Value && Convert.ToString(dtShift.Rows[0]["Shift_StartTime"]) != string.Empty)
                {
                    Shift_StartTime = Convert.ToString(dtShift.Rows[0]["Shift_StartTime"]);
                }
                if (dtShift.Rows[0]["Shift_EndTime"] != DBNull.Value && Convert.ToString(dtShift.Rows[0]["Shift_EndTime"]) != string.Empty)
                {
                    Shift_EndTime = Convert.ToString(dtShift.Rows[0]["Shift_EndTime"]);
                }
            }

            //-- Weekoff/Holiday Checks
            if (HolidayId != 0 | intShiftId == (-1) | isAdditionalWeeklyOff == 1)
            {
                if (HolidayId != 0)
                {
                    LeaveType = getAttendanceStatusUsingFlag("H");
                }
                else if (intShiftId == (-1) | isAdditionalWeeklyOff == 1) //--- (-1) for Weekly Off
                {
                    LeaveType = getAttendanceStatusUsingFlag("WO");
                }
                strANType = LeaveType;
                strFNType = LeaveType;
                // ResetBonusLeave is called for the employee and date on the holiday, weekly off,
                // leave and absent paths. It is not called on the path with no shift.
                ResetBonusLeave(inEmployee_Code_Id, dtmDate);
            }
            //-- Leave Checks
            else if (dtLeave.Rows.Count > 0)
            {
                if (strLeaveCategory != string.Empty)
                {
                    if (strLeaveCategory == "Leave")
                    {
                        if (dtLeave.Rows[0]["LeaveType_id"] != DBNull.Value)
                        {
                            // A positive LeaveType_id is turned into a code through GetLeaveType.
                            // If that code is empty, LeaveType and both sessions stay Absent. An
                            // id of zero or less takes the Type column text as LeaveType, while
                            // both sessions stay Absent.
                            if (int.Parse(Convert.ToString(dtLeave.Rows[0]["LeaveType_id"])) > 0)
                            {
                                strLeaveTypeCode = GetLeaveType(int.Parse(Convert.ToString(dtLeave.Rows[0]["LeaveType_id"])));
                                if (strLeaveTypeCode != string.Empty)
                                {
                                    switch (strLeaveDay)
                                    {
                                        case "Full Day":
                                            double_TotalDays = 1;
                                            strFNType = strLeaveTypeCode;
                                            strANType = strLeaveTypeCode;
                                            break;
                                        // For a first-session leave, only the forenoon gets the
                                        // leave code and the day counts as 0.5. The hours still to
                                        // be worked become the shift's second-half hours. Second
                                        // Session mirrors this with the afternoon and the
                                        // first-half hours.
                                        case "First Session":
                                            strFNType = strLeaveTypeCode;
                                            dtmWorkHrs = Convert.ToDateTime(dtShift.Rows[0]["Shift_SecondHalfWorkingHours"]);
                                            double_TotalDays = 0.5;
                                            break;
                                        case "Second Session":
                                            strANType = strLeaveTypeCode;
                                            double_TotalDays = 0.5;
                                            dtmWorkHrs = Convert.ToDateTime(dtShift.Rows[0]["Shift_FirstHalfWorkingHours"]);
                                            break;
                                    }
                                    LeaveType = strLeaveTypeCode;
                                }
                            }
                            else
                            {
                                if (strLeaveDay == "Full Day")
                                {
                                    double_TotalDays = 1;
                                }
                                LeaveType = Convert.ToString(dtLeave.Rows[0]["Type"]);
                            }
                        }
                    }
                    else
                    {
                        // Any category other than Leave is used directly as the status and as the
                        // session codes, with the same full-day and half-day split.
                        LeaveType = strLeaveCategory;
                        switch (strLeaveDay)
                        {
                            case "Full Day":
                                double_TotalDays = 1;
                                strFNType = strLeaveCategory;
                                strANType = strLeaveCategory;
                                break;
                            case "First Session":
                                strFNType = strLeaveCategory;
                                double_TotalDays = 0.5;
                                dtmWorkHrs = Convert.ToDateTime(dtShift.Rows[0]["Shift_SecondHalfWorkingHours"]);
                                break;
                            case "Second Session":
                                strANType = strLeaveCategory;
                                double_TotalDays = 0.5;
                                dtmWorkHrs = Convert.ToDateTime(dtShift.Rows[0]["Shift_FirstHalfWorkingHours"]);
                                break;
                        }
                    }
                }
                ResetBonusLeave(inEmployee_Code_Id, dtmDate);
            }
            //--- No Leave or WeeklyOff or Holiday has happened
            else
            {
                if (intShiftId > 0)
                {
                    LeaveType = getAttendanceStatusUsingFlag("A");
                    strANType = LeaveType;
                    strFNType = LeaveType;
                    ResetBonusLeave(inEmployee_Code_Id, dtmDate);
                }
                else
                {
                    // Without a shift the status text is empty. The update then writes Absent
                    // anyway, and only ResetBonusLeave is skipped.
                    LeaveType = string.Empty;
                }

                //'VIII' Should not consider Permission hours which is approved by hod. ---- Starts here
                dtPermission = CheckPermissionAppliedorNot(inEmployee_Code_Id, dtmDate);
                // dtPermission is only looked up on this no-leave path. After a holiday, weekly
                // off or leave branch it stays empty.
                if (dtPermission.Rows.Count > 0)
                {
                    // Approved permission hours are taken out of the work hours. For example,
                    // 08:00 work hours with No_Of_Hours of 02:00 leaves dtmWorkHrs at 06:00.
                    // No_Of_Hours must parse as a time for this to succeed.
                    if ((dtPermission.Rows[0]["No_Of_Hours"] != DBNull.Value) && (dtPermission.Rows[0]["No_Of_Hours"].ToString() != string.Empty))
                    {
                        //'*** WorkHrs ***---- Replacing existing with new WorkHours which is calculated by substract Permission Hours from existing WorkHrs.
                        dtmWorkHrs = Convert.ToDateTime(dtmWorkHrs.Subtract(Convert.ToDateTime(dtPermission.Rows[0]["No_Of_Hours"].ToString()).TimeOfDay));
                    }
                }
                //'VIII' Ends here
            }
                             
            try
            {
                #region Upating TA_Tbl_ProcessedData Details   
                // Text values have single quotes doubled before they go into the statement, while
                // numeric values are added as they are. Every record handled here gets ProcessFlag
                // 1 and a NULL Status.
                Query = "UPDATE TA_Tbl_ProcessedData SET Shift_Id=" + intShiftId + ",TotalDays=" + double_TotalDays + ",LeaveCode =N'" + strLeaveCode.Replace("'", "''") + "',ProcessFlag = 1,Status = NULL,";

                if (LeaveType == string.Empty)
                {
                    Query += "Attendance = N'Absent'," + " FNAttendanceCode=N'" + strFNType.Replace("'", "''") +
                             "' , ANAttendanceCode=N'" + strANType.Replace("'", "''") + "',";
                }
                else
                {
                    Query += "Attendance = N'" + LeaveType.Replace("'", "''") + "'," + " FNAttendanceCode=N'" +
                             strFNType.Replace("'", "''") + "' , ANAttendanceCode=N'" + strANType.Replace("'", "''") + "',";
                }
                // There are no punches, so in and out times and the late, early and overtime
                // columns are reset.
                Query += "InTime =N'00:00',LateIn=N'00:00',LateInMins=0,Inpunch=NULL,Indate=NULL,";
                Query += "OutTime =N'00:00',EarlyOut=N'00:00',EarlyOutMins=0,HrsExtra=N'00:00',ExtraMins=0,OtMins=0,OvertimeStatus=NULL,NormOT=N'00:00',OffOT=N'00:00',HolOT=N'00:00',Outdate=NULL,Outpunch=NULL,";

                if (intShiftId > 0)
                {
                    string strhour = string.Empty, strmin = string.Empty;
                    // strLeaveDay is checked here whatever branch ran above, so Full Day gives
                    // 00:00 work hours even when the status came from a holiday or an absence. On
                    // a temporary weekday, the caller's strWorkHrs text is written as given.
                    if (strLeaveDay == "Full Day")
                    {
                        Query += "WorkHrs =N'00:00'";
                    }
                    else if (isTempWeekday == true)
                    {
                        Query += "WorkHrs =N'" + (strWorkHrs == null ? null : strWorkHrs.Replace("'", "''")) + "'";
                    }
                    else
                    {
                        // Hours and minutes are zero-padded to two digits, so 7 hours 5 minutes is
                        // written as 07:05.
                        strhour = (dtmWorkHrs.Hour.ToString().Length <= 1 ? "0" + dtmWorkHrs.Hour.ToString() : dtmWorkHrs.Hour.ToString());
                        strmin = (dtmWorkHrs.Minute.ToString().Length <= 1 ? "0" + dtmWorkHrs.Minute.ToString() : dtmWorkHrs.Minute.ToString());
                        Query += "WorkHrs =N'" + strhour + ":" + strmin + "'";
                    }

                    if (Shift_StartTime != "")
                    {
                        Query += ",Shift_StartTime =N'" + Shift_StartTime.Replace("'", "''") + "'";
                    }
                    if (Shift_EndTime != "")
                    {
                        Query += ",Shift_EndTime =N'" + Shift_EndTime.Replace("'", "''") + "'";
                    }
                }
                else
                {
                    // Without a positive shift id there are no expected hours or shift times, so
                    // these columns are cleared.
                    Query += "WorkHrs = NULL";
                    Query += ",Shift_StartTime = NULL";
                    Query += ",Shift_EndTime = NULL";
                }

                // Only a value of exactly 1 is kept; any other value is written as 0.
                Query += ",EarlyEntry =" + (EarlyEntryCalc == 1 ? EarlyEntryCalc : 0);
                Query += ",LateExit = " + (lateExitCalc == 1 ? lateExitCalc : 0);
                Query += ",HrsWork =N'00:00',HrsOT =N'00:00'";
                Query += ",HrsLess =N'00:00',LessHoursInMins=0";
                Query += ",BreakHrs =N'00:00'";
                Query += ",LunchHrs =N'00:00'";
                Query += ",HoursWorkInMins =N'0'";
                Query += ",BreakHrsInMins =N'0'";
                Query += ",LunchHrsInMins =N'0',WorkHoursInMins=0";
                Query += ",YearSettingId =N'" + intYearSettingId + "'";

                // dtPermission is filled only on the no-leave path, so holidays, weekly offs and
                // leaves are written with zero permission.
                if (dtPermission.Rows.Count > 0)
                {
                    DateTime dateTime_Permission_ToTime = Convert.ToDateTime(Convert.ToString(dtPermission.Rows[0]["Permission_ToTime"]));
                    DateTime dateTime_Permission_FromTime = Convert.ToDateTime(Convert.ToString(dtPermission.Rows[0]["Permission_FromTime"]));
                    // The permission length is the span from Permission_FromTime to
                    // Permission_ToTime. Its string form, such as 01:30:00 for 90 minutes, is
                    // passed to ConvertHoursMinsToMinutes. PermissionHrs itself is copied from
                    // No_Of_Hours, not from this span.
                    TimeSpan timeSpan_PermissionHours = dateTime_Permission_ToTime.Subtract(dateTime_Permission_FromTime);

                    Query += ",PermissionHrsInMins=N'" + ConvertHoursMinsToMinutes(timeSpan_PermissionHours.ToString()) + "'";
                    Query += ",PermissionHrs =N'" + Convert.ToString(dtPermission.Rows[0]["No_Of_Hours"]).Replace("'", "''") + "'";
                }
                else
                {
                    Query += ",PermissionHrsInMins= 0";
                    Query += ",PermissionHrs=N'00:00'";
                }
                Query += " WHERE Process_Rec_ID = " + inProcess_Rec_ID;

                #endregion
                if (Query != string.Empty)
                {
                    // The whole statement is passed as the @UpdateQuery parameter of
                    // Proc_Ta_UpdateProcessedDataForService.
                    OleDbParameter prmOleDbParameter_QueryString = new OleDbParameter("@UpdateQuery", Query);
                    OleDbParameter[] prmOleDbParameter_Array = new OleDbParameter[] { prmOleDbParameter_QueryString };
                    objDatafunction.SP_Execute(prmOleDbParameter_Array, "Proc_Ta_UpdateProcessedDataForService");
                }
            }
            catch (Exception Ex)
            {
                // A failure while building or running the update is logged with the record id,
                // employee id and date. It is not rethrown, so the caller is not interrupted.
                WriteErrorToEventLog("DataProcess", "function : NonFlexibleHoursCalculation(UPDATE TA_Tbl_ProcessedData3); ProcessRecID : " + inProcess_Rec_ID + "; EmployeeId : " + inEmployee_Id + "; Date : " + inDate + "; Error : " + Ex.ToString());
            }
        }
    }
}
