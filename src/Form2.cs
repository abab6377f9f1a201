/*
 * Progress window owned by Form1: callers set the message and percentage, and Cancel hands control
 * back to Form1.F2CancelClick. It has no control box, so that button is its only built-in way to
 * react.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace UPS_Ssetting_Tool
{
    /// <summary>
    /// 工作中的進度視窗: 目前命令、進度與取消
    /// </summary>
    public class Form2 : Form
    {
        private Label label1;
        private ProgressBar progressBar1;
        private Button button1;
        private Form1 MainForm;

        public Form2(Form1 Owner)
        {
            MainForm = Owner;
            InitializeComponent();
        }

        public void SetMessage(string Message)
        {
            label1.Text = Message;
        }

        public void Setprogress(int Percent)
        {
            // Clamped to 0..100 because ProgressBar.Value throws outside its default range; 120
            // shows as 100 and -5 as 0.
            progressBar1.Value = Math.Max(0, Math.Min(100, Percent));
        }

        private void button1_Click(object sender, EventArgs e)
        {
            MainForm.F2CancelClick();
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.progressBar1 = new ProgressBar();
            this.button1 = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new Size(360, 20);
            this.label1.TabIndex = 0;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new Point(12, 38);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(360, 20);
            this.progressBar1.TabIndex = 1;
            // 
            // button1
            // 
            this.button1.Location = new Point(297, 66);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 25);
            this.button1.TabIndex = 2;
            this.button1.Text = "Cancel";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // Form2
            // 
            this.ClientSize = new Size(384, 100);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "Form2";
            this.ShowInTaskbar = false;
            this.Text = "Working";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
