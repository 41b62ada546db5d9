/*
 * Holds the address, type and IP that input and output ports share, and gives static helpers that
 * search, split and project lists of ports. FindPort matches on address plus the
 * CanInput/CanOutput pair taken from the port being searched for. GetInputPorts and GetOutputPorts
 * split a mixed list by exact runtime type, and GetPortAddresses collects the addresses in list
 * order. Clone makes a memberwise copy and then calls the virtual HandleCloned, which a subclass
 * can override to copy its own reference members as well.
 */
using System.Collections.Generic;
using System.Net;

namespace ArtNET
{
        /// <summary>
        /// Common data for input and output ports. Address and Type are copied on clone, so the
        /// clones do not share them.
        /// </summary>
        public abstract class ArtNetPortInfoBase : System.ICloneable
        {
                /// <summary>
                /// Only this class and its subclasses assign it; HandleCloned gives each clone a
                /// new PortAddress built from Value.
                /// </summary>
                public PortAddress Address { get; protected set; }
                public PortType Type { get; protected set; }
                /// <summary>
                /// May be null, and a null IP stays null in a clone.
                /// </summary>
                internal IPAddress IpAddress;

                /// <summary>
                /// Finds a port with the same address and the same input/output capability as
                /// ioPort. Returns -1 when ioPort is null or there is no match.
                /// </summary>
                public static int FindPort<T>(List<T> portList, ArtNetPortInfoBase ioPort) where T : ArtNetPortInfoBase
                {
                        if (ioPort == null)
                        {
                                return -1;
                        }

                        // When ioPort is neither exact type, both flags stay false, so only list
                        // ports whose type reports neither input nor output can match.
                        bool isInPort = false;
                        bool isOutPort = false;

                        // Exact type checks are used, so a subclass of these port types leaves
                        // both flags false.
                        if (ioPort.GetType() == typeof(ArtNetInputPort))
                        {
                                isInPort = (ioPort as ArtNetInputPort).Type.CanInput;
                                isOutPort = (ioPort as ArtNetInputPort).Type.CanOutput;
                        }
                        else if (ioPort.GetType() == typeof(ArtNetOutputPort))
                        {
                                isInPort = (ioPort as ArtNetOutputPort).Type.CanInput;
                                isOutPort = (ioPort as ArtNetOutputPort).Type.CanOutput;
                        }

                        // A null list gives -1, the same result as no match.
                        if (portList != null)
                        {
                                for (int i = 0; i < portList.Count; i++)
                                {
                                        ArtNetPortInfoBase p = (ArtNetPortInfoBase)portList[i];

                                        // Example: searching for an input port at address X that
                                        // can only input, in a list holding an output port at X
                                        // and then an input port at X, skips index 0 on CanInput
                                        // and returns 1.
                                        if (p.Address.Equals(ioPort.Address))
                                        {
                                                if (p.Type.CanInput == isInPort)
                                                {
                                                        if (p.Type.CanOutput == isOutPort)
                                                        {
                                                                // The first match wins, so later ports with the same
                                                                // address and capabilities are never returned.
                                                                return i;
                                                        }
                                                }
                                        }
                                }
                        }

                        return -1;
                }

                /// <summary>
                /// Also exact type matching, so subclasses are not included. A null list gives an
                /// empty result.
                /// </summary>
                public static List<ArtNetInputPort> GetInputPorts(List<ArtNetPortInfoBase> portList)
                {
                        List<ArtNetInputPort> inputPorts = new List<ArtNetInputPort>();
                        if (portList != null)
                        {
                                for (int i = 0; i < portList.Count; i++)
                                {
                                        if (portList[i].GetType() == typeof(ArtNetInputPort))
                                        {
                                                inputPorts.Add(portList[i] as ArtNetInputPort);
                                        }
                                }
                        }

                        // Keeps the order of the source list.
                        return inputPorts;
                }

                /// <summary>
                /// Same as GetInputPorts for output ports: exact type match, and a null list gives
                /// an empty list.
                /// </summary>
                public static List<ArtNetOutputPort> GetOutputPorts(List<ArtNetPortInfoBase> portList)
                {
                        List<ArtNetOutputPort> outputPorts = new List<ArtNetOutputPort>();
                        if (portList != null)
                        {
                                for (int i = 0; i < portList.Count; i++)
                                {
                                        if (portList[i].GetType() == typeof(ArtNetOutputPort))
                                        {
                                                outputPorts.Add(portList[i] as ArtNetOutputPort);
                                        }
                                }
                        }

                        return outputPorts;
                }

                /// <summary>
                /// Keeps list order and duplicate addresses; a null list gives an empty list.
                /// </summary>
                public static List<PortAddress> GetPortAddresses<T>(List<T> portList) where T : ArtNetPortInfoBase
                {
                        List<PortAddress> addressList = new List<PortAddress>();
                        if (portList != null)
                        {
                                for (int i = 0; i < portList.Count; i++)
                                {
                                        addressList.Add(portList[i].Address);
                                }
                        }

                        return addressList;
                }

                /// <summary>
                /// Returns object as ICloneable requires, so callers cast the result.
                /// </summary>
                public object Clone()
                {
                        // MemberwiseClone shares reference members, so HandleCloned replaces them
                        // with new instances.
                        ArtNetPortInfoBase newClone = (ArtNetPortInfoBase)this.MemberwiseClone();
                        HandleCloned(newClone);
                        return newClone;
                }

                protected virtual void HandleCloned(ArtNetPortInfoBase clone)
                {
                        // Builds the copy from GetAddressBytes, so the clone and the source hold
                        // separate IPAddress instances.
                        clone.IpAddress = this.IpAddress == null ? null : new IPAddress(this.IpAddress.GetAddressBytes());
                        clone.Address = new PortAddress(this.Address.Value);
                        // Rebuilt from its byte value, so the clone's type is a new instance with
                        // the same flags.
                        clone.Type = new PortType(this.Type.GetByteValue());
                }
        }
}
