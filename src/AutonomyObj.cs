/*
 * A user control that edits one register word through three drop-downs: bit 0 comes from the first
 * list, bit 1 from the second, and bits 2–3 from the third. ShowData decodes the word from the
 * Jbus memory image into the three selections. DataInJbus packs the selections back and leaves the
 * word's upper bits as they were. Any selection change raises AutonomyObjSelectEvent so the
 * hosting page can lay itself out again. GetValue builds a tab-separated line for export.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Privinix;

namespace UPS_Ssetting_Tool
{
    /// <summary>
    /// Autonomy 設定: 三個選單放在同一個字組 (bit0 = 選單1 Disable/Enable, bit1 = 選單2, bit2~3 = 選單3);
    /// 選單1 為 Enable 時頁面才把選單2/3 排出來 (高度由頁面依三個選單決定)
    /// </summary>
    public class AutonomyObj : FatherObj
    {
        private Label label2;
        private ComboBox comboBox1;
        private Label label3;
        private ComboBox comboBox2;
        private Label label4;
        private ComboBox comboBox3;

        /// <summary>
        /// 由頁面產生器在建立前設定: true = MS_III, false = ARES
        /// </summary>
        public static bool IS_MSIII_Or_ARES = true;

        public delegate void AutonomyObjSelectDelegate(AutonomyObj Obj);
        /// <summary>
        /// Raised by any of the three lists, including programmatic changes in ShowData and
        /// SelectIndex_ComboBox_For_Default, so one ShowData call can raise it up to three times.
        /// </summary>
        public event AutonomyObjSelectDelegate AutonomyObjSelectEvent;

        public AutonomyObj()
        {
            InitializeComponent();
            DisableMouseWheel();
        }

        #region Function

        public override string MyText
        {
            get { return label2.Text; }
            set { label2.Text = value; }
        }

        /// <summary>
        /// (Factory/ESS) 標題加上暫存器編號
        /// </summary>
        public void SetAllNumber(string Text)
        {
            // X4 gives four upper-case hex digits, e.g. "Mode" with MyAdress 0xE120 becomes "Mode
            // (E120)".
            MyText = Text + " (" + MyAdress.ToString("X4") + ")";
        }

        /// <summary>
        /// 傳入JBUS NETWORK的MEMORY顯示於此物件 (超出項目的欄位選第一項)
        /// </summary>
        public void ShowData(byte[] JbusMem)
        {
            // Byte offset of the register: its distance from AdressOffset times two, because each
            // word takes two bytes.
            int Data = JbusTool.Jbus_GetWord(JbusMem, (MyAdress - AdressOffset) * 2);
            // Bit 1 is always 0 or 1, and both are valid indexes of the two-item list.
            comboBox2.SelectedIndex = (Data >> 1) & 1;
            // Bits 2–3 can hold 0–3, but the list has only three items, so 3 falls back to index
            // 0; e.g. 0x000D gives bit0=1, bit1=0, field=3, which shows index 0.
            int Field3 = (Data >> 2) & 3;
            comboBox3.SelectedIndex = Field3 < comboBox3.Items.Count ? Field3 : 0;
            comboBox1.SelectedIndex = Data & 1;
        }

        /// <summary>
        /// 將三個選單數入到Jbus Mem中 (其他位元不變)
        /// </summary>
        public override bool DataInJbus(byte[] JbusMem)
        {
            int JbusAdress = (MyAdress - AdressOffset) * 2;
            // Masks off only the low four bits so the other bits are kept; e.g. 0x0105 with
            // selections 1, 1, 2 becomes 0x0100|1|2|8 = 0x010B.
            int Data = JbusTool.Jbus_GetWord(JbusMem, JbusAdress) & ~0xF;
            JbusTool.Jbus_SetWord(JbusMem, JbusAdress, Data | comboBox1.SelectedIndex | (comboBox2.SelectedIndex << 1) | (comboBox3.SelectedIndex << 2));
            return true;
        }

        public int Return_ComboBox1Index()
        {
            return comboBox1.SelectedIndex;
        }

        public int Return_ComboBox2Index()
        {
            return comboBox2.SelectedIndex;
        }

        public int Return_ComboBox3Index()
        {
            return comboBox3.SelectedIndex;
        }

        /// <summary>
        /// _index must be 0 or 1, the only indexes valid in all three lists; ComboBox throws for a
        /// larger one.
        /// </summary>
        public void SelectIndex_ComboBox_For_Default(int _index)
        {
            comboBox1.SelectedIndex = _index;
            comboBox2.SelectedIndex = _index;
            comboBox3.SelectedIndex = _index;
        }

        public string GetValue()
        {
            // E.g. "Autonomy\tEnable\t1\t2" when enabled, but only "Autonomy\tDisable" when the
            // first list is at index 0.
            return label2.Text + "\t" + comboBox1.Text
                + (comboBox1.SelectedIndex != 0 ? "\t" + comboBox2.Text + "\t" + comboBox3.Text : "");
        }

        #endregion

        #region Event Process

        /// <summary>
        /// 任一選單改變時通知頁面重新排列 (高度)
        /// </summary>
        private void comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            AutonomyObjSelectEvent(this);
        }

        #endregion

        /// <summary>
        /// The second and third rows sit at y 35 and 67, below the initial 35-pixel height, so they
        /// show only once the control is made taller.
        /// </summary>
        private void InitializeComponent()
        {
            this.label2 = new Label();
            this.comboBox1 = new ComboBox();
            this.label3 = new Label();
            this.comboBox2 = new ComboBox();
            this.label4 = new Label();
            this.comboBox3 = new ComboBox();
            this.SuspendLayout();
            // label2
            this.label2.BackColor = Color.LightSkyBlue;
            this.label2.Font = new Font("新細明體", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(136)));
            this.label2.Location = new Point(2, 0);
            this.label2.Margin = new Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new Size(272, 20);
            this.label2.TextAlign = ContentAlignment.MiddleLeft;
            // comboBox1 (bit0)
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1.Items.AddRange(new object[] { "Disable", "Enable" });
            this.comboBox1.Location = new Point(282, 1);
            this.comboBox1.Margin = new Padding(2, 3, 2, 3);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new Size(123, 20);
            this.comboBox1.SelectedIndex = 0;
            this.comboBox1.SelectedIndexChanged += new EventHandler(this.comboBox_SelectedIndexChanged);
            // label3
            this.label3.Location = new Point(20, 37);
            this.label3.Name = "label3";
            this.label3.Size = new Size(254, 20);
            this.label3.Text = "Bit 1";
            this.label3.TextAlign = ContentAlignment.MiddleLeft;
            // comboBox2 (bit1)
            this.comboBox2.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox2.Items.AddRange(new object[] { "0", "1" });
            this.comboBox2.Location = new Point(282, 35);
            this.comboBox2.Margin = new Padding(2, 3, 2, 3);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new Size(123, 20);
            this.comboBox2.SelectedIndex = 0;
            this.comboBox2.SelectedIndexChanged += new EventHandler(this.comboBox_SelectedIndexChanged);
            // label4
            this.label4.Location = new Point(20, 69);
            this.label4.Name = "label4";
            this.label4.Size = new Size(254, 20);
            this.label4.Text = "Bit 2~3";
            this.label4.TextAlign = ContentAlignment.MiddleLeft;
            // comboBox3 (bit2~3)
            this.comboBox3.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox3.Items.AddRange(new object[] { "0", "1", "2" });
            this.comboBox3.Location = new Point(282, 67);
            this.comboBox3.Margin = new Padding(2, 3, 2, 3);
            this.comboBox3.Name = "comboBox3";
            this.comboBox3.Size = new Size(123, 20);
            this.comboBox3.SelectedIndex = 0;
            this.comboBox3.SelectedIndexChanged += new EventHandler(this.comboBox_SelectedIndexChanged);
            // AutonomyObj
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.comboBox2);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.comboBox3);
            this.Font = new Font("新細明體", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(136)));
            this.Margin = new Padding(2, 3, 2, 3);
            this.Name = "AutonomyObj";
            this.Size = new Size(500, 35);
            this.ResumeLayout(false);
        }
    }
}
