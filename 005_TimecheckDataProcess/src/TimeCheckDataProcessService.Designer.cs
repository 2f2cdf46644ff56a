namespace TimecheckDataProcess
{
    partial class TimeCheckDataProcessService
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Diagnostics.EventLog eventLog1;
    }
}
