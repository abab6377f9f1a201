/*
 * Base UserControl for the page rows. Each row maps to one JBUS register word by way of MyAdress
 * minus AdressOffset, and subclasses override MyText and DataInJbus to show and write their value.
 * Visibility is set in two stages: SetWorkModeShowOut stores the work-mode flag, then SetShowOut
 * or SetShowOutForFake folds that flag into ShoOut. The work mode must therefore be set before
 * either of them runs. DisableMouseWheel stops ComboBox children from changing their selection
 * when the wheel scrolls.
 */
using System;
using System.Windows.Forms;
using Privinix;

namespace UPS_Ssetting_Tool
{
    /// <summary>
    /// 所有頁面控件的父類別: 暫存器位址、倍率、上下限與顯示旗標
    /// </summary>
    public class FatherObj : UserControl
    {
        #region Field

        /// <summary>
        /// Register address of this row. Subclasses subtract AdressOffset and double the result to
        /// get the byte offset in the JBUS buffer, so 0xE010 gives byte 0x20.
        /// </summary>
        public int MyAdress = 0;
        public int MyAdress2 = 0;
        /// <summary>
        /// Base that is subtracted from MyAdress before the buffer is indexed.
        /// </summary>
        public int AdressOffset = 0xE000;
        public int DataLen = 1;
        public int Rate = 1;
        public double Max = 0;
        public double Min = 0;
        public bool ShoOut = false;
        public bool WorkModeShowOut = true;
        public int X = 0;
        public int PageNum = 0;
        public string Discript = "";

        #endregion

        #region Function

        /// <summary>
        /// 設定此物件的文字顯示
        /// </summary>
        public virtual string MyText { get; set; }

        /// <summary>
        /// 將此物件數入到Jbus Mem中, false = 輸入值不正確
        /// </summary>
        public virtual bool DataInJbus(byte[] JbusMem)
        {
            // Rows without a register report success, so a page-wide write goes on past them.
            return true;
        }

        /// <summary>
        /// 判定是否顯示 (KEY TABLE 與工作模式)
        /// </summary>
        public void SetShowOut(byte[] Mem)
        {
            // Shown only when both the key table and the work mode allow it; WorkModeShowOut keeps
            // its default true until SetWorkModeShowOut runs.
            ShoOut = FunctionClass.GetShowOut(Mem, MyAdress) && WorkModeShowOut;
        }

        /// <summary>
        /// (For fake) 只依工作模式判定是否顯示
        /// </summary>
        public void SetShowOutForFake(byte[] Mem)
        {
            // Mem is ignored; only the stored work-mode flag decides.
            ShoOut = WorkModeShowOut;
        }

        /// <summary>
        /// 依工作模式表決定是否顯示 (0 = 隱藏)
        /// </summary>
        public void SetWorkModeShowOut(JBUSMemClass JMC)
        {
            // Reads the word at the raw MyAdress through JMC, with no offset subtracted; any
            // nonzero value counts as shown.
            WorkModeShowOut = JMC.GetWord(MyAdress) != 0;
        }

        /// <summary>
        /// 關閉下拉選單的滑鼠滾輪
        /// </summary>
        public void DisableMouseWheel()
        {
            // Only direct children are checked, so this must run after InitializeComponent has
            // added them; a ComboBox nested deeper keeps its wheel behaviour.
            foreach (Control Item in this.Controls)
            {
                if (Item is ComboBox)
                    Item.MouseWheel += (sender, e) => ((HandledMouseEventArgs)e).Handled = true;
            }
        }

        #endregion
    }
}
