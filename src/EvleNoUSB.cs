using System;
using System.IO;

namespace USBHandleKeyBoard
{
    /// <summary>
    /// 功能：打开USB键盘设备，读取设备的报告 (the device's hidraw node, read as a file)
    /// </summary>
    public static class EvleNoUSB
    {
        /// <summary>
        /// Opens the device node for reading
        /// </summary>
        /// <param name="path">the device node, e.g. /dev/hidraw0</param>
        /// <returns>the open device, or null where it can't be opened</returns>
        public static FileStream OpenUSB(string path)
        {
            try
            {
                // A buffer size of 1 leaves each report to its own read of the node.
                return new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Reads one report of dwBytesToRead bytes into lpByte
        /// </summary>
        /// <param name="p">the open device</param>
        /// <param name="lpByte">the buffer for the report</param>
        /// <param name="dwBytesToRead">the report's length</param>
        /// <param name="lpNumberOfBytesRead">the number of bytes read</param>
        /// <returns>true only when a whole report was read</returns>
        public static bool ReadUSB(FileStream p, byte[] lpByte, int dwBytesToRead, ref int lpNumberOfBytesRead)
        {
            lpNumberOfBytesRead = 0;
            if (p == null || !p.CanRead)
                return false;
            try
            {
                lpNumberOfBytesRead = p.Read(lpByte, 0, dwBytesToRead);
            }
            catch (Exception)
            {
                return false;
            }
            return lpNumberOfBytesRead == dwBytesToRead;
        }
    }
}
