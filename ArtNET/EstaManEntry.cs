namespace ArtNET
{
    /// <summary>
    /// Contains a organisation name line from ESTA's manufacturer list file.
    /// </summary>
    public class EstaManEntry
    {
        /// <summary>Gets the organisation description fo the owner of this ID system.</summary>
        public string Organisation {get; internal set;}

        /// <summary>
        /// Gets the names (could be multiple) of the manufacturer for whom the organisation
        /// mentioned is responsible.
        /// </summary>
        public string Company {get; internal set;}

        /// <summary>
        /// Gets whether or not the organisation described is a full and formally registered
        /// ESTA member, or just in ESTA's public manufacturer's list out of courtesy.
        /// </summary>
        public bool FormallyRegistered {get; internal set;}
    }

}
