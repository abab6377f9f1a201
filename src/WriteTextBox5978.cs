/*
 * Shows and validates a scaled number for one register: the stored integer is divided by |Rate|
 * for display, and the entry is multiplied back on write. A negative Rate marks a signed 16-bit
 * value, while DataLen 2 with a positive Rate uses a 32-bit double word. DataInJbus returns false
 * after a message when the entry is not a number or is outside Min~Max.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace UPS_Ssetting_Tool
{
    /// <summary>
    /// 數值輸入 (Type 5978), 沒有自己的 Write Button: 隨整頁一起寫入 (Write ALL)
    /// </summary>
    public class WriteTextBox5978 : FatherObj
    {
        private Label label2;
        private TextBox textBox1;

        /// <summary>
        /// 機型為 ARES (頁面產生時設定)
        /// </summary>
        public bool ISAreas = false;

        public WriteTextBox5978()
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
        /// 此列沒有 Write Button, 不需隱藏
        /// </summary>
        public void DisViewButton()
        {
        }

        /// <summary>
        /// 傳入JBUS NETWORK的MEMORY顯示於此物件 (Rate 為負 = 有號 16 位元)
        /// </summary>
        public void ShowData(byte[] JbusMem)
        {
            int JbusAdress = (MyAdress - AdressOffset) * 2;
            // Example: stored 0xFFF6 with Rate -10 casts to -10 and shows -1.0; a negative Rate
            // reads one word even if DataLen is 2.
            double Value = (Rate < 0) ? (short)Privinix.JbusTool.Jbus_GetWord(JbusMem, JbusAdress)
                : (DataLen == 2) ? Privinix.JbusTool.Jbus_GetDoubleWord(JbusMem, JbusAdress)
                : Privinix.JbusTool.Jbus_GetWord(JbusMem, JbusAdress);
            // Rate 100 gives "100".Length - 1 = 2, so a stored 1234 shows as 12.34.
            int Digits = Math.Abs(Rate).ToString().Length - 1; // Rate 1/10/100/1000 -> 0~3 位小數
            textBox1.Text = (Value / Math.Abs(Rate)).ToString("F" + Digits);
        }

        /// <summary>
        /// 將此物件數入到Jbus Mem中 (Min~Max)
        /// </summary>
        public override bool DataInJbus(byte[] JbusMem)
        {
            double NewValue = 0;
            if (!double.TryParse(textBox1.Text, out NewValue))
            {
                textBox1.Focus();
                textBox1.SelectAll();
                MessageBox.Show("Wrong Value!");
                return false;
            }
            if (NewValue > Max || NewValue < Min)
            {
                textBox1.Focus();
                textBox1.SelectAll();
                MessageBox.Show(MyText + ".\nInput value out of range!\nBetween: " + Min.ToString() + "~" + Max.ToString());
                return false;
            }

            int JbusAdress = (MyAdress - AdressOffset) * 2;
            // Rounds to the nearest integer instead of truncating: 1.27 with Rate 10 gives 12.7,
            // stored as 13.
            long Data = (long)Math.Round(NewValue * Math.Abs(Rate));
            if (DataLen == 2 && Rate > 0)
                Privinix.JbusTool.Jbus_SetDoubleWord(JbusMem, JbusAdress, Data);
            else
                Privinix.JbusTool.Jbus_SetWord(JbusMem, JbusAdress, (int)Data); // 負值 = 16 位元補數
            return true;
        }

        public string GetValue() // CSV
        {
            return label2.Text + "\t" + textBox1.Text;
        }

        #endregion

        private void InitializeComponent()
        {
            this.label2 = new Label();
            this.textBox1 = new TextBox();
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
            this.textBox1.Size = new Size(72, 22);
            // WriteTextBox5978
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox1);
            this.Font = new Font("新細明體", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(136)));
            this.Margin = new Padding(2, 3, 2, 3);
            this.Name = "WriteTextBox5978";
            this.Size = new Size(491, 27);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
