/*
 * Turns one raw input report from the USB device into a text label and fills a KeyModel with what
 * it found. KeyReadByByte reads the report type from byte 2 and takes at most one of five paths:
 * plain key, key with modifier bits from byte 3, mouse buttons and signed motion from bytes 5 to
 * 8, combined modifier, mouse and key, or typed text. The text path decodes reports with
 * ByteToChar and ByteToCharTwo and, for longer text, pulls more reports into the same buffer
 * through EvleNoUSB.ReadUSB with the handle and sizes kept on MainForm. KeyModel fields are set
 * here but never reset, so untouched fields keep older values.
 */
using System;
using USBHandleKeyBoard_14.Model;

using USBHandleKeyBoard;
using System.Windows.Forms;

namespace USBHandleKeyBoard_14.ADL
{
    /// <summary>
    /// 功能：将读到的数据转换成键盘数据
    /// </summary>
    public class KeyReadString
    {
        /// <summary>
        /// 将读到的byte[],转化键盘信息
        /// </summary>
        /// <param name="lpByte">读到的byte[]数据</param>
        /// <param name="keymodel">键盘数据实体类</param>
        /// <returns>返回键盘转换字符串</returns>
        public static string KeyReadByByte(byte[] lpByte, KeyModel keymodel)
        {
            // The returned label starts empty and stays empty when byte 2 is none of 0x01, 0x81,
            // 0x02, 0x03 or 0x04, or when the key code in that path matches no entry; callers get
            // "" rather than null in those cases.
            string Readstring = "";

            // Runs for every report type, mouse and text included, so Key_byte always holds byte 4
            // of the last report. Reading lpByte[4] needs at least five elements; the mouse,
            // combined and text paths read up to index 8, so they need nine.
            keymodel.Key_byte = lpByte[4];

            // Only report type 0x81 counts as not long-pressed; every other type, mouse and text
            // reports included, leaves Islongpress true.
            if (0x81 == lpByte[2])
            { keymodel.Islongpress = false; }
            else { keymodel.Islongpress = true; }

            // Shared scratch for the letter and digit arithmetic in the key paths below.
            char ch;
            //键盘单键值
            if ((1 == lpByte[2]))
            {
                // Combin is 1 for both the plain-key type 0x01 and the modifier type 0x81, so
                // Combin alone does not tell them apart; Islongpress does.
                keymodel.Combin = 1;
                keymodel.Key_byte = lpByte[4];
                // Letter codes are shifted into ASCII capitals and then lowered: 0x04 + 0x3D =
                // 0x41 'A' becomes "a", and 0x1D + 0x3D = 0x5A 'Z' becomes "z". Every other code
                // falls through to the chain of fixed names below.
                if (lpByte[4] >= 0x04 && lpByte[4] <= 0x1D)
                {
                    ch = (char)(lpByte[4] + 0x3D);
                    Readstring += ch.ToString().ToLower();
                }
                else if (lpByte[4] >= 0x1E && lpByte[4] <= 0x26)
                {
                    // Digit-row codes 0x1E to 0x26 map to '1' to '9' (0x1E + 0x13 = 0x31 '1');
                    // code 0x27 is handled separately below as "0", and the 0x59 to 0x62 codes
                    // also yield "1" to "9" and "0".
                    ch = (char)(lpByte[4] + 0x13);
                    Readstring = "";
                    Readstring += ch.ToString().ToLower();
                }
                else if (0x3A == lpByte[4])
                { Readstring = "f1"; }
                else if (0x3B == lpByte[4])
                { Readstring = "f2"; }
                else if (0x3C == lpByte[4])
                { Readstring = "f3"; }
                else if (0x3D == lpByte[4])
                { Readstring = "f4"; }
                else if (0x3E == lpByte[4])
                { Readstring = "f5"; }
                else if (0x3F == lpByte[4])
                { Readstring = "f6"; }
                else if (0x40 == lpByte[4])
                { Readstring = "f7"; }
                else if (0x41 == lpByte[4])
                { Readstring = "f8"; }
                else if (0x42 == lpByte[4])
                { Readstring = "f9"; }
                else if (0x43 == lpByte[4])
                { Readstring = "f10"; }
                else if (0x44 == lpByte[4])
                { Readstring = "f11"; }
                else if (0x45 == lpByte[4])
                { Readstring = "f12"; }
                else if (0x65 == lpByte[4])
                { Readstring = "application"; }
                else if (0x27 == lpByte[4])
                { Readstring = "0"; }
                else if (0x59 == lpByte[4])
                { Readstring = "1"; }
                else if (0x5A == lpByte[4])
                { Readstring = "2"; }
                else if (0x5B == lpByte[4])
                { Readstring = "3"; }
                else if (0x5C == lpByte[4])
                { Readstring = "4"; }
                else if (0x5D == lpByte[4])
                { Readstring = "5"; }
                else if (0x5E == lpByte[4])
                { Readstring = "6"; }
                else if (0x5F == lpByte[4])
                { Readstring = "7"; }
                else if (0x60 == lpByte[4])
                { Readstring = "8"; }
                else if (0x61 == lpByte[4])
                { Readstring = "9"; }
                else if (0x62 == lpByte[4])
                { Readstring = "0"; }
                else if (0x63 == lpByte[4])
                { Readstring = "del"; }
                else if (0x58 == lpByte[4])
                { Readstring = "Enter"; }
                else if (0x57 == lpByte[4])
                { Readstring = "+"; }
                else if (0x56 == lpByte[4])
                { Readstring = "-"; }
                else if (0x55 == lpByte[4])
                { Readstring = "*"; }
                else if (0x54 == lpByte[4])
                { Readstring = "/"; }
                else if (0x53 == lpByte[4])
                { Readstring = "numlock"; }
                else if (0x52 == lpByte[4])
                { Readstring = "up"; }
                else if (0x51 == lpByte[4])
                { Readstring = "down"; }
                else if (0x46 == lpByte[4])
                { Readstring = "printscreen"; }
                else if (0x50 == lpByte[4])
                { Readstring = "left"; }
                else if (0x4F == lpByte[4])
                { Readstring = "right"; }
                else if (0x4E == lpByte[4])
                { Readstring = "page down"; }
                else if (0x4D == lpByte[4])
                { Readstring = "end"; }
                else if (0x4C == lpByte[4])
                { Readstring = "delete"; }
                else if (0x4B == lpByte[4])
                { Readstring = "page up"; }
                else if (0x4A == lpByte[4])
                { Readstring = "home"; }
                else if (0x49 == lpByte[4])
                { Readstring = "insert"; }
                else if (0x48 == lpByte[4])
                { Readstring = "pause"; }
                else if (0x47 == lpByte[4])
                { Readstring = "scroll lock"; }
                else if (0x39 == lpByte[4])
                { Readstring = "caps lock"; }
                else if (0x38 == lpByte[4])
                { Readstring = "/"; }
                else if (0x37 == lpByte[4])
                { Readstring = "."; }
                else if (0x36 == lpByte[4])
                { Readstring = ","; }
                else if (0x35 == lpByte[4])
                { Readstring = "`"; }
                else if (0x34 == lpByte[4])
                { Readstring = "'"; }
                else if (0x33 == lpByte[4])
                { Readstring = ";"; }
                else if (0x31 == lpByte[4])
                { Readstring = "\\"; }
                else if (0x30 == lpByte[4])
                { Readstring = "]"; }
                else if (0x2F == lpByte[4])
                { Readstring = "["; }
                else if (0x2E == lpByte[4])
                { Readstring = "="; }
                else if (0x2D == lpByte[4])
                { Readstring = "-"; }
                else if (0x2C == lpByte[4])
                { Readstring = "space"; }
                else if (0x2B == lpByte[4])
                { Readstring = "tab"; }
                else if (0x2A == lpByte[4])
                { Readstring = "back"; }
                else if (0x29 == lpByte[4])
                { Readstring = "escape"; }
                else if (0x28 == lpByte[4])
                { Readstring = "enter"; }
                else if (0x46 == lpByte[4])
                { Readstring = "printscreen"; }
                // In this branch byte 2 is 0x01, so this always sets Islongpress to true, the same
                // as the check before the branches.
                if (0x81 == lpByte[2])
                { keymodel.Islongpress = false; }
                else { keymodel.Islongpress = true; }
                // Key_code receives the bare key name, or "" when the code matched nothing;
                // Func_code is left as it was.
                keymodel.Key_code = Readstring;
            }

            //键盘单功能键键值
            if ((0x81 == lpByte[2]))
            {
                // The modifier path repeats the single-key lookup, then prefixes the modifier
                // names read from byte 3.
                keymodel.Combin = 1;
                keymodel.Key_byte = lpByte[4];
                // Same table as the plain-key path in a different order; one spelling differs:
                // code 0x29 gives "esc" here but "escape" above.
                if (lpByte[4] >= 0x04 && lpByte[4] <= 0x1D)
                {
                    ch = (char)(lpByte[4] + 0x3D);
                    Readstring += ch.ToString().ToLower();
                }
                else if (lpByte[4] >= 0x1E && lpByte[4] <= 0x26)
                {
                    ch = (char)(lpByte[4] + 0x13);
                    Readstring = "";
                    Readstring += ch.ToString().ToLower();
                }
                else if (0x3A == lpByte[4])
                { Readstring = "f1"; }
                else if (0x3B == lpByte[4])
                { Readstring = "f2"; }
                else if (0x3C == lpByte[4])
                { Readstring = "f3"; }
                else if (0x3D == lpByte[4])
                { Readstring = "f4"; }
                else if (lpByte[4] == 0x46)
                { Readstring = "printscreen"; }
                else if (0x3E == lpByte[4])
                { Readstring = "f5"; }
                else if (0x3F == lpByte[4])
                { Readstring = "f6"; }
                else if (0x40 == lpByte[4])
                { Readstring = "f7"; }
                else if (0x41 == lpByte[4])
                { Readstring = "f8"; }
                else if (0x42 == lpByte[4])
                { Readstring = "f9"; }
                else if (0x43 == lpByte[4])
                { Readstring = "f10"; }
                else if (0x44 == lpByte[4])
                { Readstring = "f11"; }
                else if (0x45 == lpByte[4])
                { Readstring = "f12"; }
                else if (0x27 == lpByte[4])
                { Readstring = "0"; }
                else if (0x59 == lpByte[4])
                { Readstring = "1"; }
                else if (0x5A == lpByte[4])
                { Readstring = "2"; }
                else if (0x5B == lpByte[4])
                { Readstring = "3"; }
                else if (0x5C == lpByte[4])
                { Readstring = "4"; }
                else if (0x5D == lpByte[4])
                { Readstring = "5"; }
                else if (0x65 == lpByte[4])
                { Readstring = "application"; }
                else if (0x5E == lpByte[4])
                { Readstring = "6"; }
                else if (0x5F == lpByte[4])
                { Readstring = "7"; }
                else if (0x60 == lpByte[4])
                { Readstring = "8"; }
                else if (0x61 == lpByte[4])
                { Readstring = "9"; }
                else if (0x62 == lpByte[4])
                { Readstring = "0"; }
                else if (0x63 == lpByte[4])
                { Readstring = "del"; }
                else if (0x58 == lpByte[4])
                { Readstring = "Enter"; }
                else if (0x57 == lpByte[4])
                { Readstring = "+"; }
                else if (0x56 == lpByte[4])
                { Readstring = "-"; }
                else if (0x55 == lpByte[4])
                { Readstring = "*"; }
                else if (0x54 == lpByte[4])
                { Readstring = "/"; }
                else if (0x53 == lpByte[4])
                { Readstring = "numlock"; }
                else if (0x52 == lpByte[4])
                { Readstring = "up"; }
                else if (0x51 == lpByte[4])
                { Readstring = "down"; }
                else if (0x50 == lpByte[4])
                { Readstring = "left"; }
                else if (0x4F == lpByte[4])
                { Readstring = "right"; }
                else if (0x4E == lpByte[4])
                { Readstring = "page down"; }
                else if (0x4D == lpByte[4])
                { Readstring = "end"; }
                else if (0x4C == lpByte[4])
                { Readstring = "delete"; }
                else if (0x4B == lpByte[4])
                { Readstring = "page up"; }
                else if (0x4A == lpByte[4])
                { Readstring = "home"; }
                else if (0x49 == lpByte[4])
                { Readstring = "insert"; }
                else if (0x48 == lpByte[4])
                { Readstring = "pause"; }
                else if (0x47 == lpByte[4])
                { Readstring = "scroll lock"; }
                else if (0x39 == lpByte[4])
                { Readstring = "caps lock"; }
                else if (0x38 == lpByte[4])
                { Readstring = "/"; }
                else if (0x37 == lpByte[4])
                { Readstring = "."; }
                else if (0x36 == lpByte[4])
                { Readstring = ","; }
                else if (0x35 == lpByte[4])
                { Readstring = "`"; }
                else if (0x34 == lpByte[4])
                { Readstring = "'"; }
                else if (0x33 == lpByte[4])
                { Readstring = ";"; }
                else if (0x31 == lpByte[4])
                { Readstring = "\\"; }
                else if (0x30 == lpByte[4])
                { Readstring = "]"; }
                else if (0x2F == lpByte[4])
                { Readstring = "["; }
                else if (0x2E == lpByte[4])
                { Readstring = "="; }
                else if (0x2D == lpByte[4])
                { Readstring = "-"; }
                else if (0x2C == lpByte[4])
                { Readstring = "space"; }
                else if (0x2B == lpByte[4])
                { Readstring = "tab"; }
                else if (0x2A == lpByte[4])
                { Readstring = "back"; }
                else if (0x29 == lpByte[4])
                { Readstring = "esc"; }
                else if (0x28 == lpByte[4])
                { Readstring = "enter"; }
                // func stays empty when byte 3 is zero or above 0x0F, and then the label is the
                // key name alone.
                string func = "";
                // Byte 3 is a bit mask where 0x01 is ctrl, 0x02 shift, 0x04 alt and 0x08 windows,
                // and each combined value is their sum: 0x05 = 0x01 + 0x04 gives "ctrl+alt", 0x0F
                // gives all four. Every nonzero value up to 0x0F has its own entry.
                if (0x01 == lpByte[3])
                { func = "ctrl"; }
                else if (0x02 == lpByte[3])
                { func = "shift"; }
                else if (0x04 == lpByte[3])
                { func = "alt"; }
                else if (0x08 == lpByte[3])
                { func = "windows"; }
                else if (0x05 == lpByte[3])
                { func = "ctrl+alt"; }
                else if (0x03 == lpByte[3])
                { func = "ctrl+shift"; }
                else if (0x09 == lpByte[3])
                { func = "ctrl+windows"; }
                else if (0x06 == lpByte[3])
                { func = "alt+shift"; }
                else if (0x0A == lpByte[3])
                { func = "shift+windows"; }
                else if (0x0C == lpByte[3])
                { func = "windows+alt"; }
                else if (0x07 == lpByte[3])
                { func = "ctrl+alt+shift"; }
                else if (0x0D == lpByte[3])
                { func = "ctrl+alt+windows"; }
                else if (0x0B == lpByte[3])
                { func = "ctrl+windows+shift"; }
                else if (0x0E == lpByte[3])
                { func = "windows+alt+shift"; }
                else if (0x0F == lpByte[3])
                { func = "ctrl+alt+windows+shift"; }
                // Example: byte 3 = 0x05 and byte 4 = 0x06 (0x06 + 0x3D = 'C', lowered) give
                // "ctrl+alt+c"; with no matching key the label is just "ctrl+alt".
                if (func != "")
                {
                    // Func_code is written only when a modifier was found, so a report with no
                    // modifier leaves the previous value in place.
                    keymodel.Func_code = func;
                    if (Readstring != "")
                        Readstring = keymodel.Func_code + "+" + Readstring;
                    else
                        Readstring = keymodel.Func_code;
                }

                // Unlike the plain-key path, Key_code here holds the whole combined label,
                // modifiers included.
                keymodel.Key_code = Readstring;

            }

            //鼠标键值
            if (0x02 == lpByte[2])
            {
                // Mouse reports set Combin to 2 and leave Key_code and Func_code untouched.
                keymodel.Combin = 2;
                // Byte 5 is compared for exact values, so a byte with two button bits set, such as
                // 0x03, matches none of these tests and the label stays empty.
                if (0x01 == lpByte[5])
                { keymodel.Mouse_key = 1; Readstring = "mouseleft"; }
                if (0x02 == lpByte[5])
                { keymodel.Mouse_key = 2; Readstring = "mouseright"; }
                if (0x04 == lpByte[5])
                { keymodel.Mouse_key = 4; Readstring = "mousemiddle"; }
                // Bytes 6 to 8 are read as signed 8-bit values: 0x05 stays 5, while 0xFB becomes
                // 251 - 256 = -5. A zero byte skips the assignment, so Mouse_x keeps its previous
                // value rather than being set to 0.
                if (0x00 != lpByte[6])
                {
                    if (lpByte[6] < 0x80)
                        keymodel.Mouse_x = lpByte[6];
                    else
                        keymodel.Mouse_x = lpByte[6] - 256;
                }
                // Vertical motion, converted the same way; zero leaves Mouse_y unchanged.
                if (0x00 != lpByte[7])
                {
                    if (lpByte[7] < 0x80)
                        keymodel.Mouse_y = lpByte[7];
                    else
                        keymodel.Mouse_y = lpByte[7] - 256;
                }
                // Wheel movement, converted the same way; zero leaves Wheel unchanged.
                if (0x00 != lpByte[8])
                {
                    if (lpByte[8] < 0x80)
                        keymodel.Wheel = lpByte[8];
                    else
                        keymodel.Wheel = lpByte[8] - 256;
                }
            }

            //键盘鼠标同时按下。键值
            if ((0x03 == lpByte[2]))
            {
                // Combined reports build three parts, modifier, mouse button and key, and join
                // them in that order at the end.
                keymodel.Combin = 3;
                string func = "";
                string key = "";
                string mouse = "";

                // The modifier part gets a trailing "+" when either a key code (byte 4) or a mouse
                // button byte (byte 5) is nonzero, so it can be joined to what follows; with both
                // zero it stands alone, for example "ctrl".
                if (0x01 == lpByte[3])
                {
                    if (0x00 != lpByte[4] || 0x00 != lpByte[5])
                        func = "ctrl+";
                    else
                        func = "ctrl";
                }
                else if (0x02 == lpByte[3])
                {
                    if (0x00 != lpByte[4] || 0x00 != lpByte[5])
                        func = "shift+";
                    else
                        func = "shift";
                }
                else if (0x04 == lpByte[3])
                {
                    if (0x00 != lpByte[4] || 0x00 != lpByte[5])
                        func = "alt+";
                    else
                        func = "alt";
                }
                else if (0x08 == lpByte[3])
                {
                    if (0x00 != lpByte[4] || 0x00 != lpByte[5])
                        func = "windows+";
                    else
                        func = "windows";
                }
                else if (0x05 == lpByte[3])
                {
                    if (0x00 != lpByte[4] || 0x00 != lpByte[5])
                        func = "ctrl+alt+";
                    else
                        func = "ctrl+alt";
                }
                else if (0x03 == lpByte[3])
                {
                    if (0x00 != lpByte[4] || 0x00 != lpByte[5])
                        func = "ctrl+shift+";
                    else
                        func = "ctrl+shift";
                }
                else if (0x09 == lpByte[3])
                {
                    if (0x00 != lpByte[4] || 0x00 != lpByte[5])
                        func = "ctrl+windows+";
                    else
                        func = "ctrl+windows";
                }
                else if (0x06 == lpByte[3])
                {
                    if (0x00 != lpByte[4] || 0x00 != lpByte[5])
                        func = "alt+shift+";
                    else
                        func = "alt+shift";
                }
                else if (0x0A == lpByte[3])
                {
                    if (0x00 != lpByte[4] || 0x00 != lpByte[5])
                        func = "shift+windows+";
                    else
                        func = "shift+windows";
                }
                else if (0x0C == lpByte[3])
                {
                    if (0x00 != lpByte[4] || 0x00 != lpByte[5])
                        func = "windows+alt+";
                    else
                        func = "windows+alt";
                }
                else if (0x07 == lpByte[3])
                {
                    if (0x00 != lpByte[4] || 0x00 != lpByte[5])
                        func = "ctrl+alt+shift+";
                    else
                        func = "ctrl+alt+shift";
                }
                else if (0x0D == lpByte[3])
                {
                    if (0x00 != lpByte[4] || 0x00 != lpByte[5])
                        func = "ctrl+alt+windows+";
                    else
                        func = "ctrl+alt+windows";
                }
                else if (0x0B == lpByte[3])
                {
                    if (0x00 != lpByte[4] || 0x00 != lpByte[5])
                        func = "ctrl+windows+shift+";
                    else
                        func = "ctrl+windows+shift";
                }
                else if (0x0E == lpByte[3])
                {
                    if (0x00 != lpByte[4] || 0x00 != lpByte[5])
                        func = "windows+alt+shift+";
                    else
                        func = "windows+alt+shift";
                }
                else if (0x0F == lpByte[3])
                {
                    if (0x00 != lpByte[4] || 0x00 != lpByte[5])
                        func = "ctrl+alt+windows+shift+";
                    else
                        func = "ctrl+alt+windows+shift";
                }

                // A zero byte 4 means no key, so key stays "" and only the modifier and mouse
                // parts appear.
                if (0x00 != lpByte[4])
                {
                    // Unlike the else-if chains above, these are separate ifs, so when two tests
                    // match the later assignment wins.
                    if (0x04 <= lpByte[4] && 0x1D >= lpByte[4])
                    {
                        ch = (char)(lpByte[4] + 0x3D);
                        key += ch.ToString().ToLower();
                    }
                    // Codes 0x1E to 0x26 are converted here and then overwritten by the explicit
                    // "1" to "9" tests just below; both give the same digit.
                    if (0x1E <= lpByte[4] && 0x26 >= lpByte[4])
                    {
                        ch = (char)(lpByte[4] + 0x13);
                        key = ch.ToString().ToLower();
                    }
                    if (0x1E == lpByte[4])
                    { key = "1";}
                    if (0x1F == lpByte[4])
                    { key = "2";}
                    if (0x20 == lpByte[4])
                    { key = "3";}
                    if (0x21 == lpByte[4])
                    { key = "4";}
                    if (0x22 == lpByte[4])
                    { key = "5";}
                    if (0x23 == lpByte[4])
                    { key = "6";}
                    if (0x24 == lpByte[4])
                    { key = "7";}
                    if (0x25 == lpByte[4])
                    { key = "8";}
                    if (0x26 == lpByte[4])
                    { key = "9";}
                    if (0x27 == lpByte[4])
                    { key = "0";}
                    if (0x3A == lpByte[4])
                    { key = "f1";}
                    if (0x3B == lpByte[4])
                    { key = "f2";}
                    if (0x3C == lpByte[4])
                    { key = "f3";}
                    if (0x3D == lpByte[4])
                    { key = "f4";}
                    if (0x3E == lpByte[4])
                    { key = "f5";}
                    if (0x3F == lpByte[4])
                    { key = "f6";}
                    if (0x40 == lpByte[4])
                    { key = "f7";}
                    if (0x41 == lpByte[4])
                    { key = "f8";}
                    if (0x42 == lpByte[4])
                    { key = "f9";}
                    if (0x43 == lpByte[4])
                    { key = "f10";}
                    if (0x44 == lpByte[4])
                    { key = "f11";}
                    if (0x45 == lpByte[4])
                    { key = "f12";}
                    if (0x27 == lpByte[4])
                    { key = "0";}
                    if (0x65 == lpByte[4])
                    { key = "application"; }
                    if (0x52 == lpByte[4])
                    { key = "up";}
                    if (0x51 == lpByte[4])
                    { key = "down";}
                    if (0x50 == lpByte[4])
                    { key = "left";}
                    if (0x4F == lpByte[4])
                    { key = "right";}
                    if (0x4E == lpByte[4])
                    { key = "page down";}
                    if (0x4D == lpByte[4])
                    { key = "end";}
                    if (0x4C == lpByte[4])
                    { key = "delete";}
                    if (0x4B == lpByte[4])
                    { key = "page up";}
                    if (0x4A == lpByte[4])
                    { key = "home";}
                    if (0x49 == lpByte[4])
                    { key = "insert";}

                    if (0x48 == lpByte[4])
                    { key = "pause";}
                    if (0x47 == lpByte[4])
                    { key = "scroll lock";}
                    if (0x39 == lpByte[4])
                    { key = "caps lock";}
                    if (0x38 == lpByte[4])
                    { key = "/"; }
                    if (0x37 == lpByte[4])
                    { key = ".";}
                    if (0x36 == lpByte[4])
                    { key = ",";}
                    if (0x35 == lpByte[4])
                    { key = "`";}
                    if (0x34 == lpByte[4])
                    { key = "'";}
                    if (0x33 == lpByte[4])
                    { key = ";"; }
                    if (0x31 == lpByte[4])
                    { key = "\\"; }
                    if (0x30 == lpByte[4])
                    { key = "]";}
                    if (0x2F == lpByte[4])
                    { key = "[";}
                    if (0x2E == lpByte[4])
                    { key = "="; }
                    if (0x2D == lpByte[4])
                    { key = "-";}
                    if (0x2C == lpByte[4])
                    { key = "space"; }
                    if (0x2B == lpByte[4])
                    { key = "tab";}
                    if (0x2A == lpByte[4])
                    { key = "back";}
                    if (0x29 == lpByte[4])
                    { key = "esc";}
                    if (0x28 == lpByte[4])
                    { key = "enter"; }
                }
                // The mouse part gets a trailing "+" only when a key code follows in byte 4; the
                // button byte again must equal exactly 0x01, 0x02 or 0x04.
                if (0x01 == lpByte[5])
                {
                    if (0x00 != lpByte[4])
                        mouse = "mouseleft+";
                    else
                        mouse = "mouseleft";
                    keymodel.Mouse_key = 1;
                }
                if (0x02 == lpByte[5])
                {
                    if (0x00 != lpByte[4])
                        mouse = "mouseright+";
                    else
                        mouse = "mouseright";
                    keymodel.Mouse_key = 2;
                }
                if (0x04 == lpByte[5])
                {
                    if (0x00 != lpByte[4])
                        mouse = "mousemiddle+";
                    else
                        mouse = "mousemiddle";
                    keymodel.Mouse_key = 4;
                }
                // Motion and wheel are decoded exactly as in the mouse-only path, with zero
                // leaving the earlier value.
                if (0x00 != lpByte[6])
                {
                    if (lpByte[6] < 0x80)
                        keymodel.Mouse_x = lpByte[6];
                    else
                        keymodel.Mouse_x = lpByte[6] - 256;
                }
                if (0x00 != lpByte[7])
                {
                    if (lpByte[7] < 0x80)
                        keymodel.Mouse_y = lpByte[7];
                    else
                        keymodel.Mouse_y = lpByte[7] - 256;
                }
                if (0x00 != lpByte[8])
                {
                    if (lpByte[8] < 0x80)
                        keymodel.Wheel = lpByte[8];
                    else
                        keymodel.Wheel = lpByte[8] - 256;
                }
                // Example: byte 3 = 0x01, byte 4 = 0x04, byte 5 = 0x01 give "ctrl+" + "mouseleft+"
                // + "a" = "ctrl+mouseleft+a".
                Readstring = func + mouse + key;
                // Key_code gets only the key name here, not the full label, and only when one was
                // found.
                if (key != "")
                    keymodel.Key_code = key;
                // Func_code keeps its trailing "+" when a key or button followed, for example
                // "ctrl+".
                if (func != "")
                    keymodel.Func_code = func;
            }

            //输入字符串
            if ((0x04 == lpByte[2]))
            {
                // Text reports set Combin to 4; byte 1 gives the text length and picks how many
                // more reports are read.
                keymodel.Combin = 4;
                string keystring;
                keystring = "";
                // Up to 8 means this report alone; each further band of eight adds one more
                // ReadUSB call, up to four extra for 33 to 40. A length above 0x28 matches no band
                // and Keystring becomes "".
                if (lpByte[1] <= 0x08)
                {
                    // Only in this one-report case is the decoded text also returned; in the
                    // longer cases the return value stays "" and the text is only in Keystring.
                    keystring += ByteToChar(lpByte);
                    Readstring = keystring;
                }
                else if (lpByte[1] > 0x08 && lpByte[1] <= 0x10)
                {
                    // The first report must be decoded before ReadUSB refills lpByte, because that
                    // read replaces its contents. ByteToChar starts at index 3, while follow-up
                    // reports go through ByteToCharTwo, which starts at index 1.
                    keystring += ByteToChar(lpByte);
                    // ReadUSB fills the same lpByte, so each further report replaces the one
                    // before it, and the caller's buffer ends up holding the last report. A failed
                    // read shows a message and adds nothing to the text.
                    if (USBHandleKeyBoard.EvleNoUSB.ReadUSB(MainForm.p, lpByte, MainForm.dwBytesToRead, ref MainForm.lpNumberOfBytesRead) == false)
                    {
                        // A failed read shows a message box, blocking until dismissed, and
                        // decoding goes on with whatever text was already built.
                        MessageBox.Show("Read Fail.");
                    }
                    else
                        keystring += ByteToCharTwo(lpByte);
                }
                else if (lpByte[1] > 0x10 && lpByte[1] <= 0x18)
                {
                    // Lengths 17 to 24 read two more reports; each read overwrites the buffer, so
                    // each is decoded right after its own read.
                    keystring += ByteToChar(lpByte);
                    if (USBHandleKeyBoard.EvleNoUSB.ReadUSB(MainForm.p, lpByte, MainForm.dwBytesToRead, ref MainForm.lpNumberOfBytesRead) == false)
                    {
                        MessageBox.Show("Read Fail.");
                    }
                    else
                        keystring += ByteToCharTwo(lpByte);
                    if (USBHandleKeyBoard.EvleNoUSB.ReadUSB(MainForm.p, lpByte, MainForm.dwBytesToRead, ref MainForm.lpNumberOfBytesRead) == false)
                    {
                        MessageBox.Show("Read Fail.");
                    }
                    else
                        keystring += ByteToCharTwo(lpByte);
                }
                else if (lpByte[1] > 0x18 && lpByte[1] <= 0x20)
                {
                    // Lengths 25 to 32 read three more reports, in the same read-then-decode
                    // order.
                    keystring += ByteToChar(lpByte);
                    if (USBHandleKeyBoard.EvleNoUSB.ReadUSB(MainForm.p, lpByte, MainForm.dwBytesToRead, ref MainForm.lpNumberOfBytesRead) == false)
                    {
                        MessageBox.Show("Read Fail.");
                    }
                    else
                        keystring += ByteToCharTwo(lpByte);
                    if (USBHandleKeyBoard.EvleNoUSB.ReadUSB(MainForm.p, lpByte, MainForm.dwBytesToRead, ref MainForm.lpNumberOfBytesRead) == false)
                    {
                        MessageBox.Show("Read Fail.");
                    }
                    else
                        keystring += ByteToCharTwo(lpByte);
                    if (USBHandleKeyBoard.EvleNoUSB.ReadUSB(MainForm.p, lpByte, MainForm.dwBytesToRead, ref MainForm.lpNumberOfBytesRead) == false)
                    {
                        MessageBox.Show("Read Fail.");
                    }
                    else
                        keystring += ByteToCharTwo(lpByte);
                }
                else if (lpByte[1] > 0x20 && lpByte[1] <= 0x28)
                {
                    // Lengths 33 to 40 read four more reports, in the same read-then-decode order.
                    keystring += ByteToChar(lpByte);
                    if (USBHandleKeyBoard.EvleNoUSB.ReadUSB(MainForm.p, lpByte, MainForm.dwBytesToRead, ref MainForm.lpNumberOfBytesRead) == false)
                    {
                        MessageBox.Show("Read Fail.");
                    }
                    else
                        keystring += ByteToCharTwo(lpByte);
                    if (USBHandleKeyBoard.EvleNoUSB.ReadUSB(MainForm.p, lpByte, MainForm.dwBytesToRead, ref MainForm.lpNumberOfBytesRead) == false)
                    {
                        MessageBox.Show("Read Fail.");
                    }
                    else
                        keystring += ByteToCharTwo(lpByte);
                    if (USBHandleKeyBoard.EvleNoUSB.ReadUSB(MainForm.p, lpByte, MainForm.dwBytesToRead, ref MainForm.lpNumberOfBytesRead) == false)
                    {
                        MessageBox.Show("Read Fail.");
                    }
                    else
                        keystring += ByteToCharTwo(lpByte);
                    if (USBHandleKeyBoard.EvleNoUSB.ReadUSB(MainForm.p, lpByte, MainForm.dwBytesToRead, ref MainForm.lpNumberOfBytesRead) == false)
                    {
                        MessageBox.Show("Read Fail.");
                    }
                    else
                        keystring += ByteToCharTwo(lpByte);
                }
                // Keystring is set on every text report, "" included, replacing any earlier text.
                keymodel.Keystring = keystring;
            }
            // For mouse and combined reports this is the built label; for multi-report text it is
            // "".
            return Readstring;

        }
        /// <summary>
        /// 转化为数转字符和特殊字符
        /// </summary>
        /// <param name="lpByte">接收到的数据byte数组</param>
        /// <returns>数组中的数字和特殊字符</returns>
        public static string ByteToChar(byte[] lpByte)
        {
            // Decodes bytes 3 to 8 of a text report into characters. A byte with 0x80 added stands
            // for the shifted form of the same code: capitals and the symbols over digits and
            // punctuation.
            string processstr = "";

            // A byte that matches nothing appends nothing.
            char ch;
            // Bytes 3 to 8 only, so one report yields at most six characters.
            for (int i = 3; i < 9; i++)
            {
                // Lowercase letters: 0x04 + 0x5D = 0x61 'a', up to 0x1D + 0x5D = 0x7A 'z'.
                if (lpByte[i] >= 0x04 && lpByte[i] <= 0x1D)
                    ch = (char)(lpByte[i] + 0x5D);
                else if (lpByte[i] >= 0x84 && lpByte[i] <= 0x9D)
                {
                    // Capitals: 0x84 - 0x80 = 0x04, then 0x04 + 0x3D = 0x41 'A'. The subtraction
                    // is written back into lpByte, so the caller's buffer is changed and a second
                    // decode of the same buffer would turn this byte into 'a'.
                    lpByte[i] = (byte)(lpByte[i] - 0x80);
                    ch = (char)(lpByte[i] + 0x3D);
                }
                else if (lpByte[i] >= 0x1E && lpByte[i] <= 0x26)
                    ch = (char)(lpByte[i] + 0x13);
                else if (lpByte[i] == 0x27)
                    ch = (char)(lpByte[i] + 0x09);
                else if (lpByte[i] == 0x9E || lpByte[i] >= 0xA0 && lpByte[i] <= 0xA2)
                {
                    // Worked cases: 0x9E becomes 0x1E + 0x03 = 0x21 '!', and 0xA0 becomes 0x20 +
                    // 0x03 = 0x23 '#'. Every branch below that subtracts 0x80 writes the lowered
                    // byte back the same way.
                    lpByte[i] = (byte)(lpByte[i] - 0x80);
                    ch = (char)(lpByte[i] + 0x03);
                }
                else if (lpByte[i] == 0x9F)
                {
                    // 0x9F becomes 0x1F + 0x21 = 0x40 '@'.
                    lpByte[i] = (byte)(lpByte[i] - 0x80);
                    ch = (char)(lpByte[i] + 0x21);
                }
                else if (lpByte[i] == 0xA3)
                {
                    // 0xA3 becomes 0x23 + 0x3B = 0x5E '^'.
                    lpByte[i] = (byte)(lpByte[i] - 0x80);
                    ch = (char)(lpByte[i] + 0x3B);
                }
                else if (lpByte[i] == 0xA4 || lpByte[i] == 0xA6 || lpByte[i] == 0xA7)
                {
                    // 0xA4 becomes 0x24 + 0x02 = 0x26 '&'; 0xA6 and 0xA7 give 0x28 '(' and 0x29
                    // ')'.
                    lpByte[i] = (byte)(lpByte[i] - 0x80);
                    ch = (char)(lpByte[i] + 0x02);
                }
                else if (lpByte[i] == 0xA5)
                {
                    // 0xA5 becomes 0x25 + 0x05 = 0x2A '*'.
                    lpByte[i] = (byte)(lpByte[i] - 0x80);
                    ch = (char)(lpByte[i] + 0x05);
                }
                else if (lpByte[i] == 0xAD)
                {
                    // 0xAD becomes 0x2D + 0x32 = 0x5F '_', the shifted form of the unshifted 0x2D
                    // '-' tested next.
                    lpByte[i] = (byte)(lpByte[i] - 0x80);
                    ch = (char)(lpByte[i] + 0x32);

                }
                else if (lpByte[i] == 0x2D)
                    ch = (char)(lpByte[i]);
                else if (lpByte[i] == 0xAE)
                {
                    // Here the offset is negative: 0xAE becomes 0x2E - 0x03 = 0x2B '+', while
                    // unshifted 0x2E gives 0x2E + 0x0F = 0x3D '='.
                    lpByte[i] = (byte)(lpByte[i] - 0x80);
                    ch = (char)(lpByte[i] - 0x03);
                }
                else if (lpByte[i] == 0x2E)
                    ch = (char)(lpByte[i] + 0x0F);
                else if (lpByte[i] == 0xAF)
                {
                    // 0xAF becomes 0x2F + 0x4C = 0x7B '{'; unshifted 0x2F gives 0x5B '['.
                    lpByte[i] = (byte)(lpByte[i] - 0x80);
                    ch = (char)(lpByte[i] + 0x4C);

                }
                else if (lpByte[i] == 0x2F)
                    ch = (char)(lpByte[i] + 0x2C);
                else if (lpByte[i] == 0xB0)
                {
                    // 0xB0 becomes 0x30 + 0x4D = 0x7D '}'; unshifted 0x30 gives 0x5D ']'.
                    lpByte[i] = (byte)(lpByte[i] - 0x80);
                    ch = (char)(lpByte[i] + 0x4D);
                }
                else if (lpByte[i] == 0x30)
                    ch = (char)(lpByte[i] + 0x2D);
                else if (lpByte[i] == 0xB1)
                {
                    // 0xB1 becomes 0x31 + 0x4B = 0x7C '|'; unshifted 0x31 gives 0x5C, a backslash.
                    lpByte[i] = (byte)(lpByte[i] - 0x80);
                    ch = (char)(lpByte[i] + 0x4B);
                }
                else if (lpByte[i] == 0x31)
                    ch = (char)(lpByte[i] + 0x2B);
                else if (lpByte[i] == 0xB3)
                {
                    // 0xB3 becomes 0x33 + 0x07 = 0x3A ':'.
                    lpByte[i] = (byte)(lpByte[i] - 0x80);
                    ch = (char)(lpByte[i] + 0x07);
                }
                else if (lpByte[i] == 0x33)
                    ch = ';';
                else if (lpByte[i] == 0xB4)
                {
                    // 0xB4 becomes 0x34 - 0x12 = 0x22, a double quote.
                    lpByte[i] = (byte)(lpByte[i] - 0x80);
                    ch = (char)(lpByte[i] - 0x12);
                }
                else if (lpByte[i] == 0x34)
                    ch = '\'';
                else if (lpByte[i] == 0xB5)
                {
                    // 0xB5 becomes 0x35 + 0x49 = 0x7E '~'.
                    lpByte[i] = (byte)(lpByte[i] - 0x80);
                    ch = (char)(lpByte[i] + 0x49);
                }
                else if (lpByte[i] == 0xB6)
                {
                    // 0xB6 becomes 0x36 + 0x06 = 0x3C '<'.
                    lpByte[i] = (byte)(lpByte[i] - 0x80);
                    ch = (char)(lpByte[i] + 0x06);
                }
                else if (lpByte[i] == 0x36)
                    ch = ',';
                else if (lpByte[i] == 0xB7 || lpByte[i] == 0xB8)
                {
                    // 0xB7 and 0xB8 become 0x3E '>' and 0x3F '?'.
                    lpByte[i] = (byte)(lpByte[i] - 0x80);
                    ch = (char)(lpByte[i] + 0x07);
                }
                else if (lpByte[i] == 0x37)
                    ch = '.';
                else if (lpByte[i] == 0x38)
                    ch = '/';
                else if (lpByte[i] == 0x35)
                    ch = '`';
                else if (lpByte[i] == 0x2C)
                    ch = ' ';
                else if (lpByte[i] == 0x00)
                {
                    // A zero byte ends decoding for this report, so any bytes after the first zero
                    // are ignored even if nonzero.
                    break;
                } 
                else
                    continue;
                // Reached only by a matched byte, since the unmatched case jumps to the next index
                // first.
                processstr += ch;
            }
            // Returns "" when byte 3 is zero or no byte matched.
            return processstr;

        }

        /// <summary>
        /// Decodes a follow-up text report with the same table as ByteToChar, but from index 1, so
        /// it yields up to eight characters per report.
        /// </summary>
        public static string ByteToCharTwo(byte[] lpByte)
        {
            string processstr = "";

            char ch;
            // Bytes 1 to 8 are all treated as text here, with no header bytes skipped.
            for (int i = 1; i < 9; i++)
            {
                if (lpByte[i] >= 0x04 && lpByte[i] <= 0x1D)
                    ch = (char)(lpByte[i] + 0x5D);
                else if (lpByte[i] >= 0x84 && lpByte[i] <= 0x9D)
                {
                    // As in ByteToChar, the lowered byte is written back into lpByte, changing the
                    // buffer that KeyReadByByte shares with its caller.
                    lpByte[i] = (byte)(lpByte[i] - 0x80);
                    ch = (char)(lpByte[i] + 0x3D);
                }
                else if (lpByte[i] >= 0x1E && lpByte[i] <= 0x26)
                    ch = (char)(lpByte[i] + 0x13);
                else if (lpByte[i] == 0x27)
                    ch = (char)(lpByte[i] + 0x09);
                else if (lpByte[i] == 0x9E || lpByte[i] >= 0xA0 && lpByte[i] <= 0xA2)
                {
                    lpByte[i] = (byte)(lpByte[i] - 0x80);
                    ch = (char)(lpByte[i] + 0x03);
                }
                else if (lpByte[i] == 0x9F)
                {
                    lpByte[i] = (byte)(lpByte[i] - 0x80);
                    ch = (char)(lpByte[i] + 0x21);
                }
                else if (lpByte[i] == 0xA3)
                {
                    lpByte[i] = (byte)(lpByte[i] - 0x80);
                    ch = (char)(lpByte[i] + 0x3B);
                }
                else if (lpByte[i] == 0xA4 || lpByte[i] == 0xA6 || lpByte[i] == 0xA7)
                {
                    lpByte[i] = (byte)(lpByte[i] - 0x80);
                    ch = (char)(lpByte[i] + 0x02);
                }
                else if (lpByte[i] == 0xA5)
                {
                    lpByte[i] = (byte)(lpByte[i] - 0x80);
                    ch = (char)(lpByte[i] + 0x05);
                }
                else if (lpByte[i] == 0xAD)
                {
                    lpByte[i] = (byte)(lpByte[i] - 0x80);
                    ch = (char)(lpByte[i] + 0x32);

                }
                else if (lpByte[i] == 0x2D)
                    ch = (char)(lpByte[i]);
                else if (lpByte[i] == 0xAE)
                {
                    lpByte[i] = (byte)(lpByte[i] - 0x80);
                    ch = (char)(lpByte[i] - 0x03);
                }
                else if (lpByte[i] == 0x2E)
                    ch = (char)(lpByte[i] + 0x0F);
                else if (lpByte[i] == 0xAF)
                {
                    lpByte[i] = (byte)(lpByte[i] - 0x80);
                    ch = (char)(lpByte[i] + 0x4C);

                }
                else if (lpByte[i] == 0x2F)
                    ch = (char)(lpByte[i] + 0x2C);
                else if (lpByte[i] == 0xB0)
                {
                    lpByte[i] = (byte)(lpByte[i] - 0x80);
                    ch = (char)(lpByte[i] + 0x4D);
                }
                else if (lpByte[i] == 0x30)
                    ch = (char)(lpByte[i] + 0x2D);
                else if (lpByte[i] == 0xB1)
                {
                    lpByte[i] = (byte)(lpByte[i] - 0x80);
                    ch = (char)(lpByte[i] + 0x4B);
                }
                else if (lpByte[i] == 0x31)
                    ch = (char)(lpByte[i] + 0x2B);
                else if (lpByte[i] == 0xB3)
                {
                    lpByte[i] = (byte)(lpByte[i] - 0x80);
                    ch = (char)(lpByte[i] + 0x07);
                }
                else if (lpByte[i] == 0x33)
                    ch = ';';
                else if (lpByte[i] == 0xB4)
                {
                    lpByte[i] = (byte)(lpByte[i] - 0x80);
                    ch = (char)(lpByte[i] - 0x12);
                }
                else if (lpByte[i] == 0x34)
                    ch = '\'';
                else if (lpByte[i] == 0xB5)
                {
                    lpByte[i] = (byte)(lpByte[i] - 0x80);
                    ch = (char)(lpByte[i] + 0x49);
                }
                else if (lpByte[i] == 0xB6)
                {
                    lpByte[i] = (byte)(lpByte[i] - 0x80);
                    ch = (char)(lpByte[i] + 0x06);
                }
                else if (lpByte[i] == 0x36)
                    ch = ',';
                else if (lpByte[i] == 0xB7 || lpByte[i] == 0xB8)
                {
                    lpByte[i] = (byte)(lpByte[i] - 0x80);
                    ch = (char)(lpByte[i] + 0x07);
                }
                else if (lpByte[i] == 0x37)
                    ch = '.';
                else if (lpByte[i] == 0x38)
                    ch = '/';
                else if (lpByte[i] == 0x35)
                    ch = '`';
                else if (lpByte[i] == 0x2C)
                    ch = ' ';
                else if (lpByte[i] == 0x00)
                {
                    // The first zero byte ends this report's text, as in ByteToChar.
                    break;
                }
                else
                    continue;
                processstr += ch;
            }


            // Appended by KeyReadByByte after the text of the reports before it.
            return processstr;
        }


    }
}
