/*
 * Builds the controls of one settings tab from a tab-separated layout file. Each data row gives a
 * grid position, a label, a unit, a type code, a hex register address, then decimal length, rate,
 * min and max, then cells specific to the type. MakeWritePage reads the file, skips the first row
 * and blank rows, and lets each row's type code pick a control class. Each control is placed on
 * the grid, given its address fields and initialised from the shared JBUSMemClass image. It is
 * then wired to a Form1 callback and recorded in PageAllObj, and a few rows look up controls made
 * by earlier rows, so row order matters.
 */
using System;
using System.Linq;
using System.Configuration;
using System.Windows.Forms;
using Privinix;

namespace UPS_Ssetting_Tool
{
    public partial class Form1 : Form
    {

        //生成可操作界面
        void MakeWritePage(TabPage InPanel, PageAllObj PageObj, string PathName, int PageNum, Privinix.JBUSMemClass InJMC)
        {
            string csv = "";
            // The path is joined by plain string concatenation, so PathName must carry its own
            // leading separator. With StartupPath "C:\App" and PathName "\Cfg\Page1.txt", the file
            // read is "C:\App\Cfg\Page1.txt".
            csv = FileTool.ReadFile(Application.StartupPath + PathName);
            // Carriage returns are removed before splitting on '\n', so CRLF files split into
            // clean rows and the last cell of a row carries no stray '\r' into labels or numbers.
            csv = csv.Replace("\r", "");

            //拆成行
            string[] Row = csv.Split('\n');

            //假設第一行都是00, 01的控制設定
            //01 FF3065761024242420 UTC00:00:00
            for (int i = 1; i < Row.Length; ++i)
            {
                // The loop starts at index 1, so the first row (the control-settings line) never
                // creates a control. Only rows that are empty or whitespace are skipped; every
                // other row is parsed.
                if (string.IsNullOrWhiteSpace(Row[i])) continue; //空行 (如檔尾換行) 沒有控件
                //拆成欄
                string[] Column = Row[i].Split('\t');
                //取得坐標和顯示參數
                int X = Convert.ToInt32(Column[0]);
                // X, Y, the label and the type code are read before the branch is known, so every
                // non-blank row needs at least five tab-separated cells. A missing cell throws
                // IndexOutOfRangeException and a non-numeric X, Y or type throws FormatException.
                // Either exception leaves the rest of the page unbuilt.
                int Y = Convert.ToInt32(Column[1]);
                // The label is shown on the control. Several branches also compare it against
                // fixed strings to switch on special behaviour, so those labels must match
                // exactly, including case and spacing.
                string MyText = Column[2];
                // The type code selects one branch below. A value that matches none of them, such
                // as 11, falls through every test, and its row adds nothing to the page. Codes in
                // the thousands reuse a base control with a read-only flag or a hidden view
                // button.
                int Type = Convert.ToInt32(Column[4]);


                // Type 0 builds a writable text box. Types 1000 and 2000 build the same control
                // and differ from 0 only by the DisViewButton call further down.
                if (Type == 0 || Type == 1000 || Type == 2000)
                {
                    //=============================產生WriteTextBox控件=============================
                    WriteTextBox TextBox = new WriteTextBox();
                    TextBox.Enabled = true;
                    // Every branch creates its control hidden, and this method never sets Visible
                    // to true.
                    TextBox.Visible = false;

                    //設定位置
                    TextBox.Left = X * Obj_X_Position + 20;
                    // Pixel position comes from the grid: Left = X * Obj_X_Position + 20 and Top =
                    // Y * Obj_Y_Position + 50. For example, with spacings of 150 and 30, a row at
                    // X=2, Y=3 lands at Left 320, Top 140. Every positioned branch repeats this
                    // formula.
                    TextBox.Top = Y * Obj_Y_Position + 50;
                    TextBox.MyText = MyText;
                    TextBox.MyUnit = Column[3];
                    TextBox.PageNum = PageNum;
                    // X is also stored as the raw grid column, next to the pixel Left computed
                    // from it.
                    TextBox.X = X;

                    //設定寫入相關值
                    TextBox.MyAdress = Convert.ToInt32(Column[5], 16);
                    // Column[5] is parsed as hex, so "E044" becomes 0xE044. Every addressed branch
                    // pairs it with the same fixed AdressOffset of 0xE000, which for that example
                    // lies 0x44 below the address.
                    TextBox.AdressOffset = 0xE000;
                    // Length, rate, min and max are parsed in base 10. A leading minus sign is
                    // accepted, so negative limits are possible, but an empty or missing cell
                    // throws, so columns 6 to 9 are required for every addressed control.
                    TextBox.DataLen = Convert.ToInt32(Column[6], 10);
                    TextBox.Rate = Convert.ToInt32(Column[7], 10);
                    TextBox.Min = Convert.ToInt32(Column[8], 10);
                    TextBox.Max = Convert.ToInt32(Column[9], 10);

                    // As in every branch, SetWorkModeShowOut is called only after all address
                    // fields are assigned, and it receives the same InJMC image the whole page
                    // shares.
                    TextBox.SetWorkModeShowOut(InJMC);
                    // The word is read from InJMC at MyAdress itself, not at MyAdress minus
                    // AdressOffset. A stored value of 2 makes the box read-only; any other value
                    // leaves it editable.
                    int WorkMode = InJMC.GetWord(TextBox.MyAdress);
                    if (WorkMode == 2)
                        TextBox.ReadOnly = true;
                    // Only in the plain user role (not factory, agency or ESS) are the boxes for
                    // 0xE044 and 0xE045 recorded in slots 0 and 1 of userWriteTextBox. In other
                    // roles, or when those rows are absent, this method leaves the slots as they
                    // were.
                    if (!IsFactory && !IsAgency)
                    {
                        if (!IsESS)
                        {
                            if (TextBox.MyAdress == 0xE044) userWriteTextBox[0] = TextBox;
                            if (TextBox.MyAdress == 0xE045) userWriteTextBox[1] = TextBox;
                        }
                    }

                    //加入回呼函數
                    TextBox.WriteClickEvent += new WriteTextBox.WriteTextBoxWriteClickDelegate(this.WriteClickEventCallBack);
                    //Press Enter when view the date range is error and recover to Use Data aging
                    TextBox.InPutValueErrorEvent += new WriteTextBox.WriteTextBoxWriteClickDelegate(this.WriteValueErrorCallBack);
                    //加入說明字串
                    if (Column.Length > 10)
                    {
                        // The description is optional. A row with ten or fewer columns, or with an
                        // empty Column[10], leaves Discript at the control's own default.
                        if (Column[10].Length > 0)
                            TextBox.Discript = Column[10];
                    }

                    //只讀旗標設定
                    //Ares專用2
                    if (Type == 1000)
                        TextBox.DisViewButton();
                    //Ares專用2
                    if (Type == 2000)
                        TextBox.DisViewButton();

                    // The machine mode is compared by its enum name string. In ARES mode only a
                    // box labelled exactly "Battery Voltage" gets DisPlaySpecSituation.
                    if (MachineMode.ToString() == "ARES")
                    {
                        //Ares專用
                        if (TextBox.MyText == "Battery Voltage")
                            TextBox.DisPlaySpecSituation();
                    }

                    //加入父控件
                    InPanel.Controls.Add(TextBox);

                    //加入到頁面公用表格
                    PageObj.TextList.Add(TextBox);
                    // Each control goes both into its type-specific list and into ControlList.
                    // ControlList therefore holds every control this method builds, in file order,
                    // while TextList holds only the text boxes.
                    PageObj.ControlList.Add(TextBox);
                }
                //=============================產生WriteComboBox控件=============================
                else if (Type == 1 || Type == 2001)
                {

                    // Type 1 builds a drop-down whose options come from text/value pairs starting
                    // at Column[10]. Type 2001 is the same with the view button hidden.
                    WriteComboBox Combo = new WriteComboBox();
                    Combo.Enabled = true;
                    Combo.Visible = false;

                    //設定座標和顯示文字
                    Combo.Left = X * Obj_X_Position + 20;
                    Combo.Top = Y * Obj_Y_Position + 50;
                    Combo.MyText = MyText;
                    Combo.PageNum = PageNum;
                    Combo.X = X;

                    //設定寫入相關值
                    Combo.MyAdress = Convert.ToInt32(Column[5], 16);
                    Combo.AdressOffset = 0xE000;
                    Combo.DataLen = Convert.ToInt32(Column[6], 10);
                    Combo.Rate = Convert.ToInt32(Column[7], 10);
                    Combo.Min = Convert.ToInt32(Column[8], 10);
                    Combo.Max = Convert.ToInt32(Column[9], 10);

                    // In MS_III mode the row labelled "Input Transformer" is dropped. The continue
                    // comes after the address columns are parsed, so malformed columns still
                    // throw, but the control is never wired, added to InPanel or listed.
                    if (MachineMode.ToString() == "MS_III" && Combo.MyText.Equals("Input Transformer"))
                    {
                        continue;
                    }


                    Combo.SetWorkModeShowOut(InJMC);

                    //加入回呼函數
                    Combo.WriteClickEvent += new WriteComboBox.WriteComboBoxWriteClickDelegate(this.ComboWriteClickEventCallBack);

                    // Cells from Column[10] onward are read in pairs: Column[j] is the option text
                    // and Column[j + 1] its decimal value. For example, cells "Off","0","On","1"
                    // give items Off and On with ComboVal 0 and 1, which keeps Items and ComboVal
                    // aligned by index.
                    for (int j = 10; j < Column.Length; j += 2)
                    {

                        // For addresses 0xE153 and 0xE155, the pair at index 14 (0x0E) is not an
                        // option. Its value cell is stored on the control as a bit number and its
                        // text is ignored. For every other address, the pair at 14 is an ordinary
                        // option.
                        if (Combo.MyAdress == 0xE153 && j == 0x0E)
                        {
                            Combo._0xE153_bit = Convert.ToInt32(Column[j + 1]);

                            // Only bit 1 of 0xE153 subscribes ReNewUPSStatus; any other bit number
                            // is stored without a handler.
                            if (Combo._0xE153_bit == 1)
                                Combo.SelectedIndexChanged_For_0XE153_Bit1_Event +=new WriteComboBox.SelectedIndexChanged_For_0XE153_Bit1_Event_Delegate(ReNewUPSStatus) ;



                        }
                        else if (Combo.MyAdress == 0xE155 && j == 0x0E)
                        {
                            Combo._0xE155_bit = Convert.ToInt32(Column[j + 1]);

                            // Only bit 4 of 0xE155 wires
                            // ComboWrite_For_VA_W_setting_value_ClickEventCallBack; any other bit
                            // number is stored with no handler attached.
                            if (Combo._0xE155_bit == 4)
                            {
                                Combo.WriteClick_For_0XE155_Bit4_Event += new UPS_Ssetting_Tool.WriteComboBox.WriteComboBoxFor_0XE155_Bit4_Delegate(ComboWrite_For_VA_W_setting_value_ClickEventCallBack);
                            }

                        }
                        else
                        {
                            //增加顯示的內容
                            if (Column[j].Length > 0)
                            {
                                // An empty text cell skips its whole pair, value cell included, so
                                // gaps in the file add no blank options. A non-empty text in the
                                // row's last column has no value cell and throws.
                                Combo.MyComboBox.Items.Add(Column[j]);
                                Combo.ComboVal.Add(Convert.ToInt32(Column[j + 1]));
                            }
                        }
                    }


                    // When the static Form4.IsNXT flag is set, the 0xE045 combo listens to the
                    // 0xE044 combo through UpdateE145. Find only searches controls already in
                    // ComboList, so this link needs a row for 0xE044, from any branch that fills
                    // ComboList, earlier in the file.
                    if (Form4.IsNXT)
                    { 
                        if (Combo.MyAdress == 0xE045)
                        {
                            WriteComboBox Temp = PageObj.ComboList.Find((item) => { return item.MyAdress == 0xE044; });
                            Temp.SelectedIndexChanged_For_WA_Event += Combo.UpdateE145;
                        }
                    }
                    if (Type == 2001)
                        Combo.DisViewButton();
                    // The first item is selected only after all items are added and the handlers
                    // are subscribed. The row must supply at least one option, because index 0 on
                    // an empty ComboBox throws ArgumentOutOfRangeException.
                    Combo.MyComboBox.SelectedIndex = 0;


                    //加入父控件
                    InPanel.Controls.Add(Combo);
                    //加入到頁面公用表格

                    PageObj.ComboList.Add(Combo);
                    PageObj.ControlList.Add(Combo);
                }
                //=============================產生WriteCheckBox控件=============================
                else if (Type == 2 || Type == 1002 || Type == 2002)
                {

                    // Types 2, 1002 and 2002 build a checkbox group. Column[10] to Column[25] give
                    // its 16 labels and Column[26] to Column[41] its 16 descriptions.
                    WriteCheckBox CheckBox = new WriteCheckBox();
                    CheckBox.Enabled = true;
                    CheckBox.Visible = false;

                    //設定座標和顯示文字
                    CheckBox.Left = X * Obj_X_Position + 20;
                    CheckBox.Top = Y * Obj_Y_Position + 50;
                    CheckBox.MyText = MyText;
                    CheckBox.PageNum = PageNum;
                    CheckBox.X = X;

                    //設定寫入相關值
                    CheckBox.MyAdress = Convert.ToInt32(Column[5], 16);
                    CheckBox.AdressOffset = 0xE000;
                    CheckBox.DataLen = Convert.ToInt32(Column[6], 10);
                    CheckBox.Rate = Convert.ToInt32(Column[7], 10);
                    CheckBox.Min = Convert.ToInt32(Column[8], 10);
                    CheckBox.Max = Convert.ToInt32(Column[9], 10);


                    CheckBox.SetWorkModeShowOut(InJMC);

                    //加入回呼函數
                    CheckBox.WriteClickEvent += new WriteCheckBox.WriteCheckBoxWriteClickDelegate(this.CheckWriteClickEventCallBack);

                    //增加顯示的內容
                    string[] Temp = new string[16];
                    // The 16 label cells are copied without a length check, so a checkbox row
                    // needs at least 26 columns. Empty label cells pass through as empty strings.
                    for (int i2 = 0; i2 < 16; i2++)
                    {
                        Temp[i2] = Column[i2 + 10];
                    }

                    string[] Temp2 = new string[16];
                    for (int i2 = 0; i2 < 16; i2++)
                    {
                        Temp2[i2] = "";
                        // Descriptions are optional slot by slot, and any slot past the row's last
                        // column stays empty. With 30 columns, slots 0 to 3 get Column[26] to
                        // Column[29] and slots 4 to 15 stay "".
                        if (Column.Length > i2 + 26)
                        {
                            Temp2[i2] = Column[i2 + 26];
                        }
                    }

                    CheckBox.DescriptArray = Temp2;

                    // Type 2002 only hides the view button. Type 1002 also makes the group
                    // read-only, and type 2 keeps both the button and writing.
                    if (Type == 2002)
                        CheckBox.DisViewButton();

                    if (Type == 1002)
                    {
                        CheckBox.ReadOnly = true;
                        CheckBox.DisViewButton();
                    }
                    // VisibleRelay for "Outlet Numbers" runs before SetLabel, while VisibleNoUSE
                    // for "Outlet Relay Group 1 Enable" runs after it. Both labels are matched
                    // exactly.
                    if (CheckBox.MyText == "Outlet Numbers")
                    {
                        CheckBox.VisibleRelay();
                    }
                    CheckBox.SetLabel(Temp);

                    if (CheckBox.MyText == "Outlet Relay Group 1 Enable")
                    {
                        CheckBox.VisibleNoUSE();
                    }

                    //加入父控件
                    InPanel.Controls.Add(CheckBox);
                    //加入到頁面公用表格
                    PageObj.CheckList.Add(CheckBox);
                    PageObj.ControlList.Add(CheckBox);


                }
                //=============================產生WriteButton控件=============================
                else if (Type == 3)
                {

                    // Type 3 builds a write button whose clicks go to
                    // ButtonWriteClickEventCallBack.
                    WriteButton Button = new WriteButton();
                    Button.Enabled = true;
                    Button.Visible = false;

                    //設定座標和顯示文字
                    Button.Left = X * Obj_X_Position + 20;
                    Button.Top = Y * Obj_Y_Position + 50;
                    Button.MyText = MyText;
                    Button.PageNum = PageNum;
                    Button.X = X;

                    //設定寫入相關值
                    Button.MyAdress = Convert.ToInt32(Column[5], 16);
                    Button.AdressOffset = 0xE000;
                    Button.DataLen = Convert.ToInt32(Column[6], 10);
                    Button.Rate = Convert.ToInt32(Column[7], 10);
                    Button.Min = Convert.ToInt32(Column[8], 10);
                    Button.Max = Convert.ToInt32(Column[9], 10);


                    Button.SetWorkModeShowOut(InJMC);

                    //加入回呼函數
                    Button.WriteClickEvent += new WriteButton.WriteButtonWriteClickDelegate(this.ButtonWriteClickEventCallBack);
                    // Column[10] holds the button's default value in hex; "1F", for example, gives
                    // 31. A button row therefore needs at least 11 columns, and an empty
                    // Column[10] throws.
                    Button.DefaultValue = Convert.ToInt32(Column[10], 16);

                    //加入父控件
                    InPanel.Controls.Add(Button);
                    //加入到頁面公用表格
                    PageObj.ButtonList.Add(Button);
                    PageObj.ControlList.Add(Button);
                }
                //=============================產生SpiritLine控件=============================
                else if (Type == 4)
                {

                    // Type 4 is a separator line. It gets only a position, text and X: no page
                    // number, address, memory initialisation or callback, and no column past the
                    // type code is read.
                    SpiritLine Line = new SpiritLine();
                    Line.Enabled = true;
                    Line.Visible = false;

                    //設定座標和顯示文字
                    Line.Left = X * Obj_X_Position + 20;
                    Line.Top = Y * Obj_Y_Position + 50;
                    Line.MyText = MyText;
                    Line.X = X;

                    //加入到父控件
                    InPanel.Controls.Add(Line);
                    //加入到頁面公用表格
                    PageObj.SpiritLineList.Add(Line);
                    PageObj.ControlList.Add(Line);
                }
                //=============================產生MonthDay控件=============================
                else if (Type == 5 || Type == 1005)
                {
                    // Types 5 and 1005 build a MonthDay control wired to
                    // MonthDayClickEventCallBack. Type 1005 differs only by being read-only.
                    MonthDay MD = new MonthDay();
                    MD.Enabled = true;
                    MD.Visible = false;

                    //設定座標和顯示文字
                    MD.Left = X * Obj_X_Position + 20;
                    MD.Top = Y * Obj_Y_Position + 50;
                    MD.MyText = MyText;
                    MD.PageNum = PageNum;
                    MD.X = X;

                    //設定寫入相關值
                    MD.MyAdress = Convert.ToInt32(Column[5], 16);
                    MD.AdressOffset = 0xE000;
                    MD.DataLen = Convert.ToInt32(Column[6], 10);
                    MD.Rate = Convert.ToInt32(Column[7], 10);
                    MD.Min = Convert.ToInt32(Column[8], 10);
                    MD.Max = Convert.ToInt32(Column[9], 10);


                    MD.SetWorkModeShowOut(InJMC);

                    //加入回呼函數
                    MD.WriteMonthDayEvent += new MonthDay.WriteMonthDayDelegate(this.MonthDayClickEventCallBack);

                    // Ares專用3
                    if (Type == 1005) MD.ReadOnly = true;

                    //加入父控件
                    InPanel.Controls.Add(MD);
                    //加入到頁面公用表格
                    PageObj.MonthDayList.Add(MD);
                    PageObj.ControlList.Add(MD);

                }
                else if (Type == 6)//=============================產生DryContactRealyObj控件=============================
                {
                    // For type 6, the label is assigned and Init is called before any other
                    // property. Init therefore runs with only MyText set, and position and address
                    // fields are assigned afterwards.
                    DryContactRealyObj DryContactRealyObj = new DryContactRealyObj();
                    DryContactRealyObj.MyText = MyText;
                    DryContactRealyObj.Init();
                    DryContactRealyObj.Enabled = true;
                    DryContactRealyObj.Visible = false;

                    //設定座標和顯示文字
                    DryContactRealyObj.Left = X * Obj_X_Position + 20;
                    DryContactRealyObj.Top = Y * Obj_Y_Position + 50;
                    DryContactRealyObj.PageNum = PageNum;
                    DryContactRealyObj.X = X;

                    //設定寫入相關值
                    DryContactRealyObj.MyAdress = Convert.ToInt32(Column[5], 16);
                    DryContactRealyObj.AdressOffset = 0xE000;
                    DryContactRealyObj.DataLen = Convert.ToInt32(Column[6], 10);
                    DryContactRealyObj.Rate = Convert.ToInt32(Column[7], 10);
                    DryContactRealyObj.Min = Convert.ToInt32(Column[8], 10);
                    DryContactRealyObj.Max = Convert.ToInt32(Column[9], 10);

                    DryContactRealyObj.SetWorkModeShowOut(InJMC); // 其中一個隱藏
                    // Three events are wired, each to its own Form1 handler. The first two share
                    // DryContactRealyDelegate, while the default-all event uses
                    // DryContactRealyDelegate_Default_All.
                    DryContactRealyObj.DryContactRealyWriteEvent += new DryContactRealyObj.DryContactRealyDelegate(DryContactRealyWriteEvent);
                    DryContactRealyObj.DryContactRealyWriteAndReadAllEvent += new DryContactRealyObj.DryContactRealyDelegate(this.DryContactRealyWriteAndReadAllEvent);

                    DryContactRealyObj.DryContactRealy_Default_All_Event += new DryContactRealyObj.DryContactRealyDelegate_Default_All(this.DryContactRealy_WriteEvent_Default_All);

                    //加入父控件
                    InPanel.Controls.Add(DryContactRealyObj);
                    //加入到頁面公用表格
                    PageObj.DryContactRealyList.Add(DryContactRealyObj);
                    PageObj.ControlList.Add(DryContactRealyObj);
                }

                else if (Type == 7)//=============================產生DryContactObj控件=============================
                {
                    // Type 7 needs at least 12 columns. After the memory initialisation,
                    // Column[10] goes to SetDescript and Column[11] to SetUtility.
                    DryContactIOPutObj DryContactIOPutObj = new DryContactIOPutObj();
                    DryContactIOPutObj.Enabled = true;
                    DryContactIOPutObj.Visible = false;


                    //設定座標和顯示文字
                    DryContactIOPutObj.Left = X * Obj_X_Position + 20;
                    DryContactIOPutObj.Top = Y * Obj_Y_Position + 50;
                    DryContactIOPutObj.MyText = MyText;
                    DryContactIOPutObj.PageNum = PageNum;
                    DryContactIOPutObj.X = X;

                    //設定寫入相關值
                    DryContactIOPutObj.MyAdress = Convert.ToInt32(Column[5], 16);
                    DryContactIOPutObj.AdressOffset = 0xE000;
                    DryContactIOPutObj.DataLen = Convert.ToInt32(Column[6], 10);
                    DryContactIOPutObj.Rate = Convert.ToInt32(Column[7], 10);
                    DryContactIOPutObj.Min = Convert.ToInt32(Column[8], 10);
                    DryContactIOPutObj.Max = Convert.ToInt32(Column[9], 10);


                    DryContactIOPutObj.SetWorkModeShowOut(InJMC); // 其中一個隱藏
                    DryContactIOPutObj.DryContactIOnputWriteEvent += new DryContactIOPutObj.DryContactIOnputDelegate(DryContactIOnputWriteEvent);
                    DryContactIOPutObj.SetDescript(Column[10]);
                    DryContactIOPutObj.SetUtility(Column[11]);
                    //加入父控件
                    InPanel.Controls.Add(DryContactIOPutObj);
                    //加入到頁面公用表格
                    PageObj.DryContactIOList.Add(DryContactIOPutObj);
                    PageObj.ControlList.Add(DryContactIOPutObj);
                }
                //=============================產生BaudandPriority控件=============================
                else if (Type == 8)
                {
                    // Type 8 rows are filtered by mode before any control is made. In ARES mode
                    // only the row at 0xE1A1 is kept; in every other mode that row is the one
                    // dropped, so one file can carry both variants. This branch compares the enum
                    // value directly rather than its name.
                    if (MachineMode == MachineModeEnum.ARES)
                    {
                        if (System.Convert.ToInt32(Column[5], 16) != 0xE1A1)
                        {
                            continue;
                        }
                    }
                    else
                    {
                        if (System.Convert.ToInt32(Column[5], 16) == 0xE1A1)
                        {
                            continue;
                        }
                    }
                    BaudandPriority BaudandPriorityObj = new BaudandPriority();
                    BaudandPriorityObj.Enabled = true;
                    BaudandPriorityObj.Visible = false;



                    //設定座標和顯示文字
                    BaudandPriorityObj.Left = X * Obj_X_Position + 20;
                    BaudandPriorityObj.Top = Y * Obj_Y_Position + 50;
                    BaudandPriorityObj.MyText = MyText;
                    BaudandPriorityObj.PageNum = PageNum;
                    BaudandPriorityObj.X = X;


                    //設定寫入相關值
                    BaudandPriorityObj.MyAdress = Convert.ToInt32(Column[5], 16);
                    BaudandPriorityObj.AdressOffset = 0xE000;
                    BaudandPriorityObj.DataLen = Convert.ToInt32(Column[6], 10);
                    BaudandPriorityObj.Rate = Convert.ToInt32(Column[7], 10);
                    BaudandPriorityObj.Min = Convert.ToInt32(Column[8], 10);
                    BaudandPriorityObj.Max = Convert.ToInt32(Column[9], 10);

                    BaudandPriorityObj.SetWorkModeShowOut(InJMC); // 其中一個隱藏
                    BaudandPriorityObj.WriteBaudandPriorityEvent += new BaudandPriority.WriteBaudandPriorityDelegate(this.BaudandPriorityClickEventCallBack);
                    // machtype is assigned after SetWorkModeShowOut, so that call runs before the
                    // control is told the machine mode.
                    BaudandPriorityObj.machtype = MachineMode;
                    //加入父控件
                    InPanel.Controls.Add(BaudandPriorityObj);
                    //加入到頁面公用表格
                    PageObj.BaudandPriorityList.Add(BaudandPriorityObj);
                    PageObj.ControlList.Add(BaudandPriorityObj);
                }
                //=============================產生ReadText控件=============================
                else if (Type == 9)
                {

                    // Type 9 is display-only. It is initialised from InJMC like the other
                    // controls, but no write callback is attached.
                    ReadText Text = new ReadText();
                    Text.Enabled = true;
                    Text.Visible = false;

                    //設定座標和顯示文字
                    Text.Left = X * Obj_X_Position + 20;
                    Text.Top = Y * Obj_Y_Position + 50;
                    Text.MyText = MyText;
                    Text.PageNum = PageNum;
                    Text.X = X;

                    //設定寫入相關值
                    Text.MyAdress = Convert.ToInt32(Column[5], 16);
                    Text.AdressOffset = 0xE000;
                    Text.DataLen = Convert.ToInt32(Column[6], 10);
                    Text.Rate = Convert.ToInt32(Column[7], 10);
                    Text.Min = Convert.ToInt32(Column[8], 10);
                    Text.Max = Convert.ToInt32(Column[9], 10);


                    Text.SetWorkModeShowOut(InJMC);

                    //加入父控件
                    InPanel.Controls.Add(Text);
                    //加入到頁面公用表格
                    PageObj.ReadTextList.Add(Text);
                    PageObj.ControlList.Add(Text);
                }
                //=============================產生WriteString控件=============================
                else if (Type == 10 || Type == 1010 || Type == 2010)
                {

                    // Types 10, 1010 and 2010 build a string editor. Unlike the type 0 text box,
                    // its clicks go to WriteFatherClickEventCallBack.
                    WriteStringBox StringBox = new WriteStringBox();
                    StringBox.Enabled = true;
                    StringBox.Visible = false;

                    //設定位置
                    StringBox.Left = X * Obj_X_Position + 20;
                    StringBox.Top = Y * Obj_Y_Position + 50;
                    StringBox.MyText = MyText;
                    StringBox.MyUnit = Column[3];
                    StringBox.PageNum = PageNum;
                    StringBox.X = X;

                    //設定寫入相關值
                    StringBox.MyAdress = Convert.ToInt32(Column[5], 16);
                    StringBox.AdressOffset = 0xE000;
                    StringBox.DataLen = Convert.ToInt32(Column[6], 10);
                    StringBox.Rate = Convert.ToInt32(Column[7], 10);
                    StringBox.Min = Convert.ToInt32(Column[8], 10);
                    StringBox.Max = Convert.ToInt32(Column[9], 10);

                    StringBox.SetWorkModeShowOut(InJMC);
                    // The same test as type 0, a stored word of 2, makes it read-only, except in
                    // the ESS role, which keeps it editable. Type 1010 then forces read-only in
                    // every role, and 2010 hides the view button instead.
                    int WorkMode = InJMC.GetWord(StringBox.MyAdress);

                    //only read flag setting
                    if ((WorkMode == 2) && (!IsESS)) StringBox.ReadOnly = true;
                    //加入回呼函數
                    StringBox.WriteClickEvent += new WriteStringBox.WriteStringBoxWriteClickDelegate(this.WriteFatherClickEventCallBack);

                    //只讀旗標設定
                    //Ares專用
                    if (Type == 1010)
                        StringBox.ReadOnly = true;
                    //Ares專用
                    else if (Type == 2010)
                        StringBox.DisViewButton();

                    //加入父控件
                    InPanel.Controls.Add(StringBox);

                    //加入到頁面公用表格
                    PageObj.WriteStringList.Add(StringBox);
                    PageObj.ControlList.Add(StringBox);
                }
                //=============================產生For_EPO_Operating_Mode_WriteComboBox 專用控件=============================
                else if (Type == 78)
                {

                    // Type 78 is kept in its own list, ComboList_EPO_Operating_Mode, so searches
                    // of ComboList such as the Find lookups here never see it. Its options come
                    // from the same text/value pairs with no special index.
                    For_EPO_Operating_Mode_WriteComboBox Combo = new For_EPO_Operating_Mode_WriteComboBox();
                    Combo.Enabled = true;
                    Combo.Visible = false;

                    //設定座標和顯示文字
                    Combo.Left = X * Obj_X_Position + 20;
                    Combo.Top = Y * Obj_Y_Position + 50;
                    Combo.MyText = MyText;
                    Combo.PageNum = PageNum;
                    Combo.X = X;

                    //設定寫入相關值
                    Combo.MyAdress = Convert.ToInt32(Column[5], 16);
                    Combo.AdressOffset = 0xE000;
                    Combo.DataLen = Convert.ToInt32(Column[6], 10);
                    Combo.Rate = Convert.ToInt32(Column[7], 10);
                    Combo.Min = Convert.ToInt32(Column[8], 10);
                    Combo.Max = Convert.ToInt32(Column[9], 10);
                    Combo.SetWorkModeShowOut(InJMC);

                    for (int j = 10; j < Column.Length; j += 2)
                    {
                        //增加顯示的內容
                        if (Column[j].Length > 0)
                        {
                            Combo.MyComboBox.Items.Add(Column[j]);
                            Combo.ComboVal.Add(Convert.ToInt32(Column[j + 1]));
                        }
                    }
                    //Ares專用
                    if (Type == 78)
                        Combo.DisViewButton();
                    // Every type 78 control has its view button hidden and its first option
                    // selected, so the row needs at least one option.
                    Combo.MyComboBox.SelectedIndex = 0;

                    //加入父控件
                    InPanel.Controls.Add(Combo);

                    //加入到頁面公用表格
                    PageObj.ComboList_EPO_Operating_Mode.Add(Combo);
                    PageObj.ControlList.Add(Combo);
                }

                //=============================產生Ares Utility Setting 專用控件=============================
                else if (Type == 487)
                {
                    // Type 487 exists only in ARES mode; elsewhere the row is ignored without
                    // reading any column past the type code. In ARES it is a write button like
                    // type 3, but its clicks go to ButtonWriteClickEventCallBack_Ares, and it
                    // shares ButtonList with type 3 buttons.
                    if (MachineMode.ToString() == "ARES")
                    {
                        WriteButton Button2 = new WriteButton();
                        Button2.Enabled = true;
                        Button2.Visible = false;

                        //設定座標和顯示文字
                        Button2.Left = X * Obj_X_Position + 20;
                        Button2.Top = Y * Obj_Y_Position + 50;
                        Button2.MyText = MyText;
                        Button2.PageNum = PageNum;
                        Button2.X = X;

                        //設定寫入相關值
                        Button2.MyAdress = Convert.ToInt32(Column[5], 16);
                        Button2.AdressOffset = 0xE000;
                        Button2.DataLen = Convert.ToInt32(Column[6], 10);
                        Button2.Rate = Convert.ToInt32(Column[7], 10);
                        Button2.Min = Convert.ToInt32(Column[8], 10);
                        Button2.Max = Convert.ToInt32(Column[9], 10);

                        Button2.SetWorkModeShowOut(InJMC);

                        //加入回呼函數
                        Button2.WriteClickEvent += new WriteButton.WriteButtonWriteClickDelegate(this.ButtonWriteClickEventCallBack_Ares);
                        // As with type 3, Column[10] is read as a hex default value and must be
                        // present.
                        Button2.DefaultValue = Convert.ToInt32(Column[10], 16);


                        //加入父控件
                        InPanel.Controls.Add(Button2);
                        //加入到頁面公用表格
                        PageObj.ButtonList.Add(Button2);
                        PageObj.ControlList.Add(Button2);
                    }
                }
                //=============================產生ErrorCode專用控件=============================
                else if (Type == 555)
                {

                    // Type 555 builds an ErrorCodeObj filled from the same text/value pairs. It
                    // has no write callback and keeps its view button.
                    ErrorCodeObj Combo = new ErrorCodeObj();
                    Combo.Enabled = true;
                    Combo.Visible = false;

                    //設定座標和顯示文字
                    Combo.Left = X * Obj_X_Position + 20;
                    Combo.Top = Y * Obj_Y_Position + 50;
                    Combo.MyText = MyText;
                    Combo.PageNum = PageNum;
                    Combo.X = X;

                    //設定寫入相關值
                    Combo.MyAdress = Convert.ToInt32(Column[5], 16);
                    Combo.AdressOffset = 0xE000;
                    Combo.DataLen = Convert.ToInt32(Column[6], 10);
                    Combo.Rate = Convert.ToInt32(Column[7], 10);
                    Combo.Min = Convert.ToInt32(Column[8], 10);
                    Combo.Max = Convert.ToInt32(Column[9], 10);

                    Combo.SetWorkModeShowOut(InJMC);
                    //增加顯示的內容
                    for (int j = 10; j < Column.Length; j += 2)
                    {
                        //增加顯示的內容
                        if (Column[j].Length > 0)
                        {
                            Combo.MyComboBox.Items.Add(Column[j]);
                            Combo.ComboVal.Add(Convert.ToInt32(Column[j + 1]));
                        }
                    }
                    // Selecting index 0 requires the error-code row to supply at least one option.
                    Combo.MyComboBox.SelectedIndex = 0;

                    //加入父控件
                    InPanel.Controls.Add(Combo);
                    //加入到頁面公用表格
                    PageObj.ErrorCodeList.Add(Combo);
                    PageObj.ControlList.Add(Combo);
                }
                //============OutLet分三種(Switchable,Delay ON,Delay OFF)處理 一個標題一個checkbox 先通過Num判斷分成幾種==============
                else if (Type == 987)
                {

                    // Type 987 builds an OutLet_setting_Group wired to
                    // OutLet_Setting_ClickEventCallBack.
                    OutLet_setting_Group OutLetObj = new OutLet_setting_Group();
                    OutLetObj.Enabled = true;
                    OutLetObj.Visible = false;


                    //設定座標和顯示文字
                    OutLetObj.Left = X * Obj_X_Position + 20;
                    OutLetObj.Top = Y * Obj_Y_Position + 50;
                    OutLetObj.MyText = MyText;
                    OutLetObj.PageNum = PageNum;
                    OutLetObj.X = X;

                    //設定寫入相關值
                    OutLetObj.MyAdress = Convert.ToInt32(Column[5], 16);
                    OutLetObj.AdressOffset = 0xE000;
                    OutLetObj.DataLen = Convert.ToInt32(Column[6], 10);
                    OutLetObj.Rate = Convert.ToInt32(Column[7], 10);
                    OutLetObj.Min = Convert.ToInt32(Column[8], 10);
                    OutLetObj.Max = Convert.ToInt32(Column[9], 10);


                    //加入回呼函數
                    OutLetObj.WriteClickEvent += new OutLet_setting_Group.OutLet_setting_GroupWriteClickDelegate(this.OutLet_Setting_ClickEventCallBack);

                    // Here the write callback is subscribed before SetWorkModeShowOut, the reverse
                    // of the text box branch.
                    OutLetObj.SetWorkModeShowOut(InJMC);
                    //加入說明字串
                    if (Column.Length > 10)
                    {
                        if (Column[10].Length > 0)
                            OutLetObj.Discript = Column[10];
                    }

                    // In ARES mode, both "Battery Voltage" and "Output Current" labels trigger
                    // DisPlaySpecSituation, one more label than the type 0 branch checks.
                    if (MachineMode.ToString() == "ARES")
                    {
                        //Ares專用
                        if (OutLetObj.MyText == "Battery Voltage" || OutLetObj.MyText == "Output Current")
                            OutLetObj.DisPlaySpecSituation();
                    }

                    //加入父控件
                    InPanel.Controls.Add(OutLetObj);
                    //加入到頁面公用表格
                    PageObj.OutLet_Group_Object.Add(OutLetObj);
                    PageObj.ControlList.Add(OutLetObj);
                }
                else if (Type == 999)
                {
                    // Type 999 adds a Label_ForStupid at its default position, with no text or
                    // address. Only columns 0 to 4 are parsed, and the X, Y and label read from
                    // them are not used.
                    Label_ForStupid TP1 = new Label_ForStupid();
                    //加入父控件
                    InPanel.Controls.Add(TP1);
                    PageObj.LabelList_Label_ForStupid.Add(TP1);
                    PageObj.ControlList.Add(TP1);
                }

                //Test Time with calendar object
                else if (Type == 1487)
                {
                    // Type 1487 is the only control here created disabled. It reads a second hex
                    // address from Column[10] into MyAdress2, so its row needs at least 11
                    // columns.
                    YearMonthDay YearMonthDayObj = new YearMonthDay();
                    YearMonthDayObj.Enabled = false;
                    YearMonthDayObj.Visible = false;

                    //設定座標和顯示文字
                    YearMonthDayObj.Left = X * Obj_X_Position + 20;
                    YearMonthDayObj.Top = Y * Obj_Y_Position + 50;
                    YearMonthDayObj.MyText = MyText;
                    YearMonthDayObj.PageNum = PageNum;
                    YearMonthDayObj.X = X;

                    //設定寫入相關值
                    YearMonthDayObj.MyAdress = Convert.ToInt32(Column[5], 16); // 年
                    YearMonthDayObj.MyAdress2 = Convert.ToInt32(Column[10], 16); // 月
                    YearMonthDayObj.AdressOffset = 0xE000;
                    YearMonthDayObj.DataLen = Convert.ToInt32(Column[6], 10);
                    YearMonthDayObj.Rate = Convert.ToInt32(Column[7], 10);
                    YearMonthDayObj.Min = Convert.ToInt32(Column[8], 10);
                    YearMonthDayObj.Max = Convert.ToInt32(Column[9], 10);

                    YearMonthDayObj.SetWorkModeShowOut(InJMC);

                    //加入回呼函數
                    YearMonthDayObj.WriteYearMonthDayEvent += new YearMonthDay.WriteYearMonthDayDelegate(this.YearMonthDayClickEventCallBack);

                    // Type is always 1487 inside this branch, so the ESS role alone decides
                    // whether the view button is hidden.
                    if (Type == 1487 && IsESS) YearMonthDayObj.DisViewButton();

                    //加入父控件
                    InPanel.Controls.Add(YearMonthDayObj);
                    //加入到頁面公用表格
                    PageObj.YearMonthDayList.Add(YearMonthDayObj);
                    PageObj.ControlList.Add(YearMonthDayObj);

                }
                //=============================產生WriteComboBox_Multiple 專用控件=============================
                else if (Type == 2011)
                {
                    // Type 2011 exists only in MS_III mode. A text cell containing "*" is passed
                    // whole to getMulitpleString and its value cell is not read; other non-empty
                    // cells become ordinary options with values.
                    if (MachineMode.ToString() == "MS_III")
                    {
                        WriteComboBox_Multiple Combo = new WriteComboBox_Multiple();
                        Combo.Enabled = true;
                        Combo.Visible = false;

                        //設定座標和顯示文字
                        Combo.Left = X * Obj_X_Position + 20;
                        Combo.Top = Y * Obj_Y_Position + 50;
                        Combo.MyText = MyText;
                        Combo.PageNum = PageNum;
                        Combo.X = X;

                        //設定寫入相關值
                        Combo.MyAdress = Convert.ToInt32(Column[5], 16);
                        Combo.AdressOffset = 0xE000;
                        Combo.DataLen = Convert.ToInt32(Column[6], 10);
                        Combo.Rate = Convert.ToInt32(Column[7], 10);
                        Combo.Min = Convert.ToInt32(Column[8], 10);
                        Combo.Max = Convert.ToInt32(Column[9], 10);

                        Combo.SetWorkModeShowOut(InJMC);

                        //加入回呼函數
                        Combo.MultiWriteSelectEvent += new WriteComboBox_Multiple.WriteComboBoxMultipleSelectDelegate(this.MulitWriteSelectEventCallBack);

                        for (int j = 10; j < Column.Length; j += 2)
                        {
                            if (Column[j].Contains("*"))
                            {
                                Combo.getMulitpleString(Column[j]);
                            }
                            else
                            {
                                //增加顯示的內容
                                if (Column[j].Length > 0)
                                {
                                    Combo.MyComboBox.Items.Add(Column[j]);
                                    Combo.ComboVal.Add(Convert.ToInt32(Column[j + 1]));
                                }
                            }
                        }
                        //Ares專用
                        if (Type == 2011)
                            Combo.DisViewButton();
                        // Index 0 must exist, so the row needs at least one ordinary option
                        // besides any "*" cells.
                        Combo.MyComboBox.SelectedIndex = 0;

                        //加入父控件
                        InPanel.Controls.Add(Combo);

                        //加入到頁面公用表格
                        PageObj.ComboMultiList.Add(Combo);
                        PageObj.ControlList.Add(Combo);
                    }
                }
                //=============================產生For Auto Restart Number 專用控件=============================
                else if (Type == 2100)
                {

                    // Type 2100 builds a WriteComboBox_plus_TextBox wired to
                    // WriteSelectEventCallBack and kept in ComboList_ForAutoRestart.
                    WriteComboBox_plus_TextBox Combo = new WriteComboBox_plus_TextBox();
                    Combo.Enabled = true;
                    Combo.Visible = false;

                    //設定座標和顯示文字
                    Combo.Left = X * Obj_X_Position + 20;
                    Combo.Top = Y * Obj_Y_Position + 50;
                    Combo.MyText = MyText;
                    Combo.PageNum = PageNum;
                    Combo.X = X;

                    //設定寫入相關值
                    Combo.MyAdress = Convert.ToInt32(Column[5], 16);
                    Combo.AdressOffset = 0xE000;
                    Combo.DataLen = Convert.ToInt32(Column[6], 10);
                    Combo.Rate = Convert.ToInt32(Column[7], 10);
                    Combo.Min = Convert.ToInt32(Column[8], 10);
                    Combo.Max = Convert.ToInt32(Column[9], 10);

                    Combo.SetWorkModeShowOut(InJMC);
                    Combo.WriteSelectEvent += new WriteComboBox_plus_TextBox.WriteComboBoxSelectDelegate(this.WriteSelectEventCallBack);

                    for (int j = 10; j < Column.Length; j += 2)
                    {
                        //增加顯示的內容
                        if (Column[j].Length > 0)
                        {
                            Combo.MyComboBox.Items.Add(Column[j]);
                            Combo.ComboVal.Add(Convert.ToInt32(Column[j + 1]));
                        }
                    }
                    // In the factory or ESS role, SetAllNumber receives the label text after the
                    // options are loaded and before the view button is hidden.
                    if (IsFactory || IsESS)
                    {
                        Combo.SetAllNumber(MyText);
                    }
                    if (Type == 2100)
                        Combo.DisViewButton();
                    Combo.MyComboBox.SelectedIndex = 0;

                    //加入父控件
                    InPanel.Controls.Add(Combo);

                    //加入到頁面公用表格
                    PageObj.ComboList_ForAutoRestart.Add(Combo);
                    PageObj.ControlList.Add(Combo);
                }

                //=============================產生輸入變壓器控件=============================
                else if (Type == 2222)
                {
                    // Type 2222 exists only in MS_III mode; in other modes the row is ignored. No
                    // callback is subscribed for this control.
                    if (MachineMode.ToString() == "MS_III")
                    {
                        WriteComboBox_Transformer Transformer_ComboBox = new WriteComboBox_Transformer();
                        Transformer_ComboBox.Enabled = true;
                        Transformer_ComboBox.Visible = false;

                        //設定座標和顯示文字
                        Transformer_ComboBox.Left = X * Obj_X_Position + 20;
                        Transformer_ComboBox.Top = Y * Obj_Y_Position + 50;
                        Transformer_ComboBox.MyText = MyText;
                        Transformer_ComboBox.PageNum = PageNum;
                        Transformer_ComboBox.X = X;

                        //設定寫入相關值
                        Transformer_ComboBox.MyAdress = Convert.ToInt32(Column[5], 16);
                        Transformer_ComboBox.AdressOffset = 0xE000;
                        Transformer_ComboBox.DataLen = Convert.ToInt32(Column[6], 10);
                        Transformer_ComboBox.Rate = Convert.ToInt32(Column[7], 10);
                        Transformer_ComboBox.Min = Convert.ToInt32(Column[8], 10);
                        Transformer_ComboBox.Max = Convert.ToInt32(Column[9], 10);

                        Transformer_ComboBox.SetWorkModeShowOut(InJMC);

                        //加入回呼函數, 輸入transformer的東東, 此時不使用.

                        for (int j = 10; j < Column.Length; j += 2)
                        {
                            // For address 0xE155 the pair at index 14 is skipped outright, whereas
                            // type 1 stores it as a bit number. Every other non-empty pair becomes
                            // an option.
                            if (Transformer_ComboBox.MyAdress == 0xE155 && j == 0x0E)
                            {
                                continue;

                            }
                            //增加顯示的內容
                            if (Column[j].Length > 0)
                            {
                                Transformer_ComboBox.MyComboBox.Items.Add(Column[j]);
                                Transformer_ComboBox.ComboVal.Add(Convert.ToInt32(Column[j + 1]));
                            }
                        }
                        //Ares專用
                        if (Type == 2222)
                            Transformer_ComboBox.DisViewButton();
                        Transformer_ComboBox.MyComboBox.SelectedIndex = 0;

                        //加入父控件
                        InPanel.Controls.Add(Transformer_ComboBox);
                        //加入到頁面公用表格
                        PageObj.ComboBoxTransformer_Object.Add(Transformer_ComboBox);
                        PageObj.ControlList.Add(Transformer_ComboBox);
                    }
                }

                //=============================產生For ARES控件=============================
                else if (Type == 5678)
                {
                    // Type 5678 exists only in ARES mode. It builds an ordinary WriteComboBox that
                    // joins ComboList, so the Find lookups in other branches can reach it.
                    if (MachineMode.ToString() == "ARES")
                    {
                        WriteComboBox Combo = new WriteComboBox();
                        Combo.Enabled = true;
                        Combo.Visible = false;

                        //設定座標和顯示文字
                        Combo.Left = X * Obj_X_Position + 20;
                        Combo.Top = Y * Obj_Y_Position + 50;
                        Combo.MyText = MyText;
                        Combo.PageNum = PageNum;
                        Combo.X = X;

                        //設定寫入相關值
                        Combo.MyAdress = Convert.ToInt32(Column[5], 16);
                        Combo.AdressOffset = 0xE000;
                        Combo.DataLen = Convert.ToInt32(Column[6], 10);
                        Combo.Rate = Convert.ToInt32(Column[7], 10);
                        Combo.Min = Convert.ToInt32(Column[8], 10);
                        Combo.Max = Convert.ToInt32(Column[9], 10);

                        Combo.SetWorkModeShowOut(InJMC);

                        //加入回呼函數
                        Combo.WriteClickEvent += new WriteComboBox.WriteComboBoxWriteClickDelegate(this.ComboWriteClickEventCallBack);

                        // Writes the label of each control this branch builds to the console.
                        Console.WriteLine(Combo.MyText);

                        for (int j = 10; j < Column.Length; j += 2)
                        {
                            // For address 0xE154 the pair at index 14 is stored as _0xE154_bit
                            // rather than becoming an option, and no handler is attached to it.
                            if (Combo.MyAdress == 0xE154 && j == 0x0E)
                            {
                                Combo._0xE154_bit = Convert.ToInt32(Column[j + 1]);
                            }
                            else
                            {
                                //增加顯示的內容
                                if (Column[j].Length > 0)
                                {
                                    Combo.MyComboBox.Items.Add(Column[j]);
                                    Combo.ComboVal.Add(Convert.ToInt32(Column[j + 1]));
                                }
                            }
                        }

                        //Ares專用
                        if (Type == 5678)
                            Combo.DisViewButton();
                        Combo.MyComboBox.SelectedIndex = 0;

                        //加入父控件
                        InPanel.Controls.Add(Combo);
                        //加入到頁面公用表格
                        PageObj.ComboList.Add(Combo);
                        PageObj.ControlList.Add(Combo);

                    }
                }

                //=============================產生ShowObj(用於顯示Outlet Relay Group 狀態)=================
                else if (Type == 5757)
                {

                    // Type 5757 builds a ShowObj that goes into the form-level TPage1Obj and into
                    // ControlList. It is not added to InPanel.Controls or to any type-specific
                    // PageObj list, and it gets no callback.
                    ShowObj Show = new ShowObj();
                    Show.Enabled = true;
                    Show.Visible = false;


                    //設定位置
                    Show.Left = X * Obj_X_Position + 20;
                    Show.Top = Y * Obj_Y_Position + 50;
                    Show.MyText = MyText;
                    Show.MyUnit = Column[3];
                    Show.PageNum = PageNum;
                    Show.X = X;

                    //設定寫入相關值
                    Show.MyAdress = Convert.ToInt32(Column[5], 16);
                    Show.AdressOffset = 0xE000;
                    Show.DataLen = Convert.ToInt32(Column[6], 10);
                    Show.Rate = Convert.ToInt32(Column[7], 10);
                    Show.Min = Convert.ToInt32(Column[8], 10);
                    Show.Max = Convert.ToInt32(Column[9], 10);
                    Show.SetWorkModeShowOut(InJMC);

                    // TPage1Obj is a field of the form rather than of PageObj, so ShowObj controls
                    // from every page built by this method collect in the same list.
                    TPage1Obj.Add(Show);

                    //加入到頁面公用表格
                    PageObj.ControlList.Add(Show);

                }


                //=============================產生WriteTextBox控件5978=============================
                else if (Type == 5978)
                {

                    // For type 5978, ISAreas is set first and is true only in ARES mode.
                    WriteTextBox5978 TextBox = new WriteTextBox5978();
                    if (MachineMode.ToString() == "ARES")
                        TextBox.ISAreas = true;
                    TextBox.Enabled = true;
                    TextBox.Visible = false;

                    //設定位置
                    TextBox.Left = X * Obj_X_Position + 20;
                    TextBox.Top = Y * Obj_Y_Position + 50;
                    TextBox.MyText = MyText;
                    // Name is set to the label, which lets the control be found by key in
                    // InPanel.Controls.
                    TextBox.Name = MyText;
                    TextBox.PageNum = PageNum;
                    TextBox.X = X;

                    //設定寫入相關值
                    TextBox.MyAdress = Convert.ToInt32(Column[5], 16);
                    TextBox.AdressOffset = 0xE000;
                    TextBox.DataLen = Convert.ToInt32(Column[6], 10);
                    TextBox.Rate = Convert.ToInt32(Column[7], 10);
                    TextBox.Min = Convert.ToInt32(Column[8], 10);
                    TextBox.Max = Convert.ToInt32(Column[9], 10);

                    // Like the other 5000-range controls, this box always has its view button
                    // hidden and has no write callback.
                    TextBox.SetWorkModeShowOut(InJMC);

                    //只讀旗標設定
                    //Ares専用
                    if (Type == 5978)
                        TextBox.DisViewButton();

                    //加入父控件
                    InPanel.Controls.Add(TextBox);

                    //加入到頁面公用表格
                    PageObj.WriteTextBox_5978.Add(TextBox);
                    PageObj.ControlList.Add(TextBox);
                }

                //=============================產生WriteCombo控件5959=============================
                else if (Type == 5959)
                {
                    WriteComboBox Combo = new WriteComboBox();
                    Combo.Enabled = true;
                    Combo.Visible = false;

                    //設定座標和顯示文字
                    Combo.Left = X * Obj_X_Position + 20;
                    Combo.Top = Y * Obj_Y_Position + 50;
                    Combo.MyText = MyText;
                    Combo.Name = MyText;
                    Combo.PageNum = PageNum;
                    Combo.X = X;

                    //設定寫入相關值
                    Combo.MyAdress = Convert.ToInt32(Column[5], 16);
                    // Type 5959 is a WriteComboBox with a fixed second address, 0xE002, next to
                    // the one from Column[5]. Its Name is also set to the label.
                    Combo.MyAdress2 = Convert.ToInt32("E002", 16);
                    Combo.AdressOffset = 0xE000;
                    Combo.DataLen = Convert.ToInt32(Column[6], 10);
                    Combo.Rate = Convert.ToInt32(Column[7], 10);
                    Combo.Min = Convert.ToInt32(Column[8], 10);
                    Combo.Max = Convert.ToInt32(Column[9], 10);

                    Combo.SetWorkModeShowOut(InJMC);

                    //加入回呼函數
                    Combo.WriteClickEvent += new WriteComboBox.WriteComboBoxWriteClickDelegate(this.ComboWriteClickEventCallBack);

                    for (int j = 10; j < Column.Length; j += 2)
                    {
                        //增加顯示的內容
                        if (Column[j].Length > 0)
                        {
                            Combo.MyComboBox.Items.Add(Column[j]);
                            Combo.ComboVal.Add(Convert.ToInt32(Column[j + 1]));
                        }
                    }

                    // With IsNXT set and in the agency role, the 0xE062 combo forwards its
                    // selection changes to InverterVoltageChange on both the 0xE044 and 0xE045
                    // combos. Both must already be in ComboList, so their rows must come earlier
                    // in the file.
                    if (Form4.IsNXT)
                    {
                        if (IsAgency)
                        {
                            if (Combo.MyAdress == 0xE062)
                            {
                                WriteComboBox Temp = PageObj.ComboList.Find((item) => { return item.MyAdress == 0xE044; });
                                Combo.SelectedIndexChanged_For_NXT_Event += Temp.InverterVoltageChange;
                                Temp = PageObj.ComboList.Find((item) => { return item.MyAdress == 0xE045; });
                                Combo.SelectedIndexChanged_For_NXT_Event += Temp.InverterVoltageChange;
                            }
                        }

                    }

                    //Ares専用
                    if (Type == 5959)
                        Combo.DisViewButton();
                    // The first option is selected after the NXT links are made, and the row needs
                    // at least one option.
                    Combo.MyComboBox.SelectedIndex = 0;

                    //加入父控件
                    InPanel.Controls.Add(Combo);

                    //加入到頁面公用表格
                    PageObj.ComboList.Add(Combo);
                    PageObj.ControlList.Add(Combo);
                }

                //=============================產生WriteCombo控件7788=============================
                else if (Type == 7788)
                {
                    WriteComboBox Combo = new WriteComboBox();
                    Combo.Enabled = true;
                    Combo.Visible = false;

                    //設定座標和顯示文字
                    Combo.Left = X * Obj_X_Position + 20;
                    Combo.Top = Y * Obj_Y_Position + 50;
                    Combo.MyText = MyText;
                    Combo.Name = MyText;
                    Combo.PageNum = PageNum;
                    Combo.X = X;

                    //設定寫入相關值
                    Combo.MyAdress = Convert.ToInt32(Column[5], 16);
                    // Type 7788 matches 5959 except that its fixed second address is 0xE15E and it
                    // has no NXT linking.
                    Combo.MyAdress2 = Convert.ToInt32("E15E", 16);
                    Combo.AdressOffset = 0xE000;
                    Combo.DataLen = Convert.ToInt32(Column[6], 10);
                    Combo.Rate = Convert.ToInt32(Column[7], 10);
                    Combo.Min = Convert.ToInt32(Column[8], 10);
                    Combo.Max = Convert.ToInt32(Column[9], 10);

                    Combo.SetWorkModeShowOut(InJMC);

                    //加入回呼函數
                    Combo.WriteClickEvent += new WriteComboBox.WriteComboBoxWriteClickDelegate(this.ComboWriteClickEventCallBack);

                    for (int j = 10; j < Column.Length; j += 2)
                    {
                        //增加顯示的內容
                        if (Column[j].Length > 0)
                        {
                            Combo.MyComboBox.Items.Add(Column[j]);
                            Combo.ComboVal.Add(Convert.ToInt32(Column[j + 1]));
                        }
                    }

                    //Ares専用
                    if (Type == 7788)
                        Combo.DisViewButton();
                    Combo.MyComboBox.SelectedIndex = 0;

                    //加入父控件
                    InPanel.Controls.Add(Combo);
                    //加入到頁面公用表格
                    PageObj.ComboList.Add(Combo);
                    PageObj.ControlList.Add(Combo);
                }

                //============================產生For G8 WriteCombo 控件(3個combo)7878=============================
                else if (Type == 7878)
                {
                    // Type 7878 builds a ForG8_WriteComboBox with three drop-downs filled from one
                    // row of pairs.
                    ForG8_WriteComboBox Combo = new ForG8_WriteComboBox();
                    Combo.Enabled = true;
                    Combo.Visible = false;

                    //設定座標和顯示文字
                    Combo.Left = X * Obj_X_Position + 20;
                    Combo.Top = Y * Obj_Y_Position + 50;
                    Combo.MyText = MyText;
                    Combo.Name = MyText;
                    Combo.PageNum = PageNum;
                    Combo.X = X;

                    //設定寫入相關值
                    Combo.MyAdress = Convert.ToInt32(Column[5], 16);
                    Combo.AdressOffset = 0xE000;
                    Combo.DataLen = Convert.ToInt32(Column[6], 10);
                    Combo.Rate = Convert.ToInt32(Column[7], 10);
                    Combo.Min = Convert.ToInt32(Column[8], 10);
                    Combo.Max = Convert.ToInt32(Column[9], 10);

                    Combo.SetWorkModeShowOut(InJMC);

                    for (int j = 10; j < Column.Length; j += 2)
                    {
                        //增加顯示的內容
                        if (Column[j].Length > 0)
                        {
                            // Pairs at j = 10 and 12 go to the first box. Every later pair goes to
                            // the third box, and also to the second when its text parsed as a
                            // number is 6 or less. Texts "4" and "8" both reach box 3, but only
                            // "4" reaches box 2, so texts after Column[13] must be numeric.
                            if (j >= 10 && j <= 13)
                            {
                                Combo.MyComboBox1.Items.Add(Column[j]);
                                Combo.ComboVal_1.Add(Convert.ToInt32(Column[j + 1]));
                            }
                            else
                            {
                                int Tnum = Convert.ToInt32(Column[j]);
                                Combo.MyComboBox3.Items.Add(Column[j]);
                                Combo.ComboVal_3.Add(Convert.ToInt32(Column[j + 1]));
                                if (Tnum <= 6)
                                {
                                    Combo.MyComboBox2.Items.Add(Column[j]);
                                    Combo.ComboVal_2.Add(Convert.ToInt32(Column[j + 1]));
                                }
                            }
                        }
                    }

                    //Ares専用
                    if (Type == 7878)
                        Combo.DisViewButton();

                    // All three boxes are set to index 0, so each needs an option. Box 2 needs at
                    // least one later pair whose number is 6 or less.
                    Combo.MyComboBox1.SelectedIndex = 0;
                    Combo.MyComboBox2.SelectedIndex = 0;
                    Combo.MyComboBox3.SelectedIndex = 0;



                    //加入父控件
                    InPanel.Controls.Add(Combo);

                    //加入到頁面公用表格
                    PageObj.ComboList_ForG8.Add(Combo);
                    PageObj.ControlList.Add(Combo);
                }

                else if (Type == 8591)
                {
                    // IS_MSIII_Or_ARES is static, so it is set before the constructor runs and is
                    // shared by every AutonomyObj. ARES mode sets it false; every other mode sets
                    // it true.
                    if (MachineMode.ToString() == "ARES")
                        AutonomyObj.IS_MSIII_Or_ARES = false;
                    else
                        AutonomyObj.IS_MSIII_Or_ARES = true;
                    AutonomyObj AutonomyObject = new AutonomyObj();
                    AutonomyObject.Enabled = true;
                    AutonomyObject.Visible = false;

                    //設定座標和顯示文字
                    AutonomyObject.Left = X * Obj_X_Position + 20;
                    AutonomyObject.Top = Y * Obj_Y_Position + 50;
                    AutonomyObject.MyText = MyText;
                    AutonomyObject.Name = MyText;
                    AutonomyObject.PageNum = PageNum;
                    AutonomyObject.X = X;

                    //設定寫入相關值
                    AutonomyObject.MyAdress = Convert.ToInt32(Column[5], 16);
                    AutonomyObject.AdressOffset = 0xE000;
                    // Type 8591 always uses this fixed description; Column[10] is not read for it.
                    AutonomyObject.Discript = "Please double click to set the battery P/N !";
                    AutonomyObject.DataLen = Convert.ToInt32(Column[6], 10);
                    AutonomyObject.Rate = Convert.ToInt32(Column[7], 10);
                    AutonomyObject.Min = Convert.ToInt32(Column[8], 10);
                    AutonomyObject.Max = Convert.ToInt32(Column[9], 10);

                    AutonomyObject.AutonomyObjSelectEvent += new AutonomyObj.AutonomyObjSelectDelegate(this.AutonomyObjSelectEventCallBack);
                    // Unlike most branches, the callback and, in the factory or ESS role,
                    // SetAllNumber come before SetWorkModeShowOut, which runs last.
                    if (IsFactory || IsESS)
                        AutonomyObject.SetAllNumber(MyText);
                    AutonomyObject.SetWorkModeShowOut(InJMC);

                    //加入父控件
                    InPanel.Controls.Add(AutonomyObject);

                    //加入到頁面公用表格
                    PageObj.Autonomy_Object.Add(AutonomyObject);
                    PageObj.ControlList.Add(AutonomyObject);
                }


                else if (Type == 8787)
                {

                    // Type 8787 builds a CVCF_WriteComboBox that splits its pairs between two
                    // drop-downs.
                    CVCF_WriteComboBox Combo = new CVCF_WriteComboBox();
                    Combo.Enabled = true;
                    Combo.Visible = false;

                    //設定座標和顯示文字
                    Combo.Left = X * Obj_X_Position + 20;
                    Combo.Top = Y * Obj_Y_Position + 50;
                    Combo.MyText = MyText;
                    Combo.Name = MyText;
                    Combo.PageNum = PageNum;
                    Combo.X = X;

                    //設定寫入相關值
                    Combo.MyAdress = Convert.ToInt32(Column[5], 16);//cvcf
                    Combo.MyAdress2 = Convert.ToInt32("E165", 16);//epo
                    Combo.AdressOffset = 0xE000;
                    Combo.DataLen = Convert.ToInt32(Column[6], 10);
                    Combo.Rate = Convert.ToInt32(Column[7], 10);
                    Combo.Min = Convert.ToInt32(Column[8], 10);
                    Combo.Max = Convert.ToInt32(Column[9], 10);

                    Combo.SetWorkModeShowOut(InJMC);

                    for (int j = 10; j < Column.Length; j += 2)
                    {
                        if (Column[j].Length > 0)
                        {
                            // Pairs at j = 10, 12, 14 and 16 go to the first box and later pairs
                            // to the second. spSetting can drop the pair at 14 (CVCF_Hide) or at
                            // 16 (EN50171_Hide). A dropped pair is skipped whole, so the remaining
                            // items and values stay aligned.
                            if (j >= 10 && j <= 17)
                            {
                                if (spSetting.CVCF_Hide && j == 0x0E)
                                {
                                    continue;
                                }

                                if (spSetting.EN50171_Hide && j == 0x10)
                                {
                                    continue;
                                }

                                Combo.MyComboBox1.Items.Add(Column[j]);
                                Combo.ComboVal_1.Add(Convert.ToInt32(Column[j + 1]));
                            }
                            else
                            {

                                Combo.MyComboBox2.Items.Add(Column[j]);
                                Combo.ComboVal_2.Add(Convert.ToInt32(Column[j + 1]));
                            }
                        }
                    }

                    //Ares專用
                    if (Type == 8787)
                        Combo.DisViewButton();

                    Combo.MyComboBox1.SelectedIndex = 0;
                    Combo.MyComboBox2.SelectedIndex = 0;
                    // The second box is filled and set to index 0 but starts hidden, and each box
                    // needs at least one option for its SelectedIndex call.
                    Combo.MyComboBox2.Visible = false;




                    //加入父控件
                    InPanel.Controls.Add(Combo);

                    //加入到頁面公用表格
                    PageObj.ComboList_CVCF.Add(Combo);
                    PageObj.ControlList.Add(Combo);
                }
                else if (Type == 57686)
                {
                    // Type 57686 repeats the type 0 text box without the userWriteTextBox
                    // registration, and it always hides both the view button and the unit.
                    WriteTextBox TextBox = new WriteTextBox();
                    TextBox.Enabled = true;
                    TextBox.Visible = false;

                    //設定位置
                    TextBox.Left = X * Obj_X_Position + 20;
                    TextBox.Top = Y * Obj_Y_Position + 50;
                    TextBox.MyText = MyText;
                    TextBox.MyUnit = Column[3];
                    TextBox.PageNum = PageNum;
                    TextBox.X = X;

                    //設定寫入相關值
                    TextBox.MyAdress = Convert.ToInt32(Column[5], 16);
                    TextBox.AdressOffset = 0xE000;
                    TextBox.DataLen = Convert.ToInt32(Column[6], 10);
                    TextBox.Rate = Convert.ToInt32(Column[7], 10);
                    TextBox.Min = Convert.ToInt32(Column[8], 10);
                    TextBox.Max = Convert.ToInt32(Column[9], 10);

                    TextBox.SetWorkModeShowOut(InJMC);
                    int WorkMode = InJMC.GetWord(TextBox.MyAdress);
                    // As with type 0, a word of 2 read at MyAdress from InJMC makes the box
                    // read-only, here in every role.
                    if (WorkMode == 2)
                        TextBox.ReadOnly = true;

                    //加入回呼函數
                    TextBox.WriteClickEvent += new WriteTextBox.WriteTextBoxWriteClickDelegate(this.WriteClickEventCallBack);
                    //Press Enter when view the date range is error and recover to Use Data aging
                    TextBox.InPutValueErrorEvent += new WriteTextBox.WriteTextBoxWriteClickDelegate(this.WriteValueErrorCallBack);
                    //加入說明字串
                    if (Column.Length > 10)
                    {
                        if (Column[10].Length > 0)
                        {
                            TextBox.Discript = Column[10];
                        }
                    }

                    //只讀旗標設定
                    if (Type == 57686)
                    {
                        TextBox.DisViewButton();
                        TextBox.Hide_Unit();
                    }

                    // In ARES mode, both "Battery Voltage" and "Output Current" labels trigger
                    // DisPlaySpecSituation.
                    if (MachineMode.ToString() == "ARES")
                    {
                        //Ares專用
                        if (TextBox.MyText == "Battery Voltage" || TextBox.MyText == "Output Current")
                            TextBox.DisPlaySpecSituation();
                    }

                    //加入父控件
                    InPanel.Controls.Add(TextBox);
                    //加入到頁面公用表格

                    PageObj.TextList.Add(TextBox);
                    // It joins the same TextList as type 0 boxes, so code iterating TextList
                    // treats both kinds alike.
                    PageObj.ControlList.Add(TextBox);
                }
            }
        }

    }
}
