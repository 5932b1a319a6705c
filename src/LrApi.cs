/*
 * Exposes one LrSocket, aimed at port 4242 on Localhost, behind Connect, Send, isConnected and
 * Disconnect, each of which calls through to it. The socket's connect notice passes straight on
 * through ConnectEvent, and its error reports come back out as AysncCommunicationErrorEvent with
 * this object as sender.
 */
using System;

namespace LR_USB
{
    public class LrApi
    {
        /// <summary>
        /// Static, so every LrApi instance connects to the same port.
        /// </summary>
        private static int Port_send = 4242;

        public event EventHandler<ExceptionReportEventArgs> AysncCommunicationErrorEvent;
        public event EventHandler ConnectEvent;

        public LrSocket send_sock;
        public LrSocket receive_sock;
        
        public LrApi()
        {
            send_sock = new LrSocket(Port_send, "Localhost");
            send_sock.ExceptionReportEvent += LrSocket_ExceptionReportEvent;
            send_sock.ConnectEvent += Send_sock_ConnectEvent;
        }

        private void Send_sock_ConnectEvent(object sender, EventArgs e)
        {
            // Hands the socket's sender through, so handlers see the LrSocket rather than this
            // LrApi.
            ConnectEvent?.Invoke(sender, e);
            
        }

        private void LrSocket_ExceptionReportEvent(object sender, ExceptionReportEventArgs e)
        {
            OnAysncCommunicationErrorEvent(e);
        }

        protected virtual void OnAysncCommunicationErrorEvent(ExceptionReportEventArgs e)
        {
            AysncCommunicationErrorEvent?.Invoke(this, e);
        }

        public void Connect()
        {
            // Disconnect detaches the error handler, so it is attached again here, once.
            send_sock.ExceptionReportEvent -= LrSocket_ExceptionReportEvent;
            send_sock.ExceptionReportEvent += LrSocket_ExceptionReportEvent;
            send_sock.Connect();
        }
        public bool isConnected()
        {
            return send_sock.IsConnected;
        }

        public void Send(string data)
        {
            // LrSocket.WriteLine appends a newline, and nothing is sent unless the socket reports
            // itself connected.
            send_sock.WriteLine(data);
        }

        public void Disconnect()
        {
            send_sock.Disconnect();
            send_sock.ExceptionReportEvent -= LrSocket_ExceptionReportEvent;
        }
    }
}
