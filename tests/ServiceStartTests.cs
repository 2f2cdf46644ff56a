// The service starts under mono-service, and its first tick reads the licence and the company
// list without an error.
[Collection("service")]
public class ServiceStartTests(ServiceRun run)
{
    [Fact]
    public void FirstTickRunsWithoutAnErrorAndTheServiceKeepsRunning()
    {
        Assert.NotEqual(0L, Db.Scalar("SELECT COUNT(*) FROM mysql.general_log WHERE argument LIKE 'CALL Proc_TA_SelectTA_Tbl_LIC_Details%'"));
        Assert.Equal(0L, Db.Scalar("SELECT COUNT(*) FROM TA_Tbl_ErrLog"));
        // The only errors logged are those of the records skipped for failing.
        var skipped = Db.Query("SELECT Process_Rec_ID FROM TA_Tbl_ProcessedData WHERE ProcessFlag = 2").Rows.Cast<System.Data.DataRow>()
            .Select(row => "ProcessRecID : " + row[0] + ";").ToArray();
        Assert.DoesNotContain(run.EventLogErrors(), entry => !skipped.Any(entry.Contains));
        Assert.True(run.Running);
    }
}
