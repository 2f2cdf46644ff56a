/*
 * Builds a temporary folder holding a copy of the site's Web.config and a copy of the service
 * config with its ConnectionString blanked, then runs SetupExample.exe under mono with the two
 * folder paths. Afterwards it decrypts both connection strings with the same key and checks that
 * the service's is the site's with an OLE DB provider put in front. It also checks the path
 * written to DataFilePath.txt and that the run's output names PlatformNotSupportedException. The
 * folder is deleted only when every assertion has passed.
 */
using System.Diagnostics;
using System.Xml.Linq;
using Cryptographys;

// The setup step: the example runs ProjectInstaller against copies of the site's Web.config and
// of the service's config, and the service's ConnectionString then holds the site's connection.
public class SetupExampleTests
{
    /// <summary>
    /// Key given to Cryptography.Decrypt for both stored connection strings.
    /// </summary>
    const string Key = "ENCRYPTION_KEY_PLACEHOLDER";

    [Fact]
    public void InstallWritesTheSitesConnectionAsAnOleDbStringIntoTheServiceConfig()
    {
        var bin = Path.Combine(Db.Root, "005_TimecheckDataProcess", "src", "bin", "Debug", "net48");
        var folder = Directory.CreateTempSubdirectory("setup").FullName;
        var setupFolder = Directory.CreateDirectory(Path.Combine(folder, "site", "TimecheckDataProcessSetup")).FullName;
        File.Copy(Path.Combine(Db.Root, "Web", "Web.config"), Path.Combine(folder, "site", "Web.config"));
        var config = XDocument.Load(Path.Combine(bin, "TimeCheckDataProcessService.exe.config"));
        // Blanking the copy's ConnectionString means the later comparison can only pass on a value
        // that the setup run wrote.
        Setting(config, "key", "ConnectionString", "value").Value = "";
        config.Save(Path.Combine(folder, "TimeCheckDataProcessService.exe.config"));

        var start = new ProcessStartInfo("mono") { RedirectStandardError = true, RedirectStandardOutput = true };
        start.ArgumentList.Add(Path.Combine(bin, "SetupExample.exe"));
        start.ArgumentList.Add(folder);
        // This path ends in backslashes; MONO_IOMAP=all lets mono map such Windows-style paths
        // onto the file system.
        start.ArgumentList.Add(Path.Combine(folder, "site") + "\\TimecheckDataProcessSetup\\");
        start.Environment["MONO_IOMAP"] = "all";
        using var setup = Process.Start(start);
        var output = setup.StandardError.ReadToEnd() + setup.StandardOutput.ReadToEnd();
        setup.WaitForExit();

        var site = Cryptography.Decrypt(Setting(XDocument.Load(Path.Combine(folder, "site", "Web.config")), "name", "DBConnection", "connectionString").Value, Key);
        var service = Cryptography.Decrypt(Setting(XDocument.Load(Path.Combine(folder, "TimeCheckDataProcessService.exe.config")), "key", "ConnectionString", "value").Value, Key);
        Assert.StartsWith("Data Source=", site);
        // For example, a site string "Data Source=x;..." is expected to become
        // "Provider=SQLOLEDB.1;Data Source=x;..." in the service config.
        Assert.Equal("Provider=SQLOLEDB.1;" + site, service);
        // Commit writes where the config is, then stops at the folder rights, which are Windows-only.
        Assert.Equal(Path.Combine(folder, "TimeCheckDataProcessService.exe.config"), File.ReadAllText(Path.Combine(setupFolder, "DataFilePath.txt")).Trim());
        Assert.Contains("PlatformNotSupportedException", output);
        Directory.Delete(folder, true);
    }

    /// <summary>
    /// Finds the one add element whose given name attribute equals name and returns its value
    /// attribute; Single throws when there are none or several.
    /// </summary>
    static XAttribute Setting(XDocument document, string nameAttribute, string name, string valueAttribute) =>
        document.Descendants("add").Single(add => (string)add.Attribute(nameAttribute) == name).Attribute(valueAttribute);
}
