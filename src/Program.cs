using System.Diagnostics.CodeAnalysis;
using System.ServiceProcess;
using SystemMigrator.Service;

namespace SystemMigrator
{
    /// <summary>
    /// Entry point: hands the service to the Service Control Manager (mono-service elsewhere).
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class Program
    {
        public static void Main()
        {
            ServiceBase.Run(new SystemMigratorService());
        }
    }
}
