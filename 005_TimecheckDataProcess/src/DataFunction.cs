/*
 * Database access for the data-process service and the setup steps that prepare its configuration.
 * DataFunction decrypts its connection string once when constructed. Each data method then opens a
 * new OLE DB connection in the shared connClass field, runs SQL text or a stored procedure with no
 * command timeout, closes the connection, and logs and rethrows any error. ProjectInstaller's
 * Install reads the DBConnection string from a web.config beside the setup folder, decrypts it and
 * splits it into server, database, user and password. It rebuilds and encrypts an SQLOLEDB string
 * into the service's exe.config, which DataFunction later decrypts. Commit then records that
 * config path and grants read and execute access on the install folder.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.OleDb;
using System.Configuration.Install;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Threading;
using System.ServiceProcess;
using System.Configuration;


namespace TimecheckDataProcess
{
    class DataFunction
    {
        
        /// <summary>
        /// Every data method replaces this field with a new connection, and its finally block
        /// closes whatever the field holds at that moment. Calls on one instance must therefore run
        /// one at a time.
        /// </summary>
        OleDbConnection connClass;

        /// <summary>
        /// Decrypted once per instance. Cryptography.Decrypt logs and returns an empty string on
        /// failure, so every connection built later would get an empty connection string.
        /// </summary>
        string strDecryptedString = string.Empty;
             
        public DataFunction()
        {
            // Reads appSettings "ConnectionString" and decrypts it with the shared key. A missing
            // key makes ToString throw NullReferenceException here.
            strDecryptedString = Cryptographys.Cryptography.GetDecryptedConnectionString();
        }

        public void OpenCon(OleDbConnection ConnOpen)
        {
            // Only a Closed connection is opened; a connection in any other state is left as it
            // is.
            if (ConnOpen.State == System.Data.ConnectionState.Closed)
            {
                ConnOpen.Open();
            }
        }

        public void CloseCon(OleDbConnection ConnClose)
        {
            // Only an Open connection is closed and disposed. A connection that is still Closed,
            // for example one that Fill opened and closed itself, is left untouched.
            if (ConnClose.State == System.Data.ConnectionState.Open)
            {
                ConnClose.Close();
                ConnClose.Dispose();
            }
        }
        
        /// <summary>
        /// Runs plain SQL text and returns the first result table under the given name. OpenCon is
        /// never called here: Fill opens the closed connection itself and closes it again when
        /// done.
        /// </summary>
        public DataTable ExeQuery(String sqlQuery, string tableName)
        {
            try
            {

                connClass = new OleDbConnection(strDecryptedString);
                OleDbDataAdapter objAdapter = new OleDbDataAdapter(sqlQuery, connClass);
                DataSet objDataSet = new DataSet();
                // A timeout of 0 makes the command wait with no limit, which suits long-running
                // queries.
                objAdapter.SelectCommand.CommandTimeout = 0;
                objAdapter.Fill(objDataSet, tableName);
                objDataSet.Tables[0].TableName = tableName;
                objAdapter.Dispose();
                return objDataSet.Tables[0];
                
            }
            catch (Exception exp)
            {
                // Logs to the Windows event log first, so the entry exists even if the caller
                // swallows the rethrown exception.
                WriteErrorToEventLog("ExeQuery",exp.ToString());
                throw exp;
            }
            finally
            {
                // Runs after the return value is taken. Because Fill already closed the
                // connection, CloseCon usually finds it Closed here.
                CloseCon(connClass);
            }
        }

        public void Execute_Non_Query(String sqlQuery)
        {
            connClass = new OleDbConnection(strDecryptedString);

            OleDbCommand objcmd = connClass.CreateCommand();
            objcmd.Connection = connClass;
            objcmd.CommandText = sqlQuery;
            objcmd.CommandTimeout = 0;

            // Opening happens before the try, so a failure to connect reaches the caller without
            // an event-log entry.
            OpenCon(connClass);
            try
            {
                // The affected-row count is discarded.
                objcmd.ExecuteNonQuery();
            }
            catch (Exception exc)
            {
                WriteErrorToEventLog("Execute_Non_Query",exc.ToString());
                throw (exc);
            }
            finally
            {
                CloseCon(connClass);
                objcmd.Dispose();
            }
        }

        #region StoredProcedures

        //Stored Procedure Call
        public void SP_Execute(OleDbParameter[] paramCol, string strCmd)
        {
            // Runs a stored procedure with the caller's parameters. OLE DB binds parameters by
            // position, so paramCol must follow the procedure's parameter order.
            connClass = new OleDbConnection(strDecryptedString);
            OleDbCommand objCmd = connClass.CreateCommand();
            objCmd.Connection = connClass;
            objCmd.CommandType = CommandType.StoredProcedure;
            objCmd.CommandText = strCmd;
            // An OleDbParameter can belong to only one parameter collection at a time. The Clear
            // in finally releases these so the caller can reuse the same array.
            objCmd.Parameters.AddRange(paramCol);
            objCmd.CommandTimeout = 0;

            OpenCon(connClass);
            try
            {
                objCmd.ExecuteNonQuery();

            }
            catch (Exception exc)
            {
                WriteErrorToEventLog("SP_Execute",exc.ToString());
                throw (exc);
            }
            finally
            {
                CloseCon(connClass);
                // Detaches the caller's parameters even when execution failed, so they can be
                // added to another command.
                objCmd.Parameters.Clear();
                objCmd.Dispose();
            }
        }

        //Stored Procedure Call with no Parameter
        public void SP_Execute_NoParam(string strCmd)
        {
            // Same flow as SP_Execute, but for a procedure that takes no parameters.
            connClass = new OleDbConnection(strDecryptedString);
            OleDbCommand objCmd = connClass.CreateCommand();
            objCmd.Connection = connClass;
            objCmd.CommandType = CommandType.StoredProcedure;
            objCmd.CommandText = strCmd; objCmd.CommandTimeout = 0;

            OpenCon(connClass);
            try
            {
                objCmd.ExecuteNonQuery();

            }
            catch (Exception exc)
            {
                WriteErrorToEventLog("SP_Execute_NoParam",exc.ToString());
                throw (exc);
            }
            finally
            {
                CloseCon(connClass);
                objCmd.Dispose();
            }
        }


        //Stored Procedure Call with Result
        public int SP_ExecuteWithReturn(OleDbParameter[] paramCol, string strCmd)
        {
            // Returns the first column of the first row produced by the procedure.
            connClass = new OleDbConnection(strDecryptedString);
            OleDbCommand objCmd = connClass.CreateCommand();
            objCmd.Connection = connClass;
            objCmd.CommandType = CommandType.StoredProcedure;
            objCmd.CommandText = strCmd;
            objCmd.Parameters.AddRange(paramCol);
            objCmd.CommandTimeout = 0;

            OpenCon(connClass);
            int iResult = 0;
            try
            {
                // A direct unbox needs a boxed Int32. A decimal 5, a DBNull or no rows at all
                // (null) throws instead of converting; SP_ExecuteScalar converts such values.
                iResult = (int)objCmd.ExecuteScalar();

            }
            catch (Exception exc)
            {
                WriteErrorToEventLog("SP_ExecuteWithReturn",exc.ToString());
                throw (exc);
            }
            finally
            {
                CloseCon(connClass);
                objCmd.Parameters.Clear();
                objCmd.Dispose();
            }
            // Reached only on success, after the finally block has closed the connection.
            return iResult;
        }
                  
        /// <summary>
        /// Writes an exception into the error table of the same database. ErrMessage holds a fixed
        /// prefix plus the exception's full text.
        /// </summary>
        public void WriteToErrLog(Exception ex)
        {
            connClass = new OleDbConnection(strDecryptedString);
            string strSource              = "TimeCheckDataProcessService : " + ex.ToString();
            // The four question marks are positional placeholders. The AddWithValue calls below
            // must stay in column order, because their names are labels only.
            string strSQL = "Insert Into TA_Tbl_ErrLog " + "(ErrMessage, ErrSource, ErrStackTrace, ErrException)" +
                            "Values(?, ?, ?, ?)";
            OleDbCommand objCmd = connClass.CreateCommand();
            objCmd.Connection = connClass;
            objCmd.CommandText = strSQL;
            objCmd.Parameters.AddWithValue("@ErrMessage", strSource.ToString());
            objCmd.Parameters.AddWithValue("@ErrSource", ex.Source.ToString());
            // StackTrace is null for an exception that was never thrown, so passing one makes this
            // line throw NullReferenceException.
            objCmd.Parameters.AddWithValue("@ErrStackTrace", ex.StackTrace.ToString());
            objCmd.Parameters.AddWithValue("@ErrException", ex.GetType().ToString());
            objCmd.CommandTimeout = 0;
            OpenCon(connClass);
            try
            {
                objCmd.ExecuteNonQuery();
                
            }
            catch (Exception exc)
            {                
                // A failure while logging is rethrown as is, without being logged anywhere.
                throw (exc);
            }
            finally
            {

                CloseCon(connClass);
                objCmd.Dispose();
            }
        }
        
        /// <summary>
        /// Writes an error entry to a custom event log, creating the source on first use; creating
        /// a source needs administrative rights.
        /// </summary>
        public static void WriteErrorToEventLog(string applicationName, string msg)
        {
            string logSource = "TC2.9.0DataProcessLogSource";
            string logname = "TC2.9.0DataProcessLog";

            // Frame 1 is the caller of this method. From ExeQuery's catch, the file and line are
            // those of that catch block, not of the original fault. Both read null and 0 without
            // debug symbols.
            System.Diagnostics.StackFrame callStack = new System.Diagnostics.StackFrame(1, true);
            int lineNumber = callStack.GetFileLineNumber();

            string msgtemp = callStack.GetFileName() + "\r\n";

            msgtemp += "Line: " + lineNumber.ToString() + "\r\n";

            msg = msgtemp + msg;

            if (!System.Diagnostics.EventLog.SourceExists(logSource))
            {
                System.Diagnostics.EventLog.CreateEventSource(logSource, logname);
            }

            // The caller's line number doubles as the event ID.
            System.Diagnostics.EventLog.WriteEntry(logSource, msg, System.Diagnostics.EventLogEntryType.Error, lineNumber);
        }

        /// <summary>
        /// Runs a parameterless stored procedure and returns its first result set.
        /// </summary>
        public DataTable SelectCompanyDetails(string strCmd)
        {
            connClass = new OleDbConnection(strDecryptedString);
            OleDbCommand objCmd;
            OleDbDataAdapter objDataAdapter = new OleDbDataAdapter();
            DataSet objDs = new DataSet();

            objCmd = connClass.CreateCommand();
            objCmd.Connection = connClass;
            objCmd.CommandType = CommandType.StoredProcedure;
            objCmd.CommandText = strCmd;
            objCmd.CommandTimeout = 0;
            // Because the connection is opened here, Fill leaves it open, which is why the next
            // lines close it explicitly.
            OpenCon(connClass);
            try
            {
                objDataAdapter.SelectCommand = objCmd;
                objDataAdapter.Fill(objDs);
                objDataAdapter.SelectCommand.Connection.Close();
                objDataAdapter.SelectCommand.Dispose();
                objDataAdapter.Dispose();
                return objDs.Tables[0];
            }
            catch (Exception exc)
            {
                // Errors go to the database error table rather than the event log. If that insert
                // also fails, its exception replaces the original one.
                WriteToErrLog(exc);
                throw exc;
            }
            finally
            {
                CloseCon(connClass);
                objCmd.Parameters.Clear();
                objCmd.Dispose();
            }
        }

        /// <summary>
        /// Same as SelectCompanyDetails, but passes positional parameters that the finally block
        /// detaches again for reuse.
        /// </summary>
        public DataTable SelectDatas(OleDbParameter[] paramCol, string strCmd)
        {
            connClass = new OleDbConnection(strDecryptedString);
            OleDbCommand objCmd;
            OleDbDataAdapter objDataAdapter = new OleDbDataAdapter();
            DataSet objDs = new DataSet();

            objCmd = connClass.CreateCommand();
            objCmd.Connection = connClass;
            objCmd.CommandType = CommandType.StoredProcedure;
            objCmd.CommandText = strCmd;
            objCmd.Parameters.AddRange(paramCol);
            objCmd.CommandTimeout = 0;

            OpenCon(connClass);
            try
            {
                objDataAdapter.SelectCommand = objCmd;
                objDataAdapter.Fill(objDs);
                objDataAdapter.SelectCommand.Connection.Close();
                objDataAdapter.SelectCommand.Dispose();
                objDataAdapter.Dispose();
                return objDs.Tables[0];
            }
            catch (Exception exc)
            {
                WriteToErrLog(exc);
                throw exc;
            }
            finally
            {
                CloseCon(connClass);
                objCmd.Parameters.Clear();
                objCmd.Dispose();
            }
        }

        /// <summary>
        /// Returns the procedure's scalar result as an int.
        /// </summary>
        public int SP_ExecuteScalar(OleDbParameter[] paramCol, string strCmd)
        {
            int intValue = 0;
            connClass = new OleDbConnection(strDecryptedString);
            OleDbCommand objCmd = connClass.CreateCommand();
            objCmd.Connection = connClass;
            objCmd.CommandType = CommandType.StoredProcedure;
            objCmd.CommandText = strCmd;
            objCmd.Parameters.AddRange(paramCol);
            objCmd.CommandTimeout = 0;

            OpenCon(connClass);
            try
            {
                // Convert.ToInt32 turns null (no rows) into 0 and rounds decimals to even, so 5.5
                // gives 6 and 4.5 gives 4. DBNull still throws InvalidCastException.
                intValue = Convert.ToInt32(objCmd.ExecuteScalar());

            }
            catch (Exception exc)
            {
                WriteToErrLog(exc);
                throw exc;
            }
            finally
            {
                CloseCon(connClass);
                objCmd.Parameters.Clear();
                objCmd.Dispose();
            }
            return intValue;
        }
        #endregion

    }

    /// <summary>
    /// This attribute lets the installer tooling discover and run this class during setup.
    /// </summary>
    [RunInstaller(true)]
    public class ProjectInstaller : Installer
    {
        /// <summary>
        /// These fields receive the values parsed in Install. A key absent from the source string
        /// leaves its field empty, and the empty value is written into the new connection string.
        /// </summary>
        string virtualDirectory = string.Empty;

        string serverName = string.Empty;

        string dbName = string.Empty;

        string userId = string.Empty;

        string password = string.Empty;


        /// <summary>
        /// Full path of the service's exe.config inside the INSTALLDIR context parameter. Install
        /// rewrites this file and Commit records its path.
        /// </summary>
        protected string WebConfigFilename
        {
            get { 
                   return System.IO.Path.Combine(Context.Parameters["INSTALLDIR"],"TimeCheckDataProcessService.exe.config");   
                 }
        }

        protected string InstallationPath
        {
            get
            {
                // Combining with an empty string returns INSTALLDIR unchanged.
                return System.IO.Path.Combine(Context.Parameters["INSTALLDIR"], ""); 
            }
        }

        public override void Install(IDictionary stateSaver)
        {
            // Runs the service installers first, so the service is registered before its
            // configuration is rewritten.
            base.Install(stateSaver);

            System.Text.StringBuilder sbConnectionString = new System.Text.StringBuilder();

            // Must match the key used in GetDecryptedConnectionString, because the service
            // decrypts the value written here with that key.
            string encryptionKey = "ENCRYPTION_KEY_PLACEHOLDER";

            #region Reading & Writing Connection string content

            string ConfigFilePath = "";

            ConfigFilePath = Context.Parameters["sourceDir"].ToString();
            
            // Looks for web.config in the parent of the setup folder. For example,
            // "C:\Media\TimecheckDataProcessSetup\" becomes "C:\Media\", giving
            // "C:\Media\web.config". The match is case-sensitive and replaces every occurrence.
            ConfigFilePath = ConfigFilePath.Replace("\\TimecheckDataProcessSetup", "");

            ConfigFilePath = System.IO.Path.Combine(ConfigFilePath, @"web.config");

            System.Xml.XmlDocument docRead = new System.Xml.XmlDocument();
            
            docRead.Load(ConfigFilePath);

            System.Xml.XmlNodeList ndRead = docRead.SelectNodes("configuration/connectionStrings/add");
            string strConnectionString = string.Empty;
            for (int i = 0; i < ndRead.Count; i++)
            {
                // An add element without a name attribute makes the comparison below throw
                // NullReferenceException.
                System.Xml.XmlAttribute name = ndRead[i].Attributes["name"];
                System.Xml.XmlAttribute value = ndRead[i].Attributes["connectionString"];
                // If several entries are named DBConnection, the last one wins. If there are none,
                // the string stays empty and parsing finds nothing.
                if (name.Value == "DBConnection")
                {
                    strConnectionString = value.Value;

                    strConnectionString = Cryptographys.Cryptography.Decrypt(strConnectionString, encryptionKey);

                }
            }
            string[] strArr;
            string strName;
            // The final segment is skipped because a string ending in ';' leaves an empty last
            // entry. For "Data Source=s;Initial Catalog=d;User ID=u;pwd=p;", five parts are split
            // and four are read. Without a trailing ';', the last pair is lost.
            string[] strArr1 = strConnectionString.Split(';');
            for (int j = 0; j < strArr1.Length - 1; j++)
            {
                string strList = strArr1[j];
                // Only the text before the second '=' is kept as the value, so a password
                // containing '=' is cut short.
                strArr = strList.Split('=');
                strName = strArr[0].ToString();
                // Keys are matched upper-cased but not trimmed, so " Data Source" with a leading
                // space is ignored, and only the "pwd" spelling supplies the password.
                strName = strName.ToUpper();
                if (strName == "DATA SOURCE")
                {
                    serverName = strArr[1].ToString();
                }
                if (strName == "INITIAL CATALOG")
                {
                    dbName = strArr[1].ToString();
                }
                if (strName == "USER ID")
                {
                    userId = strArr[1].ToString();
                }

                if (strName == "PWD")
                {
                    password = strArr[1].ToString();
                }
            }

            OverwriteConnectionString(serverName, virtualDirectory, dbName, userId, password);

            #endregion
            

        }


        /// <summary>
        /// Rewrites the appSettings "ConnectionString" value in the service config with a freshly
        /// built and encrypted connection string.
        /// </summary>
        private void OverwriteConnectionString(string serverName, string virDir, string dbName, string userId, string pw)
        {

            System.Text.StringBuilder sbConnectionString = new System.Text.StringBuilder();

            #region Reading & Writing Connection string content

            string encryptionKey = "ENCRYPTION_KEY_PLACEHOLDER";


            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.Load(WebConfigFilename);
            System.Xml.XmlNodeList nodes = doc.SelectNodes("configuration/appSettings/add");
            for (int i = 0; i < nodes.Count; i++)
            {
                System.Xml.XmlAttribute key = nodes[i].Attributes["key"];
                System.Xml.XmlAttribute value = nodes[i].Attributes["value"];
                // This is the same key that GetDecryptedConnectionString reads at runtime. If no
                // entry matches, the file is saved with the same settings.
                if (key.Value == "ConnectionString")
                {
                    // With the parsed values, the result reads, for example,
                    // "Provider=SQLOLEDB.1;Data Source=s;Initial Catalog=d;User ID=u;pwd=p;".
                    sbConnectionString.Append("Provider=SQLOLEDB.1");
                    sbConnectionString.Append(";Data Source=");
                    sbConnectionString.Append(serverName);
                    sbConnectionString.Append(";Initial Catalog=");
                    sbConnectionString.Append(dbName);
                    sbConnectionString.Append(";User ID=");
                    sbConnectionString.Append(userId);
                    sbConnectionString.Append(";pwd=");
                    sbConnectionString.Append(pw);
                    sbConnectionString.Append(";");

                    string strEncryptedString = Cryptographys.Cryptography.Encrypt(sbConnectionString.ToString(), encryptionKey);
                    
                    // Encrypt returns an empty string on failure, and that empty string is then
                    // stored.
                    value.Value = strEncryptedString;
                }
            }
            doc.Save(WebConfigFilename);
            #endregion


        }
        /// <summary>
        /// Runs after a successful install. It records the config path for later use and opens the
        /// install folder to the account that needs it.
        /// </summary>
        public override void Commit(IDictionary savedState)
        {
            base.Commit(savedState);
            System.IO.StreamWriter myWriter = null;
            string path = string.Empty;
            string outfile = string.Empty;
            string strContent = string.Empty;

            path = Context.Parameters["sourceDir"].ToString();
            strContent = WebConfigFilename;
            // Plain concatenation means sourceDir must end with a separator; "C:\Media\" gives
            // "C:\Media\DataFilePath.txt". Any existing file is overwritten.
            outfile = path + "DataFilePath.txt"; 
            myWriter = System.IO.File.CreateText(outfile);
            myWriter.WriteLine(strContent);
            myWriter.Flush();
            myWriter.Close();

            System.Security.AccessControl.DirectorySecurity ds = System.IO.Directory.GetAccessControl(InstallationPath);
            string osName = GetOSName();

            if (osName == "Windows XP")
            {
                System.Security.Principal.NTAccount ntAcct = new System.Security.Principal.NTAccount("ASPNET");
                //Specify read and execute to ASPNET account
                System.Security.AccessControl.FileSystemAccessRule fsa = new System.Security.AccessControl.FileSystemAccessRule(ntAcct, System.Security.AccessControl.FileSystemRights.ReadAndExecute, System.Security.AccessControl.InheritanceFlags.ContainerInherit | System.Security.AccessControl.InheritanceFlags.ObjectInherit, System.Security.AccessControl.PropagationFlags.NoPropagateInherit, System.Security.AccessControl.AccessControlType.Allow);
                ds.AddAccessRule(fsa);
            }
            else if (osName == "Windows Server 2003")
            {
                System.Security.Principal.NTAccount ntAcct = new System.Security.Principal.NTAccount("NETWORK SERVICE");
                //Specify read and execute to NETWORK SERVICE account
                System.Security.AccessControl.FileSystemAccessRule fsa = new System.Security.AccessControl.FileSystemAccessRule(ntAcct, System.Security.AccessControl.FileSystemRights.ReadAndExecute, System.Security.AccessControl.InheritanceFlags.ContainerInherit | System.Security.AccessControl.InheritanceFlags.ObjectInherit, System.Security.AccessControl.PropagationFlags.NoPropagateInherit, System.Security.AccessControl.AccessControlType.Allow);
                ds.AddAccessRule(fsa);
            }
            else if (osName == "Windows Vista")
            {
                System.Security.Principal.NTAccount ntAcct = new System.Security.Principal.NTAccount("NETWORK SERVICE");
                //Specify read and execute to NETWORK SERVICE account
                System.Security.AccessControl.FileSystemAccessRule fsa = new System.Security.AccessControl.FileSystemAccessRule(ntAcct, System.Security.AccessControl.FileSystemRights.ReadAndExecute, System.Security.AccessControl.InheritanceFlags.ContainerInherit | System.Security.AccessControl.InheritanceFlags.ObjectInherit, System.Security.AccessControl.PropagationFlags.NoPropagateInherit, System.Security.AccessControl.AccessControlType.Allow);
                ds.AddAccessRule(fsa);
            }

            // Runs for every OS. For names other than the three matched, such as "Windows 2000" or
            // "UNKNOWN", the ACL is written back without a new rule.
            System.IO.Directory.SetAccessControl(InstallationPath, ds);
        }

        /// <summary>
        /// Maps the platform and version numbers to a display name, which Commit matches against
        /// exact strings.
        /// </summary>
        public static string GetOSName()
        {
            //Get Operating system information.
            System.OperatingSystem osInfo = System.Environment.OSVersion;
            //Variable to hold our return value 
            string OsName = "UNKNOWN";
            switch (osInfo.Platform)
            {
                case System.PlatformID.Win32Windows:
                    {
                        int OsMinorVersion = osInfo.Version.Minor;
                        switch (OsMinorVersion)
                        {
                            case 0:
                                OsName = "Windows 95";
                                break;
                            case 10:
                                int RevisionNumber = osInfo.Version.Build;
                                // On the Win32Windows platform, version 4.10 with build 2222 is
                                // reported as Second Edition; any other build is plain 98.
                                if (RevisionNumber == 2222)
                                {
                                    OsName = "Windows 98 Second Edition";
                                }
                                else
                                {
                                    OsName = "Windows 98";
                                }
                                break;
                            case 90:
                                OsName = "Windows Me";
                                break;
                        }
                    }
                    break;

                case System.PlatformID.Win32NT:
                    switch (osInfo.Version.Major)
                    {
                        case 3:
                            OsName = "Windows NT 3.51";
                            break;
                        case 4:
                            OsName = "Windows NT 4.0";
                            break;
                        case 5:
                            // Major version 5 splits by minor version: 5.1 gives "Windows XP" and
                            // 5.2 gives "Windows Server 2003". Any other minor value leaves
                            // "UNKNOWN".
                            if (osInfo.Version.Minor == 0)
                            {
                                OsName = "Windows 2000";
                            }
                            else if (osInfo.Version.Minor == 1)
                            {
                                OsName = "Windows XP";
                            }
                            else if (osInfo.Version.Minor == 2)
                            {
                                OsName = "Windows Server 2003";
                            }
                            break;
                        case 6:
                            // Every 6.x version, such as 6.1 or 6.2, is reported as "Windows
                            // Vista". A major version above 6 falls through to "UNKNOWN".
                            OsName = "Windows Vista";
                            break;
                    }
                    break;
                case System.PlatformID.Win32S:
                    OsName = "Windows 3.1";
                    break;
                case System.PlatformID.WinCE:
                    OsName = "Windows CE";
                    break;
            }
            return OsName;
        }


        #region Component Designer generated code

        /// <summary>
        /// Required by the Visual Studio Component Designer.
        /// This class must be public since setup program works with component designer
        /// </summary>
        public ProjectInstaller()
        {
            // Creates the service installers that base.Install runs.
            InitializeComponent();
        }

        // Required designer variable.
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Runs the service under LocalSystem, so no user name or password is needed.
        /// </summary>
        private System.ServiceProcess.ServiceProcessInstaller serviceProcessInstaller1;
        /// <summary>
        /// Registers the service under this display name with automatic start.
        /// </summary>
        private System.ServiceProcess.ServiceInstaller serviceInstaller1;

       
        /// <summary> 
        /// Clean up any resources being used.
        /// For internal use only
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases designer components only during an explicit Dispose, not from a finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.serviceProcessInstaller1 = new System.ServiceProcess.ServiceProcessInstaller();
            this.serviceInstaller1 = new System.ServiceProcess.ServiceInstaller();
            // 
            // serviceProcessInstaller1
            // 
            this.serviceProcessInstaller1.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
            this.serviceProcessInstaller1.Password = null;
            this.serviceProcessInstaller1.Username = null;
            // 
            // serviceInstaller1
            // 
            this.serviceInstaller1.ServiceName = "TC DataProcess Service 2.9.0";
            this.serviceInstaller1.StartType = System.ServiceProcess.ServiceStartMode.Automatic;
            // 
            // ProjectInstaller
            // 
            this.Installers.AddRange(new System.Configuration.Install.Installer[] {
            this.serviceProcessInstaller1,
            this.serviceInstaller1});

        }
        #endregion
        #endregion
    }
}
