using System;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace LR_USB
{
    /// <summary>
    /// The TcpClient and the wait handles are static, so every LrSocket instance shares one
    /// connection: connecting a second instance replaces the first one's client.
    /// </summary>
    public class LrSocket
    {
        private static TcpClient tcpSocket;

        private static ManualResetEvent connectDone = new ManualResetEvent(false);
        private static ManualResetEvent sendDone = new ManualResetEvent(false);
        private static ManualResetEvent receiveDone = new ManualResetEvent(false);
        private static String response;

        public event EventHandler ReceivedDataEvent;
        public event EventHandler ConnectEvent;
        public event EventHandler<ExceptionReportEventArgs> ExceptionReportEvent;

        private string Host { get; set; }
        private int Port { get; set; }

        public LrSocket(int port, string hostname)
        {
            this.Port = port;
            this.Host = hostname;
        }

        public void Connect()
        {
            connectDone.Reset();
            tcpSocket = new TcpClient();
            tcpSocket.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            tcpSocket.BeginConnect(Host, Port,
                new AsyncCallback(ConnectCallback), tcpSocket.Client);
            // Blocks the caller until the connect callback signals, whether the connect succeeded
            // or failed.
            connectDone.WaitOne();
        }
        private void ConnectCallback(IAsyncResult ar)
        {
            try
            {

                Socket client = (Socket)ar.AsyncState;
                client.EndConnect(ar);
                connectDone.Set();
                // connectDone is set before the event is raised, so the waiting caller can resume
                // while subscribers are still running.
                OnConnectEvent(null);
            }
            catch (Exception e)
            {
                OnExceptionReport(e, "Fehler beim Verbindungsaufbau");
                connectDone.Set();
            }
        }

        protected virtual void OnConnectEvent(EventArgs e)
        {
            ConnectEvent?.Invoke(this, e);
        }


        public void Disconnect()
        {
            try
            {
                // Disconnect(true) allows the socket to be reused, but it is closed and dropped
                // right after, so Connect builds a new client.
                tcpSocket.Client.Disconnect(true);
                tcpSocket.Client.Close();
                tcpSocket.Close();
                tcpSocket = null;

            }
            catch (Exception e)
            {
                OnExceptionReport(e, "Fehler beim Disconnect mit Lightroom mit Port " + Port);
                // A socket that was never connected or already dropped is still closed and let go.
                tcpSocket?.Close();
                tcpSocket = null;
            }
        }

        public void WriteLine(string cmd)
        {
            // The plugin reads newline-terminated commands, so each command is sent as one line.
            Send(cmd + "\n");
        }

        private void Send(String data)
        {
            // Convert the string data to byte data using ASCII encoding.  
            if (IsConnected)
            {

                byte[] byteData = Encoding.ASCII.GetBytes(data);

                // Begin sending the data to the remote device.  
                tcpSocket.Client.BeginSend(byteData, 0, byteData.Length, SocketFlags.None,
                            new AsyncCallback(SendCallback), tcpSocket.Client);
            }

        }
        private void SendCallback(IAsyncResult ar)
        {
            try
            {
                // Retrieve the socket from the state object.  
                Socket handler = (Socket)ar.AsyncState;

                // Complete sending the data to the remote device.  
                int bytesSent = handler.EndSend(ar);
                // Whether every byte of the command was sent is only logged; a partial send is not
                // retried.
                Console.WriteLine("Sent {0} bytes to server.", bytesSent);

                // Signal that all bytes have been sent.  
                sendDone.Set();
            }
            catch (Exception e)
            {
                OnExceptionReport(e, "Fehler beim Senden");
            }
        }

        public void Receive()
        {
            try
            {
                StateObject so = new StateObject();
                so.workSocket = tcpSocket.Client;
                tcpSocket.Client.BeginReceive(so.buffer, 0, StateObject.BufferSize, 0,
                        new AsyncCallback(ReceiveCallback), so);

            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                OnExceptionReport(e, "Fehler beim Empfangen");
            }
        }
        private void ReceiveCallback(IAsyncResult ar)
        {
            try
            {
                StateObject so = (StateObject)ar.AsyncState;
                Socket s = so.workSocket;
                int read = s.EndReceive(ar);

                // Each chunk is appended and passed to ReceivedDataEvent, and the next receive is
                // started at once; a read of 0 means the peer closed the connection and ends the loop.
                if (read > 0)
                {

                    string chunk = Encoding.ASCII.GetString(so.buffer, 0, read);
                    so.sb.Append(chunk);
                    ReceivedDataEvent?.Invoke(this, new receivedLrDataEventArgs() { data = chunk });
                    s.BeginReceive(so.buffer, 0, StateObject.BufferSize, 0, new AsyncCallback(ReceiveCallback), so);

                    Console.WriteLine(so.sb.ToString());
                }
                else
                {
                    // Only text longer than one character is kept as a response, and response is
                    // cleared straight after the log, so it holds no value outside this method.
                    if (so.sb.Length > 1)
                    {
                        response = so.sb.ToString();
                        Console.WriteLine(response);

                    }
                    receiveDone.Set();
                    response = String.Empty;
                }

            }
            catch (Exception e)
            {
                OnExceptionReport(e, "Fehler beim Empfangen");
            }
        }

        public bool IsConnected
        {
            get
            {
                try
                {
                    if (tcpSocket != null && tcpSocket.Client != null && tcpSocket.Client.Connected)
                    {
                        /* pear to the documentation on Poll:
                         * When passing SelectMode.SelectRead as a parameter to the Poll method it will return 
                         * -either- true if Socket.Listen(Int32) has been called and a connection is pending;
                         * -or- true if data is available for reading; 
                         * -or- true if the connection has been closed, reset, or terminated; 
                         * otherwise, returns false
                         */

                        // Detect if client disconnected
                        if (tcpSocket.Client.Poll(0, SelectMode.SelectRead))
                        {
                            // Poll reads as ready on a closed connection too; a zero-byte Peek
                            // tells closure apart from pending data without taking that data out
                            // of the stream.
                            byte[] buff = new byte[1];
                            if (tcpSocket.Client.Receive(buff, SocketFlags.Peek) == 0)
                            {
                                // Client disconnected
                                return false;
                            }
                            else
                            {
                                return true;
                            }
                        }

                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                catch
                {
                    // Any failure while checking, such as a disposed socket, counts as not
                    // connected.
                    return false;
                }
            }
        }

        private void OnExceptionReport(Exception exception, string ownMessage)
        {
            ExceptionReportEvent?.Invoke(this, new ExceptionReportEventArgs(exception, ownMessage));
        }
    }


    public class StateObject
    {
        // Client socket.  
        public Socket workSocket = null;
        // Size of receive buffer.  
        public const int BufferSize = 256;
        // Receive buffer.  
        public byte[] buffer = new byte[BufferSize];
        // Received data string.  
        public StringBuilder sb = new StringBuilder();
    }

    public class receivedLrDataEventArgs : EventArgs
    {
        public string data { get; set; }

    }

    public class ExceptionReportEventArgs : EventArgs
    {
         public Exception Exception { get; private set; }
         public string CustormErrorMessage { get; private set; }

         public ExceptionReportEventArgs(Exception exception, string customErrorMessage)
         {
            this.Exception = exception;
            this.CustormErrorMessage = customErrorMessage;
         }
    }
}
