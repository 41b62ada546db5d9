// Stand-in for System.Deployment.Application.ApplicationDeployment (ClickOnce, .NET Framework's
// System.Deployment.dll). Mono's System.Deployment.dll holds no types, so the class is missing at
// run time; here the application is never network deployed.
using System;

namespace System.Deployment.Application
{
    public sealed class ApplicationDeployment
    {
        public static bool IsNetworkDeployed { get { return false; } }

        public static ApplicationDeployment CurrentDeployment
        {
            get { throw new InvalidOperationException("Application identity is not set: the application is not network deployed."); }
        }

        public Version CurrentVersion { get; private set; }
    }
}
