// Stand-in for the recognition client's result types (SharedCoreLib.Models.VO): the fields the
// project reads.
namespace SharedCoreLib.Models.VO
{
    public class TrackVO
    {
        public int Id { get; set; }
        public string Artist { get; set; }
        public string Title { get; set; }
        public string Genre { get; set; }
        public string Label { get; set; }
        public string Product { get; set; }
        public string ImageUri { get; set; }
        public string ShareLinkUri { get; set; }
    }

    public class TrackRefererBaseVO
    {
        public TrackVO Track { get; set; }
    }
}
