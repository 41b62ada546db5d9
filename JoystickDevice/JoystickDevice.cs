using evreVo;
using SharpDX.DirectInput;
using System;
using System.Linq;
using System.Threading;

namespace JoystickDevice
{
    /// <summary>
    /// A class converting SharpDX DirectInput generic joystick stick into an async class with callback events.
    /// </summary>
    static public class JoystickDevice
    {
        // initialize DirectInput.
        static readonly DirectInput directInput = new DirectInput();
        private static Joystick joystick;
        private static Guid joystickGuid = Guid.Empty;
        /// <summary>
        /// Being readonly and false, this never stops the loop; polling ends only when joystick
        /// becomes null.
        /// </summary>
        private static readonly bool _stopThread = false;
        public delegate void JoystickUpdateCallback(JoystickUpdate data);
        private static JoystickUpdateCallback _updateCallbackMethod;

        /// <summary>
        /// Connects to the first available Gamepad/Joystick and starts a polling thread (0 on success, -1 if none found).
        /// </summary>
        /// <param name="updateCallbackMethod">Pointer to joystick update callback.</param>
        static public int Connect(JoystickUpdateCallback updateCallbackMethod)
        {
            DebugLog.WriteLogEntry("Trying to connect to Joystick/Gamepad...", LogLevel.INFO);
            _updateCallbackMethod = updateCallbackMethod;

            // Find a Gamepad Guid
            joystick = null;
            joystickGuid = Guid.Empty;

            // Each match overwrites joystickGuid, so the last enumerated gamepad is kept, not the
            // first.
            var gamepadDevices = directInput.GetDevices(DeviceType.Gamepad, DeviceEnumerationFlags.AllDevices);
            foreach (var deviceInstance in gamepadDevices)
                joystickGuid = deviceInstance.InstanceGuid;

            // If Gamepad not found, look for a Joystick
            if (joystickGuid == Guid.Empty)
            {
                // This is reached only while joystickGuid is still empty, so any gamepad takes
                // precedence over joysticks.
                var joystickDevices = directInput.GetDevices(DeviceType.Joystick, DeviceEnumerationFlags.AllDevices);
                foreach (var deviceInstance in joystickDevices)
                    joystickGuid = deviceInstance.InstanceGuid;
            }

            // If Joystick/Gamepad not found, return
            if (joystickGuid == Guid.Empty)
            {
                DebugLog.WriteLogEntry("No Joystick/Gamepad found...", LogLevel.INFO);
                // No thread is started and joystick stays null on this path.
                return (-1);
            }

            // If a Gamepad is found
            else
                DebugLog.WriteLogEntry("Found Joystick/Gamepad with GUID: " + joystickGuid.ToString(), LogLevel.INFO);

            // Instantiate the joystick
            joystick = new Joystick(directInput, joystickGuid);

            // Set read buffer size to 128 bytes (set to minimum size = 20ms lag)
            joystick.Properties.BufferSize = 128;

            // Start polling Joystick
            joystick.Acquire();

            // The callback is invoked on this thread, not the caller's, so callers must marshal to
            // their own thread when needed.
            Thread JoystickReadThread = new Thread(() =>
            {
                PollJoystick();
            })
            { Name = "Joystick poll Thread", IsBackground = true };
            JoystickReadThread.Start();

            return (0);
        }

        /// <summary>
        /// Polling thread.
        /// </summary>
        private static void PollJoystick()
        {
            while (!_stopThread && joystick != null)
            {
                try
                {
                    // Poll events from joystick
                    joystick.Poll();
                    // Data is drained from the 128-entry buffer on each pass; the 20 ms sleep sets
                    // the delay between reads.
                    var datas = joystick.GetBufferedData();
                    foreach (var state in datas)
                        _updateCallbackMethod?.Invoke(state);

                    Thread.Sleep(20);
                }
                catch (Exception ex)
                {
                    DebugLog.WriteLogException(ex, "Error reading Joystick/Gamepad device!", LogLevel.ERROR);
                    // Clearing the device ends the loop, so one read error stops polling until
                    // Connect is called again.
                    joystick = null;
                }
            }
        }
    }
}
