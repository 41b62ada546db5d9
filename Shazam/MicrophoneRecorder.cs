/*
 * Declares the callback signature for recognition state changes, plus enums for recording output
 * format and recognition progress.
 */
using NAudio.Wave;
using NAudio.Lame;
using System.Windows.Forms;
namespace shazam
{
    public delegate void ShazamStateChangedCallback(ShazamRecognitionState State,ShazamResponse Response);
    public enum MicrophoneRecordingOutputFormatType {PCM,MP3,SIG };
    public enum ShazamRecognitionState { Sending, Matching, Done, Failed };
}
