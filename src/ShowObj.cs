/*
 * Displays one register value from the image as scaled decimal text with a caption and a unit
 * label. The displayed value is only ever written to a read-only text box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace UPS_Ssetting_Tool
{
    /// <summary>
    /// 唯讀的數值顯示 (量測值, Outlet Relay Group 狀態), 格式同 WriteTextBox
    /// </summary>
    public class ShowObj : FatherObj
    {
        private Label label2;
        private TextBox textBox1;
        private Label label1;

        public ShowObj()
        {
            InitializeComponent();
        }

        #region Function

        public override string MyText
        {
            get { return label2.Text; }
            set { label2.Text = value; }
        }

        /// <summary>
        /// 設定此物件的單位
        /// </summary>
        public string MyUnit
        {
            get { return label1.Text; }
            set { label1.Text = value; }
        }

        /// <summary>
        /// 傳入JBUS NETWORK的MEMORY顯示於此物件 (Rate 為負 = 有號 16 位元)
        /// </summary>
        public void ShowData(byte[] JbusMem)
        {
            int JbusAdress = (MyAdress - AdressOffset) * 2;
            // A negative Rate reads a signed 16-bit word; otherwise DataLen 2 reads an unsigned
            // 32-bit double word and any other length an unsigned word. For example, word 0xFFF6
            // with Rate -10 becomes -10 and shows -1.0.
            double Value = (Rate < 0) ? (short)Privinix.JbusTool.Jbus_GetWord(JbusMem, JbusAdress)
                : (DataLen == 2) ? Privinix.JbusTool.Jbus_GetDoubleWord(JbusMem, JbusAdress)
                : Privinix.JbusTool.Jbus_GetWord(JbusMem, JbusAdress);
            // With Rate 100 the digit count is 3 - 1 = 2, so a raw 2305 shows 23.05. A Rate that
            // is not a power of ten gets a decimal count that does not match its divisor.
            int Digits = Math.Abs(Rate).ToString().Length - 1; // Rate 1/10/100/1000 -> 0~3 位小數
            textBox1.Text = (Value / Math.Abs(Rate)).ToString("F" + Digits);
        }

        public string GetValue() // CSV
        {
            // The caption and the shown text are joined by a tab.
            return label2.Text + "\t" + textBox1.Text;
        }

        #endregion

        private void InitializeComponent()
        {
            this.label2 = new Label();
            this.textBox1 = new TextBox();
            this.label1 = new Label();
            this.SuspendLayout();
            // label2
            this.label2.BackColor = Color.LightSkyBlue;
            this.label2.Font = new Font("新細明體", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(136)));
            this.label2.Location = new Point(2, 0);
            this.label2.Margin = new Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new Size(287, 20);
            this.label2.TextAlign = ContentAlignment.MiddleLeft;
            // textBox1
            this.textBox1.Location = new Point(296, 0);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new Size(72, 22);
            // label1
            this.label1.AutoSize = true;
            this.label1.Location = new Point(372, 5);
            this.label1.Name = "label1";
            // ShowObj
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label1);
            this.Font = new Font("新細明體", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(136)));
            this.Margin = new Padding(2, 3, 2, 3);
            this.Name = "ShowObj";
            this.Size = new Size(491, 27);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
