/*
 * Checks how KeyReadString decodes nine-byte reports into text and a KeyModel, and how EvleNoUSB
 * opens and reads a device. Report builds a report from hex for direct decoding. Device writes
 * reports to a temp file and opens it like a device node, so a text setting spread over several
 * reports can be read back through MainForm's static fields, as the button handler does. Those
 * fields are shared state, and TextOverFurtherReports overwrites MainForm.p.
 */
using System;
using System.Diagnostics;
using System.IO;
using USBHandleKeyBoard_14.ADL;
using USBHandleKeyBoard_14.Model;
using Xunit;

namespace USBHandleKeyBoard.Tests
{
    /// <summary>
    /// One test a job of shared/JOBS.md, then the rules the jobs rest on
    /// </summary>
    public class KeyReadStringTests
    {
        /// <summary>
        /// Turns 18 hex digits into the nine report bytes, two digits a byte in base 16, so
        /// "0005..." gives byte 0 = 0x00 and byte 1 = 0x05; fewer than 18 digits makes Substring
        /// throw, and digits past 18 are ignored.
        /// </summary>
        static byte[] Report(string hex)
        {
            byte[] lpByte = new byte[9];
            for (int i = 0; i < 9; i++)
                lpByte[i] = Convert.ToByte(hex.Substring(2 * i, 2), 16);
            return lpByte;
        }

        /// <summary>Writes the reports with stubs/device and opens the file as MainForm opens the device</summary>
        static FileStream Device(params string[] reports)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // Climbs from the test output directory toward the root until a stubs folder holding
            // device turns up, so the tests find the script from any build depth.
            while (!File.Exists(Path.Combine(dir, "stubs", "device")))
                dir = Path.GetDirectoryName(dir);
            string file = Path.GetTempFileName();
            // The script and temp file paths are quoted against spaces, while each report goes as
            // its own argument.
            var start = new ProcessStartInfo("bash", "\"" + Path.Combine(dir, "stubs", "device") + "\" \"" + file + "\" " + string.Join(" ", reports)) { UseShellExecute = false };
            // Waiting for exit ensures every report is in the file before it is opened.
            using (Process device = Process.Start(start))
                device.WaitForExit();
            return EvleNoUSB.OpenUSB(file);
        }

        [Fact]
        public void SingleKey()
        {
            KeyModel keymodel = new KeyModel();
            Assert.Equal("a", KeyReadString.KeyReadByByte(Report("000001000400000000"), keymodel));
            Assert.Equal(1, keymodel.Combin);
            Assert.Equal("a", keymodel.Key_code);
            Assert.Equal("page up", KeyReadString.KeyReadByByte(Report("000001004B00000000"), keymodel));
        }

        [Fact]
        public void KeyWithModifiers()
        {
            KeyModel keymodel = new KeyModel();
            Assert.Equal("ctrl+a", KeyReadString.KeyReadByByte(Report("000081010400000000"), keymodel));
            Assert.Equal("ctrl", keymodel.Func_code);
            Assert.False(keymodel.Islongpress);
            Assert.Equal("alt", KeyReadString.KeyReadByByte(Report("000081040000000000"), keymodel));
        }

        [Fact]
        public void Mouse()
        {
            KeyModel keymodel = new KeyModel();
            // Byte 8 is 0xFF, which Wheel reads as signed and so gives -1, while 0x7F in byte 7
            // stays 127.
            Assert.Equal("mouseright", KeyReadString.KeyReadByByte(Report("000002000002057FFF"), keymodel));
            Assert.Equal(2, keymodel.Combin);
            Assert.Equal(2, keymodel.Mouse_key);
            Assert.Equal(5, keymodel.Mouse_x);
            Assert.Equal(127, keymodel.Mouse_y);
            Assert.Equal(-1, keymodel.Wheel);
        }

        [Fact]
        public void KeyWithMouseButton()
        {
            KeyModel keymodel = new KeyModel();
            // Here 0x80 and 0xFE come out as -128 and -2, the signed reading of those bytes.
            Assert.Equal("ctrl+mouseleft+a", KeyReadString.KeyReadByByte(Report("00000301040180FE00"), keymodel));
            Assert.Equal(3, keymodel.Combin);
            Assert.Equal("ctrl+", keymodel.Func_code);
            Assert.Equal("a", keymodel.Key_code);
            Assert.Equal(-128, keymodel.Mouse_x);
            Assert.Equal(-2, keymodel.Mouse_y);
            Assert.Equal("ctrl+mouseleft", KeyReadString.KeyReadByByte(Report("000003010001000000"), keymodel));
        }

        [Fact]
        public void TextInOneReport()
        {
            KeyModel keymodel = new KeyModel();
            // "Hi!" then a 0 byte: the 0x80 bit makes 0x8B 'H' and 0x9E '!'.
            Assert.Equal("Hi!", KeyReadString.KeyReadByByte(Report("0005048B0C9E000000"), keymodel));
            Assert.Equal(4, keymodel.Combin);
            Assert.Equal("Hi!", keymodel.Keystring);
            // A space is 0x2C; a code with no character, such as 0x28, adds nothing.
            Assert.Equal("a bc", KeyReadString.KeyReadByByte(Report("000704042C05280600"), keymodel));
        }

        [Fact]
        public void TextOverFurtherReports()
        {
            // "keyboard 1234": length 15, six characters in the first report, seven in the further one.
            MainForm.p = Device("000F040E081C051204", "00324E73FB653FDCD2");
            // Only the first report is read here; the second is taken while decoding, as the
            // failed read after it shows, which is why the device sits in MainForm.p.
            byte[] lpByte = new byte[MainForm.dwBytesToRead];
            Assert.True(EvleNoUSB.ReadUSB(MainForm.p, lpByte, MainForm.dwBytesToRead, ref MainForm.lpNumberOfBytesRead));
            KeyModel keymodel = new KeyModel();
            Assert.Equal("", KeyReadString.KeyReadByByte(lpByte, keymodel));
            Assert.Equal("keyboard 1234", keymodel.Keystring);
            // No report is left: the next read fails without throwing.
            Assert.False(EvleNoUSB.ReadUSB(MainForm.p, lpByte, MainForm.dwBytesToRead, ref MainForm.lpNumberOfBytesRead));
            // At end of file Read returns 0, so ReadUSB gives false with a count of 0 rather than
            // throwing.
            Assert.Equal(0, MainForm.lpNumberOfBytesRead);
            MainForm.p.Close();
            // A closed stream has CanRead false, so ReadUSB returns before calling Read.
            Assert.False(EvleNoUSB.ReadUSB(MainForm.p, lpByte, MainForm.dwBytesToRead, ref MainForm.lpNumberOfBytesRead));
        }

        [Fact]
        public void UnknownKindAndMissingDevice()
        {
            KeyModel keymodel = new KeyModel();
            // A kind byte of 5 matches none of the four settings, so the text is empty and Combin
            // keeps its default 0.
            Assert.Equal("", KeyReadString.KeyReadByByte(Report("000005010401010101"), keymodel));
            Assert.Equal(0, keymodel.Combin);
            Assert.Null(EvleNoUSB.OpenUSB("/nonexistent/hidraw0"));
            int lpNumberOfBytesRead = 0;
            // A null device is refused before any read, with the count set to 0.
            Assert.False(EvleNoUSB.ReadUSB(null, new byte[9], 9, ref lpNumberOfBytesRead));
        }
    }
}
