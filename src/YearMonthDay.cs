/*
 * Edits a date split over two registers: the year as a plain number in MyAdress, and month * 100 +
 * day in MyAdress2. The year is typed, while month and day come from drop-downs filled 1-12 and
 * 1-31, so a drop-down index is the value minus one. ShowData unpacks both words, and DataInJbus
 * validates before packing them back. The Write button raises WriteYearMonthDayEvent for the page.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace UPS_Ssetting_Tool
{
    /// <summary>
    /// 年/月/日: 年在 MyAdress, 月 * 100 + 日 在 MyAdress2
    /// </summary>
    public class YearMonthDay : FatherObj
    {
        private Label label2;
        private TextBox textBox1;
        private ComboBox comboBox1;
        private ComboBox comboBox2;
        private Button button8;

        public delegate void WriteYearMonthDayDelegate(YearMonthDay Obj);
        public event WriteYearMonthDayDelegate WriteYearMonthDayEvent;

        public YearMonthDay()
        {
            InitializeComponent();
            // One loop fills both lists; months stop at 12.
            for (int i = 1; i <= 31; i++)
            {
                if (i <= 12) comboBox1.Items.Add(i.ToString());
                comboBox2.Items.Add(i.ToString());
            }
            DisableMouseWheel();
        }

        #region Function

        public override string MyText
        {
            get { return label2.Text; }
            set { label2.Text = value; }
        }

        /// <summary>
        /// 隱藏 Write Button
        /// </summary>
        public void DisViewButton()
        {
            button8.Visible = false;
        }

        public string Year_Value()
        {
            return textBox1.Text;
        }

        public string Month_Value()
        {
            return comboBox1.Text;
        }

        public string Day_Value()
        {
            return comboBox2.Text;
        }

        /// <summary>
        /// 傳入JBUS NETWORK的MEMORY顯示於此物件 (不是有效的月日則不選)
        /// </summary>
        public void ShowData(byte[] JbusMem)
        {
            textBox1.Text = Privinix.JbusTool.Jbus_GetWord(JbusMem, (MyAdress - AdressOffset) * 2).ToString();
            int Value = Privinix.JbusTool.Jbus_GetWord(JbusMem, (MyAdress2 - AdressOffset) * 2);
            // Example: 1225 gives month 12 and day 25, selected as indexes 11 and 24.
            int Month = Value / 100;
            int Day = Value % 100;
            // Out-of-range parts clear the selection, which makes DataInJbus refuse until the user
            // picks a value.
            comboBox1.SelectedIndex = (Month >= 1 && Month <= 12) ? Month - 1 : -1;
            comboBox2.SelectedIndex = (Day >= 1 && Day <= 31) ? Day - 1 : -1;
        }

        /// <summary>
        /// 將此物件數入到Jbus Mem中 (年: Min~Max)
        /// </summary>
        public override bool DataInJbus(byte[] JbusMem)
        {
            int Year = 0;
            // An unparsable year and a missing month or day all show the same message and focus
            // the year box.
            if (!int.TryParse(textBox1.Text, out Year) || comboBox1.SelectedIndex < 0 || comboBox2.SelectedIndex < 0)
            {
                textBox1.Focus();
                textBox1.SelectAll();
                MessageBox.Show("Wrong Value!");
                return false;
            }
            // Only the year is range-checked against Min~Max; month and day are limited by their
            // lists.
            if (Year > Max || Year < Min)
            {
                textBox1.Focus();
                textBox1.SelectAll();
                MessageBox.Show(MyText + ".\nInput value out of range!\nBetween: " + Min.ToString() + "~" + Max.ToString());
                return false;
            }
            Privinix.JbusTool.Jbus_SetWord(JbusMem, (MyAdress - AdressOffset) * 2, Year);
            // Indexes 11 and 24 pack back to (11+1)*100 + 24+1 = 1225.
            Privinix.JbusTool.Jbus_SetWord(JbusMem, (MyAdress2 - AdressOffset) * 2, (comboBox1.SelectedIndex + 1) * 100 + comboBox2.SelectedIndex + 1);
            return true;
        }

        public string GetValue() // CSV
        {
            // Title, then a tab, then year/month/day joined by slashes.
            return label2.Text + "\t" + textBox1.Text + "/" + comboBox1.Text + "/" + comboBox2.Text;
        }

        #endregion

        #region Event Process

        private void button8_Click(object sender, EventArgs e)
        {
            WriteYearMonthDayEvent(this);
        }

        #endregion

        private void InitializeComponent()
        {
            this.label2 = new Label();
            this.textBox1 = new TextBox();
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
            this.label2.Size = new Size(226, 20);
            this.label2.TextAlign = ContentAlignment.MiddleLeft;
            // textBox1 年
            this.textBox1.Location = new Point(234, 0);
            this.textBox1.MaxLength = 4;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(50, 22);
            // comboBox1 月
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1.Location = new Point(290, 1);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new Size(55, 20);
            // comboBox2 日
            this.comboBox2.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox2.Location = new Point(349, 1);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new Size(55, 20);
            // button8
            this.button8.Location = new Point(410, 0);
            this.button8.Margin = new Padding(2, 3, 2, 3);
            this.button8.Name = "button8";
            this.button8.Size = new Size(77, 23);
            this.button8.Text = "Write";
            this.button8.UseVisualStyleBackColor = true;
            this.button8.Click += new EventHandler(this.button8_Click);
            // YearMonthDay
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.comboBox2);
            this.Controls.Add(this.button8);
            this.Font = new Font("新細明體", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(136)));
            this.Margin = new Padding(2, 3, 2, 3);
            this.Name = "YearMonthDay";
            this.Size = new Size(491, 27);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
