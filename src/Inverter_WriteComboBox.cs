/*
 * Shows and edits one signed value as a sign choice and two digit choices, joined by the current
 * culture's decimal separator and backed by a Jbus memory buffer. ShowData reads the register at
 * (MyAdress - AdressOffset) * 2, narrows it to a 16-bit signed number and spreads its sign and
 * digits over the three combo boxes. DataInJbus rebuilds the number from the selected items,
 * checks its range, scales it by Rate and writes it into the buffer it is given. The Write button
 * only raises WriteClickEvent1. For address 0xE194 the allowed range comes from GetRange, and the
 * control's visibility also depends on the firmware version.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace UPS_Ssetting_Tool
{
   public delegate void E155_Bit8_EventDelegate(WriteComboBox Obj);
    public delegate void E155_Bit910_EventDelegate(WriteComboBox Obj);
  public partial  class Inverter_WriteComboBox : FatherObj
    {
  


      
        /// <summary>
        /// Holds the buffer last passed to ShowData; GetRange reads it on the ASP firmware path, so
        /// ShowData must run before a range is asked for.
        /// </summary>
        byte[] JbusMem;
      public event Inverter_WriteComboBoxWriteClickDelegate WriteClickEvent1;
      /// <summary>
      /// Reads a limit table indexed from address 0xE0C0, guarded to the first 320 entries, and
      /// turns the raw entry into a user value by dividing by the magnitude of Rate, so a negative
      /// Rate still gives a limit with the same sign as the entry.
      /// </summary>
      public void SetMex(int[] Mem)
      {
          if (MyAdress - 0xE0C0 < 320)
              Max = (double)Mem[MyAdress - 0xE0C0] / (double)Math.Abs(Rate);
      }

      public void SetMin(int[] Mem)
      {
          if (MyAdress - 0xE0C0 < 320)
              Min = (double)Mem[MyAdress - 0xE0C0] / (double)Math.Abs(Rate);
      }
      public List<int> ComboVal_1 = new List<int>();
      public List<int> ComboVal_2 = new List<int>();
      public List<int> ComboVal_3 = new List<int>();
      ToolTip ToolTip = new ToolTip();
        public Inverter_WriteComboBox()
        {
            
            InitializeComponent();
             
            DisableMouseWheel();
            double Num = 0.5;
            if(Num.ToString().Substring(1, 1) == ",")
            {
                label1.Text = ",";
            }
            else if(Num.ToString().Substring(1, 1) == ".")
            {
                label1.Text = "●";
            }
        }
        public void ResetValue()
        {
            // Sets all three boxes to their first item.
            comboBox1.SelectedIndex = 0;
            comboBox2.SelectedIndex = 0;
            comboBox3.SelectedIndex = 0;

        }
        public void DisViewButton()
        {
            button8.Visible = false;
        }
        public void ShowData(byte[] jbusMem)
        {

            // Example: a stored word 0xFFDD becomes -35 after the short cast, so comboBox1 gets
            // index 1, comboBox2 index 3 and comboBox3 index 5; a stored 7 gives indexes 0, 0 and
            // 7.
            long Get_Num = 0;
            int AdrBase = (MyAdress - AdressOffset) * 2;
            JbusMem = jbusMem;
            if (DataLen == 2)
            {
                Get_Num = Privinix.JbusTool.Jbus_GetDoubleWord(jbusMem, AdrBase);
            }
            else
            {
                Get_Num = Privinix.JbusTool.Jbus_GetWord(jbusMem, AdrBase);
            }

            // Keeps only the low 16 bits and reads them as signed, so for a double word the upper
            // half is dropped and values from 0x8000 up show as negative.
            short get = (short)Get_Num;



            Get_Num = get;

            if (Get_Num < 0)
            {
                // The string of a negative number starts with '-', so its digits begin at index 1
                // instead of 0.
                if (Get_Num <= -10)
                {
                    int Num3 = Convert.ToInt32(Get_Num.ToString().Substring(1, 1));
                    int Num4 = Convert.ToInt32(Get_Num.ToString().Substring(2, 1));
                    comboBox1.SelectedIndex = 1;
                    comboBox2.SelectedIndex = Num3;
                    comboBox3.SelectedIndex = Num4;
                }
                else
                {
                    int Num4 = Convert.ToInt32(Get_Num.ToString().Substring(1, 1));
                    comboBox1.SelectedIndex = 1;
                    comboBox2.SelectedIndex = 0;
                    comboBox3.SelectedIndex = Num4;
                }
            }
            else
            {
                if (Get_Num == 0)
                {
                    comboBox1.SelectedIndex = 0;
                    comboBox2.SelectedIndex = 0;
                    comboBox3.SelectedIndex = 0;
                }
                else
                {
                    if (Get_Num >= 10)
                    {
                        int Num3 = Convert.ToInt32(Get_Num.ToString().Substring(0, 1));
                        int Num4 = Convert.ToInt32(Get_Num.ToString().Substring(1, 1));
                        comboBox1.SelectedIndex = 0;
                        comboBox2.SelectedIndex = Num3;
                        comboBox3.SelectedIndex = Num4;
                    }
                    else
                    {
                        int Num4 = Convert.ToInt32(Get_Num.ToString().Substring(0, 1));
                        comboBox1.SelectedIndex = 0;
                        comboBox2.SelectedIndex = 0;
                        comboBox3.SelectedIndex = Num4;
                    }
                }
            }
        }

        public override string MyText { get { return label2.Text; } set { label2.Text = value; } }

        public ComboBox MyComboBox1 { get { return (comboBox1); } set { comboBox1 = value; } }
        public ComboBox MyComboBox2 { get { return (comboBox2); } set { comboBox2 = value; } }
        public ComboBox MyComboBox3 { get { return (comboBox3); } set { comboBox3 = value; } }

        private void WriteComboBox_Load(object sender, EventArgs e)
        {

        }
        public void SetShowOut(byte[] Mem)
        {
        
            int ShOffset = 0;
            int ShBit = 0;

            bool[] Result = new bool[16];



            // Locates the visibility flag: each 16-bit word covers 16 addresses. Example: 0xE194
            // gives (0xE19 - 0xE02) + 32 = 55, read at byte 55 * 2 + 0x2000 = 0x206E, bit 4.
            ShOffset = ((MyAdress) >> 4) - 0xE02 + 32;
            ShBit = (MyAdress) & 0x0F;

            Privinix.JbusTool.Jbus_WordToBool(Mem, ShOffset * 2 + 0x2000, ref Result);
            ShoOut = Result[ShBit] & WorkModeShowOut;
            // Address 0xE194 stays hidden unless the firmware version names MSC or ASP, whatever
            // the flag bit says.
            if (MyAdress == 0xE194)
                if (!(Form4.FirmWare_Version.Contains("MSC")|| Form4.FirmWare_Version.Contains("ASP")))
                    ShoOut = false;
        }
        /// <summary>
        /// Same word lookup as SetShowOut, but ShoOut is taken from WorkModeShowOut alone.
        /// </summary>
        public void SetShowOutForFake(byte[] Mem)
        {

            int ShOffset = 0;
            int ShBit = 0;

            bool[] Result = new bool[16];



            ShOffset = ((MyAdress) >> 4) - 0xE02 + 32;
            ShBit = (MyAdress) & 0x0F;

            Privinix.JbusTool.Jbus_WordToBool(Mem, ShOffset * 2 + 0x2000, ref Result);
            ShoOut = WorkModeShowOut;
        }
        private void label78_Click(object sender, EventArgs e)
        {

        }

        private void comboBox3_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
        public override bool DataInJbus(byte[] JbusMem)
        {
            int base_add = (MyAdress - AdressOffset) * 2;
             double Num = 0;
            short NExt = 0;
            String NumStr = String.Empty;
            try
            {
                double   Num1 = 0.5;
                if (Num1.ToString().Substring(1, 1) == ",")
                {
                    NumStr = comboBox1.SelectedItem.ToString() + comboBox2.SelectedItem.ToString() + "," + comboBox3.SelectedItem.ToString();
                }
                else if (Num1.ToString().Substring(1, 1) == ".")
                {
                    NumStr = comboBox1.SelectedItem.ToString() + comboBox2.SelectedItem.ToString() + "." + comboBox3.SelectedItem.ToString();
                }

                Num = Convert.ToDouble(NumStr);

            }
            catch
            {
                MessageBox.Show("Wrong Value!");
                return false;
            }
            // Only 0xE194 uses the computed range; every other address is limited to -6 through 6
            // inclusive.
            if(!(MyAdress == 0xE194)) 
            { 
            if (Num > 6 || Num < -6)
            {
                MessageBox.Show(MyText + "\nInput value out of range!\nBetween6.0~~-6.0");
                return false;
                }
            }
            else
            {
                // Max and Min start at the opposite extremes so GetRange fully replaces them
                // before the check.
                float Max = float.MinValue, Min = float.MaxValue;
                GetRange(ref Max,ref Min);
                if((float)Num<Min || (float)Num>Max)
                {
                    MessageBox.Show(string.Format("{0}\nInput value out of range!\nBetween : {1} ~ {2}", MyText, Min, Max));
                    return false;
                }
            }
            if (DataLen == 2)
            {
                float num = 0;
                num = System.Convert.ToSingle(Num) * Rate;
                Privinix.JbusTool.Jbus_SetDoubleWord(JbusMem, base_add, (long)num);
            }
            else if (Rate < 0)
            {
                float num = 0;
                num = System.Convert.ToSingle(Num) * Math.Abs(Rate);
                NExt = System.Convert.ToInt16(num);
                byte[] NToC = System.BitConverter.GetBytes(NExt);
                int Set_Num = (NToC[1] * 256) + NToC[0];
                Privinix.JbusTool.Jbus_SetWord(JbusMem, base_add, Set_Num);
            }
            else
            {
                // The cast to int truncates toward zero after scaling.
                float num = 0;
                num = System.Convert.ToSingle(Num) * Rate;
                Privinix.JbusTool.Jbus_SetWord(JbusMem, base_add, (int)num);
            }

            return true;
        }

        private void button8_Click(object sender, EventArgs e)
        {
            // Hands this control to the WriteClickEvent1 subscribers; this handler writes nothing
            // itself.
            WriteClickEvent1(this);
        }
        public void SelectIndex_ComboBox_For_Default(int _index)
        {
            // Uses one index for all three boxes, so it must be valid in each of them.
            comboBox1.SelectedIndex = _index;
            comboBox2.SelectedIndex = _index; 
            comboBox3.SelectedIndex = _index;
        }
        public string GetValue()
        {
            String it = string.Empty;
            double Num = 0.5;
            if(Num.ToString().Substring(1, 1) == ",")
            {
                 // Builds a tab-separated line of label, sign item and the two digit items with
                 // the separator between them; the else branch falls back to a dot.
                 it = label2.Text + "\t" + comboBox1.Items[comboBox1.SelectedIndex]?.ToString() + "\t"
                     + comboBox2.Items[comboBox2.SelectedIndex]?.ToString() + " , " + comboBox3.Items[comboBox3.SelectedIndex]?.ToString();
            }
            else if(Num.ToString().Substring(1, 1) == ".")
            {
                it = label2.Text + "\t" + comboBox1.Items[comboBox1.SelectedIndex]?.ToString() + "\t"
                     + comboBox2.Items[comboBox2.SelectedIndex]?.ToString() + " . " + comboBox3.Items[comboBox3.SelectedIndex]?.ToString();
            }
            else
            {
                it = label2.Text + "\t" + comboBox1.Items[comboBox1.SelectedIndex]?.ToString() + "\t"
                     + comboBox2.Items[comboBox2.SelectedIndex]?.ToString() + " . " + comboBox3.Items[comboBox3.SelectedIndex]?.ToString();
            }
            

            return it;
        }

        private void comboBox1_DrawItem(object sender, DrawItemEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            if (comboBox != null)
            {
                e.DrawBackground();
                if (e.Index >= 0)
                {
                    StringFormat strFmt = new StringFormat();
                    //設定文字於控制項垂直置中
                    strFmt.LineAlignment = StringAlignment.Center;
                    //設定文字於控制項置中
                    strFmt.Alignment = StringAlignment.Center;
                    // The SolidBrush is kept in foreColorBrush so that only this brush is
                    // disposed, and not the shared system brush that textBrush switches to for a
                    // selected item.
                    Brush textBrush = new SolidBrush(comboBox.ForeColor);
                    Brush foreColorBrush = textBrush;
                    if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                        textBrush = SystemBrushes.HighlightText;
                    e.Graphics.DrawString(comboBox.Items[e.Index].ToString(), comboBox.Font, textBrush, e.Bounds, strFmt);
                    foreColorBrush.Dispose();
                    strFmt.Dispose();
                }
            }
        }
        private void label1_DoubleClick(object sender, EventArgs e)
        {

        }
        private void comboBox3_MouseEnter(object sender, EventArgs e)
        {
            ShowTooltip((ComboBox)sender);
        }


        private void comboBox2_MouseEnter(object sender, EventArgs e)
        {
            ShowTooltip((ComboBox)sender);
        }
        /// <summary>
        /// Only 0xE194 gets tooltip text; other addresses get an empty tooltip.
        /// </summary>
        void ShowTooltip(ComboBox sender)
        {
            string s = string.Empty;
            if (MyAdress == 0xE194)
            {
                float Max = float.MinValue, Min = float.MaxValue;
                GetRange(ref Max, ref Min);
                s = string.Format("Floating charging voltage configurable range {0}V~{1}V", Min, Max);
            }
            ToolTip.SetToolTip(sender, s);
        }
        /// <summary>
        /// Range is (13.2 - CS) to (14 - CS), multiplied by LMI and rounded to one decimal.
        /// Example: CS 0.5 and LMI 2 give 25.4 to 27.0. On ASP firmware LMI is the raw register
        /// word from JbusMem; otherwise it is the value shown by the control at 0xE149.
        /// </summary>
        void GetRange(ref float max,ref float min)
        {
            float LMI;
            if (Form4.FirmWare_Version.Contains("ASP"))
                LMI = Privinix.JbusTool.Jbus_GetWord(JbusMem, (0xE149 - AdressOffset)*2);
            else
                LMI = GetControlValueByAddress(0xE149);

            float CS = GetControlValueByAddress(0xE193);
            min = (float)Math.Round((13.2 - CS) * LMI,1);
            max = (float)Math.Round((14 - CS) * LMI,1);
        }
        /// <summary>
        /// Takes the first control in the battery status list with this address and parses its
        /// shown text with the current culture; a missing control, a control of another type or
        /// unparsable text all yield 0.
        /// </summary>
        float GetControlValueByAddress(int address)
        {
            FatherObj fatherObj = Form1.BatteryStatus.ControlList.Find(x => x.MyAdress == address);
            if (fatherObj != null)
            {
                string s = string.Empty;
                var WriteTextBox = fatherObj as WriteTextBox;
                if (WriteTextBox != null)
                    s = WriteTextBox.Value();
                else
                {
                    var comboBox = fatherObj as WriteComboBox;
                    if (comboBox != null) s = comboBox.Value();
                }
                float result;
                if (float.TryParse(s, out result))
                    return result;
            }
            return 0;
        }
    }
}
