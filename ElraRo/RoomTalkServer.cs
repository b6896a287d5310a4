using System.Collections;
using System.Collections.Generic;
using System;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Linq;
using System.Threading;
using Newtonsoft.Json;

namespace ElraRo
{
    public class RoomTalkServer
    {
		// Delegate for accepting a new client connection
		public delegate void AccepteClientDelegate(RoomTalkClient client);
		// Delegate for handling client connection close
		public delegate void ClientHandleClosedDelegate(RoomTalkClient client);
		// Delegate for receiving data from a client, returns whether to skip further processing
		public delegate bool ReceiveDataDelegate(RoomTalkClient client, Dictionary<string, object> dictionary);

	    // Buffer size for socket communication
	    private const int BUFFER_SIZE = 8192;

		// Listening socket
		private Socket listenSocket = null;

	    // Synchronization object for thread-safe operations
	    private readonly object syncObject = new object();

		public string Protocol = "_roomtalk";
        public string Domain = "local.";
		public string Name = null;
		public int Port = 9999;

		// Flag to indicate if the server has started
		public bool isStarted = false;

		// List of connected clients
		public SynchronizedCollection<RoomTalkClient> RoomTalkClientList = null;

		// Delegate to handle new client connection
		public AccepteClientDelegate AcceptClient = null;

		// Delegate to handle received data from clients
		public ReceiveDataDelegate ReceiveData = null;

		// Delegate to handle client connection closure
		public ClientHandleClosedDelegate HandleClosed = null;

	    // Stores data for each client
	    public Hashtable StoreDate = new Hashtable();

		public RoomTalkServer() { }

	    /// <summary>
	    /// Start the RoomTalk server on the specified IP address.
	    /// Pass null for IP address to use INADDR_ANY.
	    /// </summary>
	    /// <param name="ipAddress">The IP address to bind to, or null for any address</param>
	    /// <returns>True if the server started successfully</returns>
	    /// <exception cref="Exception">Thrown if the server could not be started</exception>
	    public bool StartRoomTalkServer(IPAddress ipAddress)
        {
            // Initialize the list of connected clients
            RoomTalkClientList = new SynchronizedCollection<RoomTalkClient>();

            // Create and configure the listening socket
            try
            {
                // The socket is IPv4 only, so an IPv6 address passed in will fail at Bind and the
                // exception propagates to the caller.
                listenSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

                // Allow the socket to be reused quickly
                listenSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);

                // If no specific IP address is provided, bind to any available address
                if (ipAddress == null)
                {
                    listenSocket.Bind(new IPEndPoint(IPAddress.Any, this.Port));
                }
                else // Otherwise, bind to the specific IP address
                {
                    listenSocket.Bind(new IPEndPoint(ipAddress, this.Port));
                }

                // Start listening for incoming connections
                listenSocket.Listen(100);

                // Begin accepting new client connections asynchronously
	            listenSocket.BeginAccept(AcceptCallback, this);
	        }
            // Catch any exceptions during socket setup and rethrow them
            catch (Exception e)
            {
                // The exception is rethrown before isStarted is set, so a failed start leaves
                // isStarted false, with the listening socket closed.
                listenSocket?.Close();
                listenSocket = null;
                throw e; 
            }

            // Set the server started flag
            isStarted = true;
            return true;
        }

        /// <summary>
        /// Closing the listening socket makes the pending accept complete; AcceptCallback then
        /// finds listenSocket null or EndAccept throws, which ends the accept loop.
        /// </summary>
        public void StopRoomTalkServer()
        {
            try
            {
	            // Clearing StoreDate means an utterance seen again after a restart gets a fresh
	            // timestamp rather than its first one.
	            StoreDate.Clear();
	            if ( listenSocket != null )
	            {
		            listenSocket.Close();
		            listenSocket = null;
		        }
		        isStarted = false;
            }
            finally { }

			try
			{
				if (RoomTalkClientList != null)
				{
					// Walking backwards because Close can raise CloseSocket, whose handler removes
					// the client from this same list.
					for (int i = RoomTalkClientList.Count - 1; i >= 0; i--)
					{
						RoomTalkClientList[i].Close();				
					}
					RoomTalkClientList.Clear();
				}
			}
			catch { }


			// After this, SendData reaches no client until the server is started again.
			RoomTalkClientList = null;		
        }

        public void SendData( byte[] data )
        {
			lock (syncObject)
			{		
				foreach (RoomTalkClient c in RoomTalkClientList ?? Enumerable.Empty<RoomTalkClient>())
				{
					try
					{
						if (c.IsPrivate == false)
						{						
							c?.SendData(data);
						}
					}
					catch { }
				}
			}
        }

	    /// <summary>
	    /// One utteranceIdentifier keeps the timestamp of its first message, so every later part of
	    /// the same utterance carries the same time to all clients.
	    /// </summary>
	    public void SendData(Dictionary<string, object> command)
	    {
		    try
		    {
			    // Monitor.Enter is inside the try, so if it throws before the lock is taken, the
			    // finally calls Exit on a lock that is not held and throws
			    // SynchronizationLockException.
			    Monitor.Enter(syncObject);
			    // Only commands that hold an utteranceIdentifier get stamped. It must be a string, or
			    // the cast throws and nothing is sent.
			    if (command.ContainsKey("utteranceIdentifier"))
			    {
				    if (!StoreDate.ContainsKey((string) command["utteranceIdentifier"]))
				    {
					    command["timestamp"] = RoomTalkOperator.ConvertToUnixTimestamp(DateTime.Now);
					    lock (StoreDate)
					    {
						    StoreDate[(string) command["utteranceIdentifier"]] = command["timestamp"];
					    }
				    }
				    else
				    {
					    command["timestamp"] = StoreDate[(string) command["utteranceIdentifier"]];
				    }
			    }

			    byte[] encodedCommand = CommandArchiver.archiveCommand(command);

			    foreach (RoomTalkClient c in RoomTalkClientList ?? Enumerable.Empty<RoomTalkClient>())
			    {
				    try
				    {
					    if (c.IsPrivate == false)
					    {
						    try
						    {
							    c?.SendData(encodedCommand);
						    }
						    catch { }
					    }
				    }
				    catch
				    {
				    }
			    }
		    }
		    finally
		    {
			    Monitor.Exit(syncObject);
			}
	    }

	    // Callback for accepting new client connections
	    private static void AcceptCallback(IAsyncResult ar)
	    {
		    // The server instance travels as AsyncState because this callback is static and shared
		    // by every BeginAccept.
		    RoomTalkServer server = (RoomTalkServer) ar.AsyncState;
		    
		    // Accept client connection
		    Socket clientSocket = null;
		    try
		    {
			    clientSocket = server.listenSocket?.EndAccept(ar);
			    if (clientSocket != null)
			    {
				    server.AcceptCallback(clientSocket);
			    }
		    }
		    catch (Exception)
		    {
			    // An accept error ends the loop for good, since BeginAccept below is not reached
			    // and nothing restarts it. A client whose setup fails is closed, and the loop goes on.
			    if (clientSocket == null)
			    {
				    return;
			    }
			    clientSocket.Close();
		    }

		    // Continue accepting new connections
		    try
		    {
			    // The next BeginAccept is only issued after the current client is fully set up, so
			    // connections are accepted one at a time.
			    server.listenSocket?.BeginAccept(AcceptCallback, server);
		    }
		    catch (Exception)
		    {
		    }
	    }

	    // Accept a new client connection
	    private void AcceptCallback(Socket clientSocket)
	    {

		    // Set buffer sizes and timeouts for the client socket
		    clientSocket.SendBufferSize = BUFFER_SIZE;
		    clientSocket.ReceiveBufferSize = BUFFER_SIZE;
		    // Both timeouts are in milliseconds and only affect synchronous Send and Receive calls
		    // on this socket.
		    clientSocket.ReceiveTimeout = 4000;
		    clientSocket.SendTimeout = 4000;
		    clientSocket.Ttl = 128;

		    // Create a new RoomTalkClient and set up event handlers
		    RoomTalkClient newClient = new RoomTalkClient(clientSocket);
		    // Handlers are attached before BeginReceive so that no data or close event can come in
		    // without them.
		    newClient.ReceiveData += ClientReceiveData;
		    newClient.CloseSocket += ClientCloseSocket;

		    // Add the client to the list of connected clients
		    Monitor.Enter(syncObject);
		    // The client is added to the list before it starts receiving, so a reply relayed from
		    // its first message also reaches it.
		    RoomTalkClientList.Add(newClient);
		    Monitor.Exit(syncObject);

		    // Start receiving data from the new client
		    newClient.BeginReceive();

		    // Invoke the client accepted delegate if set
		    AcceptClient?.Invoke(newClient);
	    }

	    // Retrieve a list of network interfaces
	    public static List<string> GetInterfaces()
	    {
		    // Only interfaces that are up and have a non-loopback IPv4 address are listed. An
		    // interface name is added once for each such address, so names can repeat.
		    List<string> adrs = new List<string>();
		    NetworkInterface[] ifs = NetworkInterface.GetAllNetworkInterfaces();
		    foreach (NetworkInterface i in ifs)
		    {
			    if (i.OperationalStatus.Equals(OperationalStatus.Up))
			    {
				    IPInterfaceProperties inet = i.GetIPProperties();
				    foreach (IPAddressInformation inetAdr in inet.UnicastAddresses)
				    {
					    IPAddress a = inetAdr.Address;
					    if (IPAddress.IsLoopback(a) == false && a.AddressFamily == AddressFamily.InterNetwork)
					    {
						    adrs.Add(i.Name);
					    }
				    }
			    }
		    }

		    return adrs;
	    }
		
	    /// <summary>
	    /// Retrieve the IP address of a specified network interface
	    /// </summary>
	    /// <param name="name">The name of the network interface</param>
	    /// <returns>An IPAddress object representing the interface's IP address, or null if not found</returns>
	    public static IPAddress GetIPAddressWithInterface(string name)
	    {
		    var ifs = NetworkInterface.GetAllNetworkInterfaces();
		    foreach (var i in ifs)
		    {
			    if (i.Name.Equals(name) == false)
				    continue;

			    if (i.OperationalStatus.Equals(OperationalStatus.Up))
			    {
				    var inet = i.GetIPProperties();
				    foreach (var inetAdr in inet.UnicastAddresses)
				    {
					    var a = inetAdr.Address;
					    if (IPAddress.IsLoopback(a) == false && a.AddressFamily == AddressFamily.InterNetwork)
					    {
						    // Returns the first matching IPv4 address in the order
						    // UnicastAddresses yields it; null if the name is unknown, the
						    // interface is down, or it has no such address.
						    return a;
					    }
				    }
			    }
		    }

		    return null;
	    }

		// Handle receiving data from a client
		private void ClientReceiveData(RoomTalkClient client, Byte[] data)
        {
            var command = CommandUnarchiver.unarchiveCommand (data);
            string recvStr = JsonConvert.SerializeObject(command);
            Console.WriteLine("Receive :" + recvStr);
			// Message flow: stamp the timestamp, ask ReceiveData whether the message is handled,
			// then relay it to all non-private clients when not handled and not empty.
			bool isSend = true;
			try
			{
				if (command.ContainsKey("utteranceIdentifier"))
				{
					// Reading StoreDate here is outside its lock, and only the write is locked.
					if (!StoreDate.ContainsKey((string)command["utteranceIdentifier"]))
					{
						command["timestamp"] = RoomTalkOperator.ConvertToUnixTimestamp(DateTime.Now);
						lock (StoreDate)
						{
							StoreDate[(string)command["utteranceIdentifier"]] = command["timestamp"];
						}
					}
					else
					{
						command["timestamp"] = StoreDate[(string)command["utteranceIdentifier"]];
					}
				}
				else
				{
					// Messages with no utteranceIdentifier always get the current time.
					command["timestamp"] = RoomTalkOperator.ConvertToUnixTimestamp(DateTime.Now);
				}
			}
			catch (Exception ex)
			{
				// On a failed stamp, such as a non-string identifier, the message is still passed
				// on unchanged.
				;
			}
			if (ReceiveData != null)
			{
				try
				{
					if (ReceiveData(client, command))
					{
						// A true return from ReceiveData means the handler has consumed the
						// message and nothing is relayed.
						isSend = false;
					}
				}
				catch
				{
				}
			}

			if ((isSend == true) && (command.Any()))
			{
				// As in the public SendData, a client whose SendData throws is skipped, and
				// syncObject is released in the finally.
				Monitor.Enter(syncObject);
				try
				{
					string sendStr = JsonConvert.SerializeObject(command);
					Console.WriteLine("Receive -> Send:" + sendStr);


					byte[] encodedCommand = CommandArchiver.archiveCommand(command);
					foreach (RoomTalkClient c in RoomTalkClientList ?? Enumerable.Empty<RoomTalkClient>())
					{
						if (c.IsPrivate == false)
						{
							try
							{
								c?.SendData(encodedCommand);
							}
							catch { }
						}
					}
				}
				finally
				{
					Monitor.Exit(syncObject);
				}
			}
        }

        // Handle closing of client connection
        private void ClientCloseSocket(RoomTalkClient client)
        {
            // Lock and handle closed event
            Monitor.Enter(syncObject);
            // HandleClosed runs while syncObject is held, so a handler that waits on another
            // thread which sends through this server can deadlock.
            HandleClosed?.Invoke(client);

            // Remove the client from the list
            RoomTalkClientList?.Remove(client);
            Monitor.Exit(syncObject);
        }
    }
}
