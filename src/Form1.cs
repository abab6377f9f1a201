/*
 * Main window of a settings tool that reads and writes a device's Jbus register map, either live
 * over USB or RS-232 or, in view mode, from a saved file. A worker thread loops on
 * ManagePrivinix's ProcessControl (or Fake_ProcessControl), which works through queued commands
 * and raises per-command, reply-data and all-done events. Each handler here re-invokes itself on
 * the UI thread before touching controls. Pages are PageAllObj groups that copy values out of the
 * shared MachineJbusMem image and lay out their controls by show flags taken from the key table.
 * The key table read at 0xF000 comes first; its completion queues the bulk UPS read or the dry
 * card profile read, and widget callbacks queue writes whose outcome ManageDoneAllEvent reports.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using CODE;
using Privinix;
using System.Collections.Generic;

namespace UPS_Ssetting_Tool
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        #region Form Start

        /// <summary>
        /// Each delegate matches one callback's signature so that callback can hand itself to
        /// Control.Invoke and run again on the UI thread when it is raised from another thread.
        /// </summary>
        public delegate void delegate1ManageDoneEvent(Int32 Res, CommandClass Val);
        public delegate void delegateAskCommand(Int32 Res, CommandClass Val, byte[] Arry);
        public delegate void WriteClickToInterfaceDelegate(WriteTextBox Obj);
        public delegate void ComboWriteClickToInterfaceDelegate(WriteComboBox Obj);
        public delegate void ComboWrite_ClickTo_Interface_For_VA_W_setting_value_by_driver_board_Delegate(WriteComboBox Obj);
        public delegate void CheckWriteClickToInterfaceDelegate(WriteCheckBox Obj);
        public delegate void ButtonWriteClickToInterfaceDelegate(WriteButton Obj);
        public delegate void ButtonWrite_Ares_ClickToInterfaceDelegate(WriteButton Obj);
        public delegate void BaudandPriorityClickEventCallBackDelegate(BaudandPriority Obj);
        public delegate void MonthDayClickToInterfaceDelegate(MonthDay Obj);
        public delegate void YearMonthDayClickToInterfaceDelegate(YearMonthDay Obj);
        public delegate void WriteClickFatherDelegate(FatherObj Obj);
        public delegate void WriteComboBoxSelect_Form1Delegate(WriteComboBox_plus_TextBox Obj);
        public delegate void WriteMultiComboBoxSelect_Form1Delegate(WriteComboBox_Multiple Obj);
        public delegate void AutonomyObjSelect_Form1Delegate(AutonomyObj Obj);
        public delegate void DryContactRealyDelegate_Default_All_inForm1(DryContactRealyObj Obj);
        public delegate void OutLet_Setting_Click_To_Interface_Delegate(OutLet_setting_Group Obj, int OutletCommand);

        /// <summary>
        /// Shared battery page; it stays null until the first Form1_Load creates it, so static
        /// users must run after the form has loaded.
        /// </summary>
        public static PageAllObj BatteryStatus;
        /// <summary>
        /// Static initializers run once, when Form1 is first touched, so Form4.Identity must
        /// already be set by then; later changes to it are not seen by these two flags.
        /// </summary>
        public static bool IsAgency = Form4.Identity == Form4.identity.Agency;
        public static bool IsFactory = Form4.Identity == Form4.identity.Factory;
        public static bool IsAgencyJP = false;
        public static bool IsESS = false;
        public static bool IsProtectbattery = false;
        public static volatile bool RestIsOK = false;
        public static string Machine_Type = "";
        /// <summary>
        /// Last word read back for pages -52 and -78 in SendCommand_and_WriteTo_Board, e.g. data
        /// bytes 0x01 and 0x2C give 300.
        /// </summary>
        public static int Manual_Outlet_Control_Switch_Value = 0;

        /// <summary>
        /// One page object per tab; Form1_Load binds each to its tab and layout file, and the
        /// UpdateValue and ReNew methods below refresh its values and its layout.
        /// </summary>
        PageAllObj Measurement = new PageAllObj();
        PageAllObj ADCStatus = new PageAllObj();
        PageAllObj UPSStatus = new PageAllObj();
        PageAllObj SPECFUN = new PageAllObj();
        PageAllObj OutLetRelay = new PageAllObj();
        PageAllObj OutLetRelay_1 = new PageAllObj();
        PageAllObj Calibration = new PageAllObj();
        PageAllObj Dry_Contract = new PageAllObj();
        PageAllObj SoftwareInformation = new PageAllObj();
        PageAllObj TableStatus = new PageAllObj();
        PageAllObj Information = new PageAllObj();

        /// <summary>
        /// Owns the command queue, the connection and two register images: MachineJbusMem holds
        /// what the device or the saved file reported, InterFaceJbusMem holds values staged by the
        /// widgets before a write is queued.
        /// </summary>
        internal ManageClass ManagePrivinix = new ManageClass();
        JBUSMemClass JMC = new JBUSMemClass();
        Form2 F2;
        TipBox TipForm = new TipBox();
        TipBox TipForm2 = new TipBox();
        /// <summary>
        /// Layout grid for RenewMeasureInterface: each column is 660 pixels wide and each row 32
        /// pixels high.
        /// </summary>
        int Obj_X_Position = 660;
        int Obj_Y_Position = 32;
        List<string> _All_Imformation_ = new List<string>();
        MachineModeEnum MachineMode;
        /// <summary>
        /// Calibration view state used by ReNewCalibration on MS_III: 0 shows every flagged
        /// calibration box, 1 shows only TextList[3]; ManageDoneAllEvent moves between the two.
        /// </summary>
        int CalibationStep = 0;
        volatile bool Manual_Outlet_Control_Switch_Readed = false;
        System.Threading.Thread workerThread;
        /// <summary>
        /// Loop flag read by the worker thread; volatile so the false written by StopWorking is
        /// seen on that thread.
        /// </summary>
        volatile bool Working = false;
        /// <summary>
        /// Outcome of the last dry card readback comparison in ManageDoneAllEvent, true when a
        /// staged value did not come back.
        /// </summary>
        bool DryCard_CheckAndRead_Fail = false;
        bool DryCard_IO_CheckAndRead_Fail = false;
        bool drycard_Default_seperate = false;
        /// <summary>
        /// True in view mode: register values come from Global_FileName and the fake loop takes the
        /// place of the device.
        /// </summary>
        bool fakeFlag = false;
        string Global_FileName = "";
        bool DoneAllClearInformation = false;
        WriteTextBox[] userWriteTextBox = new WriteTextBox[2];
        /// <summary>
        /// Last value of the outlet show word at offset 472 seen by each outlet page; -1 makes the
        /// first comparison differ unless the word itself reads -1.
        /// </summary>
        int oldRelayNumber = -1;
        int oldRelayNumber_1 = -1;
        List<ShowObj> TPage1Obj = new List<ShowObj>();
        DateTime BatteryTime;
        string PortName = "";
        private specialSetting spSetting = new specialSetting();
        public specialSetting specialSetting { get { return spSetting; } set { spSetting = value; } }

        /// <summary>
        /// 連線模式: 依 Form4 判斷的機種與連接埠
        /// </summary>
        public Form1(int MachineSelectIndex, string Port)
        {
            InitializeComponent();
            // The selection index from the caller is cast straight to MachineModeEnum, so the
            // caller's list order must match the enum's order.
            MachineMode = (MachineModeEnum)MachineSelectIndex;
            PortName = Port;
            // Called with null sender and event arguments, so that handler must not use them.
            comboBox1_DropDown(null, null);
        }

        /// <summary>
        /// 檢視模式: 顯示存檔內容, 不連線
        /// </summary>
        public Form1(string SerialNumber, string FileName)
        {
            InitializeComponent();
            // View mode: no connection is made; Form1_Load reads the file into MachineJbusMem
            // instead.
            fakeFlag = true;
            Global_FileName = FileName;
            // Serial numbers starting with "AS" open as ARES and any other as MS_III; this path
            // never selects Dry_Card.
            MachineMode = SerialNumber.StartsWith("AS") ? MachineModeEnum.ARES : MachineModeEnum.MS_III;
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // Stored as the enum name, which ManageDoneAllEvent later compares with "Dry_Card".
            Machine_Type = MachineMode.ToString();
            F2 = new Form2(this);
            BatteryStatus = new PageAllObj();
            // The battery date limits when InToBatterySettingButton is shown (see DoSetingUPSJob).
            BatteryTime = FunctionClass.LoadDateWithSecurity(Application.StartupPath + "/BatteryTime.dat");
            FunctionClass.LoadJMCWithTitleAndSecurity(JMC, Application.StartupPath + "/WorkMode.jmc");
            // Each tab gets its page object and a layout file under the application folder;
            // BatteryStatus is static and must be created just above before it is passed here.
            MakeWritePage(tabPage1, Measurement, "/Page/Measurement.txt", 0, JMC);
            MakeWritePage(tabPage2, ADCStatus, "/Page/ADCStatus.txt", 1, JMC);
            MakeWritePage(tabPage3, UPSStatus, "/Page/UPSStatus.txt", 2, JMC);
            MakeWritePage(tabPage7, SPECFUN, "/Page/SPECFUN.txt", 3, JMC);
            MakeWritePage(tabPage4, BatteryStatus, "/Page/BatteryStatus.txt", 4, JMC);
            MakeWritePage(tabPage10, OutLetRelay, "/Page/OutLetRelay.txt", 5, JMC);
            MakeWritePage(tabPage12, OutLetRelay_1, "/Page/OutLetRelay_1.txt", 6, JMC);
            MakeWritePage(tabPage6, Calibration, "/Page/Calibration.txt", 7, JMC);
            MakeWritePage(tabPage11, Dry_Contract, "/Page/Dry_Contract.txt", 8, JMC);
            MakeWritePage(tabPage8, SoftwareInformation, "/Page/SoftwareInformation.txt", 9, JMC);
            MakeWritePage(tabPage9, TableStatus, "/Page/TableStatus.txt", 10, JMC);
            MakeWritePage(tabPage5, Information, "/Page/Information.txt", 11, JMC);

            // Handlers are attached before the worker thread starts, so no completion can be
            // raised before they are in place.
            ManagePrivinix.DoneOneEvent += new DoneDelegate(ManageDoneOneEvent);
            ManagePrivinix.DoneAllEvent += new DoneDelegate(ManageDoneAllEvent);
            ManagePrivinix.AskCommand_returnData += new AskData_Delegate(SendCommand_and_WriteTo_Board);

            // Set before Start so the loop's first check of Working passes.
            Working = true;
            if (fakeFlag)
            {
                // In view mode the saved register image is loaded before the fake loop starts
                // consuming commands.
                FunctionClass.ReadFileToMem(ref ManagePrivinix.MachineJbusMem, Global_FileName);
                workerThread = new System.Threading.Thread(WorkFakeLoop);
                workerThread.Start();
            }
            else
            {
                workerThread = new System.Threading.Thread(WorkLoop);
                workerThread.Start();
            }
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stops the worker thread and closes the connection before the form goes away.
            StopWorking();
        }

        /// <summary>
        /// 以 comboBox1 的連接埠連線
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // Requires an item to be selected in comboBox1; the text "USB" picks the USB link and
            // any other entry goes to RS-232.
            ManagePrivinix.ConnectSetting = comboBox1.SelectedItem.ToString();
            if (ManagePrivinix.ConnectSetting == "USB")
                ManagePrivinix.DoConnectUSB();
            else
                ManagePrivinix.DoConnectRS232();
            // Locks the form behind the progress window until ManageDoneAllEvent calls
            // BackMonMode.
            InToWorkMode("Test Connecting");
        }

        /// <summary>
        /// 重新讀取 Key Table 與全部資料
        /// </summary>
        private void button5_Click(object sender, EventArgs e)
        {
            // Re-runs itself on the UI thread when called from another thread.
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(button5_Click), new object[] { sender, e });
                return;
            }
            // Reads 0x58 (88) words from 0xF000 (61440) tagged page -2: each completed part runs
            // the show-flag layout in ManageDoneOneEvent, and the final result, with an address of
            // at least 61440, starts DoSetingUPSJob or DoSetingDryCardJob.
            ManagePrivinix.AddReadKeyTableCommand(0xF000, 0x58, -2, "Read KeyTable");
            InToWorkMode("Read Key Table");
        }

        private void InToBatterySettingButton_Click(object sender, EventArgs e)
        {
            // Unlocks every date editor on the battery page.
            foreach (YearMonthDay Obj in BatteryStatus.YearMonthDayList)
                Obj.Enabled = true;
        }

        /// <summary>
        /// 量測頁: 與 RenewInterface 相同的排列, 含 ShowObj (其顯示旗標由 PageAllObj.SetShowOut 設定)
        /// </summary>
        private void RenewMeasureInterface(TabPage InPanel, PageAllObj PageObj)
        {
            // Rows are counted separately per column: iIncreaseX counts column 0, iIncreaseY is
            // shared by all other columns. Example: the third visible control with X = 0 gets Top
            // 2*32+50 = 114 and Left 60, while a control with X = 1 gets Left 1*660+60 = 720.
            int iIncreaseX = 0;
            int iIncreaseY = 0;
            // Scrolling is off while the controls are removed and re-added and back on afterwards,
            // so the page scrolls over the new layout.
            InPanel.AutoScroll = false;
            foreach (FatherObj cTempObj in PageObj.ControlList)
            {
                // Removing and re-adding puts the controls in ControlList order; hidden controls
                // are re-added too, so they stay on the page for later refreshes.
                InPanel.Controls.Remove(cTempObj);
                // ShoOut is the show flag set from the key table; controls without it are hidden
                // and keep their old position.
                cTempObj.Visible = cTempObj.ShoOut;
                if (cTempObj.Visible)
                {
                    cTempObj.Left = cTempObj.X * Obj_X_Position + 60;
                    if (cTempObj.X == 0)
                        cTempObj.Top = iIncreaseX++ * Obj_Y_Position + 50;
                    else
                        cTempObj.Top = iIncreaseY++ * Obj_Y_Position + 50;
                }
                InPanel.Controls.Add(cTempObj);
            }
            InPanel.AutoScroll = true;
        }

        private void UpdateValueTPage1()
        {
            // Each ShowObj reads its own value from the device image.
            foreach (ShowObj S in TPage1Obj)
                S.ShowData(ManagePrivinix.MachineJbusMem);
        }

        /// <summary>
        /// 輪詢量測時, 定時以 MachineJbusMem 更新量測頁
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Nothing is refreshed until the key table has been read, because the page's show
            // flags come from it.
            if (!ManagePrivinix.ReadedKeyTable) return;
            Measurement.JbusMenToObjData(ManagePrivinix.MachineJbusMem);
        }

        #endregion

        #region Update to Widget

        /// <summary>
        /// Each UpdateValue method copies the current MachineJbusMem values into one page's
        /// widgets; layout is left to the ReNew methods.
        /// </summary>
        private void UpdateValueADCStatus()
        {
            ADCStatus.JbusMenToObjData(ManagePrivinix.MachineJbusMem);
        }
        private void UpdateValueUPSStatus()
        {
            UPSStatus.JbusMenToObjData(ManagePrivinix.MachineJbusMem);
        }
        private void UpdateValueSPECFUN()
        {
            SPECFUN.JbusMenToObjData(ManagePrivinix.MachineJbusMem);
        }
        private void UpdateValueOutletRelay()
        {
            OutLetRelay.JbusMenToObjData(ManagePrivinix.MachineJbusMem);
        }
        private void UpdateValueOutletRelay_1()      // OutLetRelay_1
        {
            OutLetRelay_1.JbusMenToObjData(ManagePrivinix.MachineJbusMem);
        }
        private void UpdateValueBatteryStatus()
        {
            BatteryStatus.JbusMenToObjData(ManagePrivinix.MachineJbusMem);
        }
        private void UpdateValueCalibration()
        {
            Calibration.JbusMenToObjData(ManagePrivinix.MachineJbusMem);
        }
        private void UpdateValueDry_Contract()
        {
            Dry_Contract.JbusMenToObjData(ManagePrivinix.MachineJbusMem);
        }
        private void UpdateValueSoftwareInformation()
        {
            SoftwareInformation.JbusMenToObjData(ManagePrivinix.MachineJbusMem);
        }
        private void UpdateValueTableStatus()
        {
            TableStatus.JbusMenToObjData(ManagePrivinix.MachineJbusMem);
        }
        private void UpdateValueInformation()
        {
            Information.JbusMenToObjData(ManagePrivinix.MachineJbusMem);
        }
 
        /// <summary>
        /// Each ReNew method re-runs one page's layout from its show flags; the measurement page
        /// uses the two-column RenewMeasureInterface and the UPS page the AutoRestart variant.
        /// </summary>
        private void ReNewMeasurement()
        {
            RenewMeasureInterface(this.tabPage1, Measurement);
        }
        private void ReNewADCStatus()
        {
             RenewInterface(this.tabPage2, ADCStatus);
        }
        private void ReNewUPSStatus()
        {
              RenewInterface_AutoRestart(this.tabPage3, UPSStatus);
        }
        private void ReNewSPECFUN()
        {
              RenewInterface(this.tabPage7, SPECFUN);
        }
        private void ReNewBatteryStatus()
        {
              RenewInterface(this.tabPage4, BatteryStatus);
        }
        private void ReNewDry_Contract()
        {
              RenewInterface(this.tabPage11, Dry_Contract);
        }
        private void ReNewSoftwareInformation()
        {
              RenewInterface(this.tabPage8, SoftwareInformation);
        }
        private void ReNewTableStatus()
        {
              RenewInterface(this.tabPage9, TableStatus);
        }
        private void ReNewOutletRelay()
        {
            // The word at offset 472 is read both as 16 flag bits and as a number; only bits 0-3
            // are used below.
            bool[] ShowOutAry = new bool[16];
            Privinix.JbusTool.Jbus_WordToBool(ManagePrivinix.MachineJbusMem, 472, ref ShowOutAry);
            Int32 mem = Privinix.JbusTool.Jbus_GetWord(ManagePrivinix.MachineJbusMem, 472);
            // Skips the relayout when the word has not changed since the last call, so repeated
            // bulk-read completions do not rebuild the page.
            if (mem == oldRelayNumber) return;
            oldRelayNumber = mem;

            // Bit 0 shows boxes 0-7 and bit 1 boxes 8-15 of CheckList[1]; bits 2 and 3 do the same
            // for CheckList[2]. CheckList needs at least three groups with 16 boxes and labels
            // each.
            for (int x = 0; x < 8; x++)
            {
                this.OutLetRelay.CheckList[1].CheckArray[x].Visible = ShowOutAry[0];
                this.OutLetRelay.CheckList[1].LabelArray[x].Visible = ShowOutAry[0];
            }
            for (int x = 8; x < 16; x++)
            {
                this.OutLetRelay.CheckList[1].CheckArray[x].Visible = ShowOutAry[1];
                this.OutLetRelay.CheckList[1].LabelArray[x].Visible = ShowOutAry[1];
            }


            for (int x = 0; x < 8; x++)
            {
                this.OutLetRelay.CheckList[2].CheckArray[x].Visible = ShowOutAry[2];
                this.OutLetRelay.CheckList[2].LabelArray[x].Visible = ShowOutAry[2];
            }
            for (int x = 8; x < 16; x++)
            {
                this.OutLetRelay.CheckList[2].CheckArray[x].Visible = ShowOutAry[3];
                this.OutLetRelay.CheckList[2].LabelArray[x].Visible = ShowOutAry[3];
            }



            // A group stays shown while either half is; e.g. bit 0 clear and bit 1 set keep
            // CheckList[1] shown with only boxes 8-15 visible.
            this.OutLetRelay.CheckList[1].ShoOut = ShowOutAry[0] || ShowOutAry[1];
            this.OutLetRelay.CheckList[2].ShoOut = ShowOutAry[2] || ShowOutAry[3];
            // TextList is used as four blocks of five boxes, each tied to one of bits 0-3, so it
            // needs at least 20 entries.
            for (int x = 0; x < 5; x++) this.OutLetRelay.TextList[x].ShoOut = ShowOutAry[0];
            for (int x = 5; x < 10; x++) this.OutLetRelay.TextList[x].ShoOut = ShowOutAry[1];
            for (int x = 10; x < 15; x++) this.OutLetRelay.TextList[x].ShoOut = ShowOutAry[2];
            for (int x = 15; x < 20; x++) this.OutLetRelay.TextList[x].ShoOut = ShowOutAry[3];
            this.RenewInterface(this.tabPage10, OutLetRelay);
        }
        private void ReNewOutletRelay_1()  // OutLetRelay_1
        {
            try
            {
                // Reads the same word as ReNewOutletRelay but keeps its own cache in
                // oldRelayNumber_1, so each outlet page decides separately whether to lay out
                // again.
                bool[] ShowOutAry = new bool[16];
                Privinix.JbusTool.Jbus_WordToBool(ManagePrivinix.MachineJbusMem, 472, ref ShowOutAry);
                Int32 mem = Privinix.JbusTool.Jbus_GetWord(ManagePrivinix.MachineJbusMem, 472);
                if (mem == oldRelayNumber_1) return;
                oldRelayNumber_1 = mem;

                this.RenewInterface(this.tabPage12, OutLetRelay_1);
            }
            catch (Exception e)
            {
                // Any exception here is only written to the console, so the refresh sequence that
                // called this method carries on.
                System.Console.WriteLine(e.ToString());
            }
        }
        private void ReNewInformation()
        {
            RenewInterface(this.tabPage5, Information);
        }
        private void ReNewCalibration()
        {
            // On MS_III the calibration boxes are enabled only while word 916 is nonzero;
            // ManageDoneAllEvent copies that word into the image after an activation write.
            if (MachineMode == MachineModeEnum.MS_III)
            {
                Int32 tmp = 0;
                bool Enable_Flag = false;
                tmp = Privinix.JbusTool.Jbus_GetWord(ManagePrivinix.MachineJbusMem, 916);
                if (tmp == 0)
                    Enable_Flag = false;
                else
                    Enable_Flag = true;

                foreach (WriteTextBox Tmp in this.Calibration.TextList)
                {
                    Tmp.Enabled = Enable_Flag;
                }
                this.RenewInterface(this.tabPage6, Calibration);

                // Visibility is set after the layout pass so the step decides what stays shown:
                // step 0 shows every flagged box, step 1 hides all but TextList[3], which needs at
                // least four entries.
                if (CalibationStep == 0)
                {
                    foreach (WriteTextBox Tmp in this.Calibration.TextList)
                    {
                        if (Tmp.ShoOut) Tmp.Visible = true;
                    }
                }
                else if (CalibationStep == 1)
                {
                    foreach (WriteTextBox Tmp in this.Calibration.TextList)
                    {
                        Tmp.Visible = false;
                    }
                    this.Calibration.TextList[3].Visible = true;
                }
            }
            else
            {
                // Other modes ignore CalibationStep and never disable the boxes; here visibility
                // is set before the layout pass.
                foreach (WriteTextBox Tmp in this.Calibration.TextList)
                {
                    if (Tmp.ShoOut) Tmp.Visible = true;
                }

                this.RenewInterface(this.tabPage6, Calibration);
            }
        }

        #endregion

        #region WorkMode Decation

        private void InToWorkMode(String Message)
        {
            // Also called from worker-thread handlers, so it re-runs itself on the UI thread with
            // the same message.
            if (this.InvokeRequired) { this.Invoke(new Action<String>(InToWorkMode), Message); return; }
            F2.StartPosition = FormStartPosition.CenterScreen;
            F2.SetMessage(Message);
            // Progress starts at zero; ManageDoneOneEvent advances it from getWorkschedule.
            F2.Setprogress(0);
            if (F2.Visible == false) F2.Show();
            // The main form stays disabled until BackMonMode, so the user cannot queue more
            // commands during a job.
            this.Enabled = false;
            // The outlet tab is taken out at every job start; DoSetingUPSJob puts it back when its
            // show flag is set.
            tabControl1.TabPages.Remove(tabPage10);
        }
        private void BackMonMode()
        {
            // Undoes InToWorkMode, except that the outlet tab is not restored here.
            this.Enabled = true;
            F2.Visible = false;

        }

        #endregion

        #region Working Thread
        private void StopWorking()
        {
            // Clearing Working first lets the loop leave on its own; the 50 ms pause gives it that
            // chance before the thread is aborted and joined.
            Working = false;
            System.Threading.Thread.Sleep(50);
            if (workerThread != null)
            {
                workerThread.Abort();
                workerThread.Join();
            }
            // The queue is cleared and the link closed only after the worker has stopped, so no
            // command is processed during teardown.
            ManagePrivinix.ClearCommand();
            ManagePrivinix.ConnectObj.DisConnect();

        }
        private void WorkLoop()
        {
            while (Working)
            {

                // The worker does nothing but call ProcessControl until Working is cleared.
                ManagePrivinix.ProcessControl("");
            }
        }
        private void WorkFakeLoop()
        {
            while (Working)
            {
                ManagePrivinix.Fake_ProcessControl("");
            }
        }
        #endregion

        #region ManageEvent															

        /// <summary>
        /// Cancel from the progress window resets the manager and unlocks the form; no result
        /// message comes from this path.
        /// </summary>
        public void F2CancelClick()
        {
            ManagePrivinix.Reset();
            BackMonMode();
        }

        public void ManageDoneOneEvent(Int32 Res, CommandClass Val)
        {
            // Raised from the worker side, so the arguments are packed and the handler runs again
            // on the UI thread.
            if (this.InvokeRequired)
            {
                try
                {
                   
                    object[] args = new object[2];
                    args[0] = Res;
                    args[1] = Val;
                    this.Invoke(new delegate1ManageDoneEvent(ManageDoneOneEvent), args);
                }
                catch
                {
                    // An exception from Invoke lands here and is dropped, so the raising thread
                    // carries on.
                    int x=0;
                    x++;
                }
            }
            else
            {
                // Progress comes from the manager's schedule after each command.
                F2.Setprogress(ManagePrivinix.getWorkschedule());
                // Connect commands show a fixed text; others show the address in upper-case hex
                // and the description, e.g. 57344 with "READ ALL" gives "0xE000  READ ALL".
                if (Val.Kind == CommandKind.RS232Connect)
                    F2.SetMessage("Test Connecting");
                else if (Val.Kind == CommandKind.USBConnect)
                    F2.SetMessage("Test Connecting");
                else
                    F2.SetMessage("0x" + Convert.ToString(Val.Adress, 16).ToUpper() + "  " + Val.Description);

                // Page -1 marks the bulk reads: every page except the measurement page gets fresh
                // values, and only the outlet and calibration pages are laid out again, since
                // their visibility depends on words just read (472 and 916).
                if (Val.PageNumber == -1)
                {
                    UpdateValueDry_Contract();
                    UpdateValueADCStatus();
                    UpdateValueUPSStatus();
                    UpdateValueSPECFUN();
                    UpdateValueOutletRelay();
                    UpdateValueOutletRelay_1(); // new
                    UpdateValueBatteryStatus();
                    UpdateValueCalibration();
                    UpdateValueSoftwareInformation();
                    UpdateValueTableStatus();
                    UpdateValueInformation();

                    ReNewOutletRelay();
                    ReNewOutletRelay_1();   // new
                    ReNewCalibration();
                }
                else if (Val.PageNumber == -2)
                {
                    if (fakeFlag)
                    {
                        Measurement.SetShowOutForFake(ManagePrivinix.MachineJbusMem);
                        ADCStatus.SetShowOutForFake(ManagePrivinix.MachineJbusMem);
                        UPSStatus.SetShowOutForFake(ManagePrivinix.MachineJbusMem);
                       	SPECFUN.SetShowOutForFake(ManagePrivinix.MachineJbusMem);
			OutLetRelay.SetShowOutForFake(ManagePrivinix.MachineJbusMem);
                        OutLetRelay_1.SetShowOutForFake(ManagePrivinix.MachineJbusMem);   // new
                        BatteryStatus.SetShowOutForFake(ManagePrivinix.MachineJbusMem);
                        Calibration.SetShowOutForFake(ManagePrivinix.MachineJbusMem);
                        Dry_Contract.SetShowOutForFake(ManagePrivinix.MachineJbusMem);
                        SoftwareInformation.SetShowOutForFake(ManagePrivinix.MachineJbusMem); 
                        TableStatus.SetShowOutForFake(ManagePrivinix.MachineJbusMem);
                        Information.SetShowOutForFake(ManagePrivinix.MachineJbusMem);     
                    }
                    else
                    {
                        Measurement.SetShowOut(ManagePrivinix.MachineJbusMem);
                        ADCStatus.SetShowOut(ManagePrivinix.MachineJbusMem);
                        UPSStatus.SetShowOut(ManagePrivinix.MachineJbusMem);
                        SPECFUN.SetShowOut(ManagePrivinix.MachineJbusMem);
                        OutLetRelay.SetShowOut(ManagePrivinix.MachineJbusMem);
                        OutLetRelay_1.SetShowOut(ManagePrivinix.MachineJbusMem);          // new
                        BatteryStatus.SetShowOut(ManagePrivinix.MachineJbusMem);
                        Calibration.SetShowOut(ManagePrivinix.MachineJbusMem);
                        Dry_Contract.SetShowOut(ManagePrivinix.MachineJbusMem);
                        SoftwareInformation.SetShowOut(ManagePrivinix.MachineJbusMem);
                        TableStatus.SetShowOut(ManagePrivinix.MachineJbusMem);
                        Information.SetShowOut(ManagePrivinix.MachineJbusMem);
                    }

                    ReNewMeasurement();
                    ReNewADCStatus();
                    ReNewUPSStatus();
                    ReNewSPECFUN();
                    ReNewOutletRelay();
                    ReNewOutletRelay_1(); // new
                    ReNewBatteryStatus();
                    ReNewCalibration();
                    ReNewDry_Contract();
                    ReNewSoftwareInformation();
                    ReNewTableStatus();
                    ReNewInformation();
                }
                else if (Val.PageNumber == 5)
                {
                    UpdateValueOutletRelay();
                    UpdateValueOutletRelay_1();
                    ReNewOutletRelay();
                    ReNewOutletRelay_1();
                }
            }
        }

        //Handle_CommandKind_VA_W_setting_value_by_driver_board_Setting_value
        public void SendCommand_and_WriteTo_Board(Int32 Res, CommandClass Val, byte[] Arry)
        {
            if (this.InvokeRequired)
            {

                object[] args = new object[3];
                args[0] = Res;
                args[1] = Val;
                args[2] = Arry;
                this.Invoke(new delegateAskCommand(SendCommand_and_WriteTo_Board), args);
            }
            else
            {
                // Pages -52 and -78 carry the manual outlet switch word: bytes 3 and 4 are joined
                // high byte first, e.g. 0x00 and 0x05 give 5.
                if (Val.PageNumber == -52 ||
                    Val.PageNumber == -78 )
                {
                    Manual_Outlet_Control_Switch_Value = Arry[3] * 256 + Arry[4];   // 1st byte:id, 2nd byte:function,  3rd byte:count, 4th, 5th byte:data
                    Manual_Outlet_Control_Switch_Readed = true;                           // for manual control button pushed.
                }
                // Every reply advances the progress bar whatever its page.
                F2.Setprogress(ManagePrivinix.getWorkschedule()); 
            }
        }

     public void ManageDoneAllEvent(Int32 Res, CommandClass Val)    //  Result returned here. We can display the write result here!
     {
         // Runs once the queue has finished; the Invoke below moves it onto the UI thread.
         if (this.InvokeRequired)
         {
            object[] args = new object[2];
            args[0] = Res;
            args[1] = Val;
            try
            {
                this.Invoke(new delegate1ManageDoneEvent(ManageDoneAllEvent), args);
             }
             catch
            {
                 // If Invoke throws, the failure is shown as a connection failure from the calling
                 // thread.
                 MessageBox.Show("Connection Failed!");
            }
         }
         else
         {
             // The form is unlocked before the result is handled; jobs started below lock it again
             // through InToWorkMode.
             BackMonMode();

             if (DoneAllClearInformation)
             {
                 DoneAllClearInformation = false;
             }
             // Code 0 is success; every other code is reported in the else branch at the end.
             if (Res == 0)
             {
                 // In this file only the key table read uses addresses from 61440 (0xF000) up;
                 // word 8318 of the image then picks the follow-up job, zero for the UPS pages and
                 // anything else for the dry card.
                 if (Val.Adress >= 61440)
                 {
                     Int32 tmp = Privinix.JbusTool.Jbus_GetWord(ManagePrivinix.MachineJbusMem, 8318);
                     if (tmp == 0) DoSetingUPSJob();
                     else DoSetingDryCardJob();
                 }
                 else
                 {
                    // After the activation write to 57802 succeeds, the staged word 916 is copied
                    // into the device image so ReNewCalibration enables the boxes without a
                    // reread, and the step restarts at 0.
                    if (Val.Adress == 57802) //激活校正
                    {
                        Int32 impTmp = Privinix.JbusTool.Jbus_GetWord(ManagePrivinix.InterFaceJbusMem, 916);
                        Privinix.JbusTool.Jbus_SetWord(ManagePrivinix.MachineJbusMem, 916, impTmp);
                        CalibationStep = 0;
                        ReNewCalibration();
                    }
                    else if (Val.Adress == 58480) //激活校正residual_current_injected
                    {
                        Int32 impTmp = Privinix.JbusTool.Jbus_GetWord(ManagePrivinix.InterFaceJbusMem, 916);
                        Privinix.JbusTool.Jbus_SetWord(ManagePrivinix.MachineJbusMem, 916, impTmp);

                        impTmp = Privinix.JbusTool.Jbus_GetWord(ManagePrivinix.InterFaceJbusMem, 2272);
                        Privinix.JbusTool.Jbus_SetWord(ManagePrivinix.MachineJbusMem, 2272, impTmp);

                        CalibationStep = 0;
                        ReNewCalibration();
                    }

                    // Each successful adjustment write moves the step: on MS_III 0 goes to 1 and 1
                    // goes back to 0; on ARES a step of 0 stays 0, so ARES never reaches step 1
                    // through this path.
                    if (Val.Adress == 57803 ||
                        Val.Adress == 57804 ||
                        Val.Adress == 57807 ||
                        Val.Adress == 58481) //調整位移量,調整增益量 (ose) residual current demension
                    {
                        if (CalibationStep == 0)
                        {
                            if (MachineMode == MachineModeEnum.ARES)
                                CalibationStep = 0;
                            else
                                CalibationStep = 1;
                        }
                        else
                            CalibationStep = 0;
                        ReNewCalibration();
                    }

                    // manual outlet control
                    if (Val.PageNumber == -78 && Val.Description == "READ E1E6")
                    {
                        System.Console.WriteLine(Manual_Outlet_Control_Switch_Value);   // for manual control button pushed.
                    }

                    //加激校值要回寫入，不然後面會被蓋掉
                    //current calibration 
                    else if (MachineMode == MachineModeEnum.ARES && Val.PageNumber == -1357 && Val.Description == "READ Data")    //處理Return_Calibration_Value!!
                    {
                        System.Console.WriteLine(ManageClass.Return_Calibration_Value);
                        Int32 Imp = ManageClass.Return_Calibration_Value;
                        Privinix.JbusTool.Jbus_SetWord(ManagePrivinix.InterFaceJbusMem, 388, Imp);
                        ManagePrivinix.AddWriteOneWordDataCommand(57538, 1, "Write Write ALL");
                        Privinix.JbusTool.Jbus_SetWord(ManagePrivinix.InterFaceJbusMem, 916, 1);
                        ManagePrivinix.AddWriteOneWordDataCommand(57802, 1, "Calibration mode");
                    }
                    //leakage calibration 
                    else if (MachineMode == MachineModeEnum.ARES && Val.PageNumber == -1359 && Val.Description == "READ Data")   //處理Return_Calibration_Value!!
                    {
                        System.Console.WriteLine(ManageClass.Return_Calibration_Value);
                        Int32 Imp = ManageClass.Return_Calibration_Value;
                        Privinix.JbusTool.Jbus_SetWord(ManagePrivinix.InterFaceJbusMem, 388, Imp);
                        ManagePrivinix.AddWriteOneWordDataCommand(57538, 1, "Write Write ALL");
                        Privinix.JbusTool.Jbus_SetWord(ManagePrivinix.InterFaceJbusMem, 912, 1);
                        ManagePrivinix.AddWriteOneWordDataCommand(57800, 1, "");
                    }

                    // data readback check and load.
                    else if (MachineMode == MachineModeEnum.Dry_Card)
                    {

                        // Page -1487 compares the whole readback: entries 0-5 against the relay
                        // buffer and the rest against the IO buffer, skipping IO entries of -9999.
                        // Example: a relay value 3 read back as 3 passes, and an IO entry of -9999
                        // passes whatever came back.
                        if (Val.PageNumber == -1487 && Machine_Type == "Dry_Card" && IsAgency == true)           //dry_card savebutton readback 
                        {
                            bool checkvar = true;
                            for (Int32 i = 0; i < ManageClass.Return_DryCard_Nine_Value.Length; i++)
                            {
                                if (i  <= 5)
                                {
                                    if (ManageClass.Return_DryCard_Nine_Value[i] != DryContactRealyObj.DryCard_WriteValue_Temp[i])   // relay
                                    {
                                        checkvar = false;
                                    }
                                }
                                else
                                {
                                    if (ManageClass.Return_DryCard_Nine_Value[i] != DryContactIOPutObj.DryCard_IO_WriteValue_Temp[i]) // carribation
                                    {
                                        if (DryContactIOPutObj.DryCard_IO_WriteValue_Temp[i] == -9999)
                                        {
                                            ;
                                        }
                                        else
                                            checkvar = false;
                                    }
                                }
                            }

                            // Both outcomes reset both buffers to their not-written values, so the
                            // next save compares only its own values.
                            if (checkvar == true)
                            {
                                for (Int32 i = 0; i < DryContactRealyObj.DryCard_WriteValue_Temp.Length; i++)
                                {
                                    DryContactRealyObj.DryCard_WriteValue_Temp[i] = 0;
                                }
                                for (Int32 i = 0; i < DryContactIOPutObj.DryCard_IO_WriteValue_Temp.Length; i++)
                                {
                                    DryContactIOPutObj.DryCard_IO_WriteValue_Temp[i] = -9999;
                                }

                                MessageBox.Show(" Success.");
                            }
                            else
                            {
                                for (Int32 i = 0; i < DryContactRealyObj.DryCard_WriteValue_Temp.Length; i++)
                                {
                                    DryContactRealyObj.DryCard_WriteValue_Temp[i] = 0;
                                }
                                for (Int32 i = 0; i < DryContactIOPutObj.DryCard_IO_WriteValue_Temp.Length; i++)
                                {
                                    DryContactIOPutObj.DryCard_IO_WriteValue_Temp[i] = -9999;
                                }
                                MessageBox.Show(" Fail.");                                
                            }
                            
                        }

                        else if (Val.PageNumber == -14788 && Machine_Type == "Dry_Card" && IsAgency == true)           //dry_card set relay readback  (1~18)
                        {
                            if (IsAgency == true)
                            {
                                DryCard_CheckAndRead_Fail = false;
                                for (Int32 i = 0; i < 5; i++)
                                {
                                    if (DryContactRealyObj.DryCard_WriteValue_Temp[i] != ManageClass.Return_DryCard_Nine_Value[i] && DryContactRealyObj.DryCard_WriteValue_Temp[i] != 0)
                                    {
                                        if (DryContactRealyObj.DryCard_WriteValue_Temp[i] != ManageClass.Return_DryCard_Nine_Value[i])
                                        {
                                            DryCard_CheckAndRead_Fail = true;
                                            break;
                                        }
                                    }
                                }
                            }

                            // Failure resets both buffers; success resets only the relay buffer
                            // and leaves staged IO values in place.
                            if (DryCard_CheckAndRead_Fail == true)
                            {

                                for (Int32 i = 0; i < DryContactRealyObj.DryCard_WriteValue_Temp.Length; i++)
                                {
                                    DryContactRealyObj.DryCard_WriteValue_Temp[i] = 0;
                                }
                                for (Int32 i = 0; i < DryContactIOPutObj.DryCard_IO_WriteValue_Temp.Length; i++)
                                {
                                    DryContactIOPutObj.DryCard_IO_WriteValue_Temp[i] = -9999;
                                }
                                MessageBox.Show(" Fail.");
                            }
                            else
                            {
                                for (Int32 i = 0; i < DryContactRealyObj.DryCard_WriteValue_Temp.Length; i++)
                                {
                                    DryContactRealyObj.DryCard_WriteValue_Temp[i] = 0;
                                }
                                MessageBox.Show(" Success.");
                            }
                        }
                        else if (Val.PageNumber == -14877 && Machine_Type == "Dry_Card" && IsAgency == true)           //dry_card set carribration readback (19~27)
                        {

                            if (IsAgency == true)
                            {
                                DryCard_IO_CheckAndRead_Fail = false;
                                for (Int32 i = 0; i < 9; i++)
                                {
                                    if (DryContactIOPutObj.DryCard_IO_WriteValue_Temp[i] != -9999 && DryContactIOPutObj.DryCard_IO_WriteValue_Temp[i] != ManageClass.Return_DryCard_Nine_Value[i])
                                    {
                                        if (DryContactIOPutObj.DryCard_IO_WriteValue_Temp[i] != ManageClass.Return_DryCard_Nine_Value[i])
                                        {
                                            DryCard_IO_CheckAndRead_Fail = true;
                                            break;
                                        }
                                    }
                                }
                            }

                            // Failure resets both buffers; success resets only the IO buffer.
                            if (DryCard_IO_CheckAndRead_Fail == true)
                            {

                                for (Int32 i = 0; i < DryContactRealyObj.DryCard_WriteValue_Temp.Length; i++)
                                {
                                    DryContactRealyObj.DryCard_WriteValue_Temp[i] = 0;
                                }
                                for (Int32 i = 0; i < DryContactIOPutObj.DryCard_IO_WriteValue_Temp.Length; i++)
                                {
                                    DryContactIOPutObj.DryCard_IO_WriteValue_Temp[i] = -9999;
                                }
                                MessageBox.Show(" Fail.");
                            }
                            else
                            {
                                for (Int32 i = 0; i < DryContactIOPutObj.DryCard_IO_WriteValue_Temp.Length; i++)
                                {
                                    DryContactIOPutObj.DryCard_IO_WriteValue_Temp[i] = -9999;
                                }
                                MessageBox.Show(" Success.");
                            }
                        }
                        else if (Val.PageNumber == -1444 && Machine_Type == "Dry_Card" && IsAgency == true)           //dry_card default separate 
                        {

                            if (drycard_Default_seperate == false)    //fail
                            {
                                for (Int32 i = 0; i < DryContactRealyObj.DryCard_WriteValue_Temp.Length; i++)
                                {
                                    DryContactRealyObj.DryCard_WriteValue_Temp[i] = 0;
                                }
                                for (Int32 i = 0; i < DryContactIOPutObj.DryCard_IO_WriteValue_Temp.Length; i++)
                                {
                                    DryContactIOPutObj.DryCard_IO_WriteValue_Temp[i] = -9999;
                                }
                                MessageBox.Show(" Fail.");
                            }
                            else
                            {
                                for (Int32 i = 0; i < DryContactRealyObj.DryCard_WriteValue_Temp.Length; i++)
                                {
                                    DryContactRealyObj.DryCard_WriteValue_Temp[i] = 0;
                                }
                                MessageBox.Show(" Success.");
                            }
                        }
                        else
                            MessageBox.Show(" Success.");
                    }

                    else
                    {
                        // Every other successful command reports its own description.
                        MessageBox.Show(Val.Description + " Success.");
                    }
                    // In view mode each result is followed by reloading the saved file, so the
                    // pages show the file's values again, and the listed pages have their Lock
                    // flags cleared.
                    if (fakeFlag)
                    {
                        FunctionClass.ReadFileToMem(ref ManagePrivinix.MachineJbusMem, Global_FileName);
                        UpdateValueADCStatus();
                        UpdateValueUPSStatus();
                        UpdateValueSPECFUN();
                        UpdateValueOutletRelay();
                        UpdateValueOutletRelay_1(); // new
                        UpdateValueTPage1();
                        UpdateValueBatteryStatus();
                        UpdateValueCalibration();
                        UpdateValueDry_Contract();
                        UpdateValueSoftwareInformation();
                        UpdateValueTableStatus();
                        UpdateValueInformation();

                        ADCStatus.Lock = false;
                        UPSStatus.Lock = false;
                        SPECFUN.Lock = false;
                        OutLetRelay.Lock = false;
                        OutLetRelay_1.Lock = false;
                        BatteryStatus.Lock = false;
                        Dry_Contract.Lock = false;
                        SoftwareInformation.Lock = false;
                        TableStatus.Lock = false;
                    }
                }
             }
             else
             {

                 // Nonzero codes are shown by number: 1 to 8 name the error in each message, 10
                 // means no response and -99 a failed connect; 99 starts a key table read instead,
                 // and -9999 is reported as success.
                 if (Res == -1) System.Windows.Forms.MessageBox.Show(Val.Description + " Fail!.\n -1 Function Error");
                 else if (Res == 1) System.Windows.Forms.MessageBox.Show(Val.Description + " Fail!.\n0x01 Function Error");
                 else if (Res == 2) System.Windows.Forms.MessageBox.Show(Val.Description + " Fail!.\n0x02 Adress Error");
                 else if (Res == 3) System.Windows.Forms.MessageBox.Show(Val.Description + " Fail!.\n0x03 Data Error");
                 else if (Res == 4) System.Windows.Forms.MessageBox.Show(Val.Description + " Fail!.\n0x04 Function Error");
                 else if (Res == 6) System.Windows.Forms.MessageBox.Show(Val.Description + " Fail!.\n0x06 UPS Reject Action");
                 else if (Res == 8) System.Windows.Forms.MessageBox.Show(Val.Description + " Fail!.\n0x08 Write Register Error");
                 else if (Res == 10) System.Windows.Forms.MessageBox.Show(Val.Description + " Fail!.\nMachine No Respone.");
                 else if (Res == -99) System.Windows.Forms.MessageBox.Show("Connect Fail!");
                 else if (Res == 99)
                 {
                     ManagePrivinix.AddReadKeyTableCommand(0xF000, 0x58, -2, "Read KeyTable");
                     InToWorkMode("Read Key Table");
                 }
                 else if (Res == -9999)
                 {
                     System.Windows.Forms.MessageBox.Show(Val.Description + " Success.");
                 }
                 else
                 {
                     System.Windows.Forms.MessageBox.Show(Val.Description + " Fail!.\n Code: " + Res.ToString() + " Unknow Error");
                 }
             }
         }
     }
     private void DoSetingUPSJob()
     {
         // Tabs are attached or detached by each page's show flags; on this path the dry contact
         // tab is detached every time.
         this.tabPage11.Parent = null;
         this.tabPage1.Parent = (Measurement.GetPageShowOut()) ? this.tabControl1 : null;
         this.tabPage2.Parent = (ADCStatus.GetPageShowOut()) ? this.tabControl1 : null;
         this.tabPage3.Parent = (UPSStatus.GetPageShowOut()) ? this.tabControl1 : null;
         this.tabPage7.Parent = (SPECFUN.GetPageShowOut()) ? this.tabControl1 : null;
         // The outlet tabs follow the first check group or outlet group; with an empty list the
         // tab keeps its current parent, which for tabPage10 is none after InToWorkMode.
         if (OutLetRelay.CheckList.Count > 0)
             this.tabPage10.Parent = (OutLetRelay.CheckList[0].ShoOut) ? this.tabControl1 : null;
         if (OutLetRelay_1.OutLet_Group_Object.Count > 0)
             this.tabPage12.Parent = (OutLetRelay_1.OutLet_Group_Object[0].ShoOut) ? this.tabControl1 : null;
         this.tabPage4.Parent = (BatteryStatus.GetPageShowOut()) ? this.tabControl1 : null;
         this.tabPage6.Parent = (Calibration.GetPageShowOut()) ? this.tabControl1 : null;
         this.tabPage8.Parent = (SoftwareInformation.GetPageShowOut()) ? this.tabControl1 : null;
         this.tabPage9.Parent = (TableStatus.GetPageShowOut()) ? this.tabControl1 : null;
         this.tabPage5.Parent = (Information.GetPageShowOut()) ? this.tabControl1 : null;
         

         // Shown only when both flag words allow it and the current time is not past BatteryTime:
         // CompareTo > 0 means now is later, and == false inverts that.
         InToBatterySettingButton.Visible = FunctionClass.GetShowOut(ManagePrivinix.MachineJbusMem, 57848) &&
                                            FunctionClass.GetShowOut(ManagePrivinix.MachineJbusMem, 57849) &&
                                            DateTime.Now.CompareTo(BatteryTime) > 0 == false;
         
        
         // Two page -1 reads: 448 words from 57344 (0xE000) cover 57344-57791, and 32 words from
         // 58128 cover 58128-58159; each completion refreshes the pages in ManageDoneOneEvent.
         ManagePrivinix.AddReadDataCommand(57344, 448, -1, "READ ALL");
         ManagePrivinix.AddReadDataCommand(58128, 32,  -1, "READ ALL");
         InToWorkMode("READ ALL");
     }
     private void DoSetingDryCardJob()
     {
         //這裡JOB，Enter disCard Power Job 
         this.tabPage1.Parent = null;
         // Only the dry contact tab stays attached, and button7 is hidden.
         this.tabPage2.Parent = null;
         this.tabPage3.Parent = null;
         this.tabPage4.Parent = null;
         this.tabPage5.Parent = null;
         this.tabPage6.Parent = null;
         this.tabPage7.Parent = null;
         this.tabPage8.Parent = null;
         this.tabPage9.Parent = null;
         this.tabPage10.Parent = null;
         this.tabPage12.Parent = null;
         this.tabPage11.Parent = this.tabControl1;
         this.button7.Visible = false;
         // Reads 10 words from 0xE300 tagged page -1, so the completion refreshes the pages, the
         // dry contact page included.
         this.ManagePrivinix.AddReadDataCommand(0xE300, 0xa, -1, "");//Dry Card Profile 
         InToWorkMode("READ ALL");

     }
     
     //Callback for write widget data not have long time connect behavior  
     public void WriteValueErrorCallBack(WriteTextBox Obj)
     {
         // Brings the tab holding the rejected box to the front; the box's Parent must be a
         // TabPage or the cast throws.
         if (this.InvokeRequired)
             this.Invoke(new WriteClickToInterfaceDelegate(WriteValueErrorCallBack), new object[] { Obj });
         else
         {
             TabPage ParTmp;
             ParTmp = (TabPage)Obj.Parent;
             tabControl1.SelectedTab = ParTmp;
         }
     }
     //Callback for write widget data not have long time connect behavior  
     public void WriteClickEventCallBack(WriteTextBox Obj)
     {
         if (this.InvokeRequired)
             this.Invoke(new WriteClickToInterfaceDelegate(WriteClickEventCallBack), new object[] { Obj });
         else
         {
             // A value is sent only when it converts into the staged image and passes
             // CheckAlarmVal; otherwise nothing is queued and the form stays unlocked.
             bool result = false;
             result = Obj.DataInJbus(ManagePrivinix.InterFaceJbusMem);
             if (result == false) return;
             if (Obj.CheckAlarmVal() == false) return;

             // The device image is updated at once, so pages show the new value before the write
             // result arrives.
             Obj.DataInJbus(ManagePrivinix.MachineJbusMem);

             ManagePrivinix.AddWriteOneWordDataCommand(Obj.MyAdress, Obj.PageNum, "Write " + Obj.MyText);//publish

          
             // Registers 57802 to 57810 are written alone; every other register is followed by a
             // write of 1 to 57800. Offset 912 matches that register in the image: (57800 - 57344)
             // * 2 = 912, the same mapping as 916 for 57802 and 388 for 57538.
             if (Obj.MyAdress >= 57802 && Obj.MyAdress <= 57810)
             {
             }
             else
             {
                 Privinix.JbusTool.Jbus_SetWord(ManagePrivinix.InterFaceJbusMem, 912, 1);
                 ManagePrivinix.AddWriteOneWordDataCommand(57800, Obj.PageNum, "Write " + Obj.MyText);
             }

             // The form stays locked until ManageDoneAllEvent reports the end of the queued
             // writes.
             InToWorkMode("Write " + Obj.MyText);
         }
     }
     // combobox Callback for write combo widget data not have long time connect behavior  
     public void ComboWriteClickEventCallBack(WriteComboBox Obj)
     {
         if (this.InvokeRequired)
             this.Invoke(new ComboWriteClickToInterfaceDelegate(ComboWriteClickEventCallBack), new object[] { Obj });
         else
         {
             bool result = false;
             result = Obj.DataInJbus(ManagePrivinix.InterFaceJbusMem);
             if (result == false) return;
             // Combo writes always end with the 57800 write, and the 1 at offset 912 is staged
             // before either write is queued.
             Obj.DataInJbus(ManagePrivinix.MachineJbusMem);
            Privinix.JbusTool.Jbus_SetWord(ManagePrivinix.InterFaceJbusMem, 912, 1);
            // One-word values use the single-word write; longer ones write DataLen words starting
            // at MyAdress.
            if (Obj.DataLen == 1) ManagePrivinix.AddWriteOneWordDataCommand(Obj.MyAdress, Obj.PageNum, "Write " + Obj.MyText);
            else ManagePrivinix.AddWriteDataCommand(Obj.MyAdress, Obj.DataLen, Obj.PageNum, "Write " + Obj.MyText);

            ManagePrivinix.AddWriteOneWordDataCommand(57800, Obj.PageNum, "Write " + Obj.MyText);//Publish

            InToWorkMode("Write " + Obj.MyText);
         }
     }

     // VA and W setting by driver board.
     //combobox Callback for write combo widget data not have long time connect behavior.. 
     public void ComboWrite_For_VA_W_setting_value_ClickEventCallBack(WriteComboBox Obj)
     {
         if (this.InvokeRequired)
             this.Invoke(new ComboWrite_ClickTo_Interface_For_VA_W_setting_value_by_driver_board_Delegate(ComboWrite_For_VA_W_setting_value_ClickEventCallBack), new object[] { Obj });
         else
         {
             // No device write happens here: the boxes at 57668 and 57669 are disabled only when
             // for_VA_and_W is false and for_VA_and_W_KeyTable is true, and enabled in every other
             // case.
             foreach (WriteTextBox Tmp in this.UPSStatus.TextList)
             {
                 if (Tmp.MyAdress == 57668)
                 {
                     if (WriteComboBox.for_VA_and_W == false && WriteComboBox.for_VA_and_W_KeyTable == true)
                     {
                         Tmp.SetTextBox_Enable_or_Not(false);
                    }
                     else
                         Tmp.SetTextBox_Enable_or_Not(true);
                 }

                 if (Tmp.MyAdress == 57669)
                 {
                     if (WriteComboBox.for_VA_and_W == false && WriteComboBox.for_VA_and_W_KeyTable == true)
                     {
                         Tmp.SetTextBox_Enable_or_Not(false);
                     }
                     else
                         Tmp.SetTextBox_Enable_or_Not(true);
                 }
             }
             //NXT
             if (Form4.IsNXT == true)
             {
                 // On NXT units the combo boxes at 57668 follow the same rule.
                 foreach (WriteComboBox Tmp in this.UPSStatus.ComboList)
                 {
                     if (Tmp.MyAdress == 57668)
                     {
                         if (WriteComboBox.for_VA_and_W == false && WriteComboBox.for_VA_and_W_KeyTable == true)
                         {
                             Tmp.comboBox3.Enabled = false;
                         }
                         else
                             Tmp.comboBox3.Enabled = true;

                     }
                 }
             }

         }

     }  
     
      #endregion
    }//class
 }//name space
