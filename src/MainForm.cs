using System;
using System.IO;
using System.Windows.Forms;
using USBHandleKeyBoard_14.ADL;
using USBHandleKeyBoard_14.Model;

namespace USBHandleKeyBoard
{
    /// <summary>
    /// 功能：主窗口，读取设备的报告并显示键盘信息
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>the open device</summary>
        public static FileStream p;

        /// <summary>the length of one report</summary>
        public static int dwBytesToRead = 9;

        /// <summary>the number of bytes of the last read</summary>
        public static int lpNumberOfBytesRead;

        /// <summary>
        /// Opens the device node; where that fails, says so and opens the window all the same
        /// </summary>
        /// <param name="path">the device node</param>
        public MainForm(string path)
        {
            InitializeComponent();
            p = EvleNoUSB.OpenUSB(path);
            if (p == null)
            {
                MessageBox.Show("Open Fail.");
            }
        }

        /// <summary>
        /// Reads one report and shows its text and its KeyModel
        /// </summary>
        private void btnRead_Click(object sender, EventArgs e)
        {
            byte[] lpByte = new byte[dwBytesToRead];
            if (EvleNoUSB.ReadUSB(p, lpByte, dwBytesToRead, ref lpNumberOfBytesRead) == false)
            {
                MessageBox.Show("Read Fail.");
                return;
            }
            KeyModel keymodel = new KeyModel();
            string Readstring = KeyReadString.KeyReadByByte(lpByte, keymodel);
            // Longer text returns "" and stands in Keystring alone.
            if (4 == keymodel.Combin)
                Readstring = keymodel.Keystring;
            txtKey.Text = Readstring;
            pgKeyModel.SelectedObject = keymodel;
        }
    }
}
