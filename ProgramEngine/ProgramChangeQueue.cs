/*
 * Hands program change requests from any thread to one polling thread through a concurrent
 * first-in, first-out queue. Enqueue adds the request and then wakes the consumer: it starts
 * PollingThread if it has not started yet, or interrupts it when ThreadIsInSleep is set.
 * ThreadIsInSleep is read and cleared here only under ThreadIsInSleepLockObject. PollingThread
 * must be assigned before the first Enqueue, otherwise requests stay queued and only an error is
 * logged.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using evreVo;

namespace ProgramEngine
{
    public static class ProgramChangeQueue
	{	
		private static readonly ConcurrentQueue<ListData> queue = new ConcurrentQueue<ListData>(); //Should be thread safe

		public static Thread PollingThread = null;

		public static object ThreadIsInSleepLockObject = new object();
		public static bool ThreadIsInSleep = false;

		private class ListData
		{
			public ProgramChangeMode ChangeMode;
			public ProgramChangeEventArgs EventArgs;
			public ListData(ProgramChangeMode mode, ProgramChangeEventArgs args)
			{
				ChangeMode = mode;
				EventArgs = args;
			}
		}

		public static void Enqueue(ProgramChangeMode changeMode, ProgramChangeEventArgs eventArgs)
		{
			queue.Enqueue(new ListData(changeMode, eventArgs));

			if (PollingThread != null)
			{
				// ThreadState is a set of flags and the switch matches exact values, so combined
				// states are listed. For example, a sleeping background thread is Background |
				// WaitSleepJoin, which is 4 + 32 = 36.
				switch (PollingThread.ThreadState)
				{
					case ThreadState.Unstarted:
					case ThreadState.Background | ThreadState.Unstarted:

						PollingThread.Start();
						break;

					case ThreadState.Background:
					case ThreadState.WaitSleepJoin:
					case ThreadState.Background | ThreadState.WaitSleepJoin:
						// Checking and clearing the flag under one lock sends at most one
						// Interrupt per sleep. Interrupt raises ThreadInterruptedException in the
						// sleeping thread to wake it.
						lock (ThreadIsInSleepLockObject)
						{
							if (ThreadIsInSleep)
							{
								PollingThread.Interrupt();
								ThreadIsInSleep = false;
							}
						}
						break;

					default:
						DebugLog.WriteLogEntry("PollingThread unhandled ThreadState: " + PollingThread.ThreadState.ToString(), LogLevel.Error);
						break;
				}
			}
			else
			{
				DebugLog.WriteLogEntry("ProgramChangeQueue Polling Thread is null!", LogLevel.Error);
			}
		}

		public static bool Dequeue(out ProgramChangeMode? Mode, out ProgramChangeEventArgs EventArgs)
		{
			if (queue.IsEmpty)
			{
				Mode = null;
				EventArgs = null;
				return false;
			}

			ListData data;
			if (queue.TryDequeue(out data))
			{
				if (data != null)
				{
					Mode = data.ChangeMode;
					// The caller receives a fresh copy of the event arguments, so data.EventArgs
					// must not be null.
					EventArgs = data.EventArgs.Clone(); //already clones
					return true;
				}
				else
				{
					Mode = null;
					EventArgs = null;
					return false;
				}
			}
			//Try again in polling
			DebugLog.WriteLogEntry("queue.TryDequeue failed! Trying again...", LogLevel.Debug);
			Mode = null;
			EventArgs = null;
			return false;
		}

		public static bool isDataAvailable
		{
			get { return !queue.IsEmpty; }
		}

		public static int getQueueDataCount
		{
			get { return queue.Count; }
		}
    }
}
