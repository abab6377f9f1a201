/*
 * A read-only control that shows a register value as the matching item of a disabled drop-down,
 * where ComboVal[i] holds the value for item i. ShowData reads a double word when DataLen is 2 and
 * a single word otherwise.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace UPS_Ssetting_Tool
{
    /// <summary>
    /// 錯誤碼顯示: 下拉選單選到暫存器值對應的項目 (唯讀)
    /// </summary>
    public class ErrorCodeObj : FatherObj
    {
        private Label label2;
        private ComboBox comboBox3;

        public List<int> ComboVal = new List<int>();

        public ErrorCodeObj()
        {
            InitializeComponent();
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
        /// 傳入JBUS NETWORK的MEMORY顯示於此物件 (沒有對應的錯誤碼則不選)
        /// </summary>
        public void ShowData(byte[] JbusMem)
        {
            int JbusAdress = (MyAdress - AdressOffset) * 2;
            long Data = (DataLen == 2) ? Privinix.JbusTool.Jbus_GetDoubleWord(JbusMem, JbusAdress) : Privinix.JbusTool.Jbus_GetWord(JbusMem, JbusAdress);
            // A value not in ComboVal gives IndexOf -1, which clears the selection; e.g. ComboVal
            // [0,16,32] with value 16 selects item 1.
            comboBox3.SelectedIndex = ComboVal.IndexOf((int)Data);
        }

        #endregion

        private void InitializeComponent()
        {
            this.label2 = new Label();
            this.comboBox3 = new ComboBox();
            this.SuspendLayout();
            // label2
            this.label2.BackColor = Color.LightSkyBlue;
            this.label2.Font = new Font("新細明體", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(136)));
            this.label2.Location = new Point(2, 0);
            this.label2.Margin = new Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new Size(200, 20);
            this.label2.TextAlign = ContentAlignment.MiddleLeft;
            // comboBox3
            this.comboBox3.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox3.Enabled = false;
            this.comboBox3.Location = new Point(206, 1);
            this.comboBox3.Name = "comboBox3";
            this.comboBox3.Size = new Size(281, 20);
            // ErrorCodeObj
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comboBox3);
            this.Font = new Font("新細明體", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(136)));
            this.Margin = new Padding(2, 3, 2, 3);
            this.Name = "ErrorCodeObj";
            this.Size = new Size(491, 27);
            this.ResumeLayout(false);
        }
    }
}
