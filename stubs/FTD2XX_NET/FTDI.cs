// Stand-in for FTDI's D2XX driver wrapper (FTD2XX_NET) and for the USB control panel behind it.
// Neither the driver nor the device can be had here, so a file plays the panel: the environment
// variable FTDI_DEVICE names it. Bytes appended to that file while the device is open are what
// the panel sends; text written to the device is appended to the same name with ".out" added.
// Only the members that LrUsb calls are here.
using System;
using System.IO;

namespace FTD2XX_NET
{
    public class FTDI
    {
        public enum FT_STATUS
        {
            FT_OK,
            FT_DEVICE_NOT_FOUND,
            FT_DEVICE_NOT_OPENED,
            FT_IO_ERROR,
        }

        public class FT_DEVICE_INFO_NODE
        {
            public uint ID;
            public string SerialNumber;
        }

        private string devicePath;
        private long readPosition;

        public bool IsOpen
        {
            get { return devicePath != null; }
        }

        private static string PresentDevice()
        {
            string path = Environment.GetEnvironmentVariable("FTDI_DEVICE");
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                return null;
            return path;
        }

        public FT_STATUS GetNumberOfDevices(ref uint count)
        {
            count = PresentDevice() == null ? 0u : 1u;
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS GetDeviceList(FT_DEVICE_INFO_NODE[] nodes)
        {
            string path = PresentDevice();
            if (path == null)
                return FT_STATUS.FT_DEVICE_NOT_FOUND;
            // Vendor 0403, product 6001: the ID of a single-port FTDI serial adapter.
            nodes[0] = new FT_DEVICE_INFO_NODE { ID = 0x04036001, SerialNumber = Path.GetFileName(path) };
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS OpenByIndex(uint index)
        {
            if (IsOpen)
                return FT_STATUS.FT_DEVICE_NOT_OPENED;
            string path = PresentDevice();
            if (path == null || index != 0)
                return FT_STATUS.FT_DEVICE_NOT_FOUND;
            devicePath = path;
            readPosition = new FileInfo(path).Length;
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS Close()
        {
            if (!IsOpen)
                return FT_STATUS.FT_DEVICE_NOT_OPENED;
            devicePath = null;
            return FT_STATUS.FT_OK;
        }

        /// <summary>
        /// This stub does nothing and returns FT_OK, whereas FTD2XX_NET's Rescan makes the driver
        /// scan the USB bus for devices.
        /// </summary>
        public FT_STATUS Rescan()
        {
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS GetRxBytesAvailable(ref uint available)
        {
            if (!IsOpen)
                return FT_STATUS.FT_DEVICE_NOT_OPENED;
            try
            {
                available = (uint)Math.Max(0, new FileInfo(devicePath).Length - readPosition);
                return FT_STATUS.FT_OK;
            }
            catch (IOException)
            {
                return FT_STATUS.FT_IO_ERROR;
            }
        }

        public FT_STATUS Read(byte[] buffer, uint count, ref uint read)
        {
            if (!IsOpen)
                return FT_STATUS.FT_DEVICE_NOT_OPENED;
            try
            {
                using (FileStream stream = new FileStream(devicePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
                {
                    stream.Position = readPosition;
                    read = (uint)stream.Read(buffer, 0, (int)Math.Min(count, (uint)buffer.Length));
                    readPosition += read;
                }
                return FT_STATUS.FT_OK;
            }
            catch (IOException)
            {
                return FT_STATUS.FT_IO_ERROR;
            }
        }

        public FT_STATUS Write(string text, int count, ref uint written)
        {
            if (!IsOpen)
                return FT_STATUS.FT_DEVICE_NOT_OPENED;
            try
            {
                string data = text.Substring(0, Math.Min(count, text.Length));
                File.AppendAllText(devicePath + ".out", data);
                written = (uint)data.Length;
                return FT_STATUS.FT_OK;
            }
            catch (IOException)
            {
                return FT_STATUS.FT_IO_ERROR;
            }
        }

        /// <summary>
        /// This setter and the three that follow ignore their arguments and only report whether the
        /// device is open. In FTD2XX_NET they apply the settings to the device.
        /// </summary>
        public FT_STATUS SetBaudRate(uint baudRate)
        {
            return OpenStatus();
        }

        public FT_STATUS SetDataCharacteristics(byte dataBits, byte stopBits, byte parity)
        {
            return OpenStatus();
        }

        public FT_STATUS SetFlowControl(ushort flowControl, byte xon, byte xoff)
        {
            return OpenStatus();
        }

        public FT_STATUS SetTimeouts(uint readTimeout, uint writeTimeout)
        {
            return OpenStatus();
        }

        private FT_STATUS OpenStatus()
        {
            return IsOpen ? FT_STATUS.FT_OK : FT_STATUS.FT_DEVICE_NOT_OPENED;
        }
    }
}
