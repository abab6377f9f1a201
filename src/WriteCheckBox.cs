/*
 * Edits one 16-bit register as a grid of check boxes. ShowData loads the boxes from the image,
 * Word packs them back, and DataInJbus and GetValue use that packed value; the Write button only
 * raises WriteClickEvent. DescriptArray must be filled before SetLabel, which copies it into
 * tooltips. VisibleNoUSE must follow SetLabel because it checks the label text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace UPS_Ssetting_Tool
{
    /// <summary>
    /// 一個字組的 16 個位元, 每個位元一個 CheckBox (CheckArray[n] = bit n)
    /// </summary>
    public class WriteCheckBox : FatherObj
    {
        private Label label2;
        private Button button8;
        private ToolTip toolTip1;
        /// <summary>
        /// Container that owns the tooltip; it is released in Dispose.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Both arrays are filled by InitializeComponent, so every box and label exists as soon as
        /// the constructor returns.
        /// </summary>
        public CheckBox[] CheckArray = new CheckBox[16];
        public Label[] LabelArray = new Label[16];
        /// <summary>
        /// Tooltip text per bit. It is read only when SetLabel runs, so later changes do not reach
        /// the tooltips.
        /// </summary>
        public string[] DescriptArray = new string[16];

        public delegate void WriteCheckBoxWriteClickDelegate(WriteCheckBox Obj);
        public event WriteCheckBoxWriteClickDelegate WriteClickEvent;

        public WriteCheckBox()
        {
            InitializeComponent();
        }

        #region Function

        /// <summary>
        /// 唯讀: 不能勾選, 隱藏 Write Button
        /// </summary>
        public bool ReadOnly
        {
            get { return _ReadOnly; }
            set
            {
                _ReadOnly = value;
                button8.Visible = !value;
                // Disabling the boxes keeps their Checked state, so Word still returns the shown
                // bits.
                foreach (CheckBox Item in CheckArray) Item.Enabled = !value;
            }
        }
        private bool _ReadOnly = false;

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

        /// <summary>
        /// 設定 16 個位元的名稱與說明, 名稱空白的位元不顯示
        /// </summary>
        public void SetLabel(string[] Labels)
        {
            // Labels needs at least 16 entries. An empty entry hides that bit, but a bit hidden
            // earlier is never shown again, and a null entry is not treated as empty.
            for (int i = 0; i < 16; i++)
            {
                LabelArray[i].Text = Labels[i];
                toolTip1.SetToolTip(LabelArray[i], DescriptArray[i]);
                toolTip1.SetToolTip(CheckArray[i], DescriptArray[i]);
                if (Labels[i] == "")
                {
                    CheckArray[i].Visible = false;
                    LabelArray[i].Visible = false;
                }
            }
        }

        /// <summary>
        /// Outlet Numbers: 只有 bit 0~3 (四組 Relay) 有用
        /// </summary>
        public void VisibleRelay()
        {
            // Only hides bits 4 to 15; their boxes still count in Word.
            for (int i = 4; i < 16; i++)
            {
                CheckArray[i].Visible = false;
                LabelArray[i].Visible = false;
            }
        }

        /// <summary>
        /// 隱藏名稱為 NoUSE 的位元 (Relay 組中沒用的位元)
        /// </summary>
        public void VisibleNoUSE()
        {
            for (int i = 0; i < 16; i++)
            {
                // This is an exact, case-sensitive match on the label text set by SetLabel.
                if (LabelArray[i].Text == "NoUSE")
                {
                    CheckArray[i].Visible = false;
                    LabelArray[i].Visible = false;
                }
            }
        }

        /// <summary>
        /// 傳入JBUS NETWORK的MEMORY顯示於此物件
        /// </summary>
        public void ShowData(byte[] JbusMem)
        {
            bool[] Bits = new bool[16];
            Privinix.JbusTool.Jbus_WordToBool(JbusMem, (MyAdress - AdressOffset) * 2, ref Bits);
            // Hidden bits are loaded too, so their values pass unchanged through a later
            // DataInJbus.
            for (int i = 0; i < 16; i++) CheckArray[i].Checked = Bits[i];
        }

        /// <summary>
        /// 將此物件數入到Jbus Mem中
        /// </summary>
        public override bool DataInJbus(byte[] JbusMem)
        {
            Privinix.JbusTool.Jbus_SetWord(JbusMem, (MyAdress - AdressOffset) * 2, Word());
            return true;
        }

        public string GetValue() // CSV
        {
            // The word is written in decimal after a tab, e.g. 9 when bits 0 and 3 are checked.
            return label2.Text + "\t" + Word();
        }

        /// <summary>
        /// 16 個 CheckBox 組成的字組值
        /// </summary>
        private int Word()
        {
            // Bit i of the result is box i; boxes 1 and 15 checked give 2 + 32768 = 32770.
            int Value = 0;
            for (int i = 0; i < 16; i++)
                if (CheckArray[i].Checked) Value |= 1 << i;
            return Value;
        }

        #endregion

        #region Event Process

        private void button8_Click(object sender, EventArgs e)
        {
            // Invoked without a null check, so a handler must be attached while the button is
            // visible.
            WriteClickEvent(this);
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the tooltip through its container before the base class releases the
            // controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Each bit's position uses y = 24 + (i % 8) * 22, with x 20 for the left column and 520
        /// for the right. Bit 9 therefore sits at (520, 46), with its label 20 pixels to the right
        /// of the box.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.label2 = new Label();
            this.button8 = new Button();
            this.toolTip1 = new ToolTip(this.components);
            this.SuspendLayout();
            // label2
            this.label2.BackColor = Color.LightSkyBlue;
            this.label2.Font = new Font("新細明體", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(136)));
            this.label2.Location = new Point(2, 0);
            this.label2.Margin = new Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new Size(403, 20);
            this.label2.TextAlign = ContentAlignment.MiddleLeft;
            // button8
            this.button8.Location = new Point(410, 0);
            this.button8.Margin = new Padding(2, 3, 2, 3);
            this.button8.Name = "button8";
            this.button8.Size = new Size(77, 23);
            this.button8.Text = "Write";
            this.button8.UseVisualStyleBackColor = true;
            this.button8.Click += new EventHandler(this.button8_Click);
            // 16 個位元: bit 0~7 左欄, bit 8~15 右欄
            for (int i = 0; i < 16; i++)
            {
                int Left = (i < 8) ? 20 : 520;
                int Top = 24 + (i % 8) * 22;
                this.CheckArray[i] = new CheckBox();
                this.CheckArray[i].Location = new Point(Left, Top);
                this.CheckArray[i].Name = "checkBox" + i;
                this.CheckArray[i].Size = new Size(16, 20);
                this.LabelArray[i] = new Label();
                this.LabelArray[i].Location = new Point(Left + 20, Top);
                this.LabelArray[i].Name = "label" + (i + 10);
                this.LabelArray[i].Size = new Size(440, 20);
                this.LabelArray[i].TextAlign = ContentAlignment.MiddleLeft;
                this.Controls.Add(this.CheckArray[i]);
                this.Controls.Add(this.LabelArray[i]);
            }
            // WriteCheckBox
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.button8);
            this.Font = new Font("新細明體", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(136)));
            this.Margin = new Padding(2, 3, 2, 3);
            this.Name = "WriteCheckBox";
            this.Size = new Size(1000, 204);
            this.ResumeLayout(false);
        }
    }
}
