// Stand-in for the music recognition client (shazam.ShazamClient, ShazamResponse), a web service
// no registry serves. With no server named it answers "not recognised". A run or a test names a
// local server by ServerUrl (or the SHAZAM_SERVER_URL environment variable): the snippet is posted
// there and the answer, a TrackVO as XML (empty: not recognised), is the result.
// Its delegate and enums are the client's types kept in the program's Shazam/MicrophoneRecorder.cs.
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Xml.Serialization;
using SharedCoreLib.Models.VO;

namespace shazam
{
    public class ShazamResponse
    {
        public object Tag { get; set; }
        public Exception Exception { get; private set; }

        public ShazamResponse() { }

        public ShazamResponse(Exception exception)
        {
            Exception = exception;
        }
    }

    public class ShazamClient
    {
        public static string ServerUrl = Environment.GetEnvironmentVariable("SHAZAM_SERVER_URL");

        public event ShazamStateChangedCallback OnRecongnitionStateChanged;

        // Answers on a worker thread, as the web client does.
        public void DoRecognition(byte[] data, MicrophoneRecordingOutputFormatType format)
        {
            ThreadPool.QueueUserWorkItem(_ => Recognize(data));
        }

        void Recognize(byte[] data)
        {
            ShazamResponse response = new ShazamResponse();
            try
            {
                OnRecongnitionStateChanged?.Invoke(ShazamRecognitionState.Sending, null);
                if (!string.IsNullOrEmpty(ServerUrl))
                {
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(ServerUrl);
                    request.Method = "POST";
                    request.ContentType = "audio/mpeg";
                    using (Stream s = request.GetRequestStream())
                        s.Write(data, 0, data.Length);
                    OnRecongnitionStateChanged?.Invoke(ShazamRecognitionState.Matching, null);
                    using (WebResponse answer = request.GetResponse())
                    using (StreamReader reader = new StreamReader(answer.GetResponseStream()))
                    {
                        string xml = reader.ReadToEnd();
                        TrackVO track = xml.Trim().Length == 0 ? null : (TrackVO)new XmlSerializer(typeof(TrackVO)).Deserialize(new StringReader(xml));
                        response.Tag = new TrackRefererBaseVO { Track = track };
                    }
                }
            }
            catch (Exception ex)
            {
                OnRecongnitionStateChanged?.Invoke(ShazamRecognitionState.Failed, new ShazamResponse(ex));
                return;
            }
            OnRecongnitionStateChanged?.Invoke(ShazamRecognitionState.Done, response);
        }
    }
}
