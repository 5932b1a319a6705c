/*
 * Tests LrApi and LrSocket over real loopback sockets. A PluginListener on port 4242 stands in for
 * the plugin, and WaitUntil pumps messages while events arrive from socket threads. The shared
 * collection keeps these tests from running at the same time as the form tests, which use the same
 * port.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace LR_USB.Tests
{
    [Collection("Sockets and forms")]
    public class LrApiTests
    {
        [Fact]
        public void Send_reaches_the_plugin_as_a_line_after_connect()
        {
            using (PluginListener plugin = new PluginListener())
            {
                LrApi api = new LrApi();
                bool connected = false;
                ExceptionReportEventArgs error = null;
                api.ConnectEvent += (s, e) => connected = true;
                api.AysncCommunicationErrorEvent += (s, e) => error = e;

                // Send follows Connect at once, so the line arriving shows the link is usable as
                // soon as Connect returns.
                api.Connect();
                api.Send("Undo:0");

                Assert.True(PluginListener.WaitUntil(() => plugin.Lines.Count == 1));
                Assert.Equal("Undo:0", plugin.Lines[0]);
                // ConnectEvent is raised on another thread, so the test waits for it instead of
                // asserting at once.
                Assert.True(PluginListener.WaitUntil(() => connected));
                Assert.Null(error);
                api.Disconnect();
            }
        }

        [Fact]
        public void Connect_without_a_connect_subscriber_raises_no_error()
        {
            using (new PluginListener())
            {
                LrApi api = new LrApi();
                ExceptionReportEventArgs error = null;
                bool connectDelivered = false;
                api.AysncCommunicationErrorEvent += (s, e) => error = e;
                // Runs after LrApi's own handler, and only when that one did not throw.
                api.send_sock.ConnectEvent += (s, e) => connectDelivered = true;

                api.Connect();

                // Either outcome ends the wait. The assertion then requires that LrApi's own
                // handler coped with an empty ConnectEvent and raised no error.
                Assert.True(PluginListener.WaitUntil(() => connectDelivered || error != null));
                Assert.Null(error);
                api.Disconnect();
            }
        }

        [Fact]
        public void Connect_after_disconnect_reports_its_error_again()
        {
            LrApi api = new LrApi();
            ExceptionReportEventArgs error = null;
            using (new PluginListener())
            {
                // This first Connect succeeds while the listener exists. The error subscriber is
                // added only afterwards, so it sees just the second attempt.
                api.Connect();
                api.Disconnect();
            }
            api.AysncCommunicationErrorEvent += (s, e) => error = e;

            // No listener runs now, so this Connect must fail and report through the event even
            // though this LrApi has connected before.
            api.Connect();

            Assert.True(PluginListener.WaitUntil(() => error != null));
            Assert.Equal("Fehler beim Verbindungsaufbau", error.CustormErrorMessage);
        }
    }

    [Collection("Sockets and forms")]
    public class LrSocketTests
    {
        [Fact]
        public void Connect_after_disconnect_waits_so_a_line_written_at_once_arrives()
        {
            // With a backlog of 0 the first connection, left in the queue, holds the second one back
            // until the queue is emptied and the client tries again, about a second later: a Connect
            // that does not wait returns long before it is connected.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start(0);
            string received = null;
            Thread plugin = new Thread(() =>
            {
                Thread.Sleep(300);
                // After 300 ms the thread accepts the queued first connection and closes it, which
                // frees the queue. The second accept then gets the reconnection.
                listener.AcceptTcpClient().Close();
                using (TcpClient client = listener.AcceptTcpClient())
                    received = new StreamReader(client.GetStream()).ReadLine();
            }) { IsBackground = true };
            try
            {
                LrSocket socket = new LrSocket(((IPEndPoint)listener.LocalEndpoint).Port, "Localhost");
                socket.Connect();
                socket.Disconnect();
                plugin.Start();
                socket.Connect();
                socket.WriteLine("Pick:0");

                // The five-second limit keeps a hung accept from stalling the test.
                Assert.True(plugin.Join(5000));
                Assert.Equal("Pick:0", received);
                socket.Disconnect();
            }
            finally
            {
                listener.Stop();
            }
        }
    }
}
