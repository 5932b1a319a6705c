/*
 * A small window that connects an LrApi instance to the plugin, sends typed text through it and
 * shows the link state in a label. The constructor builds the controls, then creates the LrApi and
 * subscribes to its connect and error events. The button handlers call LrApi directly on the UI
 * thread, while the two event handlers change the label through the form's message queue.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LR_USB
{
    public class MainForm : Form
    {
        private Button bConnect;
        private Button bDisconnect;
        private TextBox tBSend;
        private Button bSend;
        private Label lState;
        private IContainer components = null;

        LrApi lrApi;
        public MainForm()
        {
            // The controls must exist before the subscriptions, because both event handlers write
            // to lState.
            InitializeComponent();
            lrApi = new LrApi();
            lrApi.ConnectEvent += LrApi_ConnectEvent;
            lrApi.AysncCommunicationErrorEvent += LrApi_AysncCommunicationErrorEvent;
        }

        // Both events come on socket threads; the connect error comes while the UI thread waits
        // inside Connect, so the controls are changed through BeginInvoke.
        private void LrApi_ConnectEvent(object sender, EventArgs e)
        {
            BeginInvoke(new Action(() => lState.Text = "Connected"));
        }

        private void LrApi_AysncCommunicationErrorEvent(object sender, ExceptionReportEventArgs e)
        {
            // The label shows the error event's own message, then the text of the exception it
            // carries.
            BeginInvoke(new Action(() => lState.Text = e.CustormErrorMessage + ": " + e.Exception.Message));
        }

        private void bConnect_Click(object sender, EventArgs e)
        {
            lrApi.Connect();
        }

        private void bDisconnect_Click(object sender, EventArgs e)
        {
            lrApi.Disconnect();
            // Disconnect returns on the UI thread, so the label is set here directly and not
            // through an event.
            lState.Text = "Disconnected";
        }

        private void bSend_Click(object sender, EventArgs e)
        {
            lrApi.Send(tBSend.Text);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.bConnect = new Button();
            this.bDisconnect = new Button();
            this.tBSend = new TextBox();
            this.bSend = new Button();
            this.lState = new Label();
            this.SuspendLayout();
            // 
            // bConnect
            // 
            this.bConnect.Location = new Point(12, 12);
            this.bConnect.Name = "bConnect";
            this.bConnect.Size = new Size(75, 23);
            this.bConnect.TabIndex = 0;
            this.bConnect.Text = "Connect";
            this.bConnect.UseVisualStyleBackColor = true;
            this.bConnect.Click += new EventHandler(this.bConnect_Click);
            // 
            // bDisconnect
            // 
            this.bDisconnect.Location = new Point(93, 12);
            this.bDisconnect.Name = "bDisconnect";
            this.bDisconnect.Size = new Size(75, 23);
            this.bDisconnect.TabIndex = 1;
            this.bDisconnect.Text = "Disconnect";
            this.bDisconnect.UseVisualStyleBackColor = true;
            this.bDisconnect.Click += new EventHandler(this.bDisconnect_Click);
            // 
            // tBSend
            // 
            this.tBSend.Location = new Point(12, 43);
            this.tBSend.Name = "tBSend";
            this.tBSend.Size = new Size(156, 20);
            this.tBSend.TabIndex = 2;
            // 
            // bSend
            // 
            this.bSend.Location = new Point(174, 41);
            this.bSend.Name = "bSend";
            this.bSend.Size = new Size(75, 23);
            this.bSend.TabIndex = 3;
            this.bSend.Text = "Send";
            this.bSend.UseVisualStyleBackColor = true;
            this.bSend.Click += new EventHandler(this.bSend_Click);
            // 
            // lState
            // 
            this.lState.AutoSize = true;
            this.lState.Location = new Point(12, 74);
            this.lState.Name = "lState";
            this.lState.Size = new Size(13, 13);
            this.lState.TabIndex = 4;
            this.lState.Text = "..";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(284, 101);
            this.Controls.Add(this.bConnect);
            this.Controls.Add(this.bDisconnect);
            this.Controls.Add(this.tBSend);
            this.Controls.Add(this.bSend);
            this.Controls.Add(this.lState);
            this.Name = "MainForm";
            this.Text = "MainForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
