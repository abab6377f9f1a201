/*
 * Edits one register word as several independent bit fields. The main drop-down and each sub
 * drop-down added by getMulitpleString own the bits formed by OR-ing their item values. ShowData
 * masks the word for each list and selects the matching item. DataInJbus clears each list's bits
 * in the word read from memory and ORs in the selected value, so bits outside every mask survive.
 * ComboVal must match comboBox3's items, index for index, before either method runs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Privinix;

namespace UPS_Ssetting_Tool
{
    /// <summary>
    /// (MS_III) 位元旗標的下拉選單, 選到第一項以外時下面再列出子選單 (頁面檔中含 "*" 的欄位, 每欄一個).
    /// 每個選單只改自己項目值用到的位元: 位元罩 = 所有項目值的 OR (寫入由頁面整批處理, Write 按鈕一律隱藏)
    /// </summary>
    public class WriteComboBox_Multiple : FatherObj
    {
        private Label label2;
        private Button button8;
        private ComboBox comboBox3;

        /// <summary>
        /// Item values of comboBox3, index-aligned with its items; their OR is the main list's bit
        /// mask.
        /// </summary>
        public List<int> ComboVal = new List<int>();

        // 子選單與其項目值
        List<ComboBox> SubCombo = new List<ComboBox>();
        /// <summary>
        /// One value list per sub drop-down, in the same order as SubCombo.
        /// </summary>
        List<List<int>> SubComboVal = new List<List<int>>();

        public delegate void WriteComboBoxMultipleSelectDelegate(WriteComboBox_Multiple Obj);
        public event WriteComboBoxMultipleSelectDelegate MultiWriteSelectEvent;

        public WriteComboBox_Multiple()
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
        /// 子選單的數目
        /// </summary>
        public int getMulitComboBoxCount
        {
            get { return SubCombo.Count; }
        }

        /// <summary>
        /// 由 "標題*項目0*值0*項目1*值1..." 產生一列子選單 (每列高 32)
        /// </summary>
        public void getMulitpleString(string Text)
        {
            string[] Part = Text.Split('*');
            // Rows stack 32 pixels apart below the main row: the first sub row sits at 32, the
            // second at 64.
            int Top = (SubCombo.Count + 1) * 32;
            Label SubLabel = new Label();
            SubLabel.Location = new Point(20, Top + 2);
            SubLabel.Size = new Size(254, 20);
            SubLabel.Text = Part[0];
            SubLabel.TextAlign = ContentAlignment.MiddleLeft;
            ComboBox Combo = new ComboBox();
            Combo.DropDownStyle = ComboBoxStyle.DropDownList;
            Combo.Location = new Point(282, Top + 1);
            Combo.Size = new Size(123, 20);
            List<int> Val = new List<int>();
            // Pairs after the title become item and value: "T*A*0*B*4" yields items A (0) and B
            // (4); a trailing name without a value is skipped.
            for (int i = 1; i + 1 < Part.Length; i += 2)
            {
                Combo.Items.Add(Part[i]);
                Val.Add(Convert.ToInt32(Part[i + 1]));
            }
            Combo.SelectedIndex = 0;
            this.Controls.Add(SubLabel);
            this.Controls.Add(Combo);
            SubCombo.Add(Combo);
            SubComboVal.Add(Val);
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
            for (int i = 0; i < SubCombo.Count; i++)
                SubCombo[i].SelectedIndex = ShowIndex(SubComboVal[i], Data);
            comboBox3.SelectedIndex = ShowIndex(ComboVal, Data);
        }

        /// <summary>
        /// 將所有選單的位元數入到Jbus Mem中 (其他位元不變)
        /// </summary>
        public override bool DataInJbus(byte[] JbusMem)
        {
            int JbusAdress = (MyAdress - AdressOffset) * 2;
            // Starts from the word already in memory so bits outside all masks are kept; each sub
            // list then replaces only its own bits.
            int Data = SetBits(ComboVal, comboBox3.SelectedIndex, JbusTool.Jbus_GetWord(JbusMem, JbusAdress));
            for (int i = 0; i < SubCombo.Count; i++)
                Data = SetBits(SubComboVal[i], SubCombo[i].SelectedIndex, Data);
            JbusTool.Jbus_SetWord(JbusMem, JbusAdress, Data);
            return true;
        }

        /// <summary>
        /// 主選單選到的項目 (0 = 不列子選單)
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
            return label2.Text + "\t" + comboBox3.Text + string.Concat(SubCombo.Select(x => "\t" + x.Text));
        }

        static int ShowIndex(List<int> Val, int Data)
        {
            // Example: values 0, 1, 2 give mask 3; word 0x0006 masks to 2, which is index 2. An
            // unmatched masked value gives -1, raised to 0, the first item.
            return Math.Max(0, Val.IndexOf(Data & Val.Aggregate(0, (a, b) => a | b)));
        }

        static int SetBits(List<int> Val, int Index, int Data)
        {
            // Example: values 0, 1, 2 (mask 3), word 6, index 1: 6 & ~3 = 4, OR 1 gives 5.
            return (Data & ~Val.Aggregate(0, (a, b) => a | b)) | Val[Index];
        }

        #endregion

        #region Event Process

        /// <summary>
        /// 主選單改變時通知頁面重新排列 (子選單的高度)
        /// </summary>
        private void comboBox3_SelectedIndexChanged(object sender, EventArgs e)
        {
            MultiWriteSelectEvent(this);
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
            this.comboBox3.SelectedIndexChanged += new EventHandler(this.comboBox3_SelectedIndexChanged);
            // WriteComboBox_Multiple
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.button8);
            this.Controls.Add(this.comboBox3);
            this.Font = new Font("新細明體", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(136)));
            this.Margin = new Padding(2, 3, 2, 3);
            this.Name = "WriteComboBox_Multiple";
            this.Size = new Size(500, 32);
            this.ResumeLayout(false);
        }
    }
}
