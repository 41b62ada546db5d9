// Stand-in for the NAudio.Lame MP3 writer (LameMP3FileWriter, LAMEPreset), which no registry
// serves. It encodes nothing: it keeps what it is given, as the encoder keeps its unfinished
// frame, and writes it to the output stream on Flush or Close.
using System.IO;
using NAudio.Wave;

namespace NAudio.Lame
{
    public enum LAMEPreset
    {
        ABR_8 = 8, ABR_16 = 16, ABR_32 = 32, ABR_48 = 48, ABR_64 = 64, ABR_96 = 96,
        ABR_128 = 128, ABR_160 = 160, ABR_256 = 256, ABR_320 = 320
    }

    public class LameMP3FileWriter
    {
        readonly Stream output;
        readonly MemoryStream pending = new MemoryStream();

        public LameMP3FileWriter(Stream outStream, WaveFormat format, LAMEPreset quality)
        {
            output = outStream;
        }

        public void Write(byte[] buffer, int offset, int count)
        {
            pending.Write(buffer, offset, count);
        }

        public void Flush()
        {
            pending.WriteTo(output);
            pending.SetLength(0);
            output.Flush();
        }

        // Like the encoder writing to a caller's stream, it leaves that stream open.
        public void Close()
        {
            if (output.CanWrite)
                Flush();
        }
    }
}
