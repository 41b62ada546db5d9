// Stand-in for the recognition client's Shazam.WebDownload: a WebClient with a timeout in ms.
using System;
using System.Net;

namespace Shazam
{
    public class WebDownload : WebClient
    {
        readonly int timeout;

        public WebDownload(int timeout)
        {
            this.timeout = timeout;
        }

        protected override WebRequest GetWebRequest(Uri address)
        {
            WebRequest request = base.GetWebRequest(address);
            request.Timeout = timeout;
            return request;
        }
    }
}
