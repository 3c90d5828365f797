using System;
using System.Windows.Forms;

namespace USBHandleKeyBoard
{
    static class Program
    {
        /// <summary>
        /// Starts the main window on the device node: the first argument, else /dev/hidraw0
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm(args.Length > 0 ? args[0] : "/dev/hidraw0"));
        }
    }
}
