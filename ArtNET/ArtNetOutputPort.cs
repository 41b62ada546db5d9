/*
 * An output port whose state, a set of EGoodOutputFlags, internal code replaces as a whole;
 * cloning copies that state to the new port.
 */
namespace ArtNET
{
        public class ArtNetOutputPort : ArtNetPortInfoBase
        {
                public EGoodOutputFlags State { get; private set; }

                internal void SetState(EGoodOutputFlags flags)
                {
                        State = flags;
                }

                protected override void HandleCloned(ArtNetPortInfoBase clone)
                {
                        // The clone is cast back to this type so State, whose setter is private,
                        // can be copied.
                        base.HandleCloned(clone);
                        ((ArtNetOutputPort)clone).State = this.State;
                }

                public ArtNetOutputPort(PortAddress ArtNetAddress, PortType.EPortMode ArtNetPortMode)
                {
                        Type = new PortType(true, false, ArtNetPortMode);
                        Address = ArtNetAddress;
                }
        }
}
