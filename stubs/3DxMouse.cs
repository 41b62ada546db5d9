// Stand-in for _3DxMouse (a 3D mouse read through Windows raw input messages; no such device and
// no raw input here): the members the program editor calls. It finds no device and raises no events.
using System;
using System.Windows.Forms;

namespace _3DxMouse
{
    public class _3DxMouse
    {
        public class Vector
        {
            public int X;
            public int Y;
            public int Z;
        }

        public class ButtonMaskData
        {
            public int Pressed;
        }

        public class MotionEventArgs : EventArgs
        {
            public Vector TranslationVector;
            public Vector RotationVector;
        }

        public class ButtonEventArgs : EventArgs
        {
            public ButtonMaskData ButtonMask = new ButtonMaskData();
        }

        public delegate void MotionEventHandler(object sender, MotionEventArgs e);
        public delegate void ButtonEventHandler(object sender, ButtonEventArgs e);

        public event MotionEventHandler MotionEvent;
        public event ButtonEventHandler ButtonEvent;

        public _3DxMouse(IntPtr windowHandle)
        {
        }

        /// <summary>Registers for raw input of 3D mice and returns how many there are: none here.</summary>
        public int EnumerateDevices()
        {
            return 0;
        }

        /// <summary>Raw input messages of 3D mice raise MotionEvent/ButtonEvent; none arrive here.</summary>
        public void ProcessMessage(Message message)
        {
        }
    }
}
