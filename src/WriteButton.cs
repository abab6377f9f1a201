/*
 * A button control that raises WriteClickEvent with itself when clicked. Separately, DataInJbus
 * places the fixed DefaultValue into the image at the control's register offset.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace UPS_Ssetting_Tool
{
    /// <summary>
    /// 一個按鈕: 按下時把 DefaultValue 寫入暫存器
    /// </summary>
    public class WriteButton : FatherObj
    {
        private Button button8;

        /// <summary>
        /// 按下時寫入的值
        /// </summary>
        public int DefaultValue = 0;

        public delegate void WriteButtonWriteClickDelegate(WriteButton Obj);
        public event WriteButtonWriteClickDelegate WriteClickEvent;

        public WriteButton()
        {
            InitializeComponent();
        }

        #region Function

        public override string MyText
        {
            get { return button8.Text; }
            set { button8.Text = value; }
        }

        /// <summary>
        /// 將 DefaultValue 數入到Jbus Mem中
        /// </summary>
        public override bool DataInJbus(byte[] JbusMem)
        {
            // Only the low 16 bits of DefaultValue are stored, high byte first. The return value
            // is always true.
            Privinix.JbusTool.Jbus_SetWord(JbusMem, (MyAdress - AdressOffset) * 2, DefaultValue);
            return true;
        }

        #endregion

        #region Event Process

        private void button8_Click(object sender, EventArgs e)
        {
            // The event is invoked without a null check, so a handler must be attached before the
            // button can be clicked.
            WriteClickEvent(this);
        }

        #endregion

        private void InitializeComponent()
        {
            this.button8 = new Button();
            this.SuspendLayout();
            // button8
            this.button8.Font = new Font("新細明體", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(136)));
            this.button8.Location = new Point(2, 0);
            this.button8.Margin = new Padding(2, 3, 2, 3);
            this.button8.Name = "button8";
            this.button8.Size = new Size(287, 23);
            this.button8.UseVisualStyleBackColor = true;
            this.button8.Click += new EventHandler(this.button8_Click);
            // WriteButton
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.button8);
            this.Font = new Font("新細明體", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(136)));
            this.Margin = new Padding(2, 3, 2, 3);
            this.Name = "WriteButton";
            this.Size = new Size(491, 27);
            this.ResumeLayout(false);
        }
    }
}
