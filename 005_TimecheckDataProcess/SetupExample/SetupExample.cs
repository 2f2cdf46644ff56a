using System.Collections;
using System.Configuration.Install;
using TimecheckDataProcess;

// Does the setup program's part of installing the service: runs ProjectInstaller's Install and
// Commit with the INSTALLDIR and sourceDir that the setup program hands to InstallUtil.
//   MONO_IOMAP=all mono SetupExample.exe <INSTALLDIR> <sourceDir>
// INSTALLDIR is the folder of the built service. sourceDir is the setup folder, written as
// Windows writes it ("...\TimecheckDataProcessSetup\"); its parent holds the site's web.config.
// The parameters are set as given: Mono's InstallContext would lower-case parsed values.
static class SetupExample
{
    static void Main(string[] args)
    {
        ProjectInstaller installer = new ProjectInstaller();
        installer.Context = new InstallContext();
        installer.Context.Parameters["INSTALLDIR"] = args[0];
        installer.Context.Parameters["sourceDir"] = args[1];
        IDictionary state = new Hashtable();
        installer.Install(state);
        installer.Commit(state);
    }
}
