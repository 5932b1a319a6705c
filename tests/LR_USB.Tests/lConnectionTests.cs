/*
 * Drives the lConnection form through its buttons, found by control name, against loopback
 * listeners on port 4242 and against the file that the FTDI stub treats as the panel. xUnit makes
 * a new instance for each test, so every test shows a fresh form, and Dispose closes every form
 * still open. Each test presses the plugin connect button before sending, receiving or reading the
 * panel.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace LR_USB.Tests
{
    [Collection("Sockets and forms")]
    public class lConnectionTests : IDisposable
    {
        private readonly lConnection form = new lConnection();

        public lConnectionTests()
        {
            form.Show();
        }

        private Control Find(string name)
        {
            // Searches nested controls too. Single fails the test if the name is missing or
            // repeated.
            return form.Controls.Find(name, true).Single();
        }

        private void Click(string name)
        {
            ((Button)Find(name)).PerformClick();
        }

        [Fact]
        public void Simulate_sends_the_mapped_sample_codes_to_the_plugin()
        {
            using (PluginListener plugin = new PluginListener())
            {
                Click("bConnectLR");
                // The three expected lines are what Aa02bC22TA01 maps to.
                Click("button3");

                Assert.True(PluginListener.WaitUntil(() => plugin.Lines.Count == 3));
                Assert.Equal(new[] { "Contrast-:2", "Shadows+:22", "Contrast0:0" }, plugin.Lines);
            }
        }

        [Fact]
        public void Simulate_sends_the_good_codes_when_others_fail()
        {
            using (PluginListener plugin = new PluginListener())
            {
                Click("bConnectLR");
                // Aa0 on its own line cannot decode, and tA01 asks for an fn meaning that button 1
                // lacks. The other two chunks must still be sent, and the label ends on the fn
                // error.
                Find("richTextBox1").Text = "Aa0\nAa02tA01TA01";
                Click("button3");

                Assert.True(PluginListener.WaitUntil(() => plugin.Lines.Count == 2));
                Assert.Equal(new[] { "Contrast-:2", "Contrast0:0" }, plugin.Lines);
                Assert.StartsWith("FN Mode not defined", Find("lStateLR").Text);
            }
        }

        [Fact]
        public void Send_sends_the_command_box_text()
        {
            using (PluginListener plugin = new PluginListener())
            {
                Click("bConnectLR");
                Find("tBCmd").Text = "Pick:0";
                Click("bSendLR");

                Assert.True(PluginListener.WaitUntil(() => plugin.Lines.Contains("Pick:0")));
            }
        }

        [Fact]
        public void Receive_prints_what_the_plugin_sends_back()
        {
            TcpListener plugin = new TcpListener(IPAddress.Loopback, 4242);
            plugin.Start();
            StringWriter console = new StringWriter();
            TextWriter original = Console.Out;
            // Receive prints what it reads to standard output, so the console is captured and
            // restored in finally.
            Console.SetOut(console);
            try
            {
                Click("bConnectLR");
                using (TcpClient client = plugin.AcceptTcpClient())
                {
                    // The 7 bytes are Pick:0 and its newline. They are written before Receive is
                    // clicked, so there is data to read.
                    client.GetStream().Write(Encoding.ASCII.GetBytes("Pick:0\n"), 0, 7);
                    Click("bReceiveLR");

                    Assert.True(PluginListener.WaitUntil(() => console.ToString().Contains("Pick:0")));
                }
            }
            finally
            {
                Console.SetOut(original);
                plugin.Stop();
            }
        }

        [Fact]
        public void Disconnect_shows_disconnected()
        {
            using (new PluginListener())
            {
                Click("bConnectLR");
                // The label is checked straight after the click, so Connect must set it before it
                // returns.
                Assert.Equal("Connceted", Find("lConnectionLR").Text);
                Click("bDisconnectLR");

                Assert.Equal("Disconnected", Find("lConnectionLR").Text);
            }
        }

        [Fact]
        public void Connect_with_nothing_listening_ends_with_a_connection_error()
        {
            Click("bConnectLR");

            // Nothing listens on 4242 here, so the label changes only once the failed attempt is
            // reported.
            Assert.True(PluginListener.WaitUntil(() => Find("lConnectionLR").Text == "Conncetion Error"));
            Assert.StartsWith("Fehler beim Verbindungsaufbau", Find("lStateLR").Text);
        }

        [Fact]
        public void Panel_bytes_reach_the_plugin_until_the_hardware_disconnect()
        {
            string device = Path.GetTempFileName();
            try
            {
                // With the variable unset, the stub reports zero devices.
                Environment.SetEnvironmentVariable("FTDI_DEVICE", null);
                Click("bUSBSearch");
                Assert.Equal("no device found", Find("lUSBState").Text);

                Environment.SetEnvironmentVariable("FTDI_DEVICE", device);
                using (PluginListener plugin = new PluginListener())
                {
                    Click("bConnectLR");
                    Click("bUSBSearch");
                    Assert.Equal("Connected", Find("lUSBState").Text);

                    // The stub reads only bytes appended after it opened the file. FZ01 with its
                    // NUL maps to Exposure+:1.
                    File.AppendAllText(device, "FZ01\0");
                    Assert.True(PluginListener.WaitUntil(() => plugin.Lines.Contains("Exposure+:1")));

                    Click("bUSBDisconnect");
                    File.AppendAllText(device, "FZ02\0");
                    // A false result is required: after the disconnect, the appended chunk must
                    // not reach the plugin within the five-second wait.
                    Assert.False(PluginListener.WaitUntil(() => plugin.Lines.Contains("Exposure+:2")));
                    // The device was closed, so it opens again.
                    Click("bUSBSearch");
                    Assert.Equal("Connected", Find("lUSBState").Text);
                    Click("bUSBDisconnect");
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("FTDI_DEVICE", null);
                File.Delete(device);
            }
        }

        public void Dispose()
        {
            // The forms are copied to a list first, because disposing a form removes it from
            // OpenForms during the loop.
            foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
                open.Dispose();
        }
    }
}
