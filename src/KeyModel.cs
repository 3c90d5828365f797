namespace USBHandleKeyBoard_14.Model
{
    /// <summary>
    /// 键盘数据实体类: the key that one report describes, as KeyReadString fills it
    /// </summary>
    public class KeyModel
    {
        /// <summary>Byte 4 of the report</summary>
        public byte Key_byte { get; set; }

        /// <summary>False only for a key with modifiers (0x81)</summary>
        public bool Islongpress { get; set; }

        /// <summary>Kind of setting: 1 key, 2 mouse, 3 key with mouse, 4 text</summary>
        public int Combin { get; set; }

        /// <summary>Modifier text, e.g. "ctrl"</summary>
        public string Func_code { get; set; }

        /// <summary>Key text, e.g. "a"</summary>
        public string Key_code { get; set; }

        /// <summary>Typed text of a text setting</summary>
        public string Keystring { get; set; }

        /// <summary>Mouse button: 1 left, 2 right, 4 middle</summary>
        public int Mouse_key { get; set; }

        /// <summary>Signed mouse movement in x</summary>
        public int Mouse_x { get; set; }

        /// <summary>Signed mouse movement in y</summary>
        public int Mouse_y { get; set; }

        /// <summary>Signed wheel movement</summary>
        public int Wheel { get; set; }
    }
}
