/*
 * Builds a list of the DMX interfaces, each with its ports. ListAllInterfaces empties the list,
 * adds two software entries, each with one DMX_IN_OR_OUT port, and then hands the same list by ref
 * to four hardware listers in a fixed order, so the entries appear in that order. cData holds an
 * interface's identity strings, its type and its ports. cPortInfo pairs a port mode with an
 * Art-Net address.
 */
using System;
using System.Collections.Generic;

namespace DMXInterface
{
    [Serializable]
    public class cInterfaceInfo
    {
        [Serializable]
        public class cData
        {
            [Serializable]
            public class cPortInfo
            {
                public EPortModes Mode;
                public ArtNET.PortAddress ArtNetAddress;

                /// <summary>
                /// A port built without arguments, as XML deserialization does before it sets
                /// fields, stays NOT_USABLE until a mode is assigned.
                /// </summary>
                public cPortInfo() {
                    this.Mode = EPortModes.NOT_USABLE;
                }

                public cPortInfo(EPortModes mode) {
                    this.Mode = mode;
                }
            
                public cPortInfo(EPortModes mode, ArtNET.PortAddress artAdr)
                {
                    this.Mode = mode;
                    ArtNetAddress = artAdr;
                }


            }
            public string ManufactorStr;  //Manufacturer
            public string TypeStr;        //ProductName
            public string Description;    //Description
            public string SerialNumber;

            public UInt32 ID;

            public string WidgetBrand;
            public string WidgetType;
            public string WidgetSN;
            public List<cPortInfo> PortInfo;
            public enumInterfaceType Type;
            public bool hasReachableIP;

            /// <summary>
            /// These two fields are not written to XML. After a load, ArtNetMac goes back to
            /// PhysicalAddress.None and ArtNetOemCode to zero. PhysicalAddress is not serializable,
            /// so a binary copy (a line dragged into the configuration) leaves ArtNetMac null.
            /// </summary>
            [System.Xml.Serialization.XmlIgnore, NonSerialized]
            public System.Net.NetworkInformation.PhysicalAddress ArtNetMac = System.Net.NetworkInformation.PhysicalAddress.None;
            [System.Xml.Serialization.XmlIgnore]
            public UInt16 ArtNetOemCode;


            public cData() {
                // Creating the port list here lets callers add ports right after an object
                // initializer without a null check.
                this.PortInfo = new List<cPortInfo>();
            }
        }

        /// <summary>
        /// Each lister gets this field by ref, so it can add to the list or replace it. It is the
        /// only state the list methods share.
        /// </summary>
        public List<cData> InterfaceList;

        public cInterfaceInfo() {
            this.InterfaceList = new List<cData>();
        }

        /// <summary>
        /// Appends without clearing, so two calls add each entry twice. ListAllInterfaces clears
        /// the list first.
        /// </summary>
        public void ListVirtualInterfaces() {
            {
                // The Dummy type set here is what cDMXLineInfo.isVirtual tests to call a line
                // virtual.
                cInterfaceInfo.cData Interface1 = new cInterfaceInfo.cData
                {
                    Type = enumInterfaceType.Dummy,
                    SerialNumber = "DUMMY",
                    WidgetBrand = "VIRTUAL",
                    WidgetSN = "virtual",
                    WidgetType = "DMX Port",

                };
                Interface1.PortInfo.Add(new cInterfaceInfo.cData.cPortInfo(EPortModes.DMX_IN_OR_OUT   ));
                InterfaceList.Add(Interface1);
            }
            {
                // Typed ART_NET_NODE but added here rather than by the Art-Net lister, so it is
                // present whatever the hardware listers find.
                cInterfaceInfo.cData Interface2 = new cInterfaceInfo.cData
                {
                    Type = enumInterfaceType.ART_NET_NODE,
                    SerialNumber = "???.???.???.???",
                    ID = 0x00000000,
                    WidgetBrand = "MANUAL",
                    WidgetSN = "manual",
                    WidgetType = "ArtNet Port"
                };
                Interface2.PortInfo.Add(new cInterfaceInfo.cData.cPortInfo(EPortModes.DMX_IN_OR_OUT  ));
                InterfaceList.Add(Interface2);
            }
        }

        public void ListHardwareInterfaces() {
            // The call order fixes the order of the hardware entries in the list.
            cEnttec.ListDevices(ref InterfaceList);
            cSiliconLabsCP210x.ListDevices(ref InterfaceList);
            cNicolaudie.ListDevices(ref InterfaceList);
            cArtNet.ListDevices(ref InterfaceList);
        }
        public void ListAllInterfaces() {
            // Clearing first makes the method repeatable and puts the two software entries at
            // index 0 and 1, ahead of any hardware.
            this.InterfaceList.Clear();
            ListVirtualInterfaces();
            ListHardwareInterfaces();
        }
    }
}
