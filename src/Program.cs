/*
 * Runs the license checks, then a selection form, then the main form for the chosen index.
 */
using System;
using System.Windows.Forms;

namespace UPS_Ssetting_Tool
{
    static class Program
    {
        /// <summary>
        /// 檢查授權, 選擇連接埠, 再開啟機種的設定畫面
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            if (LicenseTool.CheckIsDateModify() || !LicenseTool.CheckLicense())
            {
                MessageBox.Show("License is invalid or expired!");
                return;
            }

            Form4 PortForm = new Form4();
            // Application.Run returns only after Form4 closes, so its selection properties are
            // read afterward. A negative index ends the program without a second form, and index 6
            // only shows a message.
            Application.Run(PortForm);
            if (PortForm.MachineSelectIndex == 6)
                MessageBox.Show("Doesn't support this edition");
            else if (PortForm.MachineSelectIndex >= 0)
                Application.Run(new Form1(PortForm.MachineSelectIndex, PortForm.GetPortSelectindex) { specialSetting = PortForm.specialSetting });
        }
    }
}
