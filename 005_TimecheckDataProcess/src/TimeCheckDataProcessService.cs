/*
 * Runs as a Windows service that wakes every three minutes, reads the licensed package version,
 * lists the companies and, for each company, works through its unprocessed attendance rows.
 * timer_Elapsed drives each run: it sets the shared fields gintCompanyId and gStrOverTimeStatus
 * for one company before calling ProcessData, which reads that company's shift settings and sends
 * each attendance row to either the non-flexible or the flexible calculation. The timer is stopped
 * for the length of a run and restarted in a finally block, so runs do not overlap. Failures are
 * written with the caller's file and line to a custom event log, and rows that fail are handed to
 * a stored procedure so they can be skipped.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.Globalization;
using System.ServiceProcess;
using System.Timers;
using Cryptographys;

namespace TimecheckDataProcess
{
    public partial class TimeCheckDataProcessService : ServiceBase
    {

        #region Function Definitions

        /// <summary>
        /// Fires timer_Elapsed; it is created with a three-minute interval in the constructor and
        /// paused while each run is in progress.
        /// </summary>
        public System.Timers.Timer timer;  //Timer
        DataFunction objDatafunction = new DataFunction();
        /// <summary>
        /// Month-closure end date of the company being processed; ProcessData clears it first and
        /// then fills it from the settings row, or from today's date when there is none.
        /// </summary>
        string gstrDefaultMonthClosureDate = string.Empty;
        string gstrCompanyId;
        /// <summary>
        /// Id of the company currently being processed; timer_Elapsed sets it before calling
        /// ProcessData, which passes it to the settings query.
        /// </summary>
        int gintCompanyId = 0;
        /// <summary>
        /// Either "Approved" or empty, as returned by GetOverTimeApprovalStatus for the current
        /// company.
        /// </summary>
        string gStrOverTimeStatus = string.Empty;
        System.Data.DataTable dtPermission = new System.Data.DataTable();
        System.Data.DataTable dtPermissionEndtime = new System.Data.DataTable();
        System.Data.DataTable dtPermissionEndtimeFlexi1 = new System.Data.DataTable();
        System.Data.DataTable dtPermissionEndtimeFlexi2 = new System.Data.DataTable();
        System.Data.DataTable dtPermissionEndtimeFlexi3 = new System.Data.DataTable();

        System.DateTime dtmPermissionFromDateTime = new DateTime();
        System.DateTime dtmPermissionToDateTime = new DateTime();

        double NormalOTmins;
        double Spec_OTmins1;
        double Spec_OTmins2;
        string strLeaveDay = string.Empty;
        #endregion

        /// <summary>
        /// Dot-separated parts of the decrypted PackageVersion; getPackageDetails sets both fields,
        /// and both keep their earlier values when the licence table has no rows.
        /// </summary>
        string[] strPackageID;
        string PackageVersion = string.Empty;
        System.Data.DataTable dtOvertime = new System.Data.DataTable();
        string strspecialOT1 = "00:00";
        string strspecialOT2 = "00:00";
        string strNormalOT = "00:00";

        public TimeCheckDataProcessService()
        {
            InitializeComponent();
            // 180000 ms is three minutes between runs.
            timer = new Timer(180000);
            timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);

            // Registers the event source and log on first use so that later writes under this
            // source name have somewhere to go.
            if (!EventLog.SourceExists("TC2.9.0DataProcessLogSource"))
            {
                EventLog.CreateEventSource("TC2.9.0DataProcessLogSource", "TC2.9.0DataProcessLog");

            }
            eventLog1.Source = "TC2.9.0DataProcessLogSource";
            eventLog1.Log = "TC2.9.0DataProcessLog";

        }

        #region public void WriteErrorToEventLog(string applicationName, string msg)
        /// <summary>
        /// Function to write exception to Eventlog
        /// </summary>
        public void WriteErrorToEventLog(string applicationName, string msg)
        {
            // Frame 1 is the method that called this one, so the file and line reported are those
            // of the caller's catch block; without debug symbols the file name is null and the
            // line is 0.
            StackFrame sf = new StackFrame(1, true);
            int lineNumber = sf.GetFileLineNumber();

            string strErrorMsg = sf.GetFileName() + "\r\n";
            strErrorMsg = strErrorMsg + "Line: " + lineNumber.ToString() + "\r\n";
            strErrorMsg = strErrorMsg + msg;

            if (!EventLog.SourceExists("TC2.9.0DataProcessLogSource"))
            {
                EventLog.CreateEventSource("TC2.9.0DataProcessLogSource", "TC2.9.0DataProcessLog");
            }
            // Writes through the static EventLog API by source name, and passes the caller's line
            // number as the event ID.
            EventLog.WriteEntry("TC2.9.0DataProcessLogSource", strErrorMsg, EventLogEntryType.Error, lineNumber);
        }
        #endregion

        #region protected override void OnStart(string[] args)
        protected override void OnStart(string[] args)
        {
           
            // Only starts the timer, so the first processing run begins three minutes after the
            // service starts, not at once.
            timer.Start();

        }
        #endregion

        #region  protected override void OnStop()
        protected override void OnStop()
        {
            timer.Stop();
        }
        #endregion

        private void getPackageDetails()
        {
            System.Data.DataTable dtTbl_LIC_Details = new DataTable();
            // Reads only the first row of the licence table and decrypts its PackageVersion value.
            dtTbl_LIC_Details = objDatafunction.ExeQuery("Proc_TA_SelectTA_Tbl_LIC_Details", "TA_Tbl_LIC_Details");
            if (dtTbl_LIC_Details.Rows.Count > 0)
            {
                this.PackageVersion = Cryptography.Decrypt(Convert.ToString(dtTbl_LIC_Details.Rows[0]["PackageVersion"]));
                // A version string containing two dots, for example, splits into three elements.
                this.strPackageID = this.PackageVersion.Split(new char[] { '.' });
            }
        }

        #region private void timer_Elapsed(object source, ElapsedEventArgs e)
        private void timer_Elapsed(object source, ElapsedEventArgs e)
        {
            try
            {
                // Stops the timer so that a long run cannot overlap the next tick; the finally
                // block restarts it whatever happens.
                timer.Stop();


                // Gives this thread US formatting with month-first short dates, so any date
                // strings it formats or parses in this run use MM/dd/yyyy.
                CultureInfo cinfo = new CultureInfo("en-us");   
                cinfo.DateTimeFormat.ShortDatePattern = "MM/dd/yyyy";
                System.Threading.Thread.CurrentThread.CurrentCulture = cinfo;

                getPackageDetails();
                System.Data.DataTable dtCompany = new System.Data.DataTable();
                dtCompany = objDatafunction.SelectCompanyDetails("Proc_Ta_GettingCompanyDetailsForService");
                // For each company the order matters: the company id is set first, then the
                // overtime status is looked up with it, and only then does ProcessData run,
                // reading both fields.
                foreach (DataRow drCompany in dtCompany.Rows)
                {
                    gintCompanyId = Convert.ToInt32(drCompany["CompanyId"]);
                    gStrOverTimeStatus = GetOverTimeApprovalStatus(gintCompanyId, "OTApproval");

                    ProcessData();
                }
            }
            catch (Exception ex)
            {
                // Only failures outside ProcessData and GetOverTimeApprovalStatus reach here,
                // since both catch their own errors (for example, a null CompanyId failing
                // Convert.ToInt32). Such a failure ends the loop, and the remaining companies wait
                // for the next tick.
                WriteErrorToEventLog("DataProcess", "Function : Timer_Elapsed(Proc.Name:Proc_Ta_GettingCompanyDetailsForService)\r\n" + ex.ToString());
            }
            finally
            {
                timer.Start();
            }
        }
        #endregion

        #region public string GetOverTimeApprovalStatus(int intCompanyId, string strModule)
        /// <summary>
        /// Function to Get Overtime Approval Status
        /// </summary>
        public string GetOverTimeApprovalStatus(int intCompanyId, string strModule)
        {
            System.Data.DataTable dtOvertimeApprovalStatus = new System.Data.DataTable();

            string strWorkflowStatus = string.Empty;
            try
            {

                OleDbParameter parCompanyId = new OleDbParameter("@CompanyId", intCompanyId);

                OleDbParameter[] arrPar = { parCompanyId };
                // Reads the company's approval flags; strModule names the column to check, such as
                // "OTApproval".
                dtOvertimeApprovalStatus = objDatafunction.SelectDatas(arrPar, "Proc_Ta_GetOverTimeApprovalStatusForService");

                if (dtOvertimeApprovalStatus.Rows.Count > 0)
                {
                    // A false flag means overtime needs no approval, so the status is "Approved";
                    // a true flag leaves the status empty. With no settings row the result is also
                    // "Approved".
                    if (!Convert.ToBoolean(dtOvertimeApprovalStatus.Rows[0][strModule]))
                        strWorkflowStatus = "Approved";
                }
                else
                    strWorkflowStatus = "Approved";
            }
            catch (Exception ex)
            {
                // On any error the status is still empty, so the company is treated as needing
                // approval.
                WriteErrorToEventLog("DataProcess", "Function : GetOverTimeApprovalStatus(Proc.Name:Proc_Ta_GetOverTimeApprovalStatusForService("+intCompanyId+")\r\n Error : " + ex.ToString());
            }
            return strWorkflowStatus;
        }
        #endregion

        #region private void ProcessData()
        /// <summary>
        /// Function to Process the Attendance Data
        /// </summary>
        private void ProcessData()
        {
            
            try
            {

                // These defaults are strings because the settings values are turned into strings
                // and compared with "True"; Convert.ToString of a boolean column gives "True" or
                // "False".
                string strIsFlexible = "False";
               
                string strHalfDayAttendance = "False";

                long lngShiftSettingId = 0;
                int intFlexibleFlag = 0;
                int intLateExit = 0;
                int intEarlyExit = 0;
                int intLateEntry = 0;
                int intEarlyEntry = 0;

                System.Data.DataTable dtBasicShiftSetting = new System.Data.DataTable();

                string strOTOption = string.Empty;              
                string strOTRounOff = string.Empty;
                double dblWeekOffOT = 0;
                double dblHolidayOT = 0;

                // Cleared for each company so that a value from the previous company cannot carry
                // over when the settings query fails.
                gstrDefaultMonthClosureDate = string.Empty;

                OleDbParameter parCompanyId = new OleDbParameter("@CompanyId", gintCompanyId);
                OleDbParameter[] arrPar = { parCompanyId };
                // Only the first row of the shift-settings result is used.
                dtBasicShiftSetting = objDatafunction.SelectDatas(arrPar, "Proc_Ta_GetBasicShiftSettingDetailsForService");
                if (dtBasicShiftSetting.Rows.Count > 0)
                {
                    gstrDefaultMonthClosureDate = Convert.ToString(dtBasicShiftSetting.Rows[0]["MonthClosure_EndDate"]);

                    // Every setting below uses the same guard: a null or empty column leaves the
                    // default declared above.
                    if (dtBasicShiftSetting.Rows[0]["IsFlexible"] != System.DBNull.Value && Convert.ToString(dtBasicShiftSetting.Rows[0]["IsFlexible"]) != string.Empty)
                    {

                        strIsFlexible = Convert.ToString(dtBasicShiftSetting.Rows[0]["IsFlexible"]);

                        if (strIsFlexible == "True")
                        {

                            // FlexibleFlag is read only when the company is marked flexible;
                            // otherwise it stays 0.
                            if (dtBasicShiftSetting.Rows[0]["FlexibleFlag"] != System.DBNull.Value && Convert.ToString(dtBasicShiftSetting.Rows[0]["FlexibleFlag"]) != string.Empty)
                                intFlexibleFlag = int.Parse(Convert.ToString(dtBasicShiftSetting.Rows[0]["FlexibleFlag"]));
                        }
                    }
                    if (dtBasicShiftSetting.Rows[0]["HalfDayAttendance"] != System.DBNull.Value && Convert.ToString(dtBasicShiftSetting.Rows[0]["HalfDayAttendance"]) != string.Empty)
                    {
                        strHalfDayAttendance = Convert.ToString(dtBasicShiftSetting.Rows[0]["HalfDayAttendance"]);
                    }
                    if (dtBasicShiftSetting.Rows[0]["WeekOffOT"] != System.DBNull.Value && Convert.ToString(dtBasicShiftSetting.Rows[0]["WeekOffOT"]) != string.Empty)
                    {
                        dblWeekOffOT = Convert.ToDouble(dtBasicShiftSetting.Rows[0]["WeekOffOT"]);
                    }
                    if (dtBasicShiftSetting.Rows[0]["HolidayOT"] != System.DBNull.Value && Convert.ToString(dtBasicShiftSetting.Rows[0]["HolidayOT"]) != string.Empty)
                    {
                        dblHolidayOT = Convert.ToDouble(dtBasicShiftSetting.Rows[0]["HolidayOT"]);
                    }
                    if (dtBasicShiftSetting.Rows[0]["otOption"] != System.DBNull.Value && Convert.ToString(dtBasicShiftSetting.Rows[0]["otOption"]) != string.Empty)
                    {
                        strOTOption = Convert.ToString(dtBasicShiftSetting.Rows[0]["otOption"]);
                    }

                    if (dtBasicShiftSetting.Rows[0]["ShiftSettingId"] != System.DBNull.Value && Convert.ToString(dtBasicShiftSetting.Rows[0]["ShiftSettingId"]) != string.Empty)
                    {
                        lngShiftSettingId = long.Parse(Convert.ToString(dtBasicShiftSetting.Rows[0]["ShiftSettingId"]));
                    }
                    if (dtBasicShiftSetting.Rows[0]["OTRoundoffEnable"] != System.DBNull.Value && Convert.ToString(dtBasicShiftSetting.Rows[0]["OTRoundoffEnable"]) != string.Empty)
                    {
                        strOTRounOff = Convert.ToString(dtBasicShiftSetting.Rows[0]["OTRoundoffEnable"]);
                    }
                    if (dtBasicShiftSetting.Rows[0]["LateExit"] != System.DBNull.Value && Convert.ToString(dtBasicShiftSetting.Rows[0]["LateExit"]) != string.Empty)
                    {
                        // Convert.ToInt16 throws on values outside the short range; the outer
                        // catch then logs the error and the whole company is skipped for this run.
                        intLateExit = Convert.ToInt16(dtBasicShiftSetting.Rows[0]["LateExit"]);
                    }
                    if (dtBasicShiftSetting.Rows[0]["EarlyExit"] != System.DBNull.Value && Convert.ToString(dtBasicShiftSetting.Rows[0]["EarlyExit"]) != string.Empty)
                    {
                        intEarlyExit = Convert.ToInt16(dtBasicShiftSetting.Rows[0]["EarlyExit"]);
                    }
                    if (dtBasicShiftSetting.Rows[0]["LateEntry"] != System.DBNull.Value && Convert.ToString(dtBasicShiftSetting.Rows[0]["LateEntry"]) != string.Empty)
                    {
                        intLateEntry = Convert.ToInt16(dtBasicShiftSetting.Rows[0]["LateEntry"]);
                    }
                    if (dtBasicShiftSetting.Rows[0]["EarlyEntry"] != System.DBNull.Value && Convert.ToString(dtBasicShiftSetting.Rows[0]["EarlyEntry"]) != string.Empty)
                    {
                        intEarlyEntry = Convert.ToInt16(dtBasicShiftSetting.Rows[0]["EarlyEntry"]);
                    }
                }
                else
                {
                    // With no settings row, today's date in yyyy-MM-dd form stands in for the
                    // closure date, and every other setting keeps its default.
                    gstrDefaultMonthClosureDate = DateTime.Now.ToString("yyyy-MM-dd");
                }

                // These two steps run in this order before the unprocessed attendance rows are
                // read.
                FillTempProcessTable();

                FillMissedOutEmployees();

                System.Data.DataTable dtAttendance = new System.Data.DataTable();
                dtAttendance = objDatafunction.SelectCompanyDetails("Proc_Ta_GettingUnProcessedDataForService");
                foreach (DataRow drAttendance in dtAttendance.Rows)
                {
                    bool AllowFlexibleHours = false;
                    string strAllEmployeeFlexibleHour = "False";
                    string strOverTimeEligible = "False";
                    string strCompOffEligible = "False";

                    if (drAttendance["IsFlexible"] != System.DBNull.Value && Convert.ToString(drAttendance["IsFlexible"]) != string.Empty)
                    {
                        strAllEmployeeFlexibleHour = Convert.ToString(drAttendance["IsFlexible"]);
                    }
                    // Per-employee flexibility is checked only when the company itself is
                    // flexible; otherwise every row takes the non-flexible path.
                    if (strIsFlexible == "True")
                    {
                        AllowFlexibleHours = this.AllowFlexibleHours(intFlexibleFlag, strAllEmployeeFlexibleHour);
                    }
                    if (drAttendance["OT_Eligible"] != System.DBNull.Value && Convert.ToString(drAttendance["OT_Eligible"]) != string.Empty)
                    {
                        strOverTimeEligible = Convert.ToString(drAttendance["OT_Eligible"]);
                    }
                    if (drAttendance["CompOff_Eligible"] != System.DBNull.Value && Convert.ToString(drAttendance["CompOff_Eligible"]) != string.Empty)
                    {
                        strCompOffEligible = Convert.ToString(drAttendance["CompOff_Eligible"]);
                    }
                    // Despite its prefix this is a string, left empty when the row has no level.
                    string intLevelId = string.Empty;
                    if (drAttendance["LevelId"] != System.DBNull.Value && Convert.ToString(drAttendance["LevelId"]) != string.Empty)
                    {
                        intLevelId = Convert.ToString(drAttendance["LevelId"]);
                    }
                    // The non-flexible path receives only the early-entry and late-exit limits,
                    // while the flexible path also receives late-entry, early-exit and the
                    // half-day setting.
                    if (!AllowFlexibleHours)
                    {
                        try
                        {
                            // Do the processing in Non-Flexible shift
                            NonFlexibleHoursCalculation(long.Parse(Convert.ToString(drAttendance["Process_Rec_ID"])),
                                                        int.Parse(Convert.ToString(drAttendance["Employee_Id"])),
                                                        Convert.ToString(drAttendance["Employee_Code_Id"]),
                                                        Convert.ToString(drAttendance["Date"]),
                                                        Convert.ToString(drAttendance["InTime"]),
                                                        strOverTimeEligible,
                                                        Convert.ToString(drAttendance["Status"]),
                                                        dblWeekOffOT,
                                                        dblHolidayOT,
                                                        strOTOption,
                                                        lngShiftSettingId,
                                                        strOTRounOff,
                                                        intLevelId,
                                                        strCompOffEligible,
                                                        intEarlyEntry,
                                                        intLateExit);
                        }
                        catch (System.Exception exp)
                        {
                            // Single quotes are removed from the message before it is passed to
                            // the skip procedure together with the row id.
                            string strError = exp.Message.ToString().Replace("'", "");
                            OleDbParameter parProcessRecId = new OleDbParameter("@Process_Rec_ID", long.Parse(Convert.ToString(drAttendance["Process_Rec_ID"])));
                            OleDbParameter parErrorMessage = new OleDbParameter("@errorMessage", strError);

                            OleDbParameter[] arrParameter = { parProcessRecId, parErrorMessage };
                            objDatafunction.SP_Execute(arrParameter, "Proc_Ta_SkipErroredDataForService");

                            WriteErrorToEventLog("DataProcess", "function : NonFlexibleHoursCalculation(); ProcessRecID : " + drAttendance["Process_Rec_ID"].ToString() + "; EmployeeId : " +
                                drAttendance["Employee_Id"].ToString() + "; Date : " + drAttendance["Date"].ToString() + "; Error : " + exp.ToString());
                            // Ends ProcessData for this company: the rows after the failed one
                            // wait for a later run, and UpdateBLLeave is not reached in this run.
                            return;
                        }
                    }
                    else
                    {

                        // Do the processing in flexible shift
                        try
                        {
                            // Takes the same row values as the non-flexible call, plus the
                            // half-day setting and all four entry and exit limits.
                            FlexibleHoursCalculation(long.Parse(Convert.ToString(drAttendance["Process_Rec_ID"])),
                                                     int.Parse(Convert.ToString(drAttendance["Employee_Id"])),
                                                     Convert.ToString(drAttendance["Employee_Code_Id"]),
                                                     Convert.ToString(drAttendance["Date"]),
                                                     Convert.ToString(drAttendance["InTime"]),
                                                     strOverTimeEligible,
                                                     Convert.ToString(drAttendance["Status"]),
                                                     dblWeekOffOT,
                                                     dblHolidayOT,
                                                     strOTOption,
                                                     lngShiftSettingId,
                                                     strOTRounOff,
                                                     strHalfDayAttendance,
                                                     intLevelId,
                                                     strCompOffEligible,
                                                     intLateEntry,
                                                     intEarlyExit,
                                                     intEarlyEntry,
                                                     intLateExit);
                        }
                        catch (System.Exception exp)
                        {
                            string strError = exp.Message.ToString().Replace("'", "");
                            OleDbParameter parProcessRecId = new OleDbParameter("@Process_Rec_ID", long.Parse(Convert.ToString(drAttendance["Process_Rec_ID"])));
                            OleDbParameter parErrorMessage = new OleDbParameter("@errorMessage", strError);

                            OleDbParameter[] arrParameter = { parProcessRecId, parErrorMessage };
                            objDatafunction.SP_Execute(arrParameter, "Proc_Ta_SkipErroredDataForService");

                            WriteErrorToEventLog("DataProcess", "function : FlexibleHoursCalculation(); ProcessRecID : " + drAttendance["Process_Rec_ID"].ToString() + "; EmployeeId : " +
                                drAttendance["Employee_Id"].ToString() + "; Date : " + drAttendance["Date"].ToString() + "; Error : " + exp.ToString());
                            // As in the non-flexible branch, the remaining rows and UpdateBLLeave
                            // are left until a later run.
                            return;
                        }
                    }
                }

                // Runs only after every attendance row of the company has been handled without a
                // failure.
                UpdateBLLeave();

            }
            catch (System.Exception exp)
            {
                // Catches failures in reading the settings and in the helper steps; the error is
                // logged and timer_Elapsed goes on to the next company.
                WriteErrorToEventLog("DataProcess", "Function : ProcessData" + exp.ToString());
            }
        }

        #endregion



    }
}
