/*
 * Partial class of a Windows service that passes employee punch and shift data to database stored
 * procedures through the shared objDatafunction helper. GetOvertimeDetails reads one result row of
 * overtime minutes, scales and optionally rounds them, then stores both minute and text forms in
 * instance fields for other code to read. The three update methods only pass their arguments to a
 * procedure and let failures reach the caller. The file also holds the service's Dispose override
 * and its designer setup, which turns on pause, shutdown, power and session events.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Net.Mail;
using System.Net.Sockets;
using System.ServiceProcess;
using System.Data.Common;
using System.Data.OleDb;

namespace TimecheckDataProcess
{
    public partial class TimeCheckDataProcessService : ServiceBase
    {
        #region GetOvertimeDetails
        /// <summary>
        /// Reports its results only through the instance fields NormalOTmins, Spec_OTmins1,
        /// Spec_OTmins2 and their string forms, so callers must read those fields right after
        /// calling. If the procedure returns no rows, all six fields keep the values from the
        /// previous call.
        /// </summary>
        public void GetOvertimeDetails(DateTime firstpunchTime, DateTime lastpunchtime, int companyID, double totalOT, double ShftHolyOverTime, string inIsOTRoundOff, long inShiftSettingsId, string flag, int shiftID, DateTime shiftDate)
        {
            try
            {
                DataTable dt = new DataTable();
                OleDbParameter param1 = new OleDbParameter("@FirstInDateTime", firstpunchTime);
                OleDbParameter param2 = new OleDbParameter("@LastOutDateTime", lastpunchtime);
                OleDbParameter param3 = new OleDbParameter("@CompanyID", companyID);
                OleDbParameter param4 = new OleDbParameter("@TotalOTMins", totalOT);
                OleDbParameter param5 = new OleDbParameter("@flag", flag);
                OleDbParameter param6 = new OleDbParameter("@ShiftID", shiftID);
                OleDbParameter param7 = new OleDbParameter("@ShiftDate", shiftDate);
                // OleDb binds parameters by position rather than by name, so this array order must
                // match the order the procedure declares.
                OleDbParameter[] oParams = new OleDbParameter[] { param1, param2, param3, param4, param5,param6,param7 };
                dt = objDatafunction.SelectDatas(oParams, "CalculateSpecialOvertimeOnWeeklyAndHolidays");
                // Only the first row is read; any further rows are ignored.
                if (dt.Rows.Count > 0)
                {
                    // A database null comes back as DBNull; that column's value is left as it is.
                    if (dt.Rows[0]["Normal"] != DBNull.Value)
                    {
                        NormalOTmins = Convert.ToDouble(dt.Rows[0]["Normal"]);
                    }
                    if (dt.Rows[0]["Special1"] != DBNull.Value)
                    {
                        Spec_OTmins1 = Convert.ToDouble(dt.Rows[0]["Special1"]);
                    }
                    if (dt.Rows[0]["Special2"] != DBNull.Value)
                    {
                        Spec_OTmins2 = Convert.ToDouble(dt.Rows[0]["Special2"]);
                    }
                    // A multiplier of zero is taken to mean no holiday overtime applies, so all
                    // six fields are reset instead of being multiplied down to zero.
                    if (ShftHolyOverTime != 0)
                    {

                        // Example: 60 normal minutes with a multiplier of 1.5 become 90 minutes
                        // before any rounding.
                        NormalOTmins = NormalOTmins * ShftHolyOverTime;
                        Spec_OTmins1 = Spec_OTmins1 * ShftHolyOverTime;
                        Spec_OTmins2 = Spec_OTmins2 * ShftHolyOverTime;
                        // The setting may arrive as text or as a bit, so both "True" and "1"
                        // enable rounding; any other value, including null, skips it.
                        if (inIsOTRoundOff == "True" || inIsOTRoundOff == "1")
                        {
                            NormalOTmins = OverTimeRoundOff(NormalOTmins, inShiftSettingsId, "True");
                            Spec_OTmins1 = OverTimeRoundOff(Spec_OTmins1, inShiftSettingsId, "True");
                            Spec_OTmins2 = OverTimeRoundOff(Spec_OTmins2, inShiftSettingsId, "True");
                        }
                        // The text fields are always filled from the scaled minute values, whether
                        // or not rounding ran.
                        strNormalOT = TimeFormat(NormalOTmins);
                        strspecialOT1 = TimeFormat(Spec_OTmins1);
                        strspecialOT2 = TimeFormat(Spec_OTmins2);
                    }
                    else
                    {
                        strNormalOT = "00:00";
                        strspecialOT1 = "00:00";
                        strspecialOT2 = "00:00";
                        NormalOTmins = 0;
                        Spec_OTmins1 = 0;
                        Spec_OTmins2 = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // On any failure, such as a missing column or a database error, the fields fall
                // back to zero rather than keeping a partial result, and the error is logged
                // instead of thrown.
                strNormalOT = "00:00";
                strspecialOT1 = "00:00";
                strspecialOT2 = "00:00";
                NormalOTmins = 0;
                Spec_OTmins1 = 0;
                Spec_OTmins2 = 0;
                WriteErrorToEventLog("DataProcess", "Function : GetOvertimeDetails(); FirstInDateTime : " + firstpunchTime + "; LastOutDateTime : " + lastpunchtime + "; CompanyID : " + companyID + "; TotalOTMins : " + totalOT + "; flag : " + flag + "; ShiftID : " + shiftID + "; Error : " + ex.ToString());
            }
        }
        #endregion

        #region UpdateAttendanceLateIn
        public void UpdateAttendanceLateIn(string EmployeeCodeID, DateTime Date,int intCompanyId)
        {
            try
            {

                OleDbParameter param2 = new OleDbParameter("@EmployeeCodeId", EmployeeCodeID);
                OleDbParameter param3 = new OleDbParameter("@ShiftDate", Date);
                OleDbParameter param4 = new OleDbParameter("@CompanyId", intCompanyId);
                // The array is ordered date, employee, company, unlike the order of the
                // declarations above, and that positional order is what the procedure receives.
                OleDbParameter[] oParams = new OleDbParameter[] { param3,param2,param4 };
                objDatafunction.SP_Execute(oParams, "PROC_TA_AttendanceUpdationBasedOnLateIn");
            }
            catch (Exception ex)
            {
                // Unlike GetOvertimeDetails, failures here are not logged; they propagate to the
                // caller.
                throw ex;
            }
        }
        #endregion

        #region UpdateAttendanceAsAbsentOnOffAndHolidayDates
        public void UpdateAttendanceAsAbsentOnOffAndHolidayDates(string EmployeeCodeID, DateTime Date, int intCompanyId)
        {
            try
            {
                OleDbParameter param8 = new OleDbParameter("@EmployeeCodeId", EmployeeCodeID);
                OleDbParameter param3 = new OleDbParameter("@Date", Date);
                OleDbParameter param4 = new OleDbParameter("@CompanyId", intCompanyId);
                // As with the late-in update, the date parameter goes first in the positional
                // order.
                OleDbParameter[] oParams = new OleDbParameter[] { param3, param8,param4 };
                objDatafunction.SP_Execute(oParams, "Proc_TA_MarkAbsentForWeekoffHoliday");
            }
            catch (Exception ex)
            {
                // The exception propagates, so the caller decides whether processing continues for
                // other employees.
                throw ex;
            }
        }
        #endregion

        #region CalculateDifferentAllowances
        public void CalculateDifferentAllowances(string EmployeeCodeID, DateTime Date, int shiftID, double TotalWorkingHoursMins, string fnAtttendance, string anAtttendance, DateTime definedHours)
        {
            try
            {
                OleDbParameter param1 = new OleDbParameter("@EmployeeCodeId", EmployeeCodeID);
                OleDbParameter param2 = new OleDbParameter("@ShiftID", shiftID);
                OleDbParameter param3 = new OleDbParameter("@TotalWorkingHoursMins", TotalWorkingHoursMins);
                OleDbParameter param4 = new OleDbParameter("@FNAtttendance", fnAtttendance);
                OleDbParameter param5 = new OleDbParameter("@ANAtttendance", anAtttendance);
                // The date part is dropped and the time of day becomes minutes since midnight, for
                // example 08:30 gives 8 × 60 + 30 = 510.
                OleDbParameter param6 = new OleDbParameter("@DefinedHours", (definedHours.Hour * 60) + definedHours.Minute);
                OleDbParameter param7 = new OleDbParameter("@shiftDate", Date);
                // This array order matches the declarations, with the shift date last.
                OleDbParameter[] oParams = new OleDbParameter[] { param1, param2, param3, param4, param5, param6, param7 };
                objDatafunction.SP_Execute(oParams, "Proc_TA_Calculate_Diff_Allowances");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Always called, so the base class releases its own resources in both cases.
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.eventLog1 = new System.Diagnostics.EventLog();
            ((System.ComponentModel.ISupportInitialize)(this.eventLog1)).BeginInit();
            // 
            // TimeCheckDataProcessService
            // 
            this.CanHandlePowerEvent = true;
            this.CanHandleSessionChangeEvent = true;
            this.CanPauseAndContinue = true;
            this.CanShutdown = true;
            this.ServiceName = "TimeCheckDataProcessService";
            ((System.ComponentModel.ISupportInitialize)(this.eventLog1)).EndInit();

        }

        #endregion
    }
}
