using System.Diagnostics;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// One run of the data-process service for every service test: the seed files in
// data/service are loaded, the service is started with the README's start command, and the
// tests read what its first tick (three minutes after the start) wrote.
public sealed class ServiceRun : IDisposable
{
    public readonly string EventLogFolder = Directory.CreateTempSubdirectory("eventlog").FullName;
    readonly Process service;

    public ServiceRun()
    {
        foreach (var seed in Directory.GetFiles(Path.Combine(Db.Root, "tests", "data", "service"), "*.sql").Order())
            Db.Execute(File.ReadAllText(seed));
        var since = (DateTime)Db.Scalar("SELECT NOW(6)");
        var start = new ProcessStartInfo("bash", Path.Combine(Db.Root, "scripts", "start-service"));
        start.Environment["MONO_EVENTLOG_TYPE"] = "local:" + EventLogFolder;
        service = Process.Start(start);
        WaitForFirstTick(since);
    }

    public bool Running => !service.HasExited;

    // Entries of type Error (1) that the service wrote to its event log.
    public string[] EventLogErrors() =>
        Directory.GetFiles(EventLogFolder, "*.log", SearchOption.AllDirectories)
            .Select(File.ReadAllText).Where(text => text.Contains("EntryType: 1\n")).ToArray();

    // The tick has begun once the company list is asked for; it has ended once the service has
    // sent nothing for a while.
    void WaitForFirstTick(DateTime since)
    {
        var deadline = DateTime.Now.AddMinutes(10);
        const string sent = "SELECT MAX(event_time) FROM mysql.general_log WHERE event_time > ? AND command_type = 'Query' AND argument LIKE 'CALL %'";
        while (Db.Scalar(sent + " AND argument LIKE '%Proc_Ta_GettingCompanyDetailsForService%'", since) is DBNull)
        {
            if (DateTime.Now > deadline || service.HasExited) throw new TimeoutException("the service's first tick did not come");
            Thread.Sleep(2000);
        }
        while ((DateTime)Db.Scalar("SELECT NOW(6)") - (DateTime)Db.Scalar(sent, since) < TimeSpan.FromSeconds(10))
            Thread.Sleep(2000);
    }

    public void Dispose()
    {
        if (!service.HasExited) service.Kill(true);
        Directory.Delete(EventLogFolder, true);
    }
}

[CollectionDefinition("service")]
public class ServiceCollection : ICollectionFixture<ServiceRun> { }
