/*
 * Wraps an FTDI USB serial device so the rest of the program can send strings and get back whole
 * NUL-terminated commands. Connect opens the device at index 0, applies the static line settings
 * and starts a WinForms timer. Each tick reads all pending bytes, adds them to a buffer shared
 * across ticks, splits the buffer into commands and raises ReceivedDataEvent with them. Write and
 * the polling depend on Connect having opened the device, and Disconnect stops the timer before
 * closing it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using FTD2XX_NET;

namespace LR_USB
{
    class LrUsb
    {
        /// <summary>
        /// The settings are static, so every instance shares them, and only Connect reads them
        /// through Write_settings. A change made while connected takes effect at the next Connect.
        /// </summary>
        public static uint Readtimeout = 5000, Writetimeout = 0;
        public static int pollingtime = 10;
        public static uint Baudrate = 115200;
        public static byte Databits = 8;
        public static UInt16 FlowControl = 0;
        public static byte Parity = 0;
        public static byte Stopbits = 0;
        /// <summary>
        /// Holds text that arrived without its NUL terminator yet, so a command split across two
        /// ticks can be joined on the next read.
        /// </summary>
        private string receivedData;

        FTDI serialusb;
        private Timer pollingTimer = new Timer();
        public event EventHandler ReceivedDataEvent;
        /// <summary>
        /// Keeps the status of the last driver call that stored one, so a "No Connection" message
        /// can show the status of an earlier operation.
        /// </summary>
        private FTDI.FT_STATUS ftStatus = FTDI.FT_STATUS.FT_OK;

        public LrUsb()
        {
            //Initial Serial Interface
            serialusb = new FTDI();
        }
        /// <summary>
        /// Found and Return a list with available port names
        /// </summary>
        /// <remarks>Return empty list if no one port found</remarks>
        public List<string> getConnectedDevices()
        {
            List<string> list = new List<string>();
            uint n_dev = 0;

            serialusb.GetNumberOfDevices(ref n_dev);

            if (n_dev == 0)
            {
                return list;
            }

            FTDI.FT_DEVICE_INFO_NODE[] node = new FTDI.FT_DEVICE_INFO_NODE[n_dev];
            serialusb.GetDeviceList(node);

            for (int i = 0; i < n_dev; i++)
            {
                // Each entry has the form ID-SerialNumber, with the ID written as a decimal
                // number.
                list.Add(node[i].ID + "-" + node[i].SerialNumber);
            }

            return list;

        }
        /// <summary>
        /// Open Connection to COM port
        /// </summary>
        public void Connect()
        {
            // This always opens index 0, whatever getConnectedDevices listed.
            ftStatus = serialusb.OpenByIndex(0);
            if (serialusb.IsOpen && ftStatus == FTDI.FT_STATUS.FT_OK)
            {
                // Line settings are written before polling starts, so no bytes are read with the
                // wrong parameters. A setting that fails closes the device again, so it can be reopened.
                try
                {
                    Write_settings();
                }
                catch
                {
                    serialusb.Close();
                    throw;
                }
                //initial TimmerEvent
                pollingTimer = new Timer();
                pollingTimer.Interval = pollingtime;
                pollingTimer.Tick += PollingTimer_Tick;
                pollingTimer.Start();
                //initial string-buffer
                receivedData = string.Empty;
            }
            else
            {
                throw (new Exception("No Connection with Board (error " + ftStatus + ")"));
            }
        }
        /// <summary>
        /// Close Connection to COM-Port
        /// </summary>
        public void Disconnect()
        {
            // The timer is stopped and the buffer cleared before the open check, so both happen
            // even when the method then throws.
            pollingTimer.Enabled = false;
            pollingTimer.Stop();
            pollingTimer.Tick -= PollingTimer_Tick;
            pollingTimer.Dispose();
            receivedData = string.Empty;
            if (serialusb.IsOpen)
            {
                ftStatus = serialusb.Close();
                if (ftStatus != FTDI.FT_STATUS.FT_OK)
                    throw (new Exception("Error while closing (error " + ftStatus + ")"));
            }
            else
            {
                throw (new Exception("No Connection with Board (error " + ftStatus + ")"));
            }
        }
        public bool isConnected()
        {
            //check for connection
            if (serialusb.IsOpen)
                return true;
            else
                return false;
        }
        /// <summary>
        /// Reopens device index 0 without writing the line settings again and without touching the
        /// polling timer.
        /// </summary>
        public void Reload()
        {
            serialusb.Rescan();
            serialusb.Close();
            serialusb.OpenByIndex(0);
        }

        /// <summary>
        /// Every failure is caught and printed to the console, so an exception never leaves the
        /// Tick handler and the timer keeps firing.
        /// </summary>
        private void PollingTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                if (serialusb.IsOpen)
                {
                    UInt32 rxbytenum = 0;
                    UInt32 bytesread = 0;

                    ftStatus = serialusb.GetRxBytesAvailable(ref rxbytenum);
                    if (ftStatus == FTDI.FT_STATUS.FT_OK)
                    {
                        if (rxbytenum != 0)
                        {
                            // The buffer is sized to the count the driver reported, and the whole
                            // array is passed on to be parsed.
                            byte[] data = new byte[rxbytenum];
                            serialusb.Read(data, rxbytenum, ref bytesread);

                            if (bytesread != 0)
                            {
                                List<string> commandslist = process_receivedData(data);
                                //raise event
                                if (commandslist.Count > 0)
                                {
                                    receivedFTDIDataEventArgs args = new receivedFTDIDataEventArgs();
                                    args.cmds = commandslist;
                                    OnDataReceivedEvent(args);
                                }
                            }
                        }
                    }
                    else
                    {
                        throw (new Exception("Error while reading FTDI (error " + ftStatus + ")"));
                    }
                    
                }
                else
                {
                    throw (new Exception("No Connection with Board (error " + ftStatus + ")"));
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }
        /// <summary>
        /// Split received data to commands
        /// </summary>
        public List<string> process_receivedData(byte[] newdata)
        {
            foreach (byte dat in newdata)
            {
                receivedData += Convert.ToChar(dat).ToString();
            }

            List<string> datalist = Regex.Split(receivedData, @"(\0)").ToList();
            List<string> commands = new List<string>();
            bool restKept = false;

            for (int i = 0; i < datalist.Count; i++)
            {
                // This skips the "\0" delimiters themselves and the empty strings that appear
                // between adjacent NULs or at the ends.
                if (datalist[i] == string.Empty || datalist[i][0] == 0)
                    continue;

                string tempdata = datalist[i].TrimEnd('\n', '\0');
                string nextdata = string.Empty;

                if ((i + 1) < datalist.Count())
                    nextdata = datalist[i + 1];

                if (nextdata == "\0")
                {
                    commands.Add(tempdata);                                     
                }
                else
                {
                    // The unfinished tail is kept untrimmed. Nothing after it is parsed, because
                    // the split has no more delimiters beyond this point.
                    receivedData = datalist[i];
                    restKept = true;
                    break;
                }
            }

            // This clears the buffer when every part ended in NUL, so old text is not parsed a
            // second time.
            if (!restKept)
                receivedData = string.Empty;

            return commands;
        }

        protected virtual void OnDataReceivedEvent(EventArgs e)
        {
            ReceivedDataEvent?.Invoke(this, e);
        }

        /// <summary>
        /// Lets callers send their own commands to subscribers through the same event path that
        /// polling uses.
        /// </summary>
        public void raiseManualEvent_OnDataReceived(receivedFTDIDataEventArgs args)
        {
            OnDataReceivedEvent(args);
        }

        public void Write(string dataToSend)
        {
            if (serialusb.IsOpen)
            {
                UInt32 bytesWritten = 0;

                // The byte count passed here is the string's length.
                ftStatus = serialusb.Write(dataToSend, dataToSend.Length, ref bytesWritten);
                if (ftStatus != FTDI.FT_STATUS.FT_OK)
                    throw (new Exception("Failed to write data (error " + ftStatus + ")"));
            }
            else
            {
                throw (new Exception("No Connection with Board (error " + ftStatus + ")"));
            }
        }

        /// <summary>
        /// The settings are applied in a fixed order, and the first failure throws. Connect catches
        /// that and closes the device.
        /// </summary>
        private void Write_settings()
        {
            if (serialusb.IsOpen)
            {
                ftStatus = serialusb.SetBaudRate(Baudrate);
                if (ftStatus != FTDI.FT_STATUS.FT_OK)
                    throw (new Exception("Failed to set Baud rate (error: " + ftStatus + ")"));
                ftStatus = serialusb.SetDataCharacteristics(Databits, Stopbits, Parity);
                if (ftStatus != FTDI.FT_STATUS.FT_OK)
                    throw (new Exception("Failed to set data characteristics (error " + ftStatus + ")"));
                // The two zero arguments are the XON and XOFF characters.
                ftStatus = serialusb.SetFlowControl(FlowControl, 0, 0);
                if (ftStatus != FTDI.FT_STATUS.FT_OK)
                    throw (new Exception("Failed to set flow control (error " + ftStatus + ")"));
                ftStatus = serialusb.SetTimeouts(Readtimeout, Writetimeout);
                if (ftStatus != FTDI.FT_STATUS.FT_OK)
                    throw (new Exception("Failed to set timeouts (error " + ftStatus + ")"));
            }
            else
            {
                throw (new Exception("No Connection with Board (error " + ftStatus + ")"));
            }
        }
    }
}
