/*
 * Sends Art-Net packets by queueing them and handing them to one background thread, which writes
 * each one to UDP port 6454 of its target IP. Send enqueues only while connected, and Enqueue then
 * wakes the thread. The thread dequeues until the queue is empty, marks itself as sleeping under a
 * lock, and sleeps with no timeout until WakeUpSendThread or Disconnect interrupts it. Connect
 * creates the socket, empties the queue, resets the counter and starts the thread through
 * WakeUpSendThread, and the thread sets isConnected. A send error other than network down or
 * unreachable closes the socket and clears isConnected, and Send then drops packets.
 */
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace ArtNET
{
        /// <summary>
        /// Sends queued packets to UDP 6454 on one background thread that sleeps while the queue is
        /// empty.
        /// </summary>
        internal class ArtNetSender
        {
                /// <summary>
                /// Guards threadIsInSleep between the send thread and any thread calling
                /// WakeUpSendThread.
                /// </summary>
                private readonly object threadIsInSleepLockObject = new object();
                private Thread sendThread;
                /// <summary>
                /// True from the moment the send thread decides to sleep until a wake-up interrupts
                /// it.
                /// </summary>
                private bool threadIsInSleep;
                private UdpClient udpSendClient;
                /// <summary>
                /// Send callers on any thread can enqueue while the send thread dequeues, with no
                /// lock of its own.
                /// </summary>
                private readonly ConcurrentQueue<SendDataStruct> sendQueue = new ConcurrentQueue<SendDataStruct>();

                /// <summary>
                /// The packet array is stored by reference, so changes made to it before the thread
                /// sends it go out on the wire.
                /// </summary>
                private struct SendDataStruct
                {
                        public byte[] packet;
                        public IPAddress ip;

                        public SendDataStruct(byte[] Packet, IPAddress Ip)
                        {
                                packet = Packet;
                                ip = Ip;
                        }
                }

                /// <summary>
                /// Set true by the send thread when it starts, and false by Disconnect or by a send
                /// error that closes the socket.
                /// </summary>
                public bool isConnected { get; private set; }

                /// <summary>
                /// Counts only packets that were sent in full. Connect resets it.
                /// </summary>
                public long PacketCount { get; private set; }

                /// <summary>
                /// Returns at once when already connected, so a second call makes no second socket
                /// or thread.
                /// </summary>
                internal void Connect()
                {
                        if (isConnected)
                        {
                                return;
                        }

                        evreVo.DebugLog.WriteLogEntry("Connecting Art-Net sender...", evreVo.LogLevel.INFO);

                        udpSendClient = new UdpClient();
                        udpSendClient.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                        // Fragmentation is allowed here, unlike on the receiver socket.
                        udpSendClient.Client.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.DontFragment, false);
                        // Polls, syncs and replies go to subnet broadcast addresses.
                        udpSendClient.EnableBroadcast = true;
                        // Binds a free port: on 6454 beside the receiver, the system would hand
                        // part of the unicast packets for 6454 to this socket, which reads none.
                        udpSendClient.Client.Bind(new IPEndPoint(IPAddress.Any, 0));

                        // Drops packets left from an earlier connection so they are not sent on
                        // the new socket.
                        ClearQueue();

                        PacketCount = 0;

                        // Cleared so the new thread's loop runs.
                        cancelSendThread = false;
                        // As a background thread it does not keep the process alive.
                        sendThread = new Thread(SendThreadMethod) { Name = "ArtNet Packet Send Thread", IsBackground = true };
                        // The first wake-up starts the thread, and the thread then sets
                        // isConnected.
                        WakeUpSendThread();

                        // Waits up to 200 ms for the thread to start. Send is dropped until
                        // isConnected is true.
                        SpinWait.SpinUntil(() => isConnected, 200);
                }

                /// <summary>
                /// Returns at once when not connected.
                /// </summary>
                internal void Disconnect()
                {
                        if (!isConnected)
                        {
                                return;
                        }

                        evreVo.DebugLog.WriteLogEntry("Disconnecting Art-Net sender...", evreVo.LogLevel.INFO);

                        cancelSendThread = true;
                        // Wakes the thread from its endless sleep so it sees cancelSendThread.
                        sendThread.Interrupt();
                        udpSendClient.Close();
                        udpSendClient = null;

                        // Cleared here and not left to the thread, so Send stops enqueuing at
                        // once.
                        isConnected = false;

                        evreVo.DebugLog.WriteLogEntry("Art-Net sender disconnected...", evreVo.LogLevel.INFO);
                }

                private bool cancelSendThread;

                private void SendThreadMethod()
                {
                        // Connect's SpinUntil waits for this.
                        isConnected = true;

                        while (!cancelSendThread)
                        {
                                // Sends one packet per pass and only thinks about sleeping once
                                // the queue is empty.
                                if (Dequeue(out byte[] packet, out IPAddress ip))
                                {
                                        try
                                        {
                                                var endpoint = new IPEndPoint(ip, 6454);
                                                int count = udpSendClient.Send(packet, packet.Length, endpoint);
                                                // A short send is logged, not counted and not
                                                // retried.
                                                if (count != packet.Length)
                                                {
                                                        evreVo.DebugLog.WriteLogEntry("Error sending Art-Net packet. Not all data sent...",
                                                                evreVo.LogLevel.ERROR);
                                                }
                                                else
                                                {
                                                        PacketCount++;
                                                }
                                        }
                                        catch (System.Exception ex)
                                        {
                                                if (ex.GetType() == typeof(System.Net.Sockets.SocketException))
                                                {
                                                        SocketException sEx = (SocketException)ex;
                                                        // Network down or unreachable drops only this
                                                        // packet. Any other error closes the socket and
                                                        // stops sending.
                                                        if ((sEx.SocketErrorCode == SocketError.NetworkDown) ||
                                                                (sEx.SocketErrorCode == SocketError.NetworkUnreachable))
                                                        {
                                                        }
                                                        else
                                                        {
                                                                isConnected = false;
                                                                if (udpSendClient != null)
                                                                {
                                                                        evreVo.DebugLog.WriteLogException(ex, null,
                                                                                evreVo.LogLevel.ERROR);
                                                                        udpSendClient.Close();
                                                                }

                                                                udpSendClient = null;
                                                        }
                                                }
                                                else
                                                {
                                                        isConnected = false;
                                                        if (udpSendClient != null)
                                                        {
                                                                evreVo.DebugLog.WriteLogException(ex, null, evreVo.LogLevel.ERROR);
                                                                udpSendClient.Close();
                                                        }

                                                        udpSendClient = null;
                                                }
                                        }
                                }
                                else
                                {
                                        try
                                        {
                                                // The flag is set under the lock so WakeUpSendThread
                                                // knows an interrupt is needed.
                                                lock (threadIsInSleepLockObject)
                                                {
                                                        // Checks the queue again under the lock: a packet
                                                        // enqueued after Dequeue failed found
                                                        // threadIsInSleep false and sent no interrupt, so
                                                        // sleeping now would leave it waiting.
                                                        if (!sendQueue.IsEmpty)
                                                        {
                                                                // Goes back to the loop condition and dequeues the
                                                                // new packet.
                                                                continue;
                                                        }

                                                        // A wake-up that comes after the lock is released
                                                        // but before Sleep still interrupts, and the pending
                                                        // interrupt ends the Sleep at once.
                                                        threadIsInSleep = true;
                                                }

                                                // Sleeps until interrupted by Enqueue or Disconnect.
                                                Thread.Sleep(-1);
                                        }
                                        catch (ThreadInterruptedException)
                                        {
                                        }
                                }
                        }
                }

                /// <summary>
                /// The first call, from Connect, starts the thread. Later calls interrupt it only
                /// when it has marked itself as sleeping.
                /// </summary>
                private void WakeUpSendThread()
                {
                        if (sendThread != null)
                        {
                                switch (sendThread.ThreadState)
                                {
                                        case ThreadState.Unstarted:
                                        // ThreadState is a flags value, so the Background
                                        // combinations must be listed on their own.
                                        case ThreadState.Background | ThreadState.Unstarted:
                                                sendThread.Start();
                                                break;

                                        // Background alone means the thread is running and not
                                        // sleeping; the flag checked under the lock decides
                                        // whether an interrupt is sent.
                                        case ThreadState.Background:
                                        case ThreadState.WaitSleepJoin:
                                        case ThreadState.Background | ThreadState.WaitSleepJoin:

                                                lock (threadIsInSleepLockObject)
                                                {
                                                        // Interrupts only a thread that has said it is
                                                        // sleeping. An interrupt sent while the thread is
                                                        // working would still be pending and end its next
                                                        // sleep at once.
                                                        if (threadIsInSleep)
                                                        {
                                                                sendThread.Interrupt();
                                                                // Cleared so a second wake-up before the thread runs
                                                                // again sends no extra interrupt that would cut
                                                                // short a later sleep.
                                                                threadIsInSleep = false;
                                                        }
                                                }
                                                break;

                                        // Other states, such as a stopped thread, are only logged;
                                        // nothing is woken and the packet stays in the queue.
                                        default:
                                                evreVo.DebugLog.WriteLogEntry("Art-Net sending thread unhandled ThreadState: " + sendThread.ThreadState.ToString(),
                                                        evreVo.LogLevel.ERROR);
                                                break;
                                }
                        }
                        else
                        {
                                // Only logged; a queued packet stays until the next Connect clears
                                // the queue.
                                evreVo.DebugLog.WriteLogEntry("Art-Net sending thread is null!", evreVo.LogLevel.ERROR);
                        }
                }

                /// <summary>
                /// The packet is enqueued before the wake-up. If the wake-up came first, the thread
                /// could find the queue empty and go back to sleep, and the packet would then wait
                /// with no interrupt coming.
                /// </summary>
                private void Enqueue(byte[] packet, IPAddress ip)
                {
                        sendQueue.Enqueue(new SendDataStruct(packet, ip));
                        WakeUpSendThread();
                }

                /// <summary>
                /// When the queue is empty, packet is null and ip is IPAddress.None. The caller
                /// reads them only when true is returned.
                /// </summary>
                private bool Dequeue(out byte[] packet, out IPAddress ip)
                {
                        if (sendQueue.TryDequeue(out SendDataStruct sd))
                        {
                                packet = sd.packet;
                                ip = sd.ip;
                                return true;
                        }
                        else
                        {
                                packet = null;
                                ip = IPAddress.None;
                                return false;
                        }
                }

                /// <summary>
                /// Dequeues and throws away entries until the queue is empty.
                /// </summary>
                private void ClearQueue()
                {
                        while (sendQueue.TryDequeue(out SendDataStruct sd))
                        {
                        }
                }

                /// <summary>
                /// Packets are dropped silently while disconnected or when either argument is null.
                /// </summary>
                public void Send(byte[] packet, IPAddress ip)
                {
                        // Checks only isConnected, so a packet enqueued while Disconnect runs can
                        // stay queued until the next Connect clears it.
                        if (isConnected && ip != null && packet != null)
                        {
                                Enqueue(packet, ip);
                        }
                }
        }
}
