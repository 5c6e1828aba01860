/*
 * Wraps the program as a Windows service that forwards start and stop to SystemMigratorMain. An
 * installer class registers the service to start automatically under the LocalSystem account.
 */
using System.ComponentModel;
using System.Configuration.Install;
using System.Diagnostics.CodeAnalysis;
using System.ServiceProcess;

namespace SystemMigrator.Service
{
    [ExcludeFromCodeCoverage]
    public class SystemMigratorService : ServiceBase
    {
        /// <summary>
        /// The same value serves as both the service name and the display name, so the running
        /// service and the installer always agree.
        /// </summary>
        public static readonly string Name = @"Weltatix System Migrator";

        public SystemMigratorService()
        {
            ServiceName = Name;
        }

        protected override void OnStart(string[] args)
        {
            // Service start arguments are passed through unchanged.
            SystemMigratorMain.Start(args);
        }

        protected override void OnStop()
        {
            SystemMigratorMain.Stop();
        }
    }

    [ExcludeFromCodeCoverage]
    [RunInstaller(true)]
    public class SystemMigratorServiceInstaller : Installer
    {
        public SystemMigratorServiceInstaller()
        {
            ServiceProcessInstaller serviceProcessInstaller = new ServiceProcessInstaller();
            ServiceInstaller serviceInstaller = new ServiceInstaller();

            // Service will run under system account
            serviceProcessInstaller.Account = ServiceAccount.LocalSystem;
            // LocalSystem needs no credentials, so none are supplied.
            serviceProcessInstaller.Username = null;
            serviceProcessInstaller.Password = null;

            serviceInstaller.DisplayName = SystemMigratorService.Name;
            serviceInstaller.ServiceName = SystemMigratorService.Name;

            // Service will be started automatically
            serviceInstaller.StartType = ServiceStartMode.Automatic;

            // Both installers are needed: the process installer sets the account, and the service
            // installer sets the name and start mode.
            Installers.Add(serviceProcessInstaller);
            Installers.Add(serviceInstaller);
        }
    }
}
