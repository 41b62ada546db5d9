/*
 * An input port whose state is a set of EGoodInputFlags that internal code can replace whole or
 * change bit by bit; cloning carries the state over to the copy.
 */
namespace ArtNET
{
        public class ArtNetInputPort : ArtNetPortInfoBase
        {
                public EGoodInputFlags State { get; private set; }

                internal void SetState(EGoodInputFlags flags)
                {
                        State = flags;
                }

                internal void SetStateFlag(EGoodInputFlags flag)
                {
                        // OR adds the given bits and keeps the others.
                        State = State | flag;
                }

                internal void ClearStateFlag(EGoodInputFlags flag)
                {
                        // AND with the complement clears only the given bits and leaves the rest
                        // set.
                        State = State & ~flag;
                }

                protected override void HandleCloned(ArtNetPortInfoBase clone)
                {
                        base.HandleCloned(clone);
                        ((ArtNetInputPort)clone).State = this.State;
                }

                public ArtNetInputPort(PortAddress ArtNetAddress, PortType.EPortMode ArtNetPortMode)
                {
                        // The two booleans passed here are the mirror image of those that
                        // ArtNetOutputPort passes.
                        Type = new PortType(false, true, ArtNetPortMode);
                        Address = ArtNetAddress;
                }
        }
}
