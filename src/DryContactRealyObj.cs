/*
 * A control for one dry-contact relay register that holds an event number from 1 to 18, chosen
 * from a drop-down whose index is the number minus one. Init fills the list and must run before
 * ShowData or either default method. DataInJbus writes the number and records it in the static
 * DryCard_WriteValue_Temp array shared by all relays. Write raises
 * DryContactRealyWriteAndReadAllEvent, and Default raises DryContactRealy_Default_All_Event.
 * SendTexttoDryRelay resets to this relay's default, then raises DryContactRealyWriteEvent, so the
 * page carries out each request.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Privinix;

namespace UPS_Ssetting_Tool
{
    /// <summary>
    /// 乾接點卡的一個繼電器 (0xE300~0xE305): 暫存器 = 指定的事件編號 1~18.
    /// Write = 寫入後讀回比對, Default = 寫入此繼電器的預設事件
    /// </summary>
    public class DryContactRealyObj : FatherObj
    {
        private GroupBox groupBox1;
        private Label label1;
        private ComboBox comboBox1;
        private Button button1;
        private Button button2;

        /// <summary>
        /// 寫入的值 (索引 = 暫存器 - 0xE300), 0 = 沒寫過; 讀回比對用
        /// </summary>
        public static int[] DryCard_WriteValue_Temp = new int[6];

        public delegate void DryContactRealyDelegate(DryContactRealyObj Obj);
        public delegate void DryContactRealyDelegate_Default_All(DryContactRealyObj Obj);
        /// <summary>
        /// Raised only by SendTexttoDryRelay; the two button events below are separate.
        /// </summary>
        public event DryContactRealyDelegate DryContactRealyWriteEvent;
        public event DryContactRealyDelegate DryContactRealyWriteAndReadAllEvent;
        public event DryContactRealyDelegate_Default_All DryContactRealy_Default_All_Event;

        public DryContactRealyObj()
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
        /// 建立事件編號 1~18 的選單
        /// </summary>
        public void Init()
        {
            // Item text "1".."18" at index i-1, the mapping ShowData and DataInJbus depend on.
            for (int i = 1; i <= 18; i++)
                comboBox1.Items.Add(i.ToString());
            // Starts on event 1 before any data is read.
            comboBox1.SelectedIndex = 0;
        }

        /// <summary>
        /// 傳入JBUS NETWORK的MEMORY顯示於此物件 (不在 1~18 則選第一項)
        /// </summary>
        public void ShowData(byte[] JbusMem)
        {
            int Data = JbusTool.Jbus_GetWord(JbusMem, (MyAdress - AdressOffset) * 2);
            // E.g. register 5 selects index 4; 0 or 19 falls back to index 0 (event 1).
            comboBox1.SelectedIndex = (Data >= 1 && Data <= 18) ? Data - 1 : 0;
        }

        /// <summary>
        /// 將此物件數入到Jbus Mem中, 並記下寫入的值
        /// </summary>
        public override bool DataInJbus(byte[] JbusMem)
        {
            // Index 0–17 becomes event 1–18.
            int Data = comboBox1.SelectedIndex + 1;
            JbusTool.Jbus_SetWord(JbusMem, (MyAdress - AdressOffset) * 2, Data);
            // The array has 6 slots, so only registers 0xE300–0xE305 fit.
            DryCard_WriteValue_Temp[MyAdress - 0xE300] = Data;
            return true;
        }

        /// <summary>
        /// 預設: 第 n 個繼電器 (0xE300 + n - 1) = 事件 n
        /// </summary>
        public void SetDRY_Contact_Default()
        {
            // E.g. 0xE302 selects index 2, event 3; only 0xE300–0xE311 give a valid index in the
            // 18-item list.
            comboBox1.SelectedIndex = MyAdress - 0xE300;
        }

        /// <summary>
        /// 把預設值送到卡上
        /// </summary>
        public void SendTexttoDryRelay()
        {
            // The default is selected first so the handler reads the new selection when it writes.
            SetDRY_Contact_Default();
            DryContactRealyWriteEvent(this);
        }

        public string GetValue()
        {
            return groupBox1.Text + "\t" + comboBox1.Text;
        }

        #endregion

        #region Event Process

        private void button1_Click(object sender, EventArgs e)
        {
            // The page handles both the write and the read-back.
            DryContactRealyWriteAndReadAllEvent(this);
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // The page applies the defaults for all relays.
            DryContactRealy_Default_All_Event(this);
        }

        #endregion

        private void InitializeComponent()
        {
            this.groupBox1 = new GroupBox();
            this.label1 = new Label();
            this.comboBox1 = new ComboBox();
            this.button1 = new Button();
            this.button2 = new Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // label1
            this.label1.Location = new Point(10, 24);
            this.label1.Name = "label1";
            this.label1.Size = new Size(120, 20);
            this.label1.Text = "Event";
            this.label1.TextAlign = ContentAlignment.MiddleLeft;
            // comboBox1
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1.Location = new Point(136, 24);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new Size(123, 20);
            // button1
            this.button1.Location = new Point(270, 22);
            this.button1.Name = "button1";
            this.button1.Size = new Size(77, 23);
            this.button1.Text = "Write";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // button2
            this.button2.Location = new Point(355, 22);
            this.button2.Name = "button2";
            this.button2.Size = new Size(77, 23);
            this.button2.Text = "Default";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.button2_Click);
            // groupBox1
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.comboBox1);
            this.groupBox1.Controls.Add(this.button1);
            this.groupBox1.Controls.Add(this.button2);
            this.groupBox1.Font = new Font("新細明體", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(136)));
            this.groupBox1.Location = new Point(2, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(485, 56);
            // DryContactRealyObj
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.groupBox1);
            this.Font = new Font("新細明體", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(136)));
            this.Margin = new Padding(2, 3, 2, 3);
            this.Name = "DryContactRealyObj";
            this.Size = new Size(491, 60);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
