using System.Drawing;

namespace UPS_Ssetting_Tool
{
    /// <summary>
    /// 空白的佔位列 (排版用), 不對應暫存器
    /// </summary>
    public class Label_ForStupid : FatherObj
    {
        public Label_ForStupid()
        {
            this.BackColor = Color.Transparent;
            this.Size = new Size(491, 27);
        }

        #region Function

        /// <summary>
        /// 沒有暫存器, 只依工作模式顯示
        /// </summary>
        public new void SetShowOut(byte[] Mem)
        {
            ShoOut = WorkModeShowOut;
        }

        /// <summary>
        /// (For fake) 只依工作模式顯示
        /// </summary>
        public new void SetShowOutForFake(byte[] Mem)
        {
            ShoOut = WorkModeShowOut;
        }

        #endregion
    }
}
