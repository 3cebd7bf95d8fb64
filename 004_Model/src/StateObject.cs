using System.Text;
using System.Net.Sockets;

namespace Model
{
    /// <summary>
    /// Holds the state of one asynchronous socket read. Bytes received into buffer are appended to
    /// sb until the message is complete.
    /// </summary>
    public class StateObject
    {
        // Size of receive buffer.
        public const int BufferSize = 768;
        // Receive buffer.
        public byte[] buffer = new byte[BufferSize];
        // Received data string.
        public StringBuilder sb = new StringBuilder();
        // Client socket.
        public Socket workSocket = null;
    }
}
