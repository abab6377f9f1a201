namespace UPS_Ssetting_Tool
{
    public partial class WriteTextBox
    {
        /// <summary>
        /// Write 按下 / 輸入值超出範圍時的事件型別
        /// </summary>
        public delegate void WriteTextBoxWriteClickDelegate(WriteTextBox Obj);

        /// <summary>
        /// 顯示中的值 (不含標題)
        /// </summary>
        public string Value()
        {
            // This is the raw text as typed or formatted; it is not parsed or scaled by Rate.
            return textBox37.Text;
        }
    }
}
