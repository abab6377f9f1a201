/*
 * Month/day row stored in one register as month * 100 + day. The two lists hold 1..12 and 1..31,
 * so each item's index is its value minus one. ShowData splits the word into those indexes, and
 * DataInJbus rebuilds the word from them. The Write button does not touch the buffer; it raises
 * WriteMonthDayEvent with this control, and the subscriber decides what to do.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace UPS_Ssetting_Tool
{
    /// <summary>
    /// 月/日 選擇, 暫存器值 = 月 * 100 + 日
    /// </summary>
    public class MonthDay : FatherObj
    {
        private Label label2;
        private ComboBox comboBox1;
        private ComboBox comboBox2;
        private Button button8;

        public delegate void WriteMonthDayDelegate(MonthDay Obj);
        public event WriteMonthDayDelegate WriteMonthDayEvent;

        public MonthDay()
        {
            InitializeComponent();
            // One loop fills both lists, and the month list stops at 12.
            for (int i = 1; i <= 31; i++)
            {
                if (i <= 12) comboBox1.Items.Add(i.ToString());
                comboBox2.Items.Add(i.ToString());
            }
            DisableMouseWheel();
        }

        #region Function

        private bool _ReadOnly = false;
        /// <summary>
        /// 唯讀: 不能選擇, 隱藏 Write Button
        /// </summary>
        public bool ReadOnly
        {
            get { return _ReadOnly; }
            set
            {
                _ReadOnly = value;
                button8.Visible = !value;
                comboBox1.Enabled = !value;
                comboBox2.Enabled = !value;
            }
        }

        public override string MyText
        {
            get { return label2.Text; }
            set { label2.Text = value; }
        }

        /// <summary>
        /// 傳入JBUS NETWORK的MEMORY顯示於此物件 (不是有效的月日則不選)
        /// </summary>
        public void ShowData(byte[] JbusMem)
        {
            int Value = Privinix.JbusTool.Jbus_GetWord(JbusMem, (MyAdress - AdressOffset) * 2);
            // A word of 1225 gives month 12 and day 25, which select items 11 and 24.
            int Month = Value / 100;
            int Day = Value % 100;
            // Parts out of range, such as those from 0 or 1332, clear the selection, and
            // DataInJbus then refuses the row.
            comboBox1.SelectedIndex = (Month >= 1 && Month <= 12) ? Month - 1 : -1;
            comboBox2.SelectedIndex = (Day >= 1 && Day <= 31) ? Day - 1 : -1;
        }

        /// <summary>
        /// 將此物件數入到Jbus Mem中
        /// </summary>
        public override bool DataInJbus(byte[] JbusMem)
        {
            // Both parts must be chosen. No check ties the day to the month, so month 2 with day
            // 31 writes 231.
            if (comboBox1.SelectedIndex < 0 || comboBox2.SelectedIndex < 0)
            {
                MessageBox.Show("Wrong Value!");
                return false;
            }
            int Value = (comboBox1.SelectedIndex + 1) * 100 + comboBox2.SelectedIndex + 1;
            Privinix.JbusTool.Jbus_SetWord(JbusMem, (MyAdress - AdressOffset) * 2, Value);
            return true;
        }

        public string GetValue() // CSV
        {
            // Shown as month/day after a tab, for example 12/25; each part is empty when nothing
            // is selected.
            return label2.Text + "\t" + comboBox1.Text + "/" + comboBox2.Text;
        }

        #endregion

        #region Event Process

        private void button8_Click(object sender, EventArgs e)
        {
            // The handler receives this control itself.
            WriteMonthDayEvent(this);
        }

        #endregion

        private void InitializeComponent()
        {
            this.label2 = new Label();
            this.comboBox1 = new ComboBox();
            this.comboBox2 = new ComboBox();
            this.button8 = new Button();
            this.SuspendLayout();
            // label2
            this.label2.BackColor = Color.LightSkyBlue;
            this.label2.Font = new Font("新細明體", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(136)));
            this.label2.Location = new Point(2, 0);
            this.label2.Margin = new Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new Size(272, 20);
            this.label2.TextAlign = ContentAlignment.MiddleLeft;
            // comboBox1 月
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1.Location = new Point(282, 1);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new Size(58, 20);
            // comboBox2 日
            this.comboBox2.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox2.Location = new Point(346, 1);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new Size(58, 20);
            // button8
            this.button8.Location = new Point(410, 0);
            this.button8.Margin = new Padding(2, 3, 2, 3);
            this.button8.Name = "button8";
            this.button8.Size = new Size(77, 23);
            this.button8.Text = "Write";
            this.button8.UseVisualStyleBackColor = true;
            this.button8.Click += new EventHandler(this.button8_Click);
            // MonthDay
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.comboBox2);
            this.Controls.Add(this.button8);
            this.Font = new Font("新細明體", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(136)));
            this.Margin = new Padding(2, 3, 2, 3);
            this.Name = "MonthDay";
            this.Size = new Size(491, 27);
            this.ResumeLayout(false);
        }
    }
}
