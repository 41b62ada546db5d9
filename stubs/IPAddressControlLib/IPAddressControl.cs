// Stand-in for IPAddressControlLib.IPAddressControl (an outside IPv4 address entry control, not
// served by a registry): a text box holding the dotted address; IPAddress reads and writes it.
using System.Net;
using System.Windows.Forms;

namespace IPAddressControlLib
{
    public class IPAddressControl : TextBox
    {
        public bool AllowInternalTab { get; set; }
        public bool AutoHeight { get; set; }

        public IPAddress IPAddress
        {
            get { return IPAddress.TryParse(Text, out IPAddress ip) ? ip : IPAddress.Any; }
            set { Text = value == null ? "..." : value.ToString(); }
        }
    }
}
