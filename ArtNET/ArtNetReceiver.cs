/*
 * Listens for UDP datagrams on port 6454 on every interface and raises PacketReceived for each one
 * that has a valid Art-Net header and a known opcode. Connect binds the socket and starts a
 * background task that loops on a blocking Receive. Each datagram is copied and handed to its own
 * task, which checks it, counts it and dispatches it. Disconnect closes the socket to break the
 * blocking call and waits up to one second for the loop to end. Since packets are processed on
 * separate tasks, handlers may run at the same time and out of arrival order.
 */
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using static evreVo.DebugLog;

namespace ArtNET
{
        internal class ArtNetReceiver
        {
                internal class PacketReceivedEventArgs : System.EventArgs
                {
                        public IPEndPoint SenderEndPoint;
                        public byte[] PacketData;
                        public EOpCode OpCode;
                }

                /// <summary>
                /// The receive loop sets this true on each pass and false when Receive throws, so
                /// it turns true once the task is running, not when Connect returns.
                /// </summary>
                public bool isConnected { get; private set; }

                public long PacketCount { get; private set; }

                internal void Connect()
                {
                        if (isConnected)
                        {
                                return;
                        }

                        WriteLogEntry("Connecting Art-Net receiver...", evreVo.LogLevel.INFO);

                        udpReceiveClient = new UdpClient();
                        // ReuseAddress lets other Art-Net programs on this machine bind port 6454 too.
                        udpReceiveClient.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                        udpReceiveClient.Client.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.DontFragment, true);
                        // Binding to IPAddress.Any receives on every interface; if the bind fails,
                        // it throws out of Connect before the task is created.
                        udpReceiveClient.Client.Bind(new IPEndPoint(IPAddress.Any, 6454));

                        // PacketCount restarts at zero for each connection.
                        PacketCount = 0;

                        receiveTask = new Task(() => ReceiveTaskMethod());
                        receiveTask.Start();
                }

                internal void Disconnect()
                {
                        if (!isConnected)
                        {
                                return;
                        }

                        WriteLogEntry("Disconnecting Art-Net receiver...", evreVo.LogLevel.INFO);
                        // Suppresses the log entry the receive loop would write for the exception
                        // that closing the socket causes.
                        disableNextReceiveError = true;
                        udpReceiveClient.Close(); //Close blocked UDP Receive method by closing the socket

                        // Wait returns false if the loop has not ended within 1000 ms; the method
                        // then logs an error but returns anyway.
                        if (!receiveTask.Wait(1000))
                        {
                                WriteLogEntry("Error disconnecting Art-Net receiver!", evreVo.LogLevel.ERROR);
                        }
                        else
                        {
                                WriteLogEntry("Art-Net receiver disconnected...", evreVo.LogLevel.INFO);
                        }

                        // Cleared whether or not the loop consumed it, so a later unexpected
                        // receive error is logged again.
                        disableNextReceiveError = false;
                }

                private Task receiveTask;
                private UdpClient udpReceiveClient;
                private bool disableNextReceiveError;

                private void ReceiveTaskMethod()
                {
                        bool receiving = true;

                        while (receiving)
                        {
                                // Receive overwrites this endpoint with the sender's address.
                                var endpoint = new IPEndPoint(IPAddress.Any, 6454);
                                isConnected = true;

                                byte[] received = null;

                                try
                                {
                                        received = udpReceiveClient.Receive(ref endpoint); //Receive blocking. Can be canceled if the socket is closed.
                                }
                                catch (System.Exception ex)
                                {
                                        // Any exception ends the loop, including the
                                        // ObjectDisposedException that results when Disconnect
                                        // closes the socket. The socket reference is dropped, so a
                                        // later Connect creates a new socket.
                                        receiving = false;

                                        isConnected = false;
                                        udpReceiveClient = null;

                                        if (!disableNextReceiveError)
                                        {
                                                // The type comparison is exact: only
                                                // ObjectDisposedException itself is logged as a
                                                // plain disconnect, and any other error is logged as
                                                // an exception.
                                                if (ex.GetType() == typeof(System.ObjectDisposedException))
                                                {
                                                        WriteLogEntry("Art-Net receiver disconnected. Sockel was closed...", evreVo.LogLevel.INFO);
                                                }
                                                else
                                                {
                                                        WriteLogException(ex, "Error receiving Art-Net UDP packet.", evreVo.LogLevel.ERROR);
                                                }
                                        }

                                        disableNextReceiveError = false;
                                }

                                // received stays null after an exception, so nothing is dispatched
                                // on the final pass.
                                if (received != null && endpoint != null)
                                {
                                        // The datagram is copied and a fresh endpoint is made, so
                                        // the processing task owns its data while the loop moves
                                        // on to the next Receive.
                                        byte[] data = new byte[received.Length];
                                        System.Array.Copy(received, data, received.Length);
                                        var ep = new IPEndPoint(endpoint.Address, endpoint.Port);

                                        // Each packet gets its own task, so PacketReceived
                                        // handlers can run at the same time and in a different
                                        // order from arrival.
                                        Task.Factory.StartNew(() => ProccessReceivedPacket(data, ep));
                                }
                        }
                }

                internal event System.EventHandler<PacketReceivedEventArgs> PacketReceived;

                protected virtual void OnPacketReceived(PacketReceivedEventArgs e)
                {
                        // Runs on the packet's processing task, not on the thread that called
                        // Connect.
                        PacketReceived?.Invoke(this, e);
                }

                private void ProccessReceivedPacket(byte[] packet, IPEndPoint senderEP)
                {
                        // Packets that fail the header check are logged and dropped without being
                        // counted.
                        var hdrState = Header.Check(packet, out EOpCode op);
                        if (hdrState != Header.EArtHeaderState.VALID)
                        {
                                WriteLogEntry("Received invalid Art-Net header from " + senderEP.Address.ToString() + ". Reason: " + hdrState.ToString(),
                                        evreVo.LogLevel.ERROR);

                                return;
                        }

                        // Enum.IsDefined rejects opcodes the header parser returned that have no
                        // EOpCode member; these are also logged and dropped.
                        if (!System.Enum.IsDefined(typeof(EOpCode), op))
                        {
                                WriteLogEntry("Received invalid Art-Net OpCode from " + senderEP.Address.ToString() + ". OpCode: 0x" + ((ushort)op).ToString("X4") +
                                        " (" + ((ushort)op).ToString() + "dez)", evreVo.LogLevel.ERROR);

                                return;
                        }

                        // Only packets that pass both checks are counted.
                        PacketCount++;

                        OnPacketReceived(new PacketReceivedEventArgs
                        {
                                SenderEndPoint = senderEP,
                                PacketData = packet,
                                OpCode = op
                        });
                }
        }
}
