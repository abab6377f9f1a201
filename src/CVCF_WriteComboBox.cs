/*
 * A control for a working-mode register and a second frequency register (MyAdress2), each edited
 * through a drop-down. Each list index maps to a raw register value through ComboVal_1 or
 * ComboVal_2. ShowData looks up both register values in these lists. It shows the frequency list
 * only when the selected mode text contains "CVCF". DataInJbus writes both mapped values back.
 * GetValue likewise leaves out the frequency for other modes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Privinix;

namespace UPS_Ssetting_Tool
{
    /// <summary>
    /// 工作模式 + CVCF 頻率: 選單1 = MyAdress 的值, 選單2 = MyAdress2 (0xE165 CVCF Mode Frequency) 的值,
    /// 選單2 只在選到 CVCF 模式時顯示 (寫入由頁面整批處理, Write 按鈕一律隱藏)
    /// </summary>
    public class CVCF_WriteComboBox : FatherObj
    {
        private Label label2;
        private Button button8;
        private ComboBox comboBox1;
        private ComboBox comboBox2;

        /// <summary>
        /// ComboVal_1[i] is the register value for comboBox1's item i, so it must line up item for
        /// item with that list; ComboVal_2 does the same for comboBox2.
        /// </summary>
        public List<int> ComboVal_1 = new List<int>();
        public List<int> ComboVal_2 = new List<int>();

        public CVCF_WriteComboBox()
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

        public ComboBox MyComboBox1 { get { return comboBox1; } set { comboBox1 = value; } }
        public ComboBox MyComboBox2 { get { return comboBox2; } set { comboBox2 = value; } }

        /// <summary>
        /// 隱藏Write Button
        /// </summary>
        public void DisViewButton()
        {
            button8.Visible = false;
        }

        /// <summary>
        /// 傳入JBUS NETWORK的MEMORY顯示於此物件 (沒有對應的值則選第一項)
        /// </summary>
        public void ShowData(byte[] JbusMem)
        {
            // IndexOf returns -1 for a value not in the list, and Math.Max turns that into item 0;
            // e.g. list [1,2,4] with register value 3 shows item 0.
            comboBox1.SelectedIndex = Math.Max(0, ComboVal_1.IndexOf(JbusTool.Jbus_GetWord(JbusMem, (MyAdress - AdressOffset) * 2)));
            comboBox2.SelectedIndex = Math.Max(0, ComboVal_2.IndexOf(JbusTool.Jbus_GetWord(JbusMem, (MyAdress2 - AdressOffset) * 2)));
            // Called directly because setting SelectedIndex to the index it already has raises no
            // event, which would leave the frequency list's visibility unchanged.
            comboBox1_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// 將兩個選單的值數入到Jbus Mem中
        /// </summary>
        public override bool DataInJbus(byte[] JbusMem)
        {
            // Writes the mapped value, not the list index; e.g. index 1 with ComboVal_1 [0,5]
            // writes 5.
            JbusTool.Jbus_SetWord(JbusMem, (MyAdress - AdressOffset) * 2, ComboVal_1[comboBox1.SelectedIndex]);
            // The frequency register is written even while its list is hidden.
            JbusTool.Jbus_SetWord(JbusMem, (MyAdress2 - AdressOffset) * 2, ComboVal_2[comboBox2.SelectedIndex]);
            return true;
        }

        /// <summary>
        /// _index must be valid in both lists, or ComboBox throws.
        /// </summary>
        public void SelectIndex_ComboBox_For_Default(int _index)
        {
            comboBox1.SelectedIndex = _index;
            comboBox2.SelectedIndex = _index;
        }

        public string GetValue()
        {
            return label2.Text + "\t" + comboBox1.Text + (IsCVCF ? "\t" + comboBox2.Text : "");
        }

        #endregion

        #region Event Process

        /// <summary>
        /// CVCF 模式才顯示頻率選單
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            comboBox2.Visible = IsCVCF;
        }

        private bool IsCVCF
        {
            // Plain substring test on the shown text, so any mode item whose text contains "CVCF"
            // counts.
            get { return comboBox1.Text.Contains("CVCF"); }
        }

        #endregion

        private void InitializeComponent()
        {
            this.label2 = new Label();
            this.button8 = new Button();
            this.comboBox1 = new ComboBox();
            this.comboBox2 = new ComboBox();
            this.SuspendLayout();
            // label2
            this.label2.BackColor = Color.LightSkyBlue;
            this.label2.Font = new Font("新細明體", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(136)));
            this.label2.Location = new Point(2, 0);
            this.label2.Margin = new Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new Size(272, 20);
            this.label2.TextAlign = ContentAlignment.MiddleLeft;
            // button8
            this.button8.Location = new Point(478, 0);
            this.button8.Margin = new Padding(2, 3, 2, 3);
            this.button8.Name = "button8";
            this.button8.Size = new Size(77, 23);
            this.button8.Text = "Write";
            this.button8.UseVisualStyleBackColor = true;
            // comboBox1
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1.Font = new Font("新細明體", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(136)));
            this.comboBox1.Location = new Point(282, 1);
            this.comboBox1.Margin = new Padding(2, 3, 2, 3);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new Size(123, 20);
            this.comboBox1.SelectedIndexChanged += new EventHandler(this.comboBox1_SelectedIndexChanged);
            // comboBox2
            this.comboBox2.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox2.Font = new Font("新細明體", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(136)));
            this.comboBox2.Location = new Point(409, 1);
            this.comboBox2.Margin = new Padding(2, 3, 2, 3);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new Size(64, 20);
            // CVCF_WriteComboBox
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.button8);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.comboBox2);
            this.Font = new Font("新細明體", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(136)));
            this.Margin = new Padding(2, 3, 2, 3);
            this.Name = "CVCF_WriteComboBox";
            this.Size = new Size(558, 27);
            this.ResumeLayout(false);
        }
    }
}
