/*
 * Shows and writes a text setting stored as ASCII across DataLen register words, two characters
 * per word, with the conversion done by JbusTool's string helpers. The Write button raises
 * WriteClickEvent for the page to act on.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace UPS_Ssetting_Tool
{
    /// <summary>
    /// ASCII 字串輸入: DataLen 個字組, 每字組 2 個字元 (高位元組在前), 不足補 0
    /// </summary>
    public class WriteStringBox : FatherObj
    {
        private Label label2;
        private TextBox textBox1;
        private Label label1;
        private Button button8;

        public delegate void WriteStringBoxWriteClickDelegate(FatherObj Obj);
        public event WriteStringBoxWriteClickDelegate WriteClickEvent;

        public WriteStringBox()
        {
            InitializeComponent();
        }

        #region Function

        /// <summary>
        /// Backs ReadOnly; the setter keeps the button and the text box in step with it.
        /// </summary>
        private bool _ReadOnly = false;
        /// <summary>
        /// 唯讀: 不能輸入, 隱藏 Write Button
        /// </summary>
        public bool ReadOnly
        {
            get { return _ReadOnly; }
            set
            {
                _ReadOnly = value;
                button8.Visible = !value;
                textBox1.Enabled = !value;
            }
        }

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
        /// 隱藏 Write Button
        /// </summary>
        public void DisViewButton()
        {
            button8.Visible = false;
        }

        /// <summary>
        /// 傳入JBUS NETWORK的MEMORY顯示於此物件
        /// </summary>
        public void ShowData(byte[] JbusMem)
        {
            // Limits typing to the span's capacity: DataLen 8 allows 16 characters.
            textBox1.MaxLength = DataLen * 2;
            textBox1.Text = Privinix.JbusTool.Jbus_GetString(JbusMem, (MyAdress - AdressOffset) * 2, DataLen * 2);
        }

        /// <summary>
        /// 將此物件數入到Jbus Mem中
        /// </summary>
        public override bool DataInJbus(byte[] JbusMem)
        {
            // No validation here; the text goes into the DataLen * 2 byte span and the method
            // returns true in every case.
            Privinix.JbusTool.Jbus_SetString(JbusMem, (MyAdress - AdressOffset) * 2, textBox1.Text, DataLen * 2);
            return true;
        }

        public string GetValue() // CSV
        {
            // Tab-separated title and current text.
            return label2.Text + "\t" + textBox1.Text;
        }

        #endregion

        #region Event Process

        private void button8_Click(object sender, EventArgs e)
        {
            // Hands this row to the subscribers; the click itself writes nothing to memory.
            WriteClickEvent(this);
        }

        #endregion

        private void InitializeComponent()
        {
            this.label2 = new Label();
            this.textBox1 = new TextBox();
            this.label1 = new Label();
            this.button8 = new Button();
            this.SuspendLayout();
            // label2
            this.label2.BackColor = Color.LightSkyBlue;
            this.label2.Font = new Font("新細明體", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(136)));
            this.label2.Location = new Point(2, 0);
            this.label2.Margin = new Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new Size(200, 20);
            this.label2.TextAlign = ContentAlignment.MiddleLeft;
            // textBox1
            this.textBox1.Location = new Point(206, 0);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(160, 22);
            // label1
            this.label1.AutoSize = true;
            this.label1.Location = new Point(368, 5);
            this.label1.Name = "label1";
            // button8
            this.button8.Location = new Point(410, 0);
            this.button8.Margin = new Padding(2, 3, 2, 3);
            this.button8.Name = "button8";
            this.button8.Size = new Size(77, 23);
            this.button8.Text = "Write";
            this.button8.UseVisualStyleBackColor = true;
            this.button8.Click += new EventHandler(this.button8_Click);
            // WriteStringBox
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button8);
            this.Font = new Font("新細明體", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(136)));
            this.Margin = new Padding(2, 3, 2, 3);
            this.Name = "WriteStringBox";
            this.Size = new Size(491, 27);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
