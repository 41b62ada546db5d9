/*
 * Generic port type constrained to port types, adding no members.
 */
namespace ArtNET
{
    public class ArtNetPort<T> : ArtNetPortInfoBase where T : ArtNetPortInfoBase
    {
    }
}
