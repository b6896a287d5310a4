using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Net;

using System.Timers;

namespace ElraRo
{
    public class RoomTalkAdvertiser : IDisposable
    {
        /// <summary>
        /// Keys are protocol names, and each list holds entries with the keys name, hostName,
        /// addressString, portNo, password and allowSave. Entries only accumulate, so registering
        /// the same host twice sends it twice.
        /// </summary>
        readonly Dictionary<string, SynchronizedCollection<Dictionary<string, dynamic>>> hostsArray = new Dictionary<string, SynchronizedCollection<Dictionary<string, dynamic>>>();
        UdpClient udpClient;

        /// <summary>
        /// Replaced by a new GUID on each Start and sent with every message, so all messages of one
        /// run share one token.
        /// </summary>
        string publishToken = "";

        readonly object LockObj = new object();

        System.Timers.Timer sendHostsTimer;

        public String Protocol = "_roomtalk";

        public void Regist(string name, string hostName, string addressString, int portNo, string password, string protocol = "", bool AllowSave = true)
        {
            Dictionary<String, dynamic> value = new Dictionary<string, dynamic>();
            value["name"] = name;
            value["hostName"] = hostName;
            value["addressString"] = addressString;
            value["portNo"] = portNo;
            value["password"] = password;
            value["allowSave"] = AllowSave;

            // An empty protocol falls back to the Protocol field as it is at call time.
            string proto = protocol;
            if (proto == "")
            {
                proto = Protocol;
            }
            lock (LockObj)
            {
                if (!hostsArray.ContainsKey(proto))
                {
                    hostsArray[proto] = new SynchronizedCollection<Dictionary<string, dynamic>>();
                }
                var hosts = hostsArray[proto];
                hosts.Add(value);
            }
        }

        /// <summary>
        /// Empties each list but keeps its protocol key, so ticks keep sending empty host lists for
        /// those protocols.
        /// </summary>
        public void DeleteAll()
        {
            lock (LockObj)
            {
                foreach (KeyValuePair<string, SynchronizedCollection<Dictionary<string, dynamic>>> pair in hostsArray)
                {
                    pair.Value.Clear();
                }
            }
        }

        /// <summary>
        /// Releases the socket and the timer without sending the empty-host-list messages that Stop
        /// sends.
        /// </summary>
        public void Dispose()
        {
            if (udpClient != null)
            {
                udpClient?.Dispose();
                udpClient = null;
            }
            sendHostsTimer?.Dispose();
        }
        public void Start(IPEndPoint localEP = null)
        {
            if (udpClient != null && udpClient.Client != null)
            {
                // Restarting first runs Stop, so the old socket sends its empty lists and closes
                // before a new one binds the same port.
                Stop();
            }

            publishToken = Guid.NewGuid().ToString();

            try
            {
                if (localEP != null)
                {
                    // The caller's endpoint is changed in place: only its address is kept, and its
                    // port is forced to 51946.
                    localEP.Port = 51946;
                    udpClient = new UdpClient(localEP);
                }
                else
                {
                    udpClient = new UdpClient(51946, AddressFamily.InterNetwork);
                }

                udpClient.JoinMulticastGroup(IPAddress.Parse("239.0.0.0"));
                // TTL 64 lets multicast pass routers, and loopback lets processes on this machine
                // receive these announcements too.
                udpClient.Ttl = 64;
                udpClient.MulticastLoopback = true;
                // NAT traversal is a Windows-only option; elsewhere (Mono) it throws and is skipped.
                try { udpClient.AllowNatTraversal(true); } catch (SocketException) { }
                udpClient.DontFragment = true;
            }
            catch (Exception)
            {
                // On any setup failure the socket is closed and cleared before the exception is
                // rethrown, and no timer is created.
                udpClient?.Close();
                udpClient = null;
                throw;
            }
            
            // 1秒間隔でUDPマルチキャストを送信できるように
            sendHostsTimer?.Dispose();
            sendHostsTimer = new System.Timers.Timer();
            sendHostsTimer.Enabled = true;
            sendHostsTimer.AutoReset = true;
            sendHostsTimer.Interval = 1000;
            sendHostsTimer.Elapsed += OnSendHostsTimerEvent;
        }
        public void Stop()
        {
            if (udpClient != null && udpClient.Client != null)
            {
                // The timer is dropped before the final sends, and LockObj keeps a tick that is
                // already running from interleaving with them.
                sendHostsTimer.Stop();
                sendHostsTimer = null;

                var value = new Dictionary<String, dynamic>();
                lock (LockObj)
                {
                    foreach (KeyValuePair<string, SynchronizedCollection<Dictionary<string, dynamic>>> pair in hostsArray)
                    {
                        // Sending an empty list for each protocol announces that no hosts remain;
                        // the same value dictionary is reused and overwritten for every protocol.
                        var hosts = new SynchronizedCollection<Dictionary<string, dynamic>>();

                        value["phase"] = "hosts";
                        value["protocol"] = pair.Key;
                        value["hosts"] = hosts;
                        value["publishToken"] = publishToken;

                        // Send errors are ignored so that the group is still left and the socket
                        // is closed.
                        try
                        {
                            byte[] sendBytes = CommandArchiver.archiveCommand(value);
                            udpClient?.Send(sendBytes, sendBytes.Length, "239.0.0.0", 51947);
                            udpClient?.Send(sendBytes, sendBytes.Length, "255.255.255.255", 51947);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }

                udpClient.DropMulticastGroup(IPAddress.Parse("239.0.0.0"));

                udpClient?.Close();
                udpClient?.Dispose();
            }
            udpClient = null;
        }

        // 定期的にUDPマルチキャストのルームの情報を送信できるように
        private void OnSendHostsTimerEvent(object source, ElapsedEventArgs e)
        {
            // Runs on a timer thread every second and does nothing once Stop or Dispose has
            // cleared the socket.
            if (udpClient != null && udpClient.Client != null)
            {
                try
                {
                    lock (LockObj)
                    {
                        foreach (KeyValuePair<string, SynchronizedCollection<Dictionary<string, dynamic>>> pair in hostsArray)
                        {
                            var value = new Dictionary<String, dynamic>();
                            value["phase"] = "hosts";
                            value["protocol"] = pair.Key;
                            // The live collection is serialized, and holding LockObj keeps Regist
                            // and DeleteAll from changing it during the send.
                            value["hosts"] = pair.Value;
                            value["publishToken"] = publishToken;

                            try
                            {
                                if (udpClient != null)
                                {
                                    // Broadcast must be enabled before sending to 255.255.255.255.
                                    udpClient.EnableBroadcast = true;
                                    byte[] sendBytes = CommandArchiver.archiveCommand(value);
                                    udpClient.Send(sendBytes, sendBytes.Length, "239.0.0.0", 51947);
                                    udpClient.Send(sendBytes, sendBytes.Length, "255.255.255.255", 51947);
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
