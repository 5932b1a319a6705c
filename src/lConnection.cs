/*
 * A Windows Forms window that bridges a USB device and a TCP socket: command strings raised by
 * LrUsb through ReceivedDataEvent are encoded into LrPhysicalCommand objects, mapped to strings by
 * LrMapCommand and written line by line to LrSocket. Buttons search for and connect the USB
 * device, connect, disconnect, send and receive on the socket, preview the mapping of the text
 * box, and replay the text box lines through the same receive path as if they came from USB. The
 * connectingLR flag is shared between the socket connect click and the socket exception handler,
 * so an error reported during Connect also marks the connection label as failed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace LR_USB
{
    public class lConnection : Form
    {
        private Button bUSBSearch;
        private Button bUSBConnect;
        private Label lUSBState;
        private GroupBox groupBox1;
        private Button button1;
        private RichTextBox richTextBox1;
        private GroupBox groupBox2;
        private TextBox tBCmd;
        private Label lStateLR;
        private Label lConnectionLR;
        private Button bReceiveLR;
        private Button bSendLR;
        private Button bDisconnectLR;
        private Button bConnectLR;
        private Button button2;
        private Button button3;
        private Button bUSBDisconnect;
        private Timer timer1;
        private ErrorProvider errorProvider1;
        private IContainer components = null;

        LrUsb lrusb = new LrUsb();
        /// <summary>
        /// One socket object is created with the form and reused by every connect, disconnect, send
        /// and receive click.
        /// </summary>
        LrSocket LrSocket = new LrSocket(4242, "Localhost");
        /// <summary>
        /// Set true just before LrSocket.Connect and false after it returns; the exception handler
        /// reads it to tell connect errors from later ones.
        /// </summary>
        bool connectingLR = false;
        public lConnection()
        {
            InitializeComponent();
            lrusb.ReceivedDataEvent += Lrusb_receivedDataEvent;
            this.LrSocket.ExceptionReportEvent += LrSocket_ExceptionReportEvent;
            richTextBox1.Text = "Aa02" + Environment.NewLine + "bC22" + Environment.NewLine + "TA01";

            // Every construction of this form also opens a separate MainForm window.
            MainForm newMainForm = new MainForm();
            newMainForm.Show();
        }

        private void Lrusb_receivedDataEvent(object sender, EventArgs e)
        {
            // The cast assumes the event always carries receivedFTDIDataEventArgs; any other
            // EventArgs type throws InvalidCastException here.
            receivedFTDIDataEventArgs args = (receivedFTDIDataEventArgs)e;
            foreach (string cmd in args.cmds)
            {
                // This outer try catches failures of Encode itself, so the next command in
                // args.cmds is still processed.
                try
                {
                    // Each command is mapped on its own, so one that fails does not stop the rest.
                    foreach (LrPhysicalCommand physical in LrPhysicalCommand.Encode(cmd))
                    {
                        try
                        {
                            string mapped = LrMapCommand.mapPhsyicalCommand(physical);
                            // An empty mapping result means nothing is sent for that physical
                            // command.
                            if (mapped != string.Empty)
                                this.LrSocket.WriteLine(mapped);
                        }
                        catch (Exception es)
                        {
                            // Each error overwrites the label, so only the most recent message
                            // stays visible.
                            lStateLR.Text = es.Message;
                        }
                    }
                }
                catch (Exception es)
                {
                    lStateLR.Text = es.Message;
                }
            }
        }

        private void LrSocket_ExceptionReportEvent(object sender, ExceptionReportEventArgs e)
        {
            // Comes on a socket thread; a connect error comes while the UI thread waits inside
            // Connect, so the labels are changed through BeginInvoke once the click has returned.
            bool connectFailed = connectingLR;
            // connectFailed is captured before queuing, so the delegate uses the flag's value at
            // the time of the report, not after the click resets it.
            BeginInvoke(new Action(() =>
            {
                if (connectFailed)
                {
                    lConnectionLR.Text = "Conncetion Error";
                    lConnectionLR.BackColor = Color.LightPink;
                }
                lStateLR.Text = e.CustormErrorMessage + ": " + e.Exception.Message;
            }));
        }

        private void bUSBSearch_Click(object sender, EventArgs e)
        {
            try
            {
                List<string> results = lrusb.getConnectedDevices();
                // With zero devices the Connect button is disabled; it is enabled again on any
                // later search that finds one or more.
                if (results.Count == 0)
                {
                    bUSBConnect.Enabled = false;
                    lUSBState.Text = "no device found";
                }
                else
                {
                    bUSBConnect.Enabled = true;
                    if (results.Count == 1)
                    {
                        lUSBState.Text = "one device found";
                        // Exactly one device connects at once; with several, the user must press
                        // Connect, which also goes through connectwithfirst.
                        connectwithfirst();
                    }
                    if (results.Count > 1)
                    {
                        lUSBState.Text = "found multiple devices, I select the fist";
                    }
                }
            }
            catch (Exception es)
            {
                // Any failure during enumeration is shown and reloads the USB layer; the button
                // state is left unchanged.
                lUSBState.Text = es.Message;
                lrusb.Reload();
            }

        }

        private void bUSBConnect_Click(object sender, EventArgs e)
        {
            connectwithfirst();
        }
        /// <summary>
        /// Shared by the search and connect buttons; errors are shown with the full exception text
        /// instead of being rethrown.
        /// </summary>
        public void connectwithfirst()
        {
            try
            {
                lrusb.Connect();
                lUSBState.Text = "Connected";
            }
            catch (Exception es)
            {
                lUSBState.Text = "connection error " + es.ToString();
            }

        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Removing "\n" joins the lines into one string before encoding, for example
            // "Aa02\nbC22" becomes "Aa02bC22"; any "\r" characters are kept.
            List<LrPhysicalCommand> output = LrPhysicalCommand.Encode(richTextBox1.Text.Replace("\n", ""));
            List<string> output2 = LrMapCommand.mapPhsyicalCommand(output);
            richTextBox1.Text = "";
            foreach (string s in output2)
            {
                // Each mapped string gets its own line, so empty mappings show up as blank lines.
                richTextBox1.Text += s + Environment.NewLine;
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            lrusb.Connect();
        }

        private void bUSBDisconnect_Click(object sender, EventArgs e)
        {

            lrusb.Disconnect();
        }

        private void bConnectLR_Click(object sender, EventArgs e)
        {
            
                
                lStateLR.Text = "";
            try { 
                connectingLR = true;
                this.LrSocket.Connect();
                connectingLR = false;
                lConnectionLR.Text = "Connceted";
                lConnectionLR.BackColor = Color.LightGreen;
            }
            catch(Exception es)
            {
                lStateLR.Text = es.ToString();
                lConnectionLR.Text = "Conncetion Error";
                lConnectionLR.BackColor = Color.LightPink;
                // The label is written twice with the same text.
                lStateLR.Text = es.ToString();
            }


        }

        private void bDisconnectLR_Click(object sender, EventArgs e)
        {
            lStateLR.Text = "";
            try
            {
                this.LrSocket.Disconnect();
                lConnectionLR.Text = "Disconnected";
                lConnectionLR.BackColor = Color.LightGray;
            }

            catch (Exception es)
            {
                lConnectionLR.Text = "Disconnection Error";
                lConnectionLR.BackColor = Color.LightPink;
                lStateLR.Text = es.ToString();
                this.LrSocket.Disconnect();
            }
        }

        private void bSendLR_Click(object sender, EventArgs e)
        {
            this.LrSocket.WriteLine(tBCmd.Text);
        }

        private void bReceiveLR_Click(object sender, EventArgs e)
        {
            this.LrSocket.Receive();
        }


        /// <summary>
        /// Cycles through 0 to 9 across timer ticks.
        /// </summary>
        int counter = 0;
        private void button2_Click_1(object sender, EventArgs e)
        {
            // Each tick writes one character to USB, every 5 ms while the timer is enabled.
            timer1.Interval = 5;
            timer1.Enabled = true;
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                // Adding the counter to 48 yields the digits '0' to '9'; counter 3 sends "3".
                lrusb.Write(((char)(48 + counter)).ToString());
                counter++;
                if (counter == 10) counter = 0;
            }
            catch { lUSBState.Text = "USB Interrupt error"; }
        }

        private void button3_Click(object sender, EventArgs e)
        {
            string input = richTextBox1.Text;
            // Splitting on '\n' keeps any "\r" and produces an empty final entry when the text
            // ends with a newline; both are passed on as commands.
            List<string> result = input.Split('\n').ToList();
            receivedFTDIDataEventArgs e_app = new receivedFTDIDataEventArgs();
            e_app.cmds = result;
            // Raises the same event as real USB data, so Lrusb_receivedDataEvent maps the lines
            // and writes them to the socket.
            lrusb.raiseManualEvent_OnDataReceived(e_app);
        }

        private void lConnection_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Disposes the designer container, which owns timer1 and errorProvider1.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Runs first in the constructor, so the empty text set here for richTextBox1 is then
        /// replaced by the sample commands.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.bUSBSearch = new Button();
            this.bUSBConnect = new Button();
            this.lUSBState = new Label();
            this.groupBox1 = new GroupBox();
            this.button1 = new Button();
            this.richTextBox1 = new RichTextBox();
            this.groupBox2 = new GroupBox();
            this.tBCmd = new TextBox();
            this.lStateLR = new Label();
            this.lConnectionLR = new Label();
            this.bReceiveLR = new Button();
            this.bSendLR = new Button();
            this.bDisconnectLR = new Button();
            this.bConnectLR = new Button();
            this.button2 = new Button();
            this.button3 = new Button();
            this.bUSBDisconnect = new Button();
            this.timer1 = new Timer(this.components);
            this.errorProvider1 = new ErrorProvider(this.components);
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // bUSBSearch
            // 
            this.bUSBSearch.Location = new Point(15, 19);
            this.bUSBSearch.Name = "bUSBSearch";
            this.bUSBSearch.Size = new Size(114, 23);
            this.bUSBSearch.TabIndex = 0;
            this.bUSBSearch.Text = "search devices";
            this.bUSBSearch.UseVisualStyleBackColor = true;
            this.bUSBSearch.Click += new EventHandler(this.bUSBSearch_Click);
            // 
            // bUSBConnect
            // 
            this.bUSBConnect.Location = new Point(15, 48);
            this.bUSBConnect.Name = "bUSBConnect";
            this.bUSBConnect.Size = new Size(114, 23);
            this.bUSBConnect.TabIndex = 2;
            this.bUSBConnect.Text = "Connect";
            this.bUSBConnect.UseVisualStyleBackColor = true;
            this.bUSBConnect.Click += new EventHandler(this.bUSBConnect_Click);
            // 
            // bUSBDisconnect
            // 
            this.bUSBDisconnect.Location = new Point(135, 48);
            this.bUSBDisconnect.Name = "bUSBDisconnect";
            this.bUSBDisconnect.Size = new Size(114, 23);
            this.bUSBDisconnect.TabIndex = 5;
            this.bUSBDisconnect.Text = "Disconnect";
            this.bUSBDisconnect.UseVisualStyleBackColor = true;
            this.bUSBDisconnect.Click += new EventHandler(this.bUSBDisconnect_Click);
            // 
            // lUSBState
            // 
            this.lUSBState.AutoSize = true;
            this.lUSBState.Location = new Point(16, 74);
            this.lUSBState.Name = "lUSBState";
            this.lUSBState.Size = new Size(113, 13);
            this.lUSBState.TabIndex = 3;
            this.lUSBState.Text = "no devices connected";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.bUSBSearch);
            this.groupBox1.Controls.Add(this.lUSBState);
            this.groupBox1.Controls.Add(this.bUSBConnect);
            this.groupBox1.Controls.Add(this.bUSBDisconnect);
            this.groupBox1.Location = new Point(1, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(271, 107);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Hardware";
            // 
            // button1
            // 
            this.button1.Location = new Point(20, 126);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 23);
            this.button1.TabIndex = 6;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // button3
            // 
            this.button3.Location = new Point(101, 126);
            this.button3.Name = "button3";
            this.button3.Size = new Size(75, 23);
            this.button3.TabIndex = 16;
            this.button3.Text = "simulate";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new EventHandler(this.button3_Click);
            // 
            // richTextBox1
            // 
            this.richTextBox1.Location = new Point(20, 153);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.Size = new Size(252, 121);
            this.richTextBox1.TabIndex = 7;
            this.richTextBox1.Text = "";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.tBCmd);
            this.groupBox2.Controls.Add(this.lStateLR);
            this.groupBox2.Controls.Add(this.lConnectionLR);
            this.groupBox2.Controls.Add(this.bReceiveLR);
            this.groupBox2.Controls.Add(this.bSendLR);
            this.groupBox2.Controls.Add(this.bDisconnectLR);
            this.groupBox2.Controls.Add(this.bConnectLR);
            this.groupBox2.Location = new Point(278, 19);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(246, 255);
            this.groupBox2.TabIndex = 8;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "groupBox2";
            // 
            // tBCmd
            // 
            this.tBCmd.Location = new Point(88, 79);
            this.tBCmd.Name = "tBCmd";
            this.tBCmd.Size = new Size(100, 20);
            this.tBCmd.TabIndex = 15;
            // 
            // lStateLR
            // 
            this.lStateLR.AutoSize = true;
            this.lStateLR.Location = new Point(7, 146);
            this.lStateLR.Name = "lStateLR";
            this.lStateLR.Size = new Size(13, 13);
            this.lStateLR.TabIndex = 14;
            this.lStateLR.Text = "..";
            // 
            // lConnectionLR
            // 
            this.lConnectionLR.AutoSize = true;
            this.lConnectionLR.Location = new Point(88, 28);
            this.lConnectionLR.Name = "lConnectionLR";
            this.lConnectionLR.Size = new Size(13, 13);
            this.lConnectionLR.TabIndex = 13;
            this.lConnectionLR.Text = "..";
            // 
            // bReceiveLR
            // 
            this.bReceiveLR.Location = new Point(6, 107);
            this.bReceiveLR.Name = "bReceiveLR";
            this.bReceiveLR.Size = new Size(75, 23);
            this.bReceiveLR.TabIndex = 12;
            this.bReceiveLR.Text = "Receive";
            this.bReceiveLR.UseVisualStyleBackColor = true;
            this.bReceiveLR.Click += new EventHandler(this.bReceiveLR_Click);
            // 
            // bSendLR
            // 
            this.bSendLR.Location = new Point(6, 77);
            this.bSendLR.Name = "bSendLR";
            this.bSendLR.Size = new Size(75, 23);
            this.bSendLR.TabIndex = 11;
            this.bSendLR.Text = "Send";
            this.bSendLR.UseVisualStyleBackColor = true;
            this.bSendLR.Click += new EventHandler(this.bSendLR_Click);
            // 
            // bDisconnectLR
            // 
            this.bDisconnectLR.BackgroundImageLayout = ImageLayout.None;
            this.bDisconnectLR.Location = new Point(6, 48);
            this.bDisconnectLR.Name = "bDisconnectLR";
            this.bDisconnectLR.Size = new Size(75, 23);
            this.bDisconnectLR.TabIndex = 10;
            this.bDisconnectLR.Text = "Disconnect";
            this.bDisconnectLR.UseVisualStyleBackColor = true;
            this.bDisconnectLR.Click += new EventHandler(this.bDisconnectLR_Click);
            // 
            // bConnectLR
            // 
            this.bConnectLR.Location = new Point(6, 19);
            this.bConnectLR.Name = "bConnectLR";
            this.bConnectLR.Size = new Size(75, 23);
            this.bConnectLR.TabIndex = 9;
            this.bConnectLR.Text = "Connect";
            this.bConnectLR.UseVisualStyleBackColor = true;
            this.bConnectLR.Click += new EventHandler(this.bConnectLR_Click);
            // 
            // button2
            // 
            this.button2.Location = new Point(16, 292);
            this.button2.Name = "button2";
            this.button2.Size = new Size(104, 23);
            this.button2.TabIndex = 9;
            this.button2.Text = "Sende Daten";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.button2_Click_1);
            // 
            // timer1
            // 
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // lConnection
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(536, 509);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.richTextBox1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.groupBox1);
            this.Name = "lConnection";
            this.Text = "Form1";
            this.Load += new EventHandler(this.lConnection_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
