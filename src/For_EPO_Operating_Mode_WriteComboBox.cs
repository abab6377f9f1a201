/*
 * Drop-down row whose register word holds the ComboVal entry of the selected item rather than the
 * item index. ShowData maps the stored word back to an index, and DataInJbus maps the index
 * forward. The Write button has no click handler here, and DisViewButton hides it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Privinix;

namespace UPS_Ssetting_Tool
{
    /// <summary>
    /// EPO Operating Mode 下拉選單: 暫存器整個字組 = 選到項目的值 (寫入由頁面整批處理, Write 按鈕一律隱藏)
    /// </summary>
    public class For_EPO_Operating_Mode_WriteComboBox : FatherObj
    {
        private Label label2;
        private Button button8;
        private ComboBox comboBox3;

        /// <summary>
        /// Parallel to comboBox3's items: ComboVal[i] is the register value of item i, so both must
        /// have the same order and count.
        /// </summary>
        public List<int> ComboVal = new List<int>();

        public For_EPO_Operating_Mode_WriteComboBox()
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
        /// 傳入JBUS NETWORK的MEMORY顯示於此物件 (沒有對應的值則選第一項)
        /// </summary>
        public void ShowData(byte[] JbusMem)
        {
            int Data = JbusTool.Jbus_GetWord(JbusMem, (MyAdress - AdressOffset) * 2);
            // IndexOf gives -1 for a word not found in ComboVal, and Math.Max turns that into the
            // first item; with ComboVal {0, 2, 4}, a word of 3 selects item 0.
            comboBox3.SelectedIndex = Math.Max(0, ComboVal.IndexOf(Data));
        }

        /// <summary>
        /// 將此物件數入到Jbus Mem中
        /// </summary>
        public override bool DataInJbus(byte[] JbusMem)
        {
            // Replaces the whole 16-bit word with the mapped value.
            JbusTool.Jbus_SetWord(JbusMem, (MyAdress - AdressOffset) * 2, ComboVal[comboBox3.SelectedIndex]);
            return true;
        }

        public void SelectIndex_ComboBox_For_Default(int _index)
        {
            comboBox3.SelectedIndex = _index;
        }

        public string GetValue()
        {
            // Tab-separated label and shown item text, used as one CSV line.
            return label2.Text + "\t" + comboBox3.Text;
        }

        #endregion

        private void InitializeComponent()
        {
            this.label2 = new Label();
            this.button8 = new Button();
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
            // For_EPO_Operating_Mode_WriteComboBox
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.button8);
            this.Controls.Add(this.comboBox3);
            this.Font = new Font("新細明體", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(136)));
            this.Margin = new Padding(2, 3, 2, 3);
            this.Name = "For_EPO_Operating_Mode_WriteComboBox";
            this.Size = new Size(500, 27);
            this.ResumeLayout(false);
        }
    }
}
