/*
 * A control for one register that holds a baud-rate choice in its high byte and a priority number
 * in its low byte. ShowData splits the word between the drop-down and the text box. DataInJbus
 * validates both, then packs them back; on bad input it shows a message box, focuses the text box
 * and returns false. The Write button raises WriteBaudandPriorityEvent so the page can send the
 * value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace UPS_Ssetting_Tool
{
    /// <summary>
    /// 通訊鮑率與優先權, 一個字組: 高位元組 = 鮑率序號 (2400~38400), 低位元組 = 優先權 (Min~Max)
    /// </summary>
    public class BaudandPriority : FatherObj
    {
        private Label label2;
        private ComboBox comboBox1;
        private TextBox textBox1;
        private Button button8;

        /// <summary>
        /// 機型 (頁面產生時設定)
        /// </summary>
        public MachineModeEnum machtype;

        public delegate void WriteBaudandPriorityDelegate(BaudandPriority Obj);
        public event WriteBaudandPriorityDelegate WriteBaudandPriorityEvent;

        public BaudandPriority()
        {
            InitializeComponent();
            // The high byte stores the list index, not the rate: 0 = 2400 up to 4 = 38400, so this
            // order must match the device's numbering.
            comboBox1.Items.AddRange(new object[] { "2400", "4800", "9600", "19200", "38400" });
            DisableMouseWheel();
        }

        #region Function

        public override string MyText
        {
            get { return label2.Text; }
            set { label2.Text = value; }
        }

        /// <summary>
        /// 傳入JBUS NETWORK的MEMORY顯示於此物件 (沒有的鮑率序號則不選)
        /// </summary>
        public void ShowData(byte[] JbusMem)
        {
            int Value = Privinix.JbusTool.Jbus_GetWord(JbusMem, (MyAdress - AdressOffset) * 2);
            // E.g. 0x0305 selects index 3 (19200) with priority 5; a high byte of 5 or more leaves
            // no baud selected.
            comboBox1.SelectedIndex = ((Value >> 8) < comboBox1.Items.Count) ? (Value >> 8) : -1;
            textBox1.Text = (Value & 0xFF).ToString();
        }

        /// <summary>
        /// 將此物件數入到Jbus Mem中
        /// </summary>
        public override bool DataInJbus(byte[] JbusMem)
        {
            int Priority = 0;
            // Rejects a missing baud choice or non-numeric priority text; TryParse leaves Priority
            // at 0 on failure.
            if (comboBox1.SelectedIndex < 0 || !int.TryParse(textBox1.Text, out Priority))
            {
                textBox1.Focus();
                textBox1.SelectAll();
                MessageBox.Show("Wrong Value!");
                return false;
            }
            // Min and Max are inclusive bounds inherited from FatherObj.
            if (Priority > Max || Priority < Min)
            {
                textBox1.Focus();
                textBox1.SelectAll();
                MessageBox.Show(MyText + ".\nInput value out of range!\nBetween: " + Min.ToString() + "~" + Max.ToString());
                return false;
            }
            // E.g. index 2 (9600) with priority 7 packs to 0x0207; the priority only stays in the
            // low byte while Max is at most 255.
            Privinix.JbusTool.Jbus_SetWord(JbusMem, (MyAdress - AdressOffset) * 2, (comboBox1.SelectedIndex << 8) + Priority);
            return true;
        }

        public string GetValue() // CSV
        {
            return label2.Text + "\t" + comboBox1.Text + "\t" + textBox1.Text;
        }

        #endregion

        #region Event Process

        private void button8_Click(object sender, EventArgs e)
        {
            WriteBaudandPriorityEvent(this);
        }

        #endregion

        private void InitializeComponent()
        {
            this.label2 = new Label();
            this.comboBox1 = new ComboBox();
            this.textBox1 = new TextBox();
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
            // comboBox1 鮑率
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1.Location = new Point(282, 1);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new Size(70, 20);
            // textBox1 優先權
            this.textBox1.Location = new Point(356, 0);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(48, 22);
            // button8
            this.button8.Location = new Point(410, 0);
            this.button8.Margin = new Padding(2, 3, 2, 3);
            this.button8.Name = "button8";
            this.button8.Size = new Size(77, 23);
            this.button8.Text = "Write";
            this.button8.UseVisualStyleBackColor = true;
            this.button8.Click += new EventHandler(this.button8_Click);
            // BaudandPriority
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.button8);
            this.Font = new Font("新細明體", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(136)));
            this.Margin = new Padding(2, 3, 2, 3);
            this.Name = "BaudandPriority";
            this.Size = new Size(491, 27);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
