/*
 * Row for two outlet groups kept in bits 0 and 1 of one register word, where item 0 of each list
 * means ON. ShowData and DataInJbus move those two bits between the lists and the buffer. Each
 * Write button instead raises WriteClickEvent with a command number for its group. Both lists
 * start at ON, so pressing Write before any ShowData sends an ON command.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Privinix;

namespace UPS_Ssetting_Tool
{
    /// <summary>
    /// 手動控制兩組 Outlet (0xE1E6 bit0 = 第1組, bit1 = 第2組, 1 = ON):
    /// 每組一個 ON/OFF 選單和一個 Write 按鈕, 按下時送出 1 (第1組 ON), 2 (第1組 OFF), 3 (第2組 ON), 4 (第2組 OFF)
    /// </summary>
    public class OutLet_setting_Group : FatherObj
    {
        private Label label2;
        private ComboBox comboBox1;
        private Button button1;
        private ComboBox comboBox2;
        private Button button2;

        public delegate void OutLet_setting_GroupWriteClickDelegate(OutLet_setting_Group Obj, int OutletCommand);
        public event OutLet_setting_GroupWriteClickDelegate WriteClickEvent;

        public OutLet_setting_Group()
        {
            InitializeComponent();
            DisableMouseWheel();
            comboBox1.SelectedIndex = 0;
            comboBox2.SelectedIndex = 0;
        }

        #region Function

        public override string MyText
        {
            get { return label2.Text; }
            set { label2.Text = value; }
        }

        /// <summary>
        /// 只留標題
        /// </summary>
        public void DisPlaySpecSituation()
        {
            // Leaves only the title label visible.
            comboBox1.Visible = false;
            button1.Visible = false;
            comboBox2.Visible = false;
            button2.Visible = false;
        }

        /// <summary>
        /// 傳入JBUS NETWORK的MEMORY顯示兩組的狀態 (項目 0 = ON, 1 = OFF)
        /// </summary>
        public void ShowData(byte[] JbusMem)
        {
            // Sixteen entries, one for each bit of the word.
            bool[] Bits = new bool[16];
            JbusTool.Jbus_WordToBool(JbusMem, (MyAdress - AdressOffset) * 2, ref Bits);
            comboBox1.SelectedIndex = Bits[0] ? 0 : 1;
            comboBox2.SelectedIndex = Bits[1] ? 0 : 1;
        }

        /// <summary>
        /// 將兩組的狀態數入到Jbus Mem中 (其他位元不變)
        /// </summary>
        public override bool DataInJbus(byte[] JbusMem)
        {
            int JbusAdress = (MyAdress - AdressOffset) * 2;
            bool[] Bits = new bool[16];
            JbusTool.Jbus_WordToBool(JbusMem, JbusAdress, ref Bits);
            // Read-modify-write: the word is read first, so only entries 0 and 1 change and the
            // other 14 go back as they were read.
            Bits[0] = comboBox1.SelectedIndex == 0;
            Bits[1] = comboBox2.SelectedIndex == 0;
            JbusTool.Jbus_SetBoolToWord(JbusMem, JbusAdress, Bits);
            return true;
        }

        /// <summary>
        /// 預設: 兩組都 ON
        /// </summary>
        public void SelectIndex_Outlet_Setting_For_Default()
        {
            comboBox1.SelectedIndex = 0;
            comboBox2.SelectedIndex = 0;
        }

        public string GetValue()
        {
            // Label followed by both group texts, tab-separated.
            return label2.Text + "\t" + comboBox1.Text + "\t" + comboBox2.Text;
        }

        #endregion

        #region Event Process

        private void button1_Click(object sender, EventArgs e)
        {
            // Group 1 sends 1 for ON and 2 for OFF.
            WriteClickEvent(this, comboBox1.SelectedIndex == 0 ? 1 : 2);
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // Group 2 sends 3 for ON and 4 for OFF.
            WriteClickEvent(this, comboBox2.SelectedIndex == 0 ? 3 : 4);
        }

        #endregion

        private void InitializeComponent()
        {
            this.label2 = new Label();
            this.comboBox1 = new ComboBox();
            this.button1 = new Button();
            this.comboBox2 = new ComboBox();
            this.button2 = new Button();
            this.SuspendLayout();
            // label2
            this.label2.BackColor = Color.LightSkyBlue;
            this.label2.Font = new Font("新細明體", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(136)));
            this.label2.Location = new Point(2, 0);
            this.label2.Margin = new Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new Size(200, 20);
            this.label2.TextAlign = ContentAlignment.MiddleLeft;
            // comboBox1
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1.Font = new Font("新細明體", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(136)));
            this.comboBox1.Items.AddRange(new object[] { "Group 1 ON", "Group 1 OFF" });
            this.comboBox1.Location = new Point(206, 1);
            this.comboBox1.Margin = new Padding(2, 3, 2, 3);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new Size(100, 20);
            // button1
            this.button1.Location = new Point(310, 0);
            this.button1.Margin = new Padding(2, 3, 2, 3);
            this.button1.Name = "button1";
            this.button1.Size = new Size(54, 23);
            this.button1.Text = "Write";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // comboBox2
            this.comboBox2.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox2.Font = new Font("新細明體", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(136)));
            this.comboBox2.Items.AddRange(new object[] { "Group 2 ON", "Group 2 OFF" });
            this.comboBox2.Location = new Point(372, 1);
            this.comboBox2.Margin = new Padding(2, 3, 2, 3);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new Size(100, 20);
            // button2
            this.button2.Location = new Point(476, 0);
            this.button2.Margin = new Padding(2, 3, 2, 3);
            this.button2.Name = "button2";
            this.button2.Size = new Size(54, 23);
            this.button2.Text = "Write";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.button2_Click);
            // OutLet_setting_Group
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.comboBox2);
            this.Controls.Add(this.button2);
            this.Font = new Font("新細明體", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(136)));
            this.Margin = new Padding(2, 3, 2, 3);
            this.Name = "OutLet_setting_Group";
            this.Size = new Size(534, 27);
            this.ResumeLayout(false);
        }
    }
}
