/*
 * A borderless form kept off the taskbar, holding a single label that fills it, used as a small
 * tip window.
 */
using System.Drawing;
using System.Windows.Forms;

namespace UPS_Ssetting_Tool
{
    /// <summary>
    /// 滑鼠旁的小提示視窗 (無邊框, 顯示時不搶焦點)
    /// </summary>
    public class TipBox : Form
    {
        private Label label1;

        public TipBox()
        {
            InitializeComponent();
        }

        #region Function

        /// <summary>
        /// 設定提示文字
        /// </summary>
        public void ShowMsg(string Msg)
        {
            label1.Text = Msg;
        }

        /// <summary>
        /// 設定寬度
        /// </summary>
        public void setWidth(int Width)
        {
            // Sets the whole form width; the docked label stretches with it.
            this.Width = Width;
        }

        /// <summary>
        /// Show() 時不取得焦點
        /// </summary>
        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        #endregion

        /// <summary>
        /// StartPosition is Manual, so the window appears wherever the caller sets Location. The
        /// label is docked to fill, so setWidth also widens the text area.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.SuspendLayout();
            // label1
            this.label1.Dock = DockStyle.Fill;
            this.label1.Font = new Font("新細明體", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(136)));
            this.label1.Name = "label1";
            this.label1.TextAlign = ContentAlignment.MiddleLeft;
            // TipBox
            this.BackColor = SystemColors.Info;
            this.ClientSize = new Size(300, 24);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "TipBox";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.ResumeLayout(false);
        }
    }
}
