using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace TelteTro
{
    public static class iuClassUtils
    {
        /// <summary>
        /// Shows the wait cursor until disposed: using (new HourGlass()) { ... }
        /// </summary>
        public class HourGlass : IDisposable
        {
            readonly Cursor previous = Cursor.Current;

            public HourGlass()
            {
                Cursor.Current = Cursors.WaitCursor;
            }

            public void Dispose()
            {
                Cursor.Current = previous;
            }
        }

        /// <summary>
        /// Deep copy of a [Serializable] object; null gives null.
        /// </summary>
        public static T Copy<T>(T source)
        {
            if (source == null)
                return default(T);
            var formatter = new BinaryFormatter();
            using (var ms = new MemoryStream())
            {
                formatter.Serialize(ms, source);
                ms.Position = 0;
                return (T)formatter.Deserialize(ms);
            }
        }
    }
}
