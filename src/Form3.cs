/*
 * Save dialog for the UPS memory held in Form1.ManagePrivinix.MachineJbusMem. The path box starts
 * with a default name, and the "..." button can change it. Save writes the buffer through
 * FunctionClass.SaveMemToFile and closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace UPS_Ssetting_Tool
{
    /// <summary>
    /// 將讀到的 UPS 記憶體 (MachineJbusMem) 存成 CSV, 檢視器可再開啟
    /// </summary>
    public class Form3 : Form
    {
        private Label label1;
        private TextBox textBox1;
        private Button button1;
        private Button button2;
        private Form1 MainForm;

        public Form3(Form1 Owner)
        {
            MainForm = Owner;
            InitializeComponent();
            // Default name in the program folder: the trimmed Form4.Ediction_Global, an
            // underscore, a timestamp to the second, then .csv.
            textBox1.Text = Application.StartupPath + "/" + Form4.Ediction_Global.Trim() + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".csv";
        }

        /// <summary>
        /// 選擇存檔位置
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            SaveFileDialog Dialog = new SaveFileDialog();
            Dialog.Filter = "*.CSV|*.csv";
            Dialog.FileName = textBox1.Text;
            // On cancel the path box keeps its earlier text.
            if (Dialog.ShowDialog() == DialogResult.OK)
                textBox1.Text = Dialog.FileName;
        }

        /// <summary>
        /// 存檔並關閉
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            // Writes to whatever the text box holds, whether typed or chosen.
            FunctionClass.SaveMemToFile(MainForm.ManagePrivinix.MachineJbusMem, textBox1.Text);
            this.Close();
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.textBox1 = new TextBox();
            this.button1 = new Button();
            this.button2 = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new Size(60, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "File";
            // 
            // textBox1
            // 
            this.textBox1.Location = new Point(78, 12);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(400, 20);
            this.textBox1.TabIndex = 1;
            // 
            // button1
            // 
            this.button1.Location = new Point(484, 10);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 25);
            this.button1.TabIndex = 2;
            this.button1.Text = "...";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new Point(484, 44);
            this.button2.Name = "button2";
            this.button2.Size = new Size(75, 25);
            this.button2.TabIndex = 3;
            this.button2.Text = "Save";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.button2_Click);
            // 
            // Form3
            // 
            this.ClientSize = new Size(571, 80);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "Form3";
            this.Text = "Save UPS memory";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
