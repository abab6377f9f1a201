/*
 * Shows an ASCII string read from the register image in a read-only text box beside a caption
 * label.
 */
using System.Drawing;
using System.Windows.Forms;

namespace UPS_Ssetting_Tool
{
    /// <summary>
    /// 唯讀的 ASCII 文字 (例如韌體版本): DataLen 個字組
    /// </summary>
    public class ReadText : FatherObj
    {
        private Label label2;
        private TextBox textBox1;

        public ReadText()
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
        /// 傳入JBUS NETWORK的MEMORY顯示於此物件
        /// </summary>
        public void ShowData(byte[] JbusMem)
        {
            // (MyAdress - AdressOffset) * 2 turns the register number into a byte offset. DataLen
            // words give DataLen * 2 characters, e.g. 8 words read 16 bytes, with zero bytes
            // dropped.
            textBox1.Text = Privinix.JbusTool.Jbus_GetString(JbusMem, (MyAdress - AdressOffset) * 2, DataLen * 2);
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
            this.label2.Size = new Size(200, 20);
            this.label2.TextAlign = ContentAlignment.MiddleLeft;
            // textBox1
            this.textBox1.Location = new Point(206, 0);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new Size(281, 22);
            // ReadText
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox1);
            this.Font = new Font("新細明體", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(136)));
            this.Margin = new Padding(2, 3, 2, 3);
            this.Name = "ReadText";
            this.Size = new Size(491, 27);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
