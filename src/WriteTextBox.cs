/*
 * Presents one numeric setting as a row of caption, text box, unit label and Write button, tied to
 * a single register address held in MyAdress. ShowData decodes that register from a byte buffer,
 * divides it by Rate and shows it with as many decimals as Rate implies. DataInJbus parses the
 * text, checks it against Max, Min and per-address rules, then encodes it back into the same
 * buffer. SetMex and SetMin load those bounds from an integer table, so they must run before
 * DataInJbus for the range check to mean anything. SetShowOut sets ShoOut from a bit table in the
 * buffer combined with static flags on Form1 and Form4. Two static fields carry values between
 * instances: VA_pro from address 0xE144 caps 0xE145, and Nomal_Battery_Life holds the 0xE1AB
 * entry.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;

namespace UPS_Ssetting_Tool
{
    /// <summary>
    /// 提供文字方塊輸入型態的介面
    /// </summary>
    public partial class WriteTextBox : FatherObj
    {
        /// <summary>
        /// One tooltip window per instance, shown by the mouse-move handler and hidden on mouse
        /// leave.
        /// </summary>
        TipBox TipForm = new TipBox();
        /// <summary>
        /// Static, so one value is shared by every instance; it is set from the 0xE1AB box on Write
        /// click or on leaving the box, and kept unchanged when the text does not parse.
        /// </summary>
        public static int Nomal_Battery_Life = 0;        
        /// <summary>
        /// Static value written by the 0xE144 instance in DataInJbus and read by the 0xE145
        /// instance, so 0xE144 has to be processed first in a pass for the cap to use the new
        /// value.
        /// </summary>
        public static double VA_pro = 0;

        public WriteTextBox()
        {
            InitializeComponent();
        }

        #region Function

        /// <summary>
        /// 傳入JBUS NETWORK的MEMORY設定此物件的數值上限
        /// </summary>
        public void SetMex(Int32[] Mem)
        {
            // The table index is the address minus 0xE0C0, and only addresses under 0xE0C0 + 0x140
            // are looked up. Example: MyAdress 0xE144 reads Mem[132]; with 2400 there and Rate 10
            // or -10, Max becomes 240. Rate's sign is dropped so signed registers get a positive
            // divisor.
            if ((MyAdress - 0xE0C0) < 0x140)
            {
                // 0xE187 ignores the table and gets a fixed ceiling of 120.
                if (MyAdress == 0xE187)
                    Max = 120;
                else
                Max = (double)Mem[MyAdress - 0xE0C0] / System.Math.Abs(Rate);
            }
        }

        /// <summary>
        /// 傳入JBUS NETWORK的MEMORY設定此物件的數值下限
        /// </summary>
        public void SetMin(Int32[] Mem)
        {
            // Same indexing and Rate scaling as SetMex, without the 0xE187 special case.
            if ((MyAdress - 0xE0C0) < 0x140)
                Min = (double)Mem[MyAdress - 0xE0C0] / System.Math.Abs(Rate);
        }
        private bool _ReadOnly = false;
        /// <summary>
        /// 提供ReadOnly屬性，便於測試與開發
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return _ReadOnly;
            }
            set
            {
                // Hides Write and disables the box together; ShowData reads _ReadOnly when it
                // re-enables the 0xE144/0xE145 box, so the flag holds across refreshes there.
                _ReadOnly = value;
                button3.Visible = !_ReadOnly;
                textBox37.Enabled = !_ReadOnly;
            }
        }

        /// <summary>
        /// 隱藏Write Button
        /// </summary>
        public void DisViewButton()
        {
            // Only the button is hidden; the box stays editable and DataInJbus still works.
            button3.Visible = false;
        }

        /// <summary>
        /// 移除文字方塊
        /// </summary>
        public void DisPlaySpecSituation()
        {
            // The Write button keeps its visibility; only the box and both labels are hidden.
            textBox37.Visible = false;
            label1.Visible = false;
            label2.Visible = false;
        }


        /// <summary>
        /// 隱藏文字單位
        /// </summary>
        public void Hide_Unit()
        {
            label1.Visible = false;
        }

        /// <summary>
        /// 判定輸出位置
        /// </summary>
        /// <param name="Mem"></param>
        public void SetShowOut(byte[] Mem)
        {
            int i = 0;
            int j = 0;


            // Receives the 16 bits of one word; j picks the bit for this address.
            bool[] JbusBoll = new bool[16];

            // R02 working mode extension for ARESB
            if (MyAdress >= 0xE310)   
            {
                //DateTable寫入PLC位置來判斷 =》 寫了後跟PLC KEY值比對
                i = (MyAdress >> 4) - 0xE31 + 64;
                // Addresses from 0xE310 map to words counted from 64: i is the address's upper
                // part minus 0xE31 plus 64, j its low four bits. Example: 0xE315 gives i = 64, j =
                // 5, and the word at byte 64*2+8192 = 8320.
                j = MyAdress & 0x0f;

                Privinix.JbusTool.Jbus_WordToBool(Mem, i * 2 + 8192, ref JbusBoll);
                // The bit alone is not enough; WorkModeShowOut must also be true.
                ShoOut = JbusBoll[j] && WorkModeShowOut;
            }
            else
            {
                // Lower addresses map to words counted from 32. Example: 0xE183 gives i = 0xE18 -
                // 0xE02 + 32 = 54, j = 3, and the word at byte 54*2+8192 = 8300.
                i = (MyAdress >> 4) - 0xE02 + 32;
                j = MyAdress & 0x0f;

                Privinix.JbusTool.Jbus_WordToBool(Mem, i * 2 + 8192, ref JbusBoll);
                ShoOut = JbusBoll[j] && WorkModeShowOut;

                // The branches below form one else-if chain, so 0xE181 and 0xE187 skip the non-ESS
                // hide list; they stay shown only when Form1.IsAgencyJP is true and Form4.Identity
                // is not EndUser, and then only if their bit was set.
                if (( (MyAdress == 0xE181)) || (MyAdress == 0xE187))
                {
                    // R02 for ARESB 2009-10-13
                    if (Form1.IsAgencyJP)
                    {
                        if (Form4.Identity == Form4.identity.EndUser )
                            ShoOut = false;
                    }
                    else
                        ShoOut = false;
                }
                else if ((Form1.Machine_Type == "ARES") && (MyAdress == 0xE171) && (!Form1.IsESS))// ARES ESS (electricity saving system)
                    ShoOut = false;
                else if ((MyAdress == 0xE156) && (Form1.IsESS))
                    ShoOut = false;
                else if (ShoOut && !Form1.IsESS)
                {
                    //for Ups setting tool
                    if ((MyAdress == 0xE14A) || (MyAdress == 0xE14B) || (MyAdress == 0xE14C) || (MyAdress == 0xE14D) || (MyAdress == 0xE19F))
                        ShoOut = false;

                    // Hidden unless Form1.IsAgency; this and the checks around it only run when
                    // the bit had already shown the row and IsESS is false.
                    if ((MyAdress == 0xE1CC) || (MyAdress == 0xE1CF) || (MyAdress == 0xE1D1))
                        if (!Form1.IsAgency)
                            ShoOut = false; 

                    if (MyAdress == 0xE1AB)
                        ShoOut = false;

                    if (MyAdress == 0xE171)
                        ShoOut = false;// R02 for ARESB 2009-10-13
                }

	            // Runs after the chain whatever it decided: for 0xE184 and 0xE185 the caption is
	            // widened to 345, the box narrowed to 48 and moved to 352, the unit moved to 408,
	            // and the row is hidden unless Form1.IsProtectbattery is set.
	            if ((MyAdress == 0xE184) || (MyAdress == 0xE185))
		        {
			        label2.Width = 345;
			        textBox37.Width = 48;
			        textBox37.Location = new System.Drawing.Point(352, textBox37.Location.Y);
			        label1.Location = new System.Drawing.Point(408, label1.Location.Y);
			
			
			        if (!Form1.IsProtectbattery)
			        {
				        ShoOut = false;
			        }
	            }

                // With Form4.IsNXT the 0xE144 and 0xE145 rows are hidden whatever the bit says.
                if (Form4.IsNXT)
                {
                    if (MyAdress == 0xE144 || MyAdress == 0xE145)
                        ShoOut = false;
                }
            }
        }

        /// <summary>
        /// (For fake parallel new machine!!)傳入JBUS NETWORK判斷是否輸入到記憶體中
        /// </summary>
        public void SetShowOutForFake(byte[] Mem)
        {
            int i = 0;
            int j = 0;

            bool[] JbusBoll = new bool[16];

            // R02 working mode extension for ARESB
            if (MyAdress >= 0xE310)
            {
                //DateTable寫入PLC位置來判斷 =》 寫了後跟PLC KEY值比對
                i = (MyAdress >> 4) - 0xE31 + 64;
                j = MyAdress & 0x0f;

                Privinix.JbusTool.Jbus_WordToBool(Mem, i * 2 + 8192, ref JbusBoll);
                // Visibility here follows WorkModeShowOut alone; the bit read just above does not
                // change ShoOut, and none of the per-address rules of SetShowOut apply.
                ShoOut = WorkModeShowOut;
            }
            else
            {
                i = (MyAdress >> 4) - 0xE02 + 32;
                j = MyAdress & 0x0f;

                Privinix.JbusTool.Jbus_WordToBool(Mem, i * 2 + 8192, ref JbusBoll);
                ShoOut = WorkModeShowOut;
            }
        }
        /// <summary>
        /// 傳入JBUS NETWORK的MEMORY顯示於此物件
        /// </summary>
        public void ShowData(byte[] JbusMem)
        {
            Double Value = 0;
            // Registers are two bytes wide, so the byte offset is twice the distance from
            // AdressOffset; a register 5 above AdressOffset starts at byte 10.
            Int32 JbusAdress = (MyAdress - AdressOffset) * 2;

            if (DataLen == 2)
            {
                // DataLen 2 means a double word; any other length reads one word.
                Value = Privinix.JbusTool.Jbus_GetDoubleWord(JbusMem, JbusAdress);
                // 0xE187 is divided by 24*30*100 = 72000, so a raw 360000 shows as 5 before Rate
                // is applied.
                if (MyAdress == 0xE187)
                    Value = Value / 24 / 30 / 100;
            }
            else
            {
                Value = Privinix.JbusTool.Jbus_GetWord(JbusMem, JbusAdress);
            }
            // A negative Rate marks a signed 16-bit register: the word is read again, replacing
            // any double-word value, and cast to Int16, so raw 65535 becomes -1 and, with Rate
            // -10, shows -0.1.
            if (Rate < 0)
            {
                //value is a 16-bit integer which accessed as unsigned and has to be reinterpreted as signed
                Value = Privinix.JbusTool.Jbus_GetWord(JbusMem, JbusAdress);
                Int16 HH = (Int16)Value;
                Value = HH;
                Value = Value / System.Math.Abs(Rate);
            }
            else
            {
                Value = Value / Rate;
            }

            // Decimal places follow |Rate|: 1 gives none, 10 one, 100 two, while 1000 matches only
            // a positive Rate. Any other Rate leaves the previous text in the box.
            if (System.Math.Abs(Rate) == 1)
            {
                textBox37.Text = string.Format("{0:0}", Value);
            }
            else if (System.Math.Abs(Rate) == 10)
            {
                textBox37.Text = string.Format("{0:0.0}", Value);
            }
            else if (System.Math.Abs(Rate) == 100)
            {
                textBox37.Text = string.Format("{0:0.00}", Value);
            }
            else if (Rate == 1000)
            {
                textBox37.Text = string.Format("{0:0.000}", Value);
            }

            // The box for 0xE144 and 0xE145 is locked while bit 4 of the word at 0xE155 is set;
            // otherwise it returns to the ReadOnly setting.
            if ((MyAdress == 0xE144) || (MyAdress == 0xE145))
            {
                Int32 CheckJbusAdress = (0xE155 - AdressOffset) * 2;
                bool[] ICJbusBoll = new bool[16];

                Privinix.JbusTool.Jbus_WordToBool(JbusMem, CheckJbusAdress, ref ICJbusBoll);

                if (ICJbusBoll[4] == true)
                    textBox37.Enabled = false;
                else
                    textBox37.Enabled = !_ReadOnly;

            }
            // The unit text for 0xE183 lists what the input checks accept: 0 or 3 to 100.
            if (MyAdress == 0xE183)
            {
                label1.Text = "%.(0 , 3~100%)";
            }

        }

        /// <summary>
        /// 將此物件數入到Jbus Mem中
        /// </summary>
        public override bool DataInJbus(byte[] JbusMem)
        {
            // Same byte offset as ShowData.
            int JbusAdress = (MyAdress - AdressOffset) * 2;
            double NewValue = 0;
            Int16 Word;
            try
            {
                NewValue = System.Convert.ToDouble(textBox37.Text);
		        if (MyAdress == 0xE144 ) 
		        {
			        // Stored before the range check, so a rejected 0xE144 entry still becomes the
			        // cap for 0xE145.
			        VA_pro = NewValue;
		        }
            }
            catch
            {
                textBox37.Focus();
                textBox37.SelectAll();
                MessageBox.Show("Wrong Value!");
                return false;
            }
           

            // Both bounds are inclusive: with Min 0 and Max 240, 240 passes and 240.1 fails.
            // InPutValueErrorEvent is raised before the box is focused and the message shown.
            if (NewValue > Max || NewValue < Min)
            {
                /// 當數入超出範圍時
                InPutValueErrorEvent(this);
                textBox37.Focus();
                textBox37.SelectAll();
                ///顯示錯誤訊息
                if (MyAdress == 0xE183)
                {
                    MessageBox.Show(MyText + ".\nInput value out of range!\nBetween" + 3 + "~~" + 100 + ", or zero.");
                }
                else
                {
                    MessageBox.Show(MyText + ".\nInput value out of range!\nBetween: " + Min.ToString() + "~" + Max.ToString());
                }
                return false;
            }
            else
            {
                // 0xE183 also rejects 1 and 2 inside the range, leaving 0 or 3 and up.
                if (MyAdress == 0xE183)
                {
                    if (NewValue == 1||NewValue==2 )
                    {
                        InPutValueErrorEvent(this);
                        textBox37.Focus();
                        textBox37.SelectAll();
                        MessageBox.Show(MyText + ".\nInput value out of range!\nBetween" + 3 + "~~" + 100 + ", or zero.");
                        return false;
                    }
                    
                }
            }

            if (DataLen == 2)
            {
                float dValue = 0;
                // Parsed again as float and scaled by Rate; the (long) cast below truncates. For
                // 0xE187 the 72000 factor inverts the division in ShowData: 5 with Rate 1 stores
                // 360000.
                dValue = System.Convert.ToSingle(textBox37.Text) * Rate;
                if (MyAdress == 0xE187)
                    dValue = dValue * 24 * 30 * 100;
                Privinix.JbusTool.Jbus_SetDoubleWord(JbusMem, JbusAdress, (long)(dValue));

            }
            else
            {
                //value is an 16-bit integer locked to a range and has to be reinterpreted as signed
                if (Rate < 0)
                {
                    float dValue = 0;
                    // The entry times |Rate| becomes an Int16; Convert.ToInt16 rounds to the
                    // nearest whole number and throws OverflowException outside -32768..32767.
                    dValue = System.Convert.ToSingle(textBox37.Text) * System.Math.Abs(Rate);

                    Word = System.Convert.ToInt16(dValue);


                    byte[] arrWord = BitConverter.GetBytes(Word);
                    // Rebuilds the two's-complement pattern as an unsigned 0..65535 value from the
                    // little-endian bytes: -0.5 with Rate -10 gives -5, bytes 0xFB and 0xFF, and
                    // writes 65531.
                    Int32 ToJBus = arrWord[1] * 256 + arrWord[0];

                    Privinix.JbusTool.Jbus_SetWord(JbusMem, JbusAdress, ToJBus);
                }
                else
                {
                    float dValue = 0;
                    decimal aValue;
                    aValue = 0;
                    // These registers (0xE150 is not among them) are scaled in decimal, so the
                    // product of the typed digits and Rate stays exact before the (int) cast
                    // truncates, where a float product could land just below the whole number.
                    if ((MyAdress == 0xE14A) || (MyAdress == 0xE14B) || (MyAdress == 0xE14C) || (MyAdress == 0xE14D) || (MyAdress == 0xE14E) || (MyAdress == 0xE14F )
		                || (MyAdress == 0xE151 ))
                    {
                        aValue = Convert.ToDecimal(textBox37.Text) * Convert.ToDecimal(Rate);

                        // The word is written before the ordering checks, so a rejected value
                        // stays in the buffer after false is returned.
                        Privinix.JbusTool.Jbus_SetWord(JbusMem, JbusAdress, (int)aValue);
                       
                        if ((MyAdress == 0xE14B))
                        {
                            Double d1;
                            Double d2;

                            // Compares the raw stored words: 0xE14B must be at least 0xE14A.
                            d1 = Privinix.JbusTool.Jbus_GetWord(JbusMem, ((0xE14B - AdressOffset) * 2));
                            d2 = Privinix.JbusTool.Jbus_GetWord(JbusMem, ((0xE14A - AdressOffset) * 2));

                            if (d1 < d2)
                            {
                                MessageBox.Show("1. The Voltage of Battery CUT MUST lower than the Voltage of Battery LOW.\n2. It is possible to set same Voltage 'form' and 'to'.");
                                return false;
                            }

                        }
                        else if ((MyAdress == 0xE14C))
                        {
                            // 0xE14C must be strictly above 0xE14A.
                            Double d1 = Privinix.JbusTool.Jbus_GetWord(JbusMem, ((0xE14C - AdressOffset) * 2));
                            Double d2 = Privinix.JbusTool.Jbus_GetWord(JbusMem, ((0xE14A - AdressOffset) * 2));

                            if (d1 <= d2)
                            {
                                MessageBox.Show("1. The Voltage of Battery CUT MUST lower than the Voltage of Battery LOW.\n2. It is possible to set same Voltage 'form' and 'to'.");
                                return false;
                            }

                        }
                        else if ((MyAdress == 0xE14D))
                        {
                            // 0xE14D must be at least 0xE14C and, in the else branch, strictly
                            // above 0xE14B.
                            Double d1 = Privinix.JbusTool.Jbus_GetWord(JbusMem, ((0xE14D - AdressOffset) * 2));
                            Double d2 = Privinix.JbusTool.Jbus_GetWord(JbusMem, ((0xE14C - AdressOffset) * 2));

                            if (d1 < d2)
                            {
                                MessageBox.Show("1. The Voltage of Battery CUT MUST lower than the Voltage of Battery LOW.\n2. It is possible to set same Voltage 'form' and 'to'.");
                                return false;
                            }
                            else
                            {
                                d2 = Privinix.JbusTool.Jbus_GetWord(JbusMem, ((0xE14B - AdressOffset) * 2));

                                if (d1 <= d2)
                                {
                                    MessageBox.Show("1. The Voltage of Battery CUT MUST lower than the Voltage of Battery LOW.\n2. It is possible to set same Voltage 'form' and 'to'.");
                                    return false;
                                }
                            }

                        }
                    }
                    else
                    {
                        // Other words with a non-negative Rate go through float and are truncated
                        // by the (int) cast.
                        dValue = Convert.ToSingle(textBox37.Text) * Rate;
			            if (MyAdress == 0xE145)
                        {
				            // NewValue is compared before scaling, and the written value becomes
				            // VA_pro itself rather than the scaled entry.
				            if (NewValue > VA_pro)
                            {
					            dValue = (float)VA_pro;
				            }
			            }
                        Privinix.JbusTool.Jbus_SetWord(JbusMem, JbusAdress, (int)dValue);
                    }
                }
            }

            return true;
        }

        
        public bool CheckAlarmVal()
        {
            int JbusAdress = (MyAdress - AdressOffset) * 2;
            double NewValue = 0;


            // Only the six addresses 0xE1AC to 0xE1B1 are checked; every other row passes.
            if ((MyAdress != 0xE1AC) && (MyAdress != 0xE1AD) && (MyAdress != 0xE1AE) && (MyAdress != 0xE1AF) &&
               (MyAdress != 0xE1B0) && (MyAdress != 0xE1B1))
            {
                return true;
            }
            else
            {           
                try
                {
                    // A parse failure is handled as in DataInJbus: focus, select and return false.
                    NewValue = System.Convert.ToDouble(textBox37.Text);
                }
                catch
                {
                    textBox37.Focus();
                    textBox37.SelectAll();
                    MessageBox.Show("Wrong Value!");
                    return false;
                }

                // Values above each address's threshold (600, 30, 160, 600, 2000, 180) are not
                // rejected but need Yes in the confirm box; No returns false, and a value equal to
                // the threshold passes without asking.
                if ((MyAdress == 0xE1AC) && (NewValue > 600))
                {
                    textBox37.Focus();
                    textBox37.SelectAll();
                    if (MessageBox.Show(MyText + ":" + NewValue.ToString() + label1.Text + "\nPlease confirm the input value", "confirm", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        return true;
                    }
                    else
                        return false;
                }
                else if ((MyAdress == 0xE1AD) && (NewValue > 30))
                {
                    textBox37.Focus();
                    textBox37.SelectAll();
                    if (MessageBox.Show(MyText + ":" + NewValue.ToString() + label1.Text + "\nPlease confirm the input value", "confirm", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        return true;
                    }
                    else
                        return false;
                }
                else if ((MyAdress == 0xE1AE) && (NewValue > 160))
                {
                    textBox37.Focus();
                    textBox37.SelectAll();
                    if (MessageBox.Show(MyText + ":" + NewValue.ToString() + label1.Text + "\nPlease confirm the input value", "confirm", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        return true;
                    }
                    else
                        return false;
                }
                else if ((MyAdress == 0xE1AF) && (NewValue > 600))
                {
                    textBox37.Focus();
                    textBox37.SelectAll();
                    if (MessageBox.Show(MyText + ":" + NewValue.ToString() + label1.Text + "\nPlease confirm the input value", "confirm", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        return true;
                    }
                    else
                        return false;
                }
                else if ((MyAdress == 0xE1B0) && (NewValue > 2000))
                {
                    textBox37.Focus();
                    textBox37.SelectAll();
                    if (MessageBox.Show(MyText + ":" + NewValue.ToString() + label1.Text + "\nPlease confirm the input value", "confirm", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        return true;
                    }
                    else
                        return false;
                }
                else if ((MyAdress == 0xE1B1) && (NewValue > 180))
                {
                    textBox37.Focus();
                    textBox37.SelectAll();
                    if (MessageBox.Show(MyText + ":" + NewValue.ToString() + label1.Text + "\nPlease confirm the input value", "confirm", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        return true;
                    }
                    else
                        return false;
                }
                else
                    return true;

            }
        }
        #endregion

        #region Event Handling

        /// <summary>
        /// 當寫入的動作被觸發時的事件產生
        /// </summary>
        public event WriteTextBoxWriteClickDelegate WriteClickEvent;

        /// <summary>
        /// 當寫入Value超出範圍時的事件產生
        /// </summary>
        public event WriteTextBoxWriteClickDelegate InPutValueErrorEvent;

        #endregion

        #region Event Process
        /// <summary>
        /// 設定此物件的文字顯示
        /// </summary>
        public override string MyText
        {
            get
            {
                // The caption is the text used at the head of the error and confirm messages.
                return label2.Text;
            }
            set
            {
                label2.Text = value;
            }
        }

        /// <summary>
        /// 設定此物件的單位
        /// </summary>
        public string MyUnit
        {
            get
            {
                // The unit is appended to the value in the CheckAlarmVal confirm message.
                return label1.Text;
            }
            set
            {
                label1.Text = value;
            }
        }

        /// <summary>
        /// 按下OK按鈕後設下事件產生
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            // 0xE1AB copies its entry to the shared Nomal_Battery_Life before the write event;
            // text that does not parse as an integer leaves the old value.
            if (MyAdress == 0xE1AB)
            {
                try
                {
                    Nomal_Battery_Life = System.Convert.ToInt32(textBox37.Text);
                }
                catch
                {
                }
            }

            // Raised with this row as sender even when the 0xE1AB parse failed.
            WriteClickEvent(this);
        }

        /// <summary>
        /// TEXT離開後安判斷是否有再範圍內
        /// </summary>
        private void textBox37_Leave(object sender, EventArgs e)
        {

            try
            {
                // Reformats to the decimals Rate implies, so 3 with Rate 10 becomes "3.0";
                // negative Rates keep the text as typed, and unparseable text is left untouched by
                // the empty catch.
                Double NewValue = System.Convert.ToDouble(textBox37.Text);
                if (Rate == 1)
                {
                    textBox37.Text = string.Format("{0:0}", NewValue);
                }
                else if (Rate == 10)
                {
                    textBox37.Text = string.Format("{0:0.0}", NewValue);
                }
                else if (Rate == 100)
                {
                    textBox37.Text = string.Format("{0:0.00}", NewValue);
                }
                else if (Rate == 1000)
                {
                    textBox37.Text = string.Format("{0:0.000}", NewValue);
                }

                if (MyAdress == 0xE1AB)
                {
                    // Reads the reformatted text, so with Rate 10 "3.0" makes ToInt32 throw and
                    // Nomal_Battery_Life keeps its value.
                    Nomal_Battery_Life = System.Convert.ToInt32(textBox37.Text);
                }
            }
            catch
            {

            }



            // For 0xE185 and 0xE183 an exact "1" or "2" becomes "0", matching the 0 or 3..100
            // rule; text such as "1.0" does not match.
            if (MyAdress == 0xE185)
            {
                textBox37.Text = (textBox37.Text == "1" || textBox37.Text == "2") ? "0" : textBox37.Text;
            }
	        if (MyAdress == 0xE183)
            {
                textBox37.Text = (textBox37.Text == "1" || textBox37.Text == "2") ? "0" : textBox37.Text;
            }


        }

        /// <summary>
        /// 判斷NUMBER
        /// </summary>
        private void textBox37_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Filters typed characters only: digits, control keys such as Backspace, '.', ',' and
            // '-'; their order and count are not checked, and pasted text is not filtered here.
            if (Char.IsDigit(e.KeyChar) || Char.IsControl(e.KeyChar) || e.KeyChar == '.' || e.KeyChar == ',' || e.KeyChar == '-')
            {
                //If it's numeric, don't do anything, otherwise suppress it
                e.Handled = false;
            }
            else
            {
                //Suppress the key press to throw away the char.
                e.Handled = true;
            }

        }

        private void textBox37_TextChanged(object sender, EventArgs e)
        {
        }

        private void textBox37_Enter(object sender, EventArgs e)
        {
        }

        #endregion

        private void textBox37_MouseMove(object sender, MouseEventArgs e)
        {
            // Runs on every mouse move, placing the tip 10 pixels right of and below the cursor
            // each time.
            if (MyAdress == 0xE184)
            {
                string msg = "0% = it means UPS will not turn OFF.";
                TipForm.Width = 420;
                TipForm.Height = 32;
                TipForm.ShowMsg(msg);
                TipForm.Show();
                TipForm.Left = Cursor.Position.X + 10;
                TipForm.Top = Cursor.Position.Y + 10;
            }
	        else if (MyAdress == 0xE185)
            {
                string msg = "0% = it means UPS will not turn OFF." + Environment.NewLine + "3 ~ 100% = it means UPS turn off if battery percentage lower than setting.";
                TipForm.Width = 420;
                TipForm.Height = 60;
                TipForm.ShowMsg(msg);
                TipForm.Show();
                TipForm.Left = Cursor.Position.X + 10;
                TipForm.Top = Cursor.Position.Y + 10;
            }

            // A non-empty Discript replaces the fixed 0xE184/0xE185 message while keeping the size
            // set above.
            if (!Discript.Equals(""))
            {

                TipForm.ShowMsg(Discript);
                TipForm.Show();
                TipForm.Left = Cursor.Position.X + 10;
                TipForm.Top = Cursor.Position.Y + 10;
            }
        }

        private void textBox37_MouseLeave(object sender, EventArgs e)
        {
            TipForm.Hide();
        }

        public string GetValue() // CSV
        {
            string str;
            // One tab-separated row: the caption, then the box text as currently shown.
            str = this.label2.Text + "\t" + this.textBox37.Text;
            return str;
        }
        //R07 就算要修該VA預設也要能katong
        public void SetTextBox_Enable_or_Not(bool Open_It_Or_Not)
        {
            // IsESS forces the box on regardless of the argument.
            if (Open_It_Or_Not || Form1.IsESS)  //如果 這機型有用到設定的字樣 或是 ESS 就開啟
            {
                textBox37.Enabled = true;
            }
            else
            {
                textBox37.Enabled = false;
            }
        }

        public void SelectIndex_TextBox_For_Default(string Default_Value)
        {
            // Only the text changes; the buffer is untouched until DataInJbus runs.
            textBox37.Text = Default_Value;
        }

    }


}
