/*
 * Shows and writes one register as a drop-down whose item values are whole-word values in
 * ComboVal, plus two percentage boxes for registers 0xE184 and 0xE185 that apply only when item
 * index 2 is chosen. SetShowOut or SetShowOutForFake decides the row's visibility and, through
 * SetSubShowOut, which boxes are shown and where panel2 sits. DataInJbus validates every shown box
 * before writing the main word and those boxes, so a bad entry leaves memory unchanged. Selection
 * changes raise WriteSelectEvent so the page can resize the row.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Privinix;

namespace UPS_Ssetting_Tool
{
    /// <summary>
    /// UPS Auto Restart 下拉選單 (MyAdress 整個字組 = 項目的值); 選到第三項 (index 2) 時下面再列出
    /// 0xE184 / 0xE185 兩個百分比輸入框 (KEY TABLE 有開的才列), 其範圍為此列的 Min~Max
    /// (寫入由頁面整批處理, Write 按鈕一律隱藏)
    /// </summary>
    public class WriteComboBox_plus_TextBox : FatherObj
    {
        private Label label2;
        private Button button8;
        private ComboBox comboBox3;
        private Panel panel1;
        private Label label3;
        private TextBox textBox1;
        private Panel panel2;
        private Label label4;
        private TextBox textBox2;

        /// <summary>
        /// Word values aligned with comboBox3's items; ShowData looks the stored word up here and
        /// DataInJbus writes the entry at the selected index.
        /// </summary>
        public List<int> ComboVal = new List<int>();

        /// <summary>
        /// 0xE184 / 0xE185 的輸入框是否列出 (KEY TABLE)
        /// </summary>
        public bool bool_0xE184 = false;
        public bool bool_0xE185 = false;

        public delegate void WriteComboBoxSelectDelegate(WriteComboBox_plus_TextBox Obj);
        public event WriteComboBoxSelectDelegate WriteSelectEvent;

        public WriteComboBox_plus_TextBox()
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

        public ComboBox MyComboBox
        {
            get { return comboBox3; }
            set { comboBox3 = value; }
        }

        /// <summary>
        /// 隱藏Write Button
        /// </summary>
        public void DisViewButton()
        {
            button8.Visible = false;
        }

        /// <summary>
        /// (Factory/ESS) 標題加上此列用到的全部暫存器編號
        /// </summary>
        public void SetAllNumber(string Text)
        {
            MyText = Text + " (" + MyAdress.ToString("X4") + ", E184, E185)";
        }

        /// <summary>
        /// 判定是否顯示 (KEY TABLE), 以及兩個輸入框是否列出
        /// </summary>
        public new void SetShowOut(byte[] Mem)
        {
            // Declared with new, so a call through a FatherObj reference reaches the base version
            // instead. The row is visible only when the key table enables MyAdress and the work
            // mode allows it.
            ShoOut = FunctionClass.GetShowOut(Mem, MyAdress) && WorkModeShowOut;
            SetSubShowOut(Mem);
        }

        /// <summary>
        /// (For fake) 判定是否顯示
        /// </summary>
        public new void SetShowOutForFake(byte[] Mem)
        {
            ShoOut = WorkModeShowOut;
            SetSubShowOut(Mem);
        }

        void SetSubShowOut(byte[] Mem)
        {
            bool_0xE184 = FunctionClass.GetShowOut(Mem, 0xE184);
            bool_0xE185 = FunctionClass.GetShowOut(Mem, 0xE185);
            panel1.Visible = bool_0xE184;
            panel2.Visible = bool_0xE185;
            // Panels are 26 high starting at 27; without panel1, panel2 moves up to 27 to close
            // the gap.
            panel2.Top = bool_0xE184 ? 53 : 27;
        }

        /// <summary>
        /// 傳入JBUS NETWORK的MEMORY顯示於此物件 (沒有對應的值則選第一項)
        /// </summary>
        public void ShowData(byte[] JbusMem)
        {
            // Both boxes are loaded whatever their visibility or the selection, so GetValue and a
            // later write start from the memory values.
            textBox1.Text = JbusTool.Jbus_GetWord(JbusMem, (0xE184 - AdressOffset) * 2).ToString();
            textBox2.Text = JbusTool.Jbus_GetWord(JbusMem, (0xE185 - AdressOffset) * 2).ToString();
            comboBox3.SelectedIndex = Math.Max(0, ComboVal.IndexOf(JbusTool.Jbus_GetWord(JbusMem, (MyAdress - AdressOffset) * 2)));
        }

        /// <summary>
        /// 將此物件數入到Jbus Mem中; 列出的輸入框值不正確時什麼都不寫, 傳回 false
        /// </summary>
        public override bool DataInJbus(byte[] JbusMem)
        {
            bool Sub = comboBox3.SelectedIndex == 2;
            double Value1 = 0, Value2 = 0;
            // Boxes are read only for index 2 and only if shown; hidden or unused boxes are
            // neither checked nor written.
            if (Sub && bool_0xE184 && !ReadBox(textBox1, ref Value1)) return false;
            if (Sub && bool_0xE185 && !ReadBox(textBox2, ref Value2)) return false;

            JbusTool.Jbus_SetWord(JbusMem, (MyAdress - AdressOffset) * 2, ComboVal[comboBox3.SelectedIndex]);
            // The cast drops the fraction: an entry of 12.7 is stored as 12.
            if (Sub && bool_0xE184) JbusTool.Jbus_SetWord(JbusMem, (0xE184 - AdressOffset) * 2, (int)Value1);
            if (Sub && bool_0xE185) JbusTool.Jbus_SetWord(JbusMem, (0xE185 - AdressOffset) * 2, (int)Value2);
            return true;
        }

        /// <summary>
        /// 讀輸入框 (WriteTextBox 的檢查與訊息)
        /// </summary>
        bool ReadBox(TextBox Box, ref double Value)
        {
            try
            {
                Value = Convert.ToDouble(Box.Text);
            }
            catch
            {
                Box.Focus();
                Box.SelectAll();
                MessageBox.Show("Wrong Value!");
                return false;
            }
            // Limits are this row's Min and Max, shared by both boxes.
            if (Value > Max || Value < Min)
            {
                Box.Focus();
                Box.SelectAll();
                MessageBox.Show(MyText + ".\nInput value out of range!\nBetween: " + Min.ToString() + "~" + Max.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// 選到的項目 (2 = 列出輸入框)
        /// </summary>
        public int Return_Index()
        {
            return comboBox3.SelectedIndex;
        }

        public void SelectIndex_ComboBox_For_Default(int _index)
        {
            comboBox3.SelectedIndex = _index;
        }

        public string GetValue()
        {
            // Box texts are appended only for index 2, tab-separated, whether or not each box is
            // shown.
            return label2.Text + "\t" + comboBox3.Text
                + (comboBox3.SelectedIndex == 2 ? "\t" + textBox1.Text + "\t" + textBox2.Text : "");
        }

        #endregion

        #region Event Process

        /// <summary>
        /// 選單改變時通知頁面重新排列 (輸入框的高度)
        /// </summary>
        private void comboBox3_SelectedIndexChanged(object sender, EventArgs e)
        {
            WriteSelectEvent(this);
        }

        #endregion

        private void InitializeComponent()
        {
            this.label2 = new Label();
            this.button8 = new Button();
            this.comboBox3 = new ComboBox();
            this.panel1 = new Panel();
            this.label3 = new Label();
            this.textBox1 = new TextBox();
            this.panel2 = new Panel();
            this.label4 = new Label();
            this.textBox2 = new TextBox();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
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
            this.button8.Location = new Point(410, 0);
            this.button8.Margin = new Padding(2, 3, 2, 3);
            this.button8.Name = "button8";
            this.button8.Size = new Size(77, 23);
            this.button8.Text = "Write";
            this.button8.UseVisualStyleBackColor = true;
            // comboBox3
            this.comboBox3.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox3.Font = new Font("新細明體", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(136)));
            this.comboBox3.Location = new Point(282, 1);
            this.comboBox3.Margin = new Padding(2, 3, 2, 3);
            this.comboBox3.Name = "comboBox3";
            this.comboBox3.Size = new Size(123, 20);
            this.comboBox3.SelectedIndexChanged += new EventHandler(this.comboBox3_SelectedIndexChanged);
            // label3
            this.label3.Location = new Point(18, 2);
            this.label3.Name = "label3";
            this.label3.Size = new Size(258, 20);
            this.label3.Text = "Backup shutdown when load lower than (%)";
            this.label3.TextAlign = ContentAlignment.MiddleLeft;
            // textBox1
            this.textBox1.Location = new Point(282, 0);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(72, 22);
            // panel1 (0xE184)
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.textBox1);
            this.panel1.Location = new Point(0, 27);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(500, 26);
            // label4
            this.label4.Location = new Point(18, 2);
            this.label4.Name = "label4";
            this.label4.Size = new Size(258, 20);
            this.label4.Text = "Turn off when battery lower than (%)";
            this.label4.TextAlign = ContentAlignment.MiddleLeft;
            // textBox2
            this.textBox2.Location = new Point(282, 0);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new Size(72, 22);
            // panel2 (0xE185)
            this.panel2.Controls.Add(this.label4);
            this.panel2.Controls.Add(this.textBox2);
            this.panel2.Location = new Point(0, 53);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(500, 26);
            // WriteComboBox_plus_TextBox
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.button8);
            this.Controls.Add(this.comboBox3);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Font = new Font("新細明體", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(136)));
            this.Margin = new Padding(2, 3, 2, 3);
            this.Name = "WriteComboBox_plus_TextBox";
            this.Size = new Size(500, 27);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
