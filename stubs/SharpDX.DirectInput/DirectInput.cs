// Stand-in for SharpDX.DirectInput (DirectInput game controllers; Windows only, not served): the
// members JoystickDevice calls. No device is attached unless a run or a test plugs one in
// (DirectInput.Attached) and sends it updates (Joystick.Send); an unplugged device fails to poll.
using System;
using System.Collections.Generic;
using System.Linq;

namespace SharpDX.DirectInput
{
    public enum DeviceType { Joystick = 20, Gamepad }

    public enum DeviceEnumerationFlags { AllDevices = 0 }

    public enum JoystickOffset
    {
        X = 0, Y = 4, Z = 8, RotationZ = 20, PointOfViewControllers0 = 32,
        Buttons0 = 48, Buttons1, Buttons2, Buttons3, Buttons4, Buttons5, Buttons6, Buttons7, Buttons8, Buttons9, Buttons10, Buttons11
    }

    public struct JoystickUpdate
    {
        public JoystickOffset Offset;
        public int Value;
        public int Timestamp;
        public int Sequence;
    }

    public class DeviceInstance
    {
        public Guid InstanceGuid = Guid.NewGuid();
        public DeviceType Type = DeviceType.Gamepad;
        public string InstanceName = "Gamepad";
    }

    public class DirectInput : IDisposable
    {
        /// <summary>The plugged-in devices (none unless a run or a test adds one).</summary>
        public static readonly List<DeviceInstance> Attached = new List<DeviceInstance>();

        public IList<DeviceInstance> GetDevices(DeviceType deviceType, DeviceEnumerationFlags flags)
        {
            lock (Attached)
                return Attached.Where(d => d.Type == deviceType).ToList();
        }

        public void Dispose() { }
    }

    public class DeviceProperties
    {
        public int BufferSize { get; set; }
    }

    public class Joystick : IDisposable
    {
        private static readonly Dictionary<Guid, Queue<JoystickUpdate>> buffers = new Dictionary<Guid, Queue<JoystickUpdate>>();
        private readonly Guid guid;

        public Joystick(DirectInput directInput, Guid deviceGuid)
        {
            guid = deviceGuid;
        }

        public DeviceProperties Properties { get; } = new DeviceProperties();

        /// <summary>Queues an update of a plugged-in device, as moving a stick or pressing a button does.</summary>
        public static void Send(Guid deviceGuid, JoystickUpdate update)
        {
            lock (buffers)
            {
                if (!buffers.TryGetValue(deviceGuid, out var q))
                    buffers[deviceGuid] = q = new Queue<JoystickUpdate>();
                q.Enqueue(update);
            }
        }

        public void Acquire() { }

        public void Poll()
        {
            lock (DirectInput.Attached)
                if (!DirectInput.Attached.Any(d => d.InstanceGuid == guid))
                    throw new InvalidOperationException("The device is not attached (DIERR_INPUTLOST).");
        }

        public JoystickUpdate[] GetBufferedData()
        {
            var data = new List<JoystickUpdate>();
            lock (buffers)
                if (buffers.TryGetValue(guid, out var q))
                    while (q.Count > 0 && (Properties.BufferSize <= 0 || data.Count < Properties.BufferSize))
                        data.Add(q.Dequeue());
            return data.ToArray();
        }

        public void Dispose() { }
    }
}
