/*
 * Runs a repeating song-recognition loop. Audio comes from a chosen input device or the system
 * loopback and is encoded to MP3 in memory. After SampleLength_s seconds the snippet goes to the
 * recognition client, unless it is nearly silent. The client's state callbacks update the status,
 * append recognized tracks to TrackList after a duplicate check, notify listeners through
 * OnTrackChanged and call startDetection, which schedules the next recording about SampleLength_s
 * + WaitTime_s seconds after the previous one began. A watchdog timer restarts everything when no
 * client state change arrives within two cycles, and Stop or Dispose tears down timers and devices
 * and can save the track list as a semicolon-separated file.
 */
using EnigmaSettings;
using evreVo;
using SharedCoreLib.Models.VO;
using Syroot.Windows.IO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Linq;
using System.Text;
using System.Threading;
using NAudio.CoreAudioApi;
using NAudio.Lame;
using NAudio.Wave;
using JalnoVia;
using System.Drawing;

namespace Shazam
{
    public class AutoDetection : IDisposable
    {
        /// <summary>
        /// Created once by Start and kept across Stop/Start; it reports progress back through
        /// ShazamStateChanged.
        /// </summary>
        shazam.ShazamClient client = null;
        /// <summary>
        /// Capture sources: Start creates them only when null, and KillAll disposes and nulls them,
        /// so a restart builds fresh ones. StartTimerCallback records from lineInStream when both
        /// are set.
        /// </summary>
        WaveInEvent lineInStream = null;
        WasapiLoopbackCapture loopbackInStream = null;
        /// <summary>
        /// Encoder for the current snippet; StartTimerCallback replaces it for every recording and
        /// InputStream_DataAvailable closes it once the snippet is complete.
        /// </summary>
        LameMP3FileWriter mp3Writer = null;
		/// <summary>
		/// Stays DateTime.MinValue until the first recording, which makes startDetection start
		/// without delay.
		/// </summary>
		DateTime RecStartDT;
        MemoryStream mp3Stream = null;

		/// <summary>
		/// With AutoStart, capture begins at once; audioSource -2 selects automatically, -1 uses
		/// loopback and 0 or more is a line-in device index.
		/// </summary>
		public AutoDetection(bool AutoStart = false,int audioSource = -2)
		{
            this.IsRunning = false;
			if(AutoStart)
				Start(audioSource);
		}

		/// <summary>
		/// Two fixed entries come first, auto-select (-2) and loopback (-1), then one entry per
		/// input device with its index as the value, e.g. "0: &lt;product name&gt;" maps to 0.
		/// Returns null if device enumeration throws.
		/// </summary>
		public static List<KeyValuePair<string, int>> GetAudioInterfaces()
		{
			try
			{
				List<KeyValuePair<string, int>> l = new List<KeyValuePair<string, int>>();
				int devices = WaveInEvent.DeviceCount;
				l.Add(new KeyValuePair<string, int>("-2: AUTO-SELECT", -2));
				l.Add(new KeyValuePair<string, int>("-1: LOOPBACK DEVICE", -1));
				for (int i = 0; i < devices; i++)
				{
					var cap = WaveInEvent.GetCapabilities(i);
					l.Add(new KeyValuePair<string, int>(i.ToString() + ": " + cap.ProductName, i));
				}
				return l;
			}
			catch (Exception ex)
			{
				DebugLog.WriteLogException(ex, null);
			}
			return null;
		}

		private bool isRunning;
		public bool IsRunning
		{
			get { return isRunning; }
			// Acts only on transitions. False to true logs and raises OnStartDetection. True to
			// false saves a non-empty TrackList to a CSV named by the current local time when
			// SaveTrackListOnClosing is set, raises OnStopDetection and reports Stopped. Setting
			// the same value again does nothing, which lets Start and startDetection both set
			// true.
			private set
			{
				if(!isRunning & value)
				{
					DebugLog.WriteLogEntry("Shazam Auto Detection starting...!");
					OnStartDetection?.Invoke(null, new EventArgs());
				}
				if (isRunning && !value)
				{
					DebugLog.WriteLogEntry("Shazam Auto Detection stopping...");
					if (SaveTrackListOnClosing && TrackList != null && TrackList.Count > 0)
						SaveTrackList(TrackList, Path.Combine(TrackListSavePath, DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss") + ".csv"));
					OnStopDetection?.Invoke(null, new EventArgs());
					ChangeStatus(EStatus.Stopped);
				}
				isRunning = value;
			}
		}

		/// <summary>
		/// Kept so RestartAll can reopen the same source.
		/// </summary>
		int LastaudioSource = -2;
		/// <summary>
		/// Sets IsRunning first, so the start event fires before devices are opened. It then
		/// ensures a client exists, picks a capture source and hands over to startDetection. Errors
		/// are logged, not thrown, and startDetection does nothing if no capture source exists.
		/// Capture objects that already exist are reused, so a different audioSource only takes
		/// effect after Stop.
		/// </summary>
		public void Start(int audioSource)
		{
			this.IsRunning = true;
			LastaudioSource = audioSource;
			try
			{
                if (client == null)
                {
					DebugLog.WriteLogEntry("Creating new ShazamClient...");
                    client = new shazam.ShazamClient();
					client.OnRecongnitionStateChanged += ShazamStateChanged;
				}
			}
			catch(Exception ex) {
				DebugLog.WriteLogException(ex,"Error Constructing new ShazamClient");
			}

			try
			{
				int devices = WaveInEvent.DeviceCount;
				// Only used for the log entry listing device indexes.
				string devs = "Available Shazam Input Devices:";
				string strdevs = String.Empty;
				for (int i = 0; i < devices; i++)
				{
					var cap = WaveInEvent.GetCapabilities(i);
					strdevs += Environment.NewLine + i + ": " + cap.ProductName;
				}
				if (strdevs == String.Empty)
					strdevs = Environment.NewLine + "No Input Device detected! Use Loopback Capture (-1)";
				DebugLog.WriteLogEntry(devs + strdevs);

				// Auto-select takes the highest-indexed input device, e.g. index 2 when there are
				// 3 devices. It falls back to loopback only when no input device exists.
				if (audioSource == -2)
				{
					// FInd Input-Device
					if (WaveInEvent.DeviceCount > 0)
					{
                        if (lineInStream == null)
                        {
                            int ind = WaveInEvent.DeviceCount - 1; // Take last Device
                            lineInStream = new WaveInEvent
                            {
                                NumberOfBuffers = 1,
                                BufferMilliseconds = 100,
                                DeviceNumber = ind
                            };
                            lineInStream.DataAvailable += InputStream_DataAvailable;
                            var cap = WaveInEvent.GetCapabilities(ind);
                            DebugLog.WriteLogEntry("Audio Input-Device used for Shazam: " + cap.ProductName + " (Index " + ind.ToString() + ")");
                        }
                    }
					else
					{
						// Take Loopback
						if (loopbackInStream == null)
						{
							loopbackInStream = new WasapiLoopbackCapture();
							loopbackInStream.DataAvailable += InputStream_DataAvailable;
							DebugLog.WriteLogEntry("Audio Input-Device used for Shazam: Loopback-Device");
						}
                    }
                }
                else if(audioSource == -1)
                {
                    // LoopBack
                    if (loopbackInStream == null)
                    {
                        loopbackInStream = new WasapiLoopbackCapture();
                        loopbackInStream.DataAvailable += InputStream_DataAvailable;
                        DebugLog.WriteLogEntry("Audio Input-Device used for Shazam: Loopback-Device");
                    }
                }
                else
                {
                    // From the list
                    if (audioSource >= 0 && audioSource< WaveInEvent.DeviceCount)
                    {
						if (lineInStream == null)
						{
							lineInStream = new WaveInEvent
							{
								NumberOfBuffers = 1,
								BufferMilliseconds = 100,
								DeviceNumber = audioSource
							};
							lineInStream.DataAvailable += InputStream_DataAvailable;
						}
						var cap = WaveInEvent.GetCapabilities(audioSource);
                        DebugLog.WriteLogEntry("Audio Input-Device used for Shazam: " + cap.ProductName + " (Index " + audioSource.ToString() + ")");
                    }
                    else if (audioSource < 0)
                    {
                        ChangeStatus(EStatus.Error, 0, "Invaluid Audio-Source Index");
                        DebugLog.WriteLogEntry("Invalid Audio-Source with Index: " + audioSource.ToString());
                    }
                    else
                    {
                        ChangeStatus(EStatus.Error, 0, "Unknown Audio-Source Index");
                        DebugLog.WriteLogEntry("Unknown Audio-Source with Index: " + audioSource.ToString());
                    }
                }

				// Both formats are logged because AddVolumeSamples only accepts 8, 16, 24 and
				// 32-bit PCM and 32-bit IEEE float.
				if (lineInStream != null) {
					DebugLog.WriteLogEntry("Shazam Audio-Format LineIN: " + lineInStream.WaveFormat.Encoding.ToString() + " / " + lineInStream.WaveFormat.BitsPerSample.ToString() + " Bit");
				}
				if (loopbackInStream != null)
				{
					DebugLog.WriteLogEntry("Shazam Audio Format Loopback: " + loopbackInStream.WaveFormat.Encoding.ToString() + " / " + loopbackInStream.WaveFormat.BitsPerSample.ToString() + " Bit");
				}

			}
			catch (Exception ex)
			{
				DebugLog.WriteLogException(ex,"Unexpected Error initializing Shazam Audio Source");
			}

			startDetection();
		}

		/// <summary>
		/// IsRunning is cleared before KillAll, so the save and the stop event happen before timers
		/// and devices are torn down.
		/// </summary>
		public void Stop()
		{
			this.IsRunning = false;
			KillAll();
		}

		/// <summary>
		/// Called by the watchdog. SaveTrackListOnClosing is cleared during Stop so a restart
		/// writes no CSV, and it is restored after Start.
		/// </summary>
		private void RestartAll()
		{
			bool saveTrackLast = this.SaveTrackListOnClosing;
			this.SaveTrackListOnClosing = false;
			Stop();
			Start(LastaudioSource);
			this.SaveTrackListOnClosing = saveTrackLast;
		}

		private int sampleLength_s = 8;
        public const int SAMPLE_LENGTH_MIN_S = 2;
        public const int SAMPLE_LENGTH_MAX_S = 30;
        /// <summary>
        /// Clamps to 2..30 seconds, e.g. 45 becomes 30 and 1 becomes 2. The value is read by the
        /// running snippet's length check and by the next timer and watchdog intervals computed in
        /// startDetection.
        /// </summary>
        public int SampleLength_s
        {
			get { return sampleLength_s; }
			set
			{ 
				sampleLength_s = value;
				if (sampleLength_s > SAMPLE_LENGTH_MAX_S)
					sampleLength_s = SAMPLE_LENGTH_MAX_S;
				if (sampleLength_s < SAMPLE_LENGTH_MIN_S)
					sampleLength_s = SAMPLE_LENGTH_MIN_S;
			}
		}

		private int waitTime_s = 8;
		public const int WAIT_TIME_MIN_S = 0;
		public const int WAIT_TIME_MAX_S = 300;
		/// <summary>
		/// Clamps to 0..300 seconds, e.g. -5 becomes 0 and 400 becomes 300.
		/// </summary>
		public int WaitTime_s
		{
			get { return waitTime_s; }
			set
			{
				waitTime_s = value;
				if (waitTime_s > WAIT_TIME_MAX_S)
					waitTime_s = WAIT_TIME_MAX_S;
				if (waitTime_s < WAIT_TIME_MIN_S)
					waitTime_s = WAIT_TIME_MIN_S;
			}
		}

		// After $LastRecStart$ + sampleLength_s + waitTime_s Timer is called to start next recognition
		System.Threading.Timer StartTimer = null;
        // fires each 2 * (sampleLength_s + waitTime_s) and restarts if no States changed
        System.Threading.Timer WatchDog = null;
		/// <summary>
		/// 0 maps to ABR_16 in GetMP3BitrateFromInt, as does any value not offered by
		/// GetMP3Bitrates.
		/// </summary>
		public int MP3UploadBitRate = 0; // Default

		/// <summary>
		/// Passed to each new TrackInfo created from a recognition result.
		/// </summary>
		bool downloadImages = true;
		public bool DownloadImages
		{
			get { return downloadImages; }
			set { downloadImages = value; }
		}
		/// <summary>
		/// Taken around the TrackList updates in ShazamStateChanged and in GetTrackList;
		/// GetTrackList returns the live list itself.
		/// </summary>
		private readonly object TrackListLockObject = new object();

        /// <summary>
        /// Ordered by recognition time; the last entry is the current track. SetEndNow ends it when
        /// a different track, no match or no signal follows.
        /// </summary>
        public List<TrackInfo> TrackList = new List<TrackInfo>();
		/// <summary>
		/// Holds samples of the current snippet only; cleared after each snippet is evaluated.
		/// </summary>
		private List<float> VolumeSamples = new List<float>();
        public bool SaveTrackListOnClosing = true;
        /// <summary>
        /// When set, every non-silent snippet is also written into TrackListSavePath as an .mp3
        /// named by the current local time.
        /// </summary>
        public bool DebugSaveSnippets = true;
		/// <summary>
		/// Per-user roaming application data, under company and product name subfolders.
		/// </summary>
		public string TrackListSavePath = Path.Combine(KnownFolders.RoamingAppData.ExpandedPath, Application.CompanyName, Application.ProductName, "TrackLists");

        public List<TrackInfo> GetTrackList()
        {
            lock (TrackListLockObject)
            {
                return TrackList;
            }
        }

		/// <summary>
		/// Keeps the status last reported through ChangeStatus, so subscribers that attach later
		/// can read it.
		/// </summary>
		public StatusEventArgs LastStatus { get; private set; } = new AutoDetection.StatusEventArgs { Status = AutoDetection.EStatus.WaitingForNextStart, Value = 0, Text = "" };

		/// <summary>
		/// Schedules the next recording and resets the watchdog; called by Start and after every
		/// Done or Failed client state. The delay keeps cycles sampleLength_s + waitTime_s apart,
		/// counted from the previous recording start. With 8 and 8, a result 11 s after recording
		/// began gives 16 − 11 = 5 s. One after 20 s gives −4, clamped to 0.
		/// </summary>
		private void startDetection()
		{
			if (!IsRunning)
				return;

			//LineIn only if captures available
			if (loopbackInStream == null && lineInStream == null)
				return;

			int startSec = 0;
			//FIRST START
            if(RecStartDT != DateTime.MinValue)
			{
				startSec = sampleLength_s + waitTime_s - (int)((DateTime.Now - RecStartDT).TotalSeconds);
				if (startSec < 0)
					startSec = 0;
			}
			// A timer that has not fired yet is dropped, so only the newest start stays pending.
			if(StartTimer != null)
            {
				DebugLog.WriteLogEntry("StartTimer was not null. TimerCallback not called...!");
				StartTimer.Dispose();
				StartTimer = null;
            }
			// The one-argument Timer constructor passes the timer itself as callback state, which
			// StartTimerCallback uses to dispose it. Infinite period makes it one-shot.
			StartTimer = new System.Threading.Timer(StartTimerCallback);
			StartTimer.Change(startSec * 1000, Timeout.Infinite);
			//WATCHDOG
			if (WatchDog != null)
			{
				WatchDog.Dispose();
				WatchDog = null;
			}
			// Re-created every cycle, so it first fires after two full cycles, e.g. (8 + 8) × 2 =
			// 32 s, and then repeats at that period.
			WatchDog = new System.Threading.Timer(WatchDogCallback);
			WatchDog.Change((sampleLength_s + waitTime_s) * 2 * 1000, (sampleLength_s + waitTime_s) * 2 * 1000);

			ChangeStatus(EStatus.WaitingForNextStart, startSec);
			this.IsRunning = true;
		}



		/// <summary>
		/// Values are the kbit/s numbers GetMP3BitrateFromInt understands; 0 stands for its
		/// default.
		/// </summary>
		public static List<KeyValuePair<string, int>> GetMP3Bitrates()
		{
			List<KeyValuePair<string,int>> l = new List<KeyValuePair<string, int>>();
			l.Add(new KeyValuePair<string, int>("DEFAULT", 0));
			l.Add(new KeyValuePair<string, int>("8 kbit/s", 8));
			l.Add(new KeyValuePair<string, int>("16 kbit/s", 16));
			l.Add(new KeyValuePair<string, int>("32 kbit/s", 32));
			l.Add(new KeyValuePair<string, int>("48 kbit/s", 48));
			l.Add(new KeyValuePair<string, int>("64 kbit/s", 64));
			l.Add(new KeyValuePair<string, int>("96 kbit/s", 96));
			l.Add(new KeyValuePair<string, int>("128 kbit/s", 128));
			l.Add(new KeyValuePair<string, int>("160 kbit/s", 160));
			l.Add(new KeyValuePair<string, int>("256 kbit/s", 256));
			l.Add(new KeyValuePair<string, int>("320 kbit/s", 320));

			return l;
		}
		/// <summary>
		/// Maps a kbit/s value to a LAME average-bitrate preset; 0 and any unlisted value give
		/// ABR_16.
		/// </summary>
		private LAMEPreset GetMP3BitrateFromInt(int bitrate)
		{
			switch (bitrate)
            {
				case 8: return LAMEPreset.ABR_8;
				case 16: return LAMEPreset.ABR_16;
				case 32: return LAMEPreset.ABR_32;
				case 48: return LAMEPreset.ABR_48;
				case 64: return LAMEPreset.ABR_64;
				case 96: return LAMEPreset.ABR_96;
				case 128: return LAMEPreset.ABR_128;
				case 160: return LAMEPreset.ABR_160;
				case 256: return LAMEPreset.ABR_256;
				case 320: return LAMEPreset.ABR_320;
				default: return LAMEPreset.ABR_16;// DEFAULT
			}
		}

        /// <summary>
        /// Runs on a thread-pool thread when the start delay expires. It disposes its own timer and
        /// clears StartTimer only if the field still holds that timer, leaving any newer one alone.
        /// It then opens a fresh memory stream and an MP3 writer in the capture's wave format and
        /// starts recording.
        /// </summary>
        private void StartTimerCallback(object state)
        {
			((System.Threading.Timer)state).Dispose();
			Interlocked.CompareExchange(ref StartTimer, null, (System.Threading.Timer)state);
            if (IsRunning)
            {
                try
                {
					mp3Stream = new MemoryStream();
					if (lineInStream != null)
					{
						mp3Writer = new LameMP3FileWriter(mp3Stream, lineInStream.WaveFormat, GetMP3BitrateFromInt(MP3UploadBitRate));
						lineInStream.StartRecording();
					}
					else if (loopbackInStream != null)
					{
						mp3Writer = new LameMP3FileWriter(mp3Stream, loopbackInStream.WaveFormat, GetMP3BitrateFromInt(MP3UploadBitRate));
						loopbackInStream.StartRecording();
					}
					// Set only after StartRecording succeeded; InputStream_DataAvailable measures
					// the snippet length from here.
					RecStartDT = DateTime.Now;
				}
				catch (Exception ex) {
					// No client state follows this error, so the watchdog's next tick restarts
					// everything.
					DebugLog.WriteLogException(ex,"Error starting new Audio recording!");
					ChangeStatus(EStatus.Error, 0, ex.Source + ": " + ex.Message);
				}
			}
        }

        /// <summary>
        /// Each period needs at least one client state change since the previous tick.
        /// ShazamStateChanged sets WatchDogKeepAlive and this callback clears it. A tick without a
        /// change while running calls RestartAll.
        /// </summary>
        private void WatchDogCallback(object state)
        {
            if (IsRunning && !WatchDogKeepAlive)
            {
				DebugLog.WriteLogEntry("AutoDetection state not changed periodic. Restarting...");
				RestartAll();
            }
            WatchDogKeepAlive = false;
        }

        /// <summary>
        /// Gets the client's progress. InputStream_DataAvailable also calls it directly: Done with
        /// a null response for silence, and Failed for exceptions from DoRecognition. Any call
        /// counts as activity for the watchdog. Done and Failed refresh listeners and schedule the
        /// next cycle; Sending and Matching only update the status.
        /// </summary>
        private void ShazamStateChanged(shazam.ShazamRecognitionState State, shazam.ShazamResponse response)
        {
            WatchDogKeepAlive = true;
			switch (State)
			{
				case shazam.ShazamRecognitionState.Sending:
					ChangeStatus(EStatus.Sending);
					break;
				case shazam.ShazamRecognitionState.Matching:
					ChangeStatus(EStatus.WaitingForResponse);
					break;
				case shazam.ShazamRecognitionState.Done:
					// A response whose Tag carries a Track is a match. A response without Tag or
					// Track is no match, and a null response means the snippet was too quiet. Both
					// non-match outcomes end the last track.
					lock (TrackListLockObject)
					{
						if (response != null)
						{
							if (response.Tag != null)
							{
								// A direct cast: a Tag of any other type throws here.
								TrackRefererBaseVO tag = (TrackRefererBaseVO)response.Tag;
								if (tag.Track != null)
								{
									ChangeStatus(EStatus.GotResult);
									if (TrackList != null)
									{
										// Check for duplicates (Title within 5 Minutes)
										if (TrackList.Count > 0)
										{
											// A match is a repeat when the same Id is among the
											// last three entries and that entry started less than
											// 5 minutes ago. A repeat leaves the list unchanged,
											// so the current entry keeps running; otherwise the
											// previous last entry is ended and the new track
											// appended.
											bool dup = false;
											for (int i = 0; i < 3; i++) // check last 3 tracks for a match
											{
												int ind = TrackList.Count - 1 - i;
												// Skips negative indexes for lists shorter than
												// three entries.
												if ((ind >= 0) & (ind < TrackList.Count))
													if (TrackList[ind].Id == tag.Track.Id)
													{
														// Check Time Diff
														TimeSpan ts = DateTime.Now - TrackList[ind].DTStart;
														if (ts.TotalMinutes < 5)
															dup = true;
													}
											}
											if (!dup)
											{
												TrackList[TrackList.Count - 1].SetEndNow(); // finish track in list first
												TrackList.Add(new TrackInfo(tag.Track, downloadImages));
											}
										}
										else
											TrackList.Add(new TrackInfo(tag.Track, downloadImages));
									}
								}
								else
								{
									// No Match
									ChangeStatus(EStatus.NoMatch);
									if (TrackList != null && TrackList.Count > 0)
										TrackList[TrackList.Count - 1].SetEndNow(); // finish track in list
								}
							}
							else
							{
								// No Match
								ChangeStatus(EStatus.NoMatch);
								if (TrackList != null && TrackList.Count > 0)
									TrackList[TrackList.Count - 1].SetEndNow(); // finish track in list
							}
						}
						else
						{
							// No Signal
							ChangeStatus(EStatus.NoSignal);
							if (TrackList != null && TrackList.Count > 0)
								TrackList[TrackList.Count - 1].SetEndNow(); // finish track in list
						}
					}
					RefreshGUI();
					startDetection();
					break;
				case shazam.ShazamRecognitionState.Failed:
					// A Failed without exception information leaves the status as it was.
					if (response != null && response.Exception != null)
					{
						if (response.Exception.Message != null && response.Exception.Message != "")
							ChangeStatus(EStatus.Error, 0, response.Exception.Message);
						else
							ChangeStatus(EStatus.Error);
					}
					RefreshGUI();
					startDetection();
					break;
			}
		}

		// Last Audio Signal to low
		public bool AudioSignalTooLow { get; private set; }

		// true when we are still working on a sample
		bool binSchonDrin = false;

		/// <summary>
		/// Called for each captured buffer, every 100 ms for line-in. binSchonDrin drops buffers
		/// that arrive while a previous one is still handled, including the whole recognition
		/// hand-off. Each buffer is encoded and its samples collected. Once sampleLength_s seconds
		/// have passed since RecStartDT, capture stops and the snippet is sent for recognition or
		/// reported as no signal.
		/// </summary>
		private void InputStream_DataAvailable(object sender, WaveInEventArgs e)
		{
			if (binSchonDrin) return;
			binSchonDrin = true;
			// Buffers arriving before StartTimerCallback created the writer, or after a snippet
			// was closed, are ignored.
			if (mp3Writer == null)
			{
				DebugLog.WriteLogEntry("mp3Writer ist NULL!");
				binSchonDrin = false;
				return;
			}
			if (mp3Stream == null)
			{
				DebugLog.WriteLogEntry("mp3Stream ist NULL!");
				binSchonDrin = false;
				return;
			}
			if (client == null)
			{
				DebugLog.WriteLogEntry("client ist NULL!");
				binSchonDrin = false;
				return;
			}
			mp3Writer.Write(e.Buffer, 0, e.BytesRecorded);
			if (lineInStream != null)
				AddVolumeSamples(e.Buffer, e.BytesRecorded, lineInStream.WaveFormat, ref VolumeSamples);
			else if (loopbackInStream != null)
				AddVolumeSamples(e.Buffer, e.BytesRecorded, loopbackInStream.WaveFormat, ref VolumeSamples);
			else
				DebugLog.WriteLogEntry("lineInStream AND loopbackInStream ist NULL!");
			if ((DateTime.Now - RecStartDT).TotalSeconds >= sampleLength_s)
			{
				// Local copies keep this snippet's writer and stream. The recognition or silence
				// path can reach startDetection, whose timer may start the next recording and
				// replace the fields before these are closed below.
				LameMP3FileWriter snippetWriter = mp3Writer;
				MemoryStream snippetStream = mp3Stream;
				if (lineInStream != null)
					lineInStream.StopRecording();
				if (loopbackInStream != null)
					loopbackInStream.StopRecording();

				// Check for Audio level
				if (!IsSilence(VolumeSamples))
				{
					// Recognize only of audio Level is high enough
					AudioSignalTooLow = false;
					try
					{
						// Flush moves encoded frames into mp3Stream before its internal buffer is
						// handed to the client.
						mp3Writer.Flush();
						client.DoRecognition(mp3Stream.GetBuffer(), shazam.MicrophoneRecordingOutputFormatType.MP3);
					}
					catch (Exception ex)
					{
						DebugLog.WriteLogException(ex,"Error in ShazamClient.DoRecognition()");
						ShazamStateChanged(shazam.ShazamRecognitionState.Failed, new shazam.ShazamResponse(new Exception("Error in client.DoRecognition()")));
					}
					// The copy starts at position 0 so the whole snippet is written. Write
					// failures are ignored and do not interrupt detection.
					if (DebugSaveSnippets)
					{
						try
						{
							string path = Path.Combine(TrackListSavePath, DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss") + ".mp3");
							if (!Directory.Exists(Path.GetDirectoryName(path)))
								Directory.CreateDirectory(Path.GetDirectoryName(path));
							FileStream fs = File.Create(path);
							snippetStream.Position = 0;
							snippetStream.CopyTo(fs);
							fs.Close();
						}
						catch
						{ }
					}
				}
				else
				{
					// Silence skips the upload and is reported as Done with a null response, which
					// ShazamStateChanged turns into NoSignal.
					AudioSignalTooLow = true;
					ShazamStateChanged(shazam.ShazamRecognitionState.Done, null); // no signal...
				}
				VolumeSamples.Clear();

				snippetWriter.Close();
				snippetStream.Close();
				// Fields are cleared only if they still point at this snippet's objects, so a
				// writer and stream created meanwhile by StartTimerCallback survive.
				Interlocked.CompareExchange(ref mp3Writer, null, snippetWriter);
				Interlocked.CompareExchange(ref mp3Stream, null, snippetStream);
			}
			else if ((DateTime.Now - LastListeningStatusFired).TotalMilliseconds >= 1000)
			{
				// Listening updates come at most about once per second. Value is the remaining
				// time, e.g. 8 − 3.4 = 4.6, shown as 5 by GetStatusText.
				LastListeningStatusFired = DateTime.Now;
				ChangeStatus(EStatus.Listening, sampleLength_s - (DateTime.Now - RecStartDT).TotalSeconds);
			}

			// A clock set backwards would make the elapsed time negative and delay the end of the
			// snippet, so both timestamps are reset to now.
			if (DateTime.Now < LastListeningStatusFired || DateTime.Now < RecStartDT)
			{
				//Systemtime changed. Fixing...
				DebugLog.WriteLogEntry("System-Time not valid!");
				RecStartDT = DateTime.Now;
				LastListeningStatusFired = DateTime.Now;
			}
			binSchonDrin = false;
		}

		/// <summary>
		/// Converts raw bytes to floats, reading at most the first two channels of each frame and
		/// skipping the rest. Signed formats are divided by full scale into −1..1, and 8-bit bytes
		/// are divided by 256. For 16-bit with 4 channels: read bytes 0–1 and 2–3, then i moves by
		/// 2 × 3 = 6 to byte 8, the next frame. An unsupported encoding or bit depth stops
		/// detection.
		/// </summary>
		private void AddVolumeSamples(byte[] buffer, int bufferByteCount, WaveFormat format, ref List<float> samples)
        {
			switch (format.Encoding)
			{
				case WaveFormatEncoding.Pcm:
					switch (format.BitsPerSample)
					{
						case 8:
							for(int i=0; i<bufferByteCount; )
							{
								samples.Add(buffer[i] / 256f);
								i++;
								if (format.Channels > 1)
								{
									samples.Add(buffer[i] / 256f); //Second channel
									i = i + format.Channels - 1;// skip the rest...
								}
							}
							break;
						case 16:
							for (int i = 0; i < bufferByteCount; )
							{
								samples.Add((float)BitConverter.ToInt16(buffer, i)/((float)short.MaxValue+1));
								i+=2;
								if (format.Channels > 1)
								{
									samples.Add((float)BitConverter.ToInt16(buffer, i) / ((float)short.MaxValue + 1)); //Second channel
									i = i + 2 * (format.Channels - 1);// skip the rest...
								}
							}
							break;
						case 24:
							for (int i = 0; i < bufferByteCount; )
							{
								// The three little-endian bytes fill the top three bytes of an
								// int, so the sign comes from the highest byte, then the value is
								// scaled by 2^31.
								samples.Add((float)(buffer[i] << 8 | buffer[i + 1] << 16 | buffer[i + 2] << 24) / (((float)int.MaxValue + 1)));
								i += 3;
								if (format.Channels > 1)
								{
									samples.Add((float)(buffer[i] << 8 | buffer[i + 1] << 16 | buffer[i + 2] << 24) / (((float)int.MaxValue + 1))); //Second channel
									i = i + 3 * (format.Channels - 1);// skip the rest...
								}
							}
							break;
						case 32:
							for (int i = 0; i < bufferByteCount; )
							{
								samples.Add((float)BitConverter.ToInt32(buffer, i) / ((float)int.MaxValue + 1));
								i += 4;
								if (format.Channels > 1)
								{
									samples.Add((float)BitConverter.ToInt32(buffer, i) / ((float)int.MaxValue + 1)); //Second channel
									i = i + 4 * (format.Channels - 1);// skip the rest...
								}
							}
							break;
						default:
							DebugLog.WriteLogEntry("Unsupported Wave Encoding: " + format.Encoding.ToString() + " with " + format.BitsPerSample.ToString() + " Bits per Sample");
							Stop();
							break;
					}
					break;
				case WaveFormatEncoding.IeeeFloat:
					if (format.BitsPerSample == 32)
					{
						for (int i = 0; i < bufferByteCount; )
						{
							samples.Add(BitConverter.ToSingle(buffer, i));
							i += 4;
							if (format.Channels > 1)
							{
								samples.Add(BitConverter.ToSingle(buffer, i)); //Second channel
								i = i + 4 * (format.Channels - 1);// skip the rest...
							}
						}
					}
					else
					{
						DebugLog.WriteLogEntry("Unsupported Wave Encoding: " + format.Encoding.ToString() + " with " + format.BitsPerSample.ToString() + " Bits per Sample");
						Stop();
					}
					break;
				default:
					DebugLog.WriteLogEntry("Unsupported Wave Encoding: " + format.Encoding.ToString());
					Stop();
					break;
            }
        }

		/// <summary>
		/// Set by any client state change and cleared on each watchdog tick.
		/// </summary>
		bool WatchDogKeepAlive = false;
		DateTime LastListeningStatusFired;
		/// <summary>
		/// Previous AudioSignalTooLow value; RefreshGUI compares against it to notice a change.
		/// </summary>
		bool audioLow_LZ = false;
		/// <summary>
		/// Id of the track listeners were last told about.
		/// </summary>
		private int actialGUITrackID = 0; //0 = no Track
		/// <summary>
		/// IsSilence threshold: a sampled peak below 0.05 of full scale means the snippet is not
		/// uploaded.
		/// </summary>
		private const float min_volume = 0.05f;

		private bool IsSilence(List<float> samples)
		{
            return getVolume(samples) < min_volume;
		}
		private float getVolume(List<float> samples)
		{
			// Largest positive value among every 89th sample, e.g. indices 0, 89 and 178. Negative
			// values never raise it, and an empty list gives 0, which counts as silence.
			float vol = 0; //Max volume
			if (samples.Count > 0)
			{
				for (int i = 0; i < samples.Count; i += 89)
					if (samples[i] > vol)
						vol = samples[i];
			}
			return vol;
		}
		/// <summary>
		/// Events are raised with a null sender on the thread that reported the change.
		/// </summary>
		private void ChangeStatus(EStatus newStatus, double Value = 0, string Text = "")
		{
			LastStatus = new StatusEventArgs { Status = newStatus, Value = Value, Text = Text };
			OnStatusChanged?.Invoke(null,LastStatus);
		}
		/// <summary>
		/// Value is formatted without decimals, so it reads as whole seconds for
		/// WaitingForNextStart and Listening. Text is used only for Error.
		/// </summary>
		public static string GetStatusText(EStatus newStatus, double Value, string Text)
		{
			switch (newStatus)
			{
				case AutoDetection.EStatus.WaitingForNextStart:
					return "Waiting " + Value.ToString("N0") + " seconds...";
				case AutoDetection.EStatus.Listening:
					return "Listening... " + Value.ToString("N0");
				case AutoDetection.EStatus.Sending:
					return "Uploading Snippet...";
				case AutoDetection.EStatus.WaitingForResponse:
					return "Waiting for response...";
				case AutoDetection.EStatus.GotResult:
					return "Got Result!";
				case AutoDetection.EStatus.NoMatch:
					return "Song not found.";
				case AutoDetection.EStatus.Error:
					return "Error! Message: " + Text;
				case AutoDetection.EStatus.NoSignal:
					return "Audio Signal to low...";
				case AutoDetection.EStatus.Stopped:
					return "Auto Detection is stopped!";
				default:
					return String.Empty;
			}
		}

		/// <summary>
		/// Raises OnTrackChanged only when what listeners show must change. A new current track,
		/// meaning the last entry is still active with an Id other than actialGUITrackID, sends the
		/// list and its last index. When the last entry has ended or the list is empty, a notice
		/// with a null list and index −1 is sent once. It is sent again whenever AudioSignalTooLow
		/// flips.
		/// </summary>
		private void RefreshGUI()
		{
			bool changeCauseSignalLow = (AudioSignalTooLow != audioLow_LZ);
			audioLow_LZ = AudioSignalTooLow;
			if (TrackList != null)
			{
				if (TrackList.Count > 0)
				{
					TrackInfo track = TrackList[TrackList.Count - 1];
					if (track.isActualTrack)
					{
						if (actialGUITrackID != track.Id)
						{
							actialGUITrackID = track.Id;
							//We have a new track
							TrackEventArgs tea = new TrackEventArgs();
							tea.TrackList = TrackList;
							tea.ChangedIndex = TrackList.Count - 1;
							tea.SignalTooLow = AudioSignalTooLow;
							OnTrackChanged?.Invoke(null, tea);
						}
					}
					else
					{
						if (actialGUITrackID != 0 || changeCauseSignalLow)
						{
							actialGUITrackID = 0;
							TrackEventArgs tea = new TrackEventArgs();
							tea.TrackList = null;
							tea.ChangedIndex = -1;
							tea.SignalTooLow = AudioSignalTooLow;
							OnTrackChanged?.Invoke(null, tea);
						}
						//else: No change required
					}
				}
				else
				{
					// empty List
					if (actialGUITrackID != 0 || changeCauseSignalLow)
					{
						actialGUITrackID = 0;
						TrackEventArgs tea = new TrackEventArgs();
						tea.TrackList = null;
						tea.ChangedIndex = -1;
						tea.SignalTooLow = AudioSignalTooLow;
						OnTrackChanged?.Invoke(null, tea);
					}
				}
			}
		}


		#region TrackList-Save / Load

		/// <summary>
		/// Column order must match GetTrackListSaveLine. Separators go between names, with none
		/// after the last.
		/// </summary>
		private string GetTrackListHeader(string Trennzeichen)
        {
			string SS_TRENNZEICHEN = Trennzeichen;
			string s = string.Empty;
			s += "Index" + SS_TRENNZEICHEN;
			s += "Start" + SS_TRENNZEICHEN;
			s += "End" + SS_TRENNZEICHEN;
			s += "Artist" + SS_TRENNZEICHEN;
			s += "Title" + SS_TRENNZEICHEN;
			s += "Label" + SS_TRENNZEICHEN;
			s += "Product" + SS_TRENNZEICHEN;
			s += "Year" + SS_TRENNZEICHEN;
			s += "ID" + SS_TRENNZEICHEN;
			s += "Image URI" + SS_TRENNZEICHEN;
			s += "Share URI" + SS_TRENNZEICHEN;
			s += "Like";
			return s;
        }
		/// <summary>
		/// Builds one row in header order. MinValue dates and empty fields leave empty columns.
		/// Separator characters inside artist, title, label and album text become "-", e.g. "A;B"
		/// becomes "A-B", while year, Id and URIs are written unchanged. Like is "X" or empty. A
		/// null or empty list gives an empty string.
		/// </summary>
		private string GetTrackListSaveLine(List<TrackInfo> tiList, int Index, string Trennzeichen)
        {
			if (tiList != null && tiList.Count > 0)
			{
				string SS_TRENNZEICHEN = Trennzeichen;
				string s = string.Empty;
				//Items speichern
				//Index
				s += Index.ToString();
				s += SS_TRENNZEICHEN;
				//Start
				if (tiList[Index].DTStart != DateTime.MinValue)
					s += tiList[Index].DTStart.ToString("yyyy-MM-dd HH:mm:ss");
				s += SS_TRENNZEICHEN;
				//End
				if (tiList[Index].DTEnd != DateTime.MinValue)
					s += tiList[Index].DTEnd.ToString("yyyy-MM-dd HH:mm:ss");
				s += SS_TRENNZEICHEN;
				//Artist
				if (!String.IsNullOrEmpty(tiList[Index].Artist))
					s += tiList[Index].Artist.Replace(SS_TRENNZEICHEN, "-");
				s += SS_TRENNZEICHEN;
				//Title
				if (!String.IsNullOrEmpty(tiList[Index].Title))
					s += tiList[Index].Title.Replace(SS_TRENNZEICHEN, "-");
				s += SS_TRENNZEICHEN;
				//Label
				if (!String.IsNullOrEmpty(tiList[Index].Label))
					s += tiList[Index].Label.Replace(SS_TRENNZEICHEN, "-");
				s += SS_TRENNZEICHEN;
				//Album-Name
				if (!String.IsNullOrEmpty(tiList[Index].Product))
					s += tiList[Index].Product.Replace(SS_TRENNZEICHEN, "-");
				s += SS_TRENNZEICHEN;
				//Album-Year
				if (!String.IsNullOrEmpty(tiList[Index].Year))
					s += tiList[Index].Year;
				s += SS_TRENNZEICHEN;
				//Track-Id
				s += tiList[Index].Id;
				s += SS_TRENNZEICHEN;
				//Image-Uri
				if (!String.IsNullOrEmpty(tiList[Index].ImageUri))
					s += tiList[Index].ImageUri;
				s += SS_TRENNZEICHEN;
				//Share-Uri
				if (!String.IsNullOrEmpty(tiList[Index].ShareUri))
					s += tiList[Index].ShareUri;
				s += SS_TRENNZEICHEN;
				//Like
				if (tiList[Index].Like)
					s += "X";
				return s;
			}
			return String.Empty;
        }

		/// <summary>
		/// Saves the current list of recognized tracks to disk
		/// </summary>
		/// <param name="TrackList">The list of track to save</param>
		/// <param name="Filename">Path and Filename.</param>
		public void SaveTrackList(List<TrackInfo> TrackList, string Filename)
		{
			// Writes a header plus one row per track, semicolon separated, as UTF-8 without a
			// byte-order mark. Errors are logged, not thrown.
			try
			{
				if (!Directory.Exists(Path.GetDirectoryName(Filename)))
					Directory.CreateDirectory(Path.GetDirectoryName(Filename));
				// One slot more than there are tracks, for the header row.
				string[] lines = new string[TrackList.Count + 1];
				lines[0] = GetTrackListHeader(";"); // Header
				// Track List 
				for (int i = 0; i < TrackList.Count; i++)
				{
					lines[i + 1] = GetTrackListSaveLine(TrackList, i, ";");
				}
				// now save...
				File.WriteAllLines(Filename, lines, new UTF8Encoding(false));
				DebugLog.WriteLogEntry("Shazam Track List saved to " + Filename);
			}
			catch (Exception ex)
			{
				DebugLog.WriteLogException(ex,"Error saving Shazam Track List:");
			}
		}

		#endregion




		public delegate void StatusChangedEventHandler(object sender, StatusEventArgs e);
		public event StatusChangedEventHandler OnStatusChanged;
		/// <summary>
		/// Value holds seconds for WaitingForNextStart and Listening; Text holds the message for
		/// Error.
		/// </summary>
		public class StatusEventArgs : EventArgs
		{
			public EStatus Status;
			public double Value;
			public string Text;
		}
		public enum EStatus
		{
			Listening,
			Sending,
			WaitingForResponse,
			GotResult,
			NoMatch,
			Error,
			WaitingForNextStart,
			NoSignal,
			Stopped
		}
		public delegate void TrackChangedEventHandler(object sender, TrackEventArgs e);
		public event TrackChangedEventHandler OnTrackChanged;
		/// <summary>
		/// TrackList is null and ChangedIndex is −1 when no track is current.
		/// </summary>
		public class TrackEventArgs : EventArgs
		{
			public int ChangedIndex; // Index Number in TrackList
			public List<TrackInfo> TrackList;
			public bool SignalTooLow;
		}
		/// <summary>
		/// Raised by the IsRunning setter on the change to true and to false.
		/// </summary>
		public event EventHandler OnStartDetection;
		public event EventHandler OnStopDetection;


		#region IDispose

		/// <summary>
		/// Each resource is released in its own try, so one failure does not keep the others alive.
		/// Timers go first, so no new start or watchdog tick is scheduled while devices stop.
		/// DoEvents processes pending window messages between stopping and disposing each capture.
		/// Nulling the fields makes Start build fresh objects.
		/// </summary>
		void KillAll()
        {
			try
			{
				if (StartTimer != null)
				{
					StartTimer.Dispose();
					StartTimer = null;
				}
			}
			catch { }

			try
			{
				if (WatchDog != null)
				{
					WatchDog.Dispose();
					WatchDog = null;
				}
			}
			catch { }

			try { 
				if (lineInStream != null)
				{
					lineInStream.StopRecording();
					Application.DoEvents();
					lineInStream.Dispose();
					lineInStream = null;
				}
			}
			catch { }

			try
			{
				if (loopbackInStream != null)
				{
					loopbackInStream.StopRecording();
					Application.DoEvents();
					loopbackInStream.Dispose();
					loopbackInStream = null;
				}
			}
			catch { }

			try
			{
				if (mp3Writer != null)
				{
					mp3Writer.Close();
					mp3Writer = null;
				}
			}
			catch { }

			try
			{
				if (mp3Stream != null)
				{
					mp3Stream.Close();
					mp3Stream = null;
				}
			}
			catch { }
		}


		private bool disposedValue = false;

		/// <summary>
		/// Only the first call does work. It goes through IsRunning, so the track list is saved and
		/// the stop event fires before KillAll.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!disposedValue)
			{
				if (disposing)
				{
					IsRunning = false;
					KillAll();
				}
			}
			disposedValue = true;
		}

		// Dieser Code wird hinzugefügt, um das Dispose-Muster richtig zu implementieren.
		public void Dispose()
		{
			// Ändern Sie diesen Code nicht. Fügen Sie Bereinigungscode in Dispose (bool disposing) weiter oben ein.
			Dispose(true);
		}
		#endregion




	}
}
