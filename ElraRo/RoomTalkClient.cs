using System;
using System.Net.Sockets;
using System.Threading;

namespace ElraRo
{
    /// <summary>
    /// One connected TCP socket of the room talk. Each command travels as a 4-byte big-endian
    /// length followed by its bytes, so commands that TCP splits or joins come out whole.
    /// </summary>
    public class RoomTalkClient
    {
        private readonly Socket socket;
        private readonly object sendLock = new object();
        private int closed = 0;

        // A private client gets no relays from the server.
        public bool IsPrivate { get; set; } = false;

        // Raised once for each whole command received.
        public event Action<RoomTalkClient, byte[]> ReceiveData;

        // Raised once, when the peer closes, a receive fails or Close is called.
        public event Action<RoomTalkClient> CloseSocket;

        public RoomTalkClient(Socket socket)
        {
            this.socket = socket;
        }

        // Receives in the background. Asynchronous receives are not cut by the socket's ReceiveTimeout.
        public void BeginReceive()
        {
            Receive(new byte[4], 0, true);
        }

        private void Receive(byte[] buffer, int offset, bool isHeader)
        {
            try
            {
                socket.BeginReceive(buffer, offset, buffer.Length - offset, SocketFlags.None, ar =>
                {
                    int read;
                    try
                    {
                        read = socket.EndReceive(ar);
                    }
                    catch (Exception)
                    {
                        read = 0;
                    }
                    if (read <= 0)
                    {
                        Close();
                        return;
                    }

                    offset += read;
                    if (offset < buffer.Length)
                    {
                        Receive(buffer, offset, isHeader);
                    }
                    else if (isHeader)
                    {
                        int length = (buffer[0] << 24) | (buffer[1] << 16) | (buffer[2] << 8) | buffer[3];
                        Receive(new byte[length], 0, false);
                    }
                    else
                    {
                        ReceiveData?.Invoke(this, buffer);
                        Receive(new byte[4], 0, true);
                    }
                }, null);
            }
            catch (Exception)
            {
                Close();
            }
        }

        public void SendData(byte[] data)
        {
            byte[] packet = new byte[data.Length + 4];
            packet[0] = (byte)(data.Length >> 24);
            packet[1] = (byte)(data.Length >> 16);
            packet[2] = (byte)(data.Length >> 8);
            packet[3] = (byte)data.Length;
            data.CopyTo(packet, 4);
            lock (sendLock)
            {
                socket.Send(packet);
            }
        }

        public void Close()
        {
            if (Interlocked.Exchange(ref closed, 1) != 0)
            {
                return;
            }
            try
            {
                socket.Shutdown(SocketShutdown.Both);
            }
            catch (Exception)
            {
            }
            socket.Close();
            CloseSocket?.Invoke(this);
        }
    }
}
