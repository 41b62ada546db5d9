// Stand-in for Syroot.Windows.IO's known folders (not served by a registry): only the member the
// project calls, RoamingAppData, mapped to Environment.SpecialFolder.ApplicationData.
using System;

namespace Syroot.Windows.IO
{
    public class KnownFolder
    {
        readonly Environment.SpecialFolder folder;

        public KnownFolder(Environment.SpecialFolder folder)
        {
            this.folder = folder;
        }

        public string ExpandedPath => Environment.GetFolderPath(folder);
    }

    public static class KnownFolders
    {
        public static KnownFolder RoamingAppData => new KnownFolder(Environment.SpecialFolder.ApplicationData);
    }
}
