using System;
using System.IO;
using System.Net;
using System.Xml.Linq;
using iuInternetUpdate;

namespace iuInternetUpdateWebRequests {
    /// <summary>
    /// Reads the version file and opens the download. The version file is XML with one element per
    /// field of VersionFileContents:
    /// &lt;VersionFileContents&gt;&lt;ProductName/&gt;&lt;UpdateVersion/&gt;&lt;DownloadUrl/&gt;&lt;DownloadFileSize/&gt;
    /// &lt;InfoFileVersion/&gt;&lt;RedirectInfoFileUrl/&gt;&lt;Hash/&gt;&lt;/VersionFileContents&gt;
    /// </summary>
    public static class WebRequests {
        private const int MAX_REDIRECTS = 5;

        public static WebClient CreateWebClient(string Username, string Password) {
            WebClient wc = new WebClient();
            if (!string.IsNullOrEmpty(Username))
                wc.Credentials = new NetworkCredential(Username, Password);
            return wc;
        }

        /// <summary>
        /// Reads and checks the version file. A file that names a RedirectInfoFileUrl is replaced by
        /// the file found there. Errors are returned in the contents, with DataIsOK false.
        /// </summary>
        public static VersionFileContents ReadVersionFile(string Url, string Username, string Password) {
            VersionFileContents vfc = new VersionFileContents();
            try {
                for (int redirects = 0; ; redirects++) {
                    string text;
                    using (WebClient wc = CreateWebClient(Username, Password))
                        text = wc.DownloadString(Url);
                    XElement x = XElement.Parse(text);
                    vfc = new VersionFileContents();
                    vfc.ProductName = (string)x.Element("ProductName");
                    vfc.UpdateVersion = new Version((string)x.Element("UpdateVersion"));
                    vfc.DownloadUrl = (string)x.Element("DownloadUrl");
                    vfc.DownloadFileSize = (Int64?)x.Element("DownloadFileSize") ?? 0;
                    vfc.InfoFileVersion = (int?)x.Element("InfoFileVersion") ?? 0;
                    vfc.RedirectInfoFileUrl = (string)x.Element("RedirectInfoFileUrl");
                    vfc.Hash = (int)x.Element("Hash");
                    if (!vfc.CheckHash())
                        throw new InvalidDataException("Version file " + Url + ": hash does not match!");
                    if (string.IsNullOrEmpty(vfc.RedirectInfoFileUrl) || redirects >= MAX_REDIRECTS)
                        break;
                    Url = vfc.RedirectInfoFileUrl;
                }
                vfc.DataIsOK = true;
            }
            catch (Exception ex) {
                vfc.DataIsOK = false;
                vfc.exception = ex;
            }
            return vfc;
        }
    }
}
