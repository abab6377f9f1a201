/*
 * Read-only two-column list of name/value pairs from a CSV file, one row per entry in the order of
 * Data; closing it shows the owning Form4 again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace UPS_Ssetting_Tool
{
    /// <summary>
    /// 列出 CSV 檔解出的名稱與數值, 關閉後回到 Form4
    /// </summary>
    public class ForOpenCSV : Form
    {
        private ListView listView1;
        private Form4 PortForm;

        public ForOpenCSV(List<Form4.BitchData> Data, Form4 Owner)
        {
            PortForm = Owner;
            InitializeComponent();
            foreach (Form4.BitchData Item in Data)
                listView1.Items.Add(new ListViewItem(new string[] { Item.Name, Item._Value_ }));
        }

        /// <summary>
        /// Re-shows the owner however this window is closed.
        /// </summary>
        private void ForOpenCSV_FormClosed(object sender, FormClosedEventArgs e)
        {
            PortForm.Show();
        }

        private void InitializeComponent()
        {
            this.listView1 = new ListView();
            this.SuspendLayout();
            // 
            // listView1
            // 
            this.listView1.Columns.Add("Name", 320);
            this.listView1.Columns.Add("Value", 200);
            this.listView1.Dock = DockStyle.Fill;
            this.listView1.FullRowSelect = true;
            this.listView1.Name = "listView1";
            this.listView1.TabIndex = 0;
            this.listView1.View = View.Details;
            // 
            // ForOpenCSV
            // 
            this.ClientSize = new Size(560, 600);
            this.Controls.Add(this.listView1);
            this.Name = "ForOpenCSV";
            this.Text = "CSV";
            this.FormClosed += new FormClosedEventHandler(this.ForOpenCSV_FormClosed);
            this.ResumeLayout(false);
        }
    }
}
