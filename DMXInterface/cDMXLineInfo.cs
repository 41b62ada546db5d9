/*
 * Describes one DMX line: its internal number and name, its port number and name on an interface,
 * that parent interface and the port mode. The line counts as virtual when its parent interface is
 * of Dummy type.
 */
using System;

namespace DMXInterface
{
    [Serializable]
    [System.Diagnostics.DebuggerDisplay("{InternalDMXLine} {InternalDMXLineName}")]
    public class cDMXLineInfo
    {
        public int InternalDMXLine;
        public string InternalDMXLineName;
        public int InterfacePortNo;
        public string InterfacePortName;
        public cInterfaceInfo.cData ParentInterface;
        public EPortModes Mode;

        public cDMXLineInfo()
        {
            // Starting with an empty parent keeps isVirtual from dereferencing null on a newly
            // built line.
            ParentInterface = new cInterfaceInfo.cData();
        }

        public bool isVirtual {
            get {
                return ParentInterface.Type == enumInterfaceType.Dummy;
            }
        }
    }
}
