/*
 * Holds one recognized track's metadata, built from a TrackVO or copied from another TrackInfo,
 * with an optional cover image fetched at construction. It also keeps a start and end timestamp.
 * DTEnd at DateTime.MinValue means "not ended yet", which SetEndNow, ClearEnd and isActualTrack
 * all rely on.
 */
using evreVo;
using SharedCoreLib.Models.VO;
using System;
using System.Drawing;
using System.IO;

namespace Shazam
{
    public class TrackInfo
    {
        public int Id { get; private set; }

        public string Artist { get; private set; }

        public string Title { get; private set; }

        public string Year { get; private set; }

        public string Label { get; private set; }

        public string Product { get; private set; }

        public string ImageUri { get; private set; }

        public Image Image { get; private set; }

        public string ShareUri { get; private set; }

        public DateTime DTStart { get; private set; }

        public DateTime DTEnd { get; private set; }

        public bool Like { get; set; }

        public TrackInfo(TrackVO shazamTrack,bool EnableImageDownload = true)
        {
            this.Id = shazamTrack.Id;
            this.Artist = shazamTrack.Artist;
            this.Title = shazamTrack.Title;
            this.Year = shazamTrack.Genre;
            this.Label = shazamTrack.Label;
            this.Product = shazamTrack.Product;
            this.ImageUri = shazamTrack.ImageUri;
            this.ShareUri = shazamTrack.ShareLinkUri;
            this.Like = false;
            // The start time is the moment of construction, and DTEnd stays at MinValue, so a
            // freshly built track counts as current.
            DTStart = DateTime.Now;
            if (EnableImageDownload)
            {
                try
                {
                    // Any exception while downloading or decoding the cover is caught below. Image
                    // is left null and the URI is logged, so a bad cover does not abort
                    // construction.
                    byte[] imageData = new WebDownload(10000).DownloadData(this.ImageUri);
                    System.IO.MemoryStream ms = new MemoryStream(imageData);
                    Image = Image.FromStream(ms);
                }
                catch (Exception ex)
                {
                    Image = null;
                    DebugLog.WriteLogException(ex, "Error downloading Shazam Cover Image from: " + ImageUri);
                }
            }
        }
        public TrackInfo()
        {
        }

        public TrackInfo(TrackInfo source)
        {
            Id = source.Id;
            Artist = source.Artist;
            Title = source.Title;
            Year = source.Year;
            Label = source.Label;
            Product = source.Product;
            ImageUri = source.ImageUri;
            // Cloning gives the copy its own Image instance, so disposing one object's image
            // leaves the other's usable.
            Image = source.Image == null ? null : (Image)source.Image.Clone();
            ShareUri = source.ShareUri;
            DTStart = source.DTStart;
            DTEnd = source.DTEnd;
            Like = source.Like;
        }

        public void SetEndNow()
        {
            // Only the first call records an end time. Later calls keep that first value until
            // ClearEnd resets it to MinValue.
            if (DTEnd == DateTime.MinValue)
            {
                DTEnd = DateTime.Now;
            }
        }
        public void ClearEnd()
        {
            DTEnd = DateTime.MinValue;
        }

        public bool isActualTrack
        {
            get
            {
                // True while DTEnd is MinValue, for example after construction or ClearEnd. It
                // becomes false once SetEndNow stamps a time not earlier than DTStart.
                return DTStart > DTEnd;
            }
        }
    }
}
