/*
 * A control for one dry-contact input register that holds a 0/1 flag, shown as the Short check
 * box, plus a description label and a usage label. ShowData sets the box from the register.
 * DataInJbus writes 1 or 0 and also records that value in the static DryCard_IO_WriteValue_Temp
 * array, which every instance shares, so a written value can later be compared with what is read
 * back. The Write button only raises DryContactIOnputWriteEvent; the page performs the actual
 * send.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Privinix;

namespace UPS_Ssetting_Tool
{
    /// <summary>
    /// 乾接點卡的一個輸入 (0xE306~0xE308): 說明、用途, 暫存器 = 1 短路 (Short) 動作 / 0 開路動作
    /// </summary>
    public class DryContactIOPutObj : FatherObj
    {
        private GroupBox groupBox1;
        private Label label1;
        private Label label2;
        private CheckBox checkBox1;
        private Button button1;

        /// <summary>
        /// 寫入的值 (索引 = 暫存器 - 0xE300), -9999 = 沒寫過; 讀回比對用
        /// </summary>
        public static int[] DryCard_IO_WriteValue_Temp = Enumerable.Repeat(-9999, 9).ToArray();

        public delegate void DryContactIOnputDelegate(DryContactIOPutObj Obj);
        public event DryContactIOnputDelegate DryContactIOnputWriteEvent;

        public DryContactIOPutObj()
        {
            InitializeComponent();
        }

        #region Function

        public override string MyText
        {
            get { return groupBox1.Text; }
            set { groupBox1.Text = value; }
        }

        /// <summary>
        /// 說明文字 (頁面檔第 10 欄)
        /// </summary>
        public void SetDescript(string Text)
        {
            label1.Text = Text;
        }

        /// <summary>
        /// 用途文字 (頁面檔第 11 欄)
        /// </summary>
        public void SetUtility(string Text)
        {
            label2.Text = Text;
        }

        /// <summary>
        /// (小卡只能短路動作)
        /// </summary>
        public void SetShortTrue()
        {
            checkBox1.Checked = true;
        }

        /// <summary>
        /// 預設: 開路動作
        /// </summary>
        public void SetDRY_IO_Default()
        {
            checkBox1.Checked = false;
        }

        /// <summary>
        /// 傳入JBUS NETWORK的MEMORY顯示於此物件
        /// </summary>
        public void ShowData(byte[] JbusMem)
        {
            // Any nonzero value shows as checked, so a register holding 2 is written back as 1 by
            // DataInJbus.
            checkBox1.Checked = JbusTool.Jbus_GetWord(JbusMem, (MyAdress - AdressOffset) * 2) != 0;
        }

        /// <summary>
        /// 將此物件數入到Jbus Mem中, 並記下寫入的值
        /// </summary>
        public override bool DataInJbus(byte[] JbusMem)
        {
            int Data = checkBox1.Checked ? 1 : 0;
            JbusTool.Jbus_SetWord(JbusMem, (MyAdress - AdressOffset) * 2, Data);
            // The slot is MyAdress - 0xE300, and the array has 9 slots, so only registers
            // 0xE300–0xE308 fit; e.g. 0xE306 goes to slot 6.
            DryCard_IO_WriteValue_Temp[MyAdress - 0xE300] = Data;
            return true;
        }

        public string GetValue()
        {
            // E.g. "Input 1\t1" when Short is checked.
            return groupBox1.Text + "\t" + (checkBox1.Checked ? 1 : 0);
        }

        #endregion

        #region Event Process

        private void button1_Click(object sender, EventArgs e)
        {
            // The handler on the page decides what is written.
            DryContactIOnputWriteEvent(this);
        }

        #endregion

        private void InitializeComponent()
        {
            this.groupBox1 = new GroupBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.checkBox1 = new CheckBox();
            this.button1 = new Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // label1 (說明)
            this.label1.Location = new Point(10, 22);
            this.label1.Name = "label1";
            this.label1.Size = new Size(465, 20);
            this.label1.TextAlign = ContentAlignment.MiddleLeft;
            // label2 (用途)
            this.label2.Location = new Point(10, 46);
            this.label2.Name = "label2";
            this.label2.Size = new Size(250, 20);
            this.label2.TextAlign = ContentAlignment.MiddleLeft;
            // checkBox1
            this.checkBox1.Location = new Point(270, 46);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new Size(80, 20);
            this.checkBox1.Text = "Short";
            this.checkBox1.UseVisualStyleBackColor = true;
            // button1
            this.button1.Location = new Point(355, 44);
            this.button1.Name = "button1";
            this.button1.Size = new Size(77, 23);
            this.button1.Text = "Write";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // groupBox1
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.checkBox1);
            this.groupBox1.Controls.Add(this.button1);
            this.groupBox1.Font = new Font("新細明體", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(136)));
            this.groupBox1.Location = new Point(2, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(485, 76);
            // DryContactIOPutObj
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.groupBox1);
            this.Font = new Font("新細明體", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(136)));
            this.Margin = new Padding(2, 3, 2, 3);
            this.Name = "DryContactIOPutObj";
            this.Size = new Size(491, 80);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
