/*
 * Draws a bold caption above a horizontal line to separate groups of controls. Its visibility
 * follows only the work mode flag and never the register contents.
 */
using System.Drawing;
using System.Windows.Forms;

namespace UPS_Ssetting_Tool
{
    /// <summary>
    /// 分隔線 (附標題), 不對應暫存器
    /// </summary>
    public class SpiritLine : FatherObj
    {
        private Label label2;
        private Label label1;

        public SpiritLine()
        {
            InitializeComponent();
        }

        #region Function

        public override string MyText
        {
            get { return label2.Text; }
            set { label2.Text = value; }
        }

        /// <summary>
        /// 沒有暫存器, 只依工作模式顯示
        /// </summary>
        public new void SetShowOut(byte[] Mem)
        {
            // Declared with new, so this version runs only when called through a SpiritLine
            // reference; a call through a FatherObj reference runs the base method. The Mem
            // argument is ignored.
            ShoOut = WorkModeShowOut;
        }

        /// <summary>
        /// (For fake) 只依工作模式顯示
        /// </summary>
        public new void SetShowOutForFake(byte[] Mem)
        {
            ShoOut = WorkModeShowOut;
        }

        #endregion

        private void InitializeComponent()
        {
            this.label2 = new Label();
            this.label1 = new Label();
            this.SuspendLayout();
            // label2 標題
            this.label2.AutoSize = true;
            this.label2.Font = new Font("新細明體", 12F, FontStyle.Bold, GraphicsUnit.Pixel, ((byte)(136)));
            this.label2.Location = new Point(2, 4);
            this.label2.Name = "label2";
            // label1 線
            this.label1.BorderStyle = BorderStyle.Fixed3D;
            this.label1.Location = new Point(2, 22);
            this.label1.Name = "label1";
            this.label1.Size = new Size(990, 2);
            // SpiritLine
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Font = new Font("新細明體", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(136)));
            this.Name = "SpiritLine";
            this.Size = new Size(1000, 27);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
