using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace LR_USB.Tests
{
    // LrSocket's client is static, LrApi's port is fixed and forms need their messages pumped, so
    // the socket and form tests never run at the same time as each other or as other tests.
    [CollectionDefinition("Sockets and forms", DisableParallelization = true)]
    public class SocketsAndForms
    {
    }

    /// <summary>
    /// Plays the plugin in tests: listens on 127.0.0.1, takes one connection after another and
    /// collects every line it receives.
    /// </summary>
    public sealed class PluginListener : IDisposable
    {
        private readonly TcpListener listener;
        private readonly List<string> lines = new List<string>();
        private TcpClient client;

        public PluginListener()
        {
            listener = new TcpListener(IPAddress.Loopback, 4242);
            listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            listener.Start();
            new Thread(ReadAll) { IsBackground = true }.Start();
        }

        public List<string> Lines
        {
            get { lock (lines) return new List<string>(lines); }
        }

        private void ReadAll()
        {
            try
            {
                while (true)
                {
                    client = listener.AcceptTcpClient();
                    using (StreamReader reader = new StreamReader(client.GetStream()))
                    {
                        string line;
                        while ((line = reader.ReadLine()) != null)
                            lock (lines) lines.Add(line);
                    }
                }
            }
            catch (Exception)
            {
                // The listener or its client was closed by Dispose.
            }
        }

        /// <summary>
        /// Pumps form messages until the condition holds or five seconds have passed.
        /// </summary>
        public static bool WaitUntil(Func<bool> condition)
        {
            DateTime deadline = DateTime.Now.AddSeconds(5);
            while (!condition() && DateTime.Now < deadline)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return condition();
        }

        public void Dispose()
        {
            listener.Stop();
            if (client != null)
                client.Close();
        }
    }
}
