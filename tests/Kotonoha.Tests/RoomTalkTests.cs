/*
 * Runs a RoomTalkServer on a free loopback port and connects raw sockets wrapped in
 * RoomTalkClient. Each client's received bytes are decoded by CommandUnarchiver into its own
 * blocking queue. The tests check that the server stamps commands and relays them to every client,
 * honours private clients and the ReceiveData hook, keeps going past failing clients, drops closed
 * clients and closes the rest on stop. A last test checks that RoomTalkAdvertiser broadcasts its
 * room list over UDP.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using ElraRo;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Kotonoha.Tests
{
    public class RoomTalkServerTests : IDisposable
    {
        private readonly RoomTalkServer server = new RoomTalkServer();
        private readonly List<RoomTalkClient> clients = new List<RoomTalkClient>();

        public RoomTalkServerTests()
        {
            // A listener on port 0 gets a free port from the OS. It is stopped at once so the
            // server can bind the same number.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            server.Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            server.StartRoomTalkServer(IPAddress.Loopback);
        }

        public void Dispose()
        {
            // In the last test the server is already stopped, so this call runs a second time
            // there.
            server.StopRoomTalkServer();
            clients.ForEach(c => c.Close());
        }

        private BlockingCollection<Dictionary<string, object>> Connect(out RoomTalkClient client)
        {
            // The count before connecting tells WaitUntil when the server has accepted this
            // client, so later sends reach it.
            int count = server.RoomTalkClientList.Count;
            var socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            socket.Connect(IPAddress.Loopback, server.Port);
            var received = new BlockingCollection<Dictionary<string, object>>();
            client = new RoomTalkClient(socket);
            // The handler is attached before BeginReceive so data arriving right after the connect
            // is not raised with no subscriber.
            client.ReceiveData += (c, data) => received.Add(CommandUnarchiver.unarchiveCommand(data));
            client.BeginReceive();
            clients.Add(client);
            WaitUntil(() => server.RoomTalkClientList.Count > count);
            return received;
        }

        private static void WaitUntil(Func<bool> condition)
        {
            // Polls up to 250 times at 20 ms, about five seconds. On timeout it returns quietly
            // and leaves the next assertion to fail.
            for (int i = 0; i < 250 && !condition(); i++) System.Threading.Thread.Sleep(20);
        }

        private static Dictionary<string, object> Next(BlockingCollection<Dictionary<string, object>> received)
        {
            Assert.True(received.TryTake(out var command, 5000), "no command arrived");
            return command;
        }

        private static void Send(RoomTalkClient client, object command)
        {
            // Anonymous objects go through JObject to a plain dictionary because archiveCommand
            // takes Dictionary<string, object>.
            client.SendData(CommandArchiver.archiveCommand(JObject.FromObject(command).ToObject<Dictionary<string, object>>()));
        }

        [Fact]
        public void RelaysStampedCommandsToEveryClient()
        {
            var a = Connect(out var clientA);
            var b = Connect(out _);
            // Timestamps are Unix seconds as doubles. The window of one second before to five
            // after allows for rounding and delivery delay.
            double before = RoomTalkOperator.ConvertToUnixTimestamp(DateTime.Now);

            Send(clientA, new { utteranceIdentifier = "u1", text = "first" });
            var first = Next(a);
            Assert.Equal("first", Next(b)["text"]);
            Assert.InRange((double)first["timestamp"], before - 1, before + 5);

            // More than a second later, a command with the same utteranceIdentifier still carries
            // the first timestamp, so the stamp is kept per utterance.
            System.Threading.Thread.Sleep(1100);
            Send(clientA, new { utteranceIdentifier = "u1", text = "second" });
            Assert.Equal(first["timestamp"], Next(a)["timestamp"]);
            Assert.Equal(first["timestamp"], Next(b)["timestamp"]);

            // Commands the server sends itself are stamped the same way. b's copy is taken only to
            // keep its queue in step.
            server.SendData(new Dictionary<string, object> { { "utteranceIdentifier", "u1" }, { "text", "third" } });
            Assert.Equal(first["timestamp"], Next(a)["timestamp"]);
            Next(b);

            // Without an utteranceIdentifier the command gets a new, later timestamp.
            Send(clientA, new { text = "plain" });
            Assert.True((double)Next(a)["timestamp"] > (double)first["timestamp"]);
        }

        [Fact]
        public void PrivateClientsAndConsumedCommandsGetNoRelay()
        {
            var a = Connect(out var clientA);
            var b = Connect(out _);
            // Index 1 is b, because clients are accepted in connect order and the test waits for
            // each one.
            server.RoomTalkClientList[1].IsPrivate = true;
            // Returning true from ReceiveData consumes the command, so it is not relayed. a never
            // sees "consume", and b, being private, gets nothing at all.
            server.ReceiveData = (client, command) => command.ContainsKey("consume");

            Send(clientA, new { consume = true });
            Send(clientA, new { text = "hello" });

            Assert.Equal("hello", Next(a)["text"]);
            Assert.False(b.TryTake(out _, 500));
        }

        [Fact]
        public void AClientThatFailsDoesNotStopTheOthers()
        {
            var a = Connect(out var clientA);
            // A client whose connection is gone: sending to it throws.
            server.RoomTalkClientList.Insert(0, new RoomTalkClient(new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp)));
            Send(clientA, new { text = "relayed" });
            // The relay continues past the broken client at index 0 and still reaches a.
            Assert.Equal("relayed", Next(a)["text"]);

            // Setting up the next accepted client fails; that one is closed and later ones are accepted.
            server.RoomTalkClientList.RemoveAt(0);
            // The hook clears itself before throwing. Only one accepted client fails, and null
            // tells the test that it ran.
            server.AcceptClient = c => { server.AcceptClient = null; throw new InvalidOperationException(); };
            using (var failing = new TcpClient())
            {
                failing.Connect(IPAddress.Loopback, server.Port);
                WaitUntil(() => server.AcceptClient == null);
                // The failed client is closed and not kept, so the list returns to a alone.
                WaitUntil(() => server.RoomTalkClientList.Count == 1);
                var b = Connect(out _);
                // b was accepted after the failure and still receives server-sent commands.
                server.SendData(new Dictionary<string, object> { { "text", "to all" } });
                Assert.Equal("to all", Next(b)["text"]);
            }
        }

        [Fact]
        public void ClosedClientsLeaveTheListAndStopClosesTheRest()
        {
            Connect(out var clientA);
            Connect(out var clientB);
            var closed = new BlockingCollection<RoomTalkClient>();
            // HandleClosed receives each client the server drops, both when the peer closes and
            // when the server stops.
            server.HandleClosed = client => closed.Add(client);
            bool aClosed = false;
            clientA.CloseSocket += c => aClosed = true;

            // Closing b from the client side makes the server raise HandleClosed and remove b from
            // the list.
            clientB.Close();
            Assert.True(closed.TryTake(out _, 5000));
            WaitUntil(() => server.RoomTalkClientList.Count == 1);
            Assert.Single(server.RoomTalkClientList);

            server.StopRoomTalkServer();
            Assert.True(closed.TryTake(out _, 5000));
            // After the stop the list is set to null rather than emptied. a's socket is closed
            // from the server side, which raises a's CloseSocket.
            Assert.Null(server.RoomTalkClientList);
            WaitUntil(() => aClosed);
            Assert.True(aClosed);
        }
    }

    public class RoomTalkAdvertiserTests
    {
        [Fact]
        public void AnnouncesTheRegisteredRoomsAndAnEmptyListAfterStop()
        {
            using (var listener = new UdpClient())
            using (var advertiser = new RoomTalkAdvertiser())
            {
                listener.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                // ReuseAddress lets this listener bind port 51947, where the advertiser's
                // datagrams arrive, alongside other sockets on the same port.
                listener.Client.Bind(new IPEndPoint(IPAddress.Any, 51947));
                listener.Client.ReceiveTimeout = 5000;
                advertiser.Regist("Room A", "host-a", "127.0.0.1", 9001, "");
                advertiser.Regist("Room B", "host-b", "127.0.0.1", 9002, "secret");
                advertiser.Start();

                var from = new IPEndPoint(IPAddress.Any, 0);
                var command = CommandUnarchiver.unarchiveCommand(listener.Receive(ref from));
                // Each datagram is a command with phase "hosts", protocol "_roomtalk", the
                // registered rooms in order and a non-empty publishToken.
                Assert.Equal("hosts", command["phase"]);
                Assert.Equal("_roomtalk", command["protocol"]);
                Assert.Equal(new[] { "Room A", "Room B" }, ((JArray)command["hosts"]).Select(h => (string)h["name"]));
                Assert.False(string.IsNullOrEmpty((string)command["publishToken"]));

                advertiser.Stop();
                // Datagrams sent before Stop may still be queued, so up to ten more are read until
                // one with an empty host list arrives.
                for (int i = 0; i < 10 && ((JArray)command["hosts"]).Count > 0; i++)
                {
                    command = CommandUnarchiver.unarchiveCommand(listener.Receive(ref from));
                }
                Assert.Empty((JArray)command["hosts"]);
            }
        }
    }
}
