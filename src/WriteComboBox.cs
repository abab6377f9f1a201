/*
 * Shows one device register setting as a labelled drop-down with a Write button, translating
 * between raw values in a byte buffer and positions in the list. ShowData reads the register at
 * MyAdress, rebuilds the item list for some addresses, and selects the entry whose ComboVal value
 * matches. DataInJbus and DataInJbus_2 do the reverse, putting the selected value, or one bit of
 * it, back into the buffer. SetShowOut sets visibility from a bit map in the same buffer plus
 * model and user flags. Selection changes and the button raise events for subscribers, and the
 * static fields are shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace UPS_Ssetting_Tool {
	public class WriteComboBox : FatherObj {
		private Label label2;
		private Button button8;
		public ComboBox comboBox3;
		private ToolTip toolTip1;
		private IContainer components = null;

		/// <summary>
		/// A handler must be attached before the button is clicked, since the event is raised
		/// without a null check.
		/// </summary>
		public event WriteComboBoxWriteClickDelegate WriteClickEvent;
		/// <summary>
		/// Raised from ShowData and from selection changes for address 57685 with bit 4; it too is
		/// raised without a null check.
		/// </summary>
		public event WriteComboBoxFor_0XE155_Bit4_Delegate WriteClick_For_0XE155_Bit4_Event;
		public event SelectedIndexChanged_For_0XE153_Bit1_Event_Delegate SelectedIndexChanged_For_0XE153_Bit1_Event;
		/// <summary>
		/// This event and the NXT one below are raised inside try blocks, so a missing handler is
		/// silently ignored.
		/// </summary>
		public event SelectedIndexChanged_For_WA_Event_Delegate SelectedIndexChanged_For_WA_Event;
		public event SelectedIndexChanged_For_NXT_Event_Delegate SelectedIndexChanged_For_NXT_Event;

		public delegate void WriteComboBoxWriteClickDelegate(WriteComboBox Obj);
		public delegate void WriteComboBoxFor_0XE155_Bit4_Delegate(WriteComboBox Obj);
		public delegate void SelectedIndexChanged_For_0XE153_Bit1_Event_Delegate();
		public delegate void SelectedIndexChanged_For_WA_Event_Delegate(int index);
		public delegate void SelectedIndexChanged_For_NXT_Event_Delegate(int index);

		/// <summary>
		/// Raw value for the list item at the same position: ShowData matches a register value
		/// against it to pick the selection, and the write methods send ComboVal[SelectedIndex]
		/// back, so it must stay in step with comboBox3.Items. It is public so it can be filled
		/// from outside; ShowData and InverterVoltageChange refill it for 57668 and 57669 on NXT
		/// units.
		/// </summary>
		public List<int> ComboVal = new List<int>();

		/// <summary>
		/// Static, so shared by every instance: set from bit 4 of register 57685 by ShowData and by
		/// the user's choice in the selection handler.
		/// </summary>
		public static bool for_VA_and_W  = false;
		/// <summary>
		/// Static copy of the visibility-map bit for address 57685, taken by SetShowOut and
		/// SetShowOutForFake whatever the final visibility.
		/// </summary>
		public static bool for_VA_and_W_KeyTable  = false;
		/// <summary>
		/// Static; changed only when ShowData shows address 57760 and its text parses as a 16-bit
		/// integer, otherwise keeping 9600 or the last parsed value.
		/// </summary>
		public static int Internal_BaudRate = 9600;

		/// <summary>
		/// Bit positions within registers 57683, 57684 and 57685 that this control edits; 9999 is
		/// the starting value and matches no bit. For 57684 and 57685 an unmatched value falls back
		/// to a default, but 57683 indexes the bit array with it directly, so it must be 0 to 15
		/// before ShowData or DataInJbus run for that address.
		/// </summary>
		public int _0xE153_bit = 9999;
		public int _0xE154_bit = 9999;
		public int _0xE155_bit = 9999;

		/// <summary>
		/// Word read from register 57456 at the start of every ShowData; its 1500 threshold picks
		/// the lists here, in InverterVoltageChange and in DataInJbus.
		/// </summary>
		int E070 = 0;

		/// <summary>
		/// Value and text pair whose ToString gives the text, which is what a ComboBox shows for an
		/// item.
		/// </summary>
		class ComboboxItem {
			public string Value {
				get;
				set;
			}
			public string Text {
				get;
				set;
			}
			public ComboboxItem(string value , string text){
				this.Value = value;
				this.Text = text;
			}
			public override string ToString() {
				return this.Text;
			}
		}

		public WriteComboBox() {
			InitializeComponent();
			comboBox3.DrawMode = DrawMode.Normal;
			DisableMouseWheel();
		}


		/// <summary>
		/// Hides the Write button, leaving only the label and the list.
		/// </summary>
		public void DisViewButton() {
			button8.Visible = false;
		}


		/// <summary>
		/// Reads the register for MyAdress out of the buffer and reflects it in the list. Addresses
		/// 57683, 57684, 57685 and 57787 show one bit as index 0 or 1, 57737 rewrites the label
		/// instead of the list, 57698 rebuilds the voltage list, and any other address selects the
		/// ComboVal entry equal to its value, falling back to index 0 when none matches.
		/// </summary>
		public  void ShowData(byte[] JbusMem) {
			//判斷高低壓/判斷發貨版本

			E070 = Privinix.JbusTool.Jbus_GetWord(JbusMem, (57456 - AdressOffset) * 2 );

			// Voltage setting: the item list depends on the unit type and, for other units, on bit
			// 13 of the word at MyAdress2, while the selection is still found by position in
			// ComboVal, which this branch does not change.
			if(MyAdress == (57698)) {
				Int64 data = 0;
				int _MyAdress = (MyAdress - AdressOffset) * 2;
				int _MyAdress2 = (MyAdress2 - AdressOffset) * 2;
				bool[] data_bools = new bool[16];

				// With a double-word value MyAdress2 is not read, so data_bools stays all false
				// and the non-NXT path shows the 220V list.
				if(DataLen == 2) {
					data = Privinix.JbusTool.Jbus_GetDoubleWord(JbusMem, _MyAdress);
				} else {
					data = Privinix.JbusTool.Jbus_GetWord(JbusMem, _MyAdress);
					Privinix.JbusTool.Jbus_WordToBool(JbusMem, _MyAdress2, ref data_bools);
				}

				int SelectIndex = 0;
				// E070 > 1500 高壓
				// E070 < 1500 低壓 台版各廠牌
				if(Form4.IsNXT) {
					if(E070 <= 1500) {
						// Compares against the raw value minus 2, and only two items follow, so a
						// match must lie at position 0 or 1 to be selectable.
						for(int i = 0; i < ComboVal.Count; i++) {
							if(ComboVal[i] == data - 2) {
								SelectIndex = i;
							}
						}					

						comboBox3.Items.Clear();
						comboBox3.Items.Add("120V");
						comboBox3.Items.Add("100V");
						comboBox3.SelectedIndex = SelectIndex;
					} else {
						// As in every loop here, the last matching position wins and no match
						// leaves index 0; the position found must be below the five items added
						// next.
						for(int i = 0; i < ComboVal.Count; i++) {
							if(ComboVal[i] == data) {
								SelectIndex = i;
							}
						}
						
						comboBox3.Items.Clear();
						comboBox3.Items.Add("110V");
						comboBox3.Items.Add("115V");
						comboBox3.Items.Add("120V");
						comboBox3.Items.Add("100V");
						comboBox3.Items.Add("127V");
						comboBox3.SelectedIndex = SelectIndex;					
					}
				} else if(Form4.isSpecificVer) {

					for(int i = 0; i < ComboVal.Count; i++) {
						if(ComboVal[i] == data) {
							SelectIndex = i;
						}
					}
					
					comboBox3.Items.Clear();
					comboBox3.Items.Add("110V");
					comboBox3.Items.Add("115V");
					comboBox3.Items.Add("120V");
					comboBox3.Items.Add("100V");
					comboBox3.Items.Add("127V");
					comboBox3.SelectedIndex = SelectIndex;	


				} else {
					if(!data_bools[13]) {
						//in low
						for(int i = 0; i < ComboVal.Count; i++) {
							if(ComboVal[i] == data) {
								SelectIndex = i;
							}
						}

						comboBox3.Items.Clear();
						comboBox3.Items.Add("220V");
						comboBox3.Items.Add("230V");
						comboBox3.Items.Add("240V");
						comboBox3.Items.Add("200V");
						comboBox3.Items.Add("208V");
						comboBox3.SelectedIndex = SelectIndex;
					} else {
						//in high
						for(int i = 0; i < ComboVal.Count; i++) {
							if(ComboVal[i] == data) {
								SelectIndex = i;
							}
						}


						comboBox3.Items.Clear();
						comboBox3.Items.Add("110V");
						comboBox3.Items.Add("115V");
						comboBox3.Items.Add("120V");
						comboBox3.Items.Add("100V");
						comboBox3.Items.Add("127V");
						comboBox3.SelectedIndex = SelectIndex;
					}					
				}
			} else if(MyAdress == 57683) {
				Int64 data = 0;

				int _MyAdress = (MyAdress - AdressOffset) * 2;
				bool[] bools = new bool[16];
				Privinix.JbusTool.Jbus_WordToBool(JbusMem, _MyAdress, ref bools);
				data = Convert.ToInt16(bools[_0xE153_bit]);
				if(data == 0) {
					comboBox3.SelectedIndex = 0;
				} else {
					comboBox3.SelectedIndex = 1;
				}
			} else if(MyAdress == 57684) {
				Int64 data = 0;

				int _MyAdress = (MyAdress - AdressOffset) * 2;
				bool[] bools = new bool[16];
				Privinix.JbusTool.Jbus_WordToBool(JbusMem, _MyAdress, ref bools);
				// Bit 0 is the default, bit 4 applies when the label reads Input Transformer, and
				// an _0xE154_bit of 7 or 0 overrides both because those checks come last.
				data = Convert.ToInt16(bools[0]);

				if(MyText == "Input Transformer")
					data = Convert.ToInt16(bools[4]);

				if(_0xE154_bit == 7) {
					data = Convert.ToInt16(bools[7]);
				}
				if(_0xE154_bit == 0) {
					data = Convert.ToInt16(bools[0]);
				}								

				if(data == 0) {
					comboBox3.SelectedIndex = 0;
				} else {
					comboBox3.SelectedIndex = 1;
				}				
			} else if(MyAdress == 57685) {
				Int64 data = 0;

				int _MyAdress = (MyAdress - AdressOffset) * 2;
				bool[] bools = new bool[16];
				Privinix.JbusTool.Jbus_WordToBool(JbusMem, _MyAdress, ref bools);


				// Only bits 0, 2, 3, 4 and 5 are handled; any other _0xE155_bit leaves data at 0
				// and shows index 0.
				if(_0xE155_bit == 0) {
					data = Convert.ToInt16(bools[0]);
				} else if(_0xE155_bit == 2) {
					data = Convert.ToInt16(bools[2]);
				} else if(_0xE155_bit == 3) {
					data = Convert.ToInt16(bools[3]);
				} else if(_0xE155_bit == 4) {
					// Bit 4 also drives the shared for_VA_and_W flag and raises the bit-4 event
					// whatever the bit's value.
					data = Convert.ToInt16(bools[4]);
					for_VA_and_W  = Convert.ToBoolean(data);
					if(data == 0) {
						for_VA_and_W = false;
						WriteClick_For_0XE155_Bit4_Event(this);
					} else {
						for_VA_and_W = true;
						WriteClick_For_0XE155_Bit4_Event(this);
					}
				} else if(_0xE155_bit == 5) {
					data = Convert.ToInt16(bools[5]);
				}

				if(data == 0) {
					comboBox3.SelectedIndex = 0;
				} else {
					comboBox3.SelectedIndex = 1;
				}
			}else if(MyAdress == 57787) {
				Int64 data = 0;

				int _MyAdress = (MyAdress - AdressOffset) * 2;
				bool[] bools = new bool[16];
				Privinix.JbusTool.Jbus_WordToBool(JbusMem, _MyAdress, ref bools);
				data = Convert.ToInt16(bools[0]);
				
				if(data == 0) {
					comboBox3.SelectedIndex = 0;
				} else {
					comboBox3.SelectedIndex = 1;
				}
			}else if(MyAdress == 57737) {

				int _MyAdress = (MyAdress - AdressOffset) * 2;
				Int64 data = Privinix.JbusTool.Jbus_GetDoubleWord(JbusMem, _MyAdress);
				// Shows a duration in the label rather than the list: text before the first colon
				// is kept so repeated calls replace the old suffix, and the double word is divided
				// by 24, 30 and 100 with integer division, e.g. 216000 gives 9000, 300, then "3
				// month".
				char[] delimiterChars = {':'};
				string[] words = new string[0];

				words = MyText.Split(delimiterChars);
				MyText = words[0] + ": " + (data/24/30/100).ToString()	 + " month";
			} else {
			
				Int64 data = 0;
				int _MyAdress = (MyAdress - AdressOffset) * 2;
				// Register 57698 is read here too because the NXT lists below depend on it.
				int _Model_88_val_MyAdress = (57698 - AdressOffset) * 2;
				int Model_88_val = Privinix.JbusTool.Jbus_GetWord(JbusMem,  _Model_88_val_MyAdress);

				if(DataLen == 2) {
					data = Privinix.JbusTool.Jbus_GetDoubleWord(JbusMem, _MyAdress);
				} else {
					data = Privinix.JbusTool.Jbus_GetWord(JbusMem, _MyAdress);
				} 

				// Only bits 1 and 2 are shown for this address, e.g. a word of 6 (binary 110)
				// gives 3; DataInJbus puts the choice back into the same two bits.
				if(MyAdress == 57739) {
					data = (data >> 1) & 3;
				}
				
				if(Form4.IsNXT) {
					// On NXT units the VA (57668) and W (57669) lists are rebuilt from E070 and
					// the value of register 57698 before matching; InverterVoltageChange rebuilds
					// the same lists later.
					if(MyAdress == 57668 || MyAdress == 57669) {
						if(MyAdress == 57668) {
							ComboVal.Clear();
							comboBox3.Items.Clear();
							// E070 > 1500 高壓
							// E070 < 1500 低壓 台版各廠牌
							
							if(E070 <= 1500) {
								if(Model_88_val == 2) {
									comboBox3.Items.Add("1440 VA");
									comboBox3.Items.Add("1100 VA");
									comboBox3.Items.Add("800 VA");
									ComboVal.Add(1440);
									ComboVal.Add(1100);
									ComboVal.Add(800);
								} else {
									comboBox3.Items.Add("1200 VA");
									comboBox3.Items.Add("916 VA");
									comboBox3.Items.Add("666 VA");
									ComboVal.Add(1200);
									ComboVal.Add(916);
									ComboVal.Add(666);
								}
							} else {
								comboBox3.Items.Add("2700 VA");
								comboBox3.Items.Add("1920 VA");
								ComboVal.Add(2700);
								ComboVal.Add(1920);
								// In the higher range a positive value that is not one of the two
								// fixed entries is added as a third entry, so the current setting
								// can still be selected.
								if(data > 0 && !ComboVal.Contains((int)data)) {
									comboBox3.Items.Add(data.ToString() + " VA");
									ComboVal.Add((int)data);
								}
							}
						} else if(MyAdress == 57669) {
							ComboVal.Clear();
							comboBox3.Items.Clear();

							if(E070 <= 1500) {
								if(Model_88_val == 2) {
									comboBox3.Items.Add("1296 W");
									comboBox3.Items.Add("990 W");
									comboBox3.Items.Add("720 W");
									ComboVal.Add(1296);
									ComboVal.Add(990);
									ComboVal.Add(720);
								} else {
									comboBox3.Items.Add("1080 W");
									comboBox3.Items.Add("824 W");
									comboBox3.Items.Add("599 W");
									ComboVal.Add(1080);
									ComboVal.Add(824);
									ComboVal.Add(599);
								}
								
							} else {
								comboBox3.Items.Add("2430 W");
								comboBox3.Items.Add("1728 W");
								ComboVal.Add(2430);
								ComboVal.Add(1728);
								if(data > 0 && !ComboVal.Contains((int)data)) {
									comboBox3.Items.Add(data.ToString() + " W");
									ComboVal.Add((int)data);
								}
							}
							// The W list is disabled so the user cannot change it from this
							// control.
							comboBox3.Enabled = false;							
						}						
					}
				}

				// Selection by value: with ComboVal 2700, 1920 and a register value of 1920, index
				// 1 is chosen.
				int SelectIndex = 0;
				for(int i = 0; i < ComboVal.Count; i++) {
					if(ComboVal[i] == data) {
						SelectIndex = i;
					}
				}
				comboBox3.SelectedIndex = SelectIndex;

				// The baud rate is parsed from the shown text; text that is not a number, or a
				// value above 32767 that overflows Int16, is swallowed and Internal_BaudRate keeps
				// its previous value.
				try {
					if(MyAdress == 57760) {
						Internal_BaudRate = Convert.ToInt16(comboBox3.Text);
					}

				} catch {
					
				}

			}
		}


		/// <summary>
		/// The label doubles as the control's title; ShowData and DataInJbus compare it with "Input
		/// Transformer", and ShowData rewrites it for address 57737.
		/// </summary>
		public override string MyText {
			get {
				return label2.Text;
			}
			set {
				label2.Text = value;
			}
		}

		public ComboBox MyComboBox {
			get {
				return comboBox3;
			}
			set {
				comboBox3 = value;
			}
		}

		private void WriteComboBox_Load(object sender, EventArgs e) {
		}

		/// <summary>
		/// Sets ShoOut from a per-address bit in the buffer's visibility map, ANDed with
		/// WorkModeShowOut, then applies model and user rules. The map word comes from the
		/// address's upper 12 bits and the bit from its low 4 bits.
		/// </summary>
		public void SetShowOut(byte[] Mem) {
			//20150120
			//E13B: Jbus_Mem,16256~16383
			//so we can convert the MyAdress
			//E13B to 0D80 (memMap contain)
			//0x0D80=(0xE13B-3633+64)*0x0010+0x0000
			int Mapnum = 0; int bitnum = 0;
			bool[] bools = new bool[16];

			// Addresses from 58128 use the second map area: 58128 (0xE310) shifts to 3633, giving
			// map word 64, bit 0, at byte 64 * 2 + 0x2000 = 0x2080. No model rules apply in this
			// branch.
			if(MyAdress >= 58128) {//57683 -  58128
				Mapnum = (MyAdress >> 4) - 3633 + 64;
				bitnum = MyAdress & 0xF;
				Privinix.JbusTool.Jbus_WordToBool(Mem, Mapnum * 2 + 0x2000, ref bools);
				ShoOut = bools[bitnum] & WorkModeShowOut;

			} else {
				//20150118
				//E0C1: Jbus_Mem,3586~3635
				//so we can convert the MyAdress
				//E0C1 to 0C10 (memMap contain)
				//0x0C10=(0xE0C1-3586+32)*0x0010+0x0000

				//20151107
				//0x0C10 so we can see ShowOut True or False
				//0x0C11 so we can see ComboBox is for default or chagne bit5 can do
				//E65A for device4 0x0C11 can see
				//E65B for device1 0x0C11 can see
				//E65C for device2 0x0C11 can see
				//E65D for device3 0x0C11 can see

				if(MyAdress == 57685) {
					// For 57685 (0xE155) the shift gives 3605, so map word 3605 - 3586 + 32 = 51
					// and bit 5, read at byte 51 * 2 + 0x2000 = 0x2066; that bit is also stored in
					// for_VA_and_W_KeyTable.
					Mapnum = (MyAdress >> 4) - 3586 + 32;
					bitnum = MyAdress & 0xF;
					Privinix.JbusTool.Jbus_WordToBool(Mem, Mapnum * 2 + 0x2000, ref bools);
					for_VA_and_W_KeyTable = bools[bitnum];
					ShoOut = bools[bitnum] & WorkModeShowOut;

				} else {
					Mapnum = (MyAdress >> 4) - 3586 + 32;
					bitnum = MyAdress & 0xF;
					Privinix.JbusTool.Jbus_WordToBool(Mem, Mapnum * 2 + 0x2000, ref bools);
					ShoOut = bools[bitnum] & WorkModeShowOut;
				}

				// The rules below run in order and each can only turn visibility off, except the
				// firmware check, which can set it either way.
				if(MyAdress == 57737 || MyAdress == 57739) {
					if(Form1.IsAgencyJP == true)
						if(Form4.Identity == Form4.identity.EndUser)
							ShoOut = false;
				}


				if(Form1.IsESS) {
					// && binds tighter than ||, so on ESS units this hides 57684 with no bit
					// chosen or bit 7, and 57685 with bit 4.
					if(MyAdress == 57684 && _0xE154_bit == 9999 || MyAdress == 57685 && _0xE155_bit == 4 || MyAdress == 57684 && _0xE154_bit == 7)
						ShoOut = false;
				}

				if(ShoOut && MyAdress == 57685 && !Form1.IsESS && !Form1.IsAgencyJP)
					if(_0xE155_bit == 0 || _0xE155_bit == 3)
						ShoOut = false;

				if(!Form4.IsNXT)
					if(MyAdress == 57668 || MyAdress == 57669)
						ShoOut = false;

				if(MyAdress == 57684 && _0xE154_bit == 7) {		//20150828 "AS1021TD211019"
					// Firmware containing "AS10" is parsed at characters 4-5: "AS1022" gives 22
					// and shows the row, "AS1021" gives 21 and hides it; if parsing fails ShoOut
					// keeps its value, and other firmware hides the row.
					if(Form4.FirmWare_Version.Contains("AS10")) {
						try {
							ShoOut = Convert.ToInt32(Form4.FirmWare_Version.Substring(4, 2)) > 21;
						} catch {
						}
					} else
						ShoOut = false;
				}

				if(MyAdress == 57685 && _0xE155_bit == 2 && Form1.Machine_Type == "MS_III") {		
					ShoOut = false;
				}
			}
		}


		/// <summary>
		/// Same address-to-map mapping as SetShowOut, but visibility comes from WorkModeShowOut
		/// alone, with no map bits or model rules applied; only the 57685 bit is kept, in
		/// for_VA_and_W_KeyTable.
		/// </summary>
		public void SetShowOutForFake(byte[] Mem) {
			//20150120
			//E13B: Jbus_Mem,16256~16383
			//so we can convert the MyAdress
			//E13B to 0D80 (memMap contain)
			//0x0D80=(0xE13B-3633+64)*0x0010+0x0000
			int Mapnum = 0; int bitnum = 0;
			bool[] bools = new bool[16];

			if(MyAdress >= 58128) {//57683 -  58128
				Mapnum = (MyAdress >> 4) - 3633 + 64;
				bitnum = MyAdress & 0xF;
				Privinix.JbusTool.Jbus_WordToBool(Mem, Mapnum * 2 + 0x2000, ref bools);
				ShoOut = WorkModeShowOut;

			} else {
				//20150118
				//E0C1: Jbus_Mem,3586~3635
				//so we can convert the MyAdress
				//E0C1 to 0C10 (memMap contain)
				//0x0C10=(0xE0C1-3586+32)*0x0010+0x0000

				//20151107
				//0x0C10 so we can see ShowOut True or False
				//0x0C11 so we can see ComboBox is for default or chagne bit5 can do
				//E65A for device4 0x0C11 can see
				//E65B for device1 0x0C11 can see
				//E65C for device2 0x0C11 can see
				//E65D for device3 0x0C11 can see

				if(MyAdress == 57685) {
					Mapnum = (MyAdress >> 4) - 3586 + 32;
					bitnum = MyAdress & 0xF;
					Privinix.JbusTool.Jbus_WordToBool(Mem, Mapnum * 2 + 0x2000, ref bools);
					for_VA_and_W_KeyTable = bools[bitnum];
					ShoOut = WorkModeShowOut;

				} else {
					Mapnum = (MyAdress >> 4) - 3586 + 32;
					bitnum = MyAdress & 0xF;
					Privinix.JbusTool.Jbus_WordToBool(Mem, Mapnum * 2 + 0x2000, ref bools);
					ShoOut = WorkModeShowOut;
				}
			}
		}

		private void label78_Click(object sender, EventArgs e) {

		}

		/// <summary>
		/// Runs for user choices and for every SelectedIndex change made in code, such as in
		/// ShowData, so showing data also raises these events.
		/// </summary>
		private void comboBox3_SelectedIndexChanged(object sender, EventArgs e) {
			Console.WriteLine(comboBox3.SelectedIndex);
			if(MyAdress == 57683 && _0xE153_bit == 1) {
				// Any non-zero index sets Form1.IsProtectbattery; this event and the bit-4 one
				// below are raised without a null check.
				Form1.IsProtectbattery = Convert.ToBoolean(comboBox3.SelectedIndex);
				SelectedIndexChanged_For_0XE153_Bit1_Event();
			}

			if(MyAdress == 57685 && _0xE155_bit == 4) {
				for_VA_and_W = Convert.ToBoolean(comboBox3.SelectedIndex);
				WriteClick_For_0XE155_Bit4_Event(this);
			}

			// The NXT events are wrapped in try blocks, so a missing handler or a handler error is
			// ignored.
			if(Form4.IsNXT) {
				if(MyAdress == 57668) {
					try {
						SelectedIndexChanged_For_WA_Event(comboBox3.SelectedIndex);
					} catch {
					}
				}

				if(MyAdress == 57698) {
					try {
						SelectedIndexChanged_For_NXT_Event(comboBox3.SelectedIndex);
					} catch {
					}
				}
			}
		}

		/// <summary>
		/// Marshals to the UI thread with Invoke when called from another thread, then sets the
		/// index directly; it has the WA event's signature.
		/// </summary>
		public void UpdateE145(int index) {
			if(this.InvokeRequired)
				this.Invoke(new SelectedIndexChanged_For_WA_Event_Delegate(UpdateE145), index);
			else {
				comboBox3.SelectedIndex = index;
			}
		}

		/// <summary>
		/// Rebuilds the VA (57668) or W (57669) list for a voltage index, then restores the
		/// previous position. It uses E070 from the last ShowData, so ShowData must have run first.
		/// </summary>
		public void InverterVoltageChange(int index) {
			if(this.InvokeRequired)
				this.Invoke(new SelectedIndexChanged_For_NXT_Event_Delegate(InverterVoltageChange), index);
			else {
				int tmp = comboBox3.SelectedIndex;

				if(E070 <= 1500) {
					// Index 0 loads the same lists ShowData uses when register 57698 reads 2, and
					// index 1 loads the other pair; other indexes leave the lists alone.
					if(index == 0) {
						if(MyAdress == 57668) {
							ComboVal.Clear();
							comboBox3.Items.Clear();
							comboBox3.Items.Add("1440 VA");
							comboBox3.Items.Add("1100 VA");
							comboBox3.Items.Add("800 VA");
							ComboVal.Add(1440);
							ComboVal.Add(1100);
							ComboVal.Add(800);
						} else if(MyAdress == 57669) {
							ComboVal.Clear();
							comboBox3.Items.Clear();
							comboBox3.Items.Add("1296 W");
							comboBox3.Items.Add("990 W");
							comboBox3.Items.Add("720 W");
							ComboVal.Add(1296);
							ComboVal.Add(990);
							ComboVal.Add(720);
							comboBox3.Enabled = false;							
						}
					} else if(index == 1) {
						if(MyAdress == 57668) {
							ComboVal.Clear();
							comboBox3.Items.Clear();
							comboBox3.Items.Add("1200 VA");
							comboBox3.Items.Add("916 VA");
							comboBox3.Items.Add("666 VA");
							ComboVal.Add(1200);
							ComboVal.Add(916);
							ComboVal.Add(666);
						} else if(MyAdress == 57669) {
							ComboVal.Clear();
							comboBox3.Items.Clear();
							comboBox3.Items.Add("1080 W");
							comboBox3.Items.Add("824 W");
							comboBox3.Items.Add("599 W");
							ComboVal.Add(1080);
							ComboVal.Add(824);
							ComboVal.Add(599);
							comboBox3.Enabled = false;							
						}
					}
				} else {
					if(MyAdress == 57668) {
						// In the higher range the fixed lists do not depend on the index, so if
						// they are already loaded the method returns without touching the
						// selection.
						if(ComboVal.Contains((2700)))
							return;
						ComboVal.Clear();
						comboBox3.Items.Clear();
						comboBox3.Items.Add("2700 VA");
						comboBox3.Items.Add("1920 VA");
						ComboVal.Add(2700);
						ComboVal.Add(1920);
					} else if(MyAdress == 57669) {
						if(ComboVal.Contains((2430)))
							return;
						ComboVal.Clear();
						comboBox3.Items.Clear();
						comboBox3.Items.Add("2430 W");
						comboBox3.Items.Add("1728 W");
						ComboVal.Add(2430);
						ComboVal.Add(1728);
						comboBox3.Enabled = false;
					}
				}

				// Restoring by position keeps the same slot, e.g. the second entry stays second
				// when 1100 VA becomes 916 VA.
				comboBox3.SelectedIndex = tmp;
			}
		}

		/// <summary>
		/// Writes the selection into the buffer at MyAdress, the reverse of ShowData. Bit addresses
		/// read the word, set one bit to whether ComboVal[SelectedIndex] is non-zero, and write the
		/// word back so the other bits survive. Always returns true; an empty selection or a short
		/// ComboVal makes the index lookup throw.
		/// </summary>
		public override bool DataInJbus(byte[] JbusMem) {
			int _MyAdress = (MyAdress - AdressOffset) * 2;


			if(MyAdress == 57685) {
				bool[] bools = new bool[16];
				Privinix.JbusTool.Jbus_WordToBool(JbusMem, _MyAdress, ref bools);

				// Only bits 0, 2, 3, 4 and 5 are written; any other _0xE155_bit writes the word
				// back unchanged.
				if(_0xE155_bit == 0) {
					bools[0] = Convert.ToBoolean(ComboVal[comboBox3.SelectedIndex]);
				} else if(_0xE155_bit == 2) {
					bools[2] = Convert.ToBoolean(ComboVal[comboBox3.SelectedIndex]);
				} else if(_0xE155_bit == 3) {
					bools[3] = Convert.ToBoolean(ComboVal[comboBox3.SelectedIndex]);
				} else if(_0xE155_bit == 4) {
					bools[4] = Convert.ToBoolean(ComboVal[comboBox3.SelectedIndex]);
				} else if(_0xE155_bit == 5) {
					bools[5] = Convert.ToBoolean(ComboVal[comboBox3.SelectedIndex]);
				}

				Privinix.JbusTool.Jbus_SetBoolToWord(JbusMem, _MyAdress, bools);

			} else if(MyAdress == 57684) {
				bool[] bools = new bool[16];
				Privinix.JbusTool.Jbus_WordToBool(JbusMem, _MyAdress, ref bools);
				// Unlike ShowData, the Input Transformer label takes priority here and _0xE154_bit
				// is then ignored.
				if(MyText == "Input Transformer")
					bools[4] = Convert.ToBoolean(ComboVal[comboBox3.SelectedIndex]);
				else {
					if(_0xE154_bit == 0) {
						bools[0] = Convert.ToBoolean(ComboVal[comboBox3.SelectedIndex]);
					}
					if(_0xE154_bit == 7) {
						bools[7] = Convert.ToBoolean(ComboVal[comboBox3.SelectedIndex]);
					}
				}
				Privinix.JbusTool.Jbus_SetBoolToWord(JbusMem, _MyAdress, bools);
			} else if(MyAdress == 57683) {
				bool[] bools = new bool[16];
				Privinix.JbusTool.Jbus_WordToBool(JbusMem, _MyAdress, ref bools);
				bools[_0xE153_bit] = Convert.ToBoolean(ComboVal[comboBox3.SelectedIndex]);

				Privinix.JbusTool.Jbus_SetBoolToWord(JbusMem, _MyAdress, bools);
			} else if(MyAdress == 57737) {
				Int64 data = 0;
				int num_input = 0;
				int _MyAdress2 = 0;
				
				// An entry value of 0 writes the register's own double word back, 1 copies the
				// double word of register 57735, and any other value writes 0.
				num_input = ComboVal[comboBox3.SelectedIndex];
				if(num_input == 0)
					data = Privinix.JbusTool.Jbus_GetDoubleWord(JbusMem, _MyAdress);
				else if(num_input == 1) {
					_MyAdress2 = (57735 - AdressOffset) * 2;
					data = Privinix.JbusTool.Jbus_GetDoubleWord(JbusMem, _MyAdress2);					
				}
				Privinix.JbusTool.Jbus_SetDoubleWord(JbusMem, _MyAdress, data);
			}else if(MyAdress == 57739) {
				// Keeps bit 0 and bits 3 and up, and puts the selection into bits 1-2; + binds
				// tighter than <<, so word 9 (1001) with selection 2 gives ((1 << 2) + 2) << 1 + 1
				// = 13 (1101).
				int v1 =0, v2 = 0;
				v1 = Privinix.JbusTool.Jbus_GetWord(JbusMem, _MyAdress);
				v2 = v1 &0x1;
				v1 = v1 >> 3;
				v2 = ((v1 << 2) + ComboVal[comboBox3.SelectedIndex] << 1) + v2;
				Privinix.JbusTool.Jbus_SetWord(JbusMem, _MyAdress, v2);
			} else if(MyAdress == 57698 && Form4.IsNXT) {

				int data = 0;

				// In the low range the two shown items map to ComboVal entries two places further
				// on, so ComboVal must hold at least SelectedIndex + 3 entries.
				if(E070 <= 1500)
					data = ComboVal[comboBox3.SelectedIndex + 2];
				else
					data = ComboVal[comboBox3.SelectedIndex];
				Privinix.JbusTool.Jbus_SetWord(JbusMem, _MyAdress, data);
			} else {
				if(DataLen == 2) {
					Int64 data = 0;

					data = ComboVal[comboBox3.SelectedIndex];
					Privinix.JbusTool.Jbus_SetDoubleWord(JbusMem, _MyAdress, data);
				} else {
					int data = 0;

					data = ComboVal[comboBox3.SelectedIndex];
					Privinix.JbusTool.Jbus_SetWord(JbusMem, _MyAdress, data);
				}
			}

			return (true);
		}

		/// <summary>
		/// Writes the selected ComboVal value like the generic path of DataInJbus, without address
		/// special cases; for "Bypass Window" a single-word value is also copied to MyAdress2,
		/// while a double-word value goes to MyAdress only. Always returns true.
		/// </summary>
		public bool DataInJbus_2(byte[] JbusMem, string WMI) {
			int _MyAdress;
			int _MyAdress2 = 0;
			if(WMI == "Bypass Window") {
				_MyAdress = (MyAdress - AdressOffset) * 2;
				_MyAdress2 = (MyAdress2 - AdressOffset) * 2;
			} else {
				_MyAdress = (MyAdress - AdressOffset) * 2;
			}


			if(DataLen == 2) {
				Int64 data = 0;

				data = ComboVal[comboBox3.SelectedIndex];
				Privinix.JbusTool.Jbus_SetDoubleWord(JbusMem, _MyAdress, data);
			} else {
				if(WMI == "Bypass Window") {
					int data = 0;

					data = ComboVal[comboBox3.SelectedIndex];
					Privinix.JbusTool.Jbus_SetWord(JbusMem, _MyAdress, data);
					Privinix.JbusTool.Jbus_SetWord(JbusMem, _MyAdress2, data);
				} else {
					int data = 0;

					data = ComboVal[comboBox3.SelectedIndex];
					Privinix.JbusTool.Jbus_SetWord(JbusMem, _MyAdress, data);
				}
			}

			return (true);
		}

		private void button8_Click(object sender, EventArgs e) {
			WriteClickEvent(this);
		}

		public void SelectIndex_ComboBox_For_Default(int _index) {
			comboBox3.SelectedIndex = _index;
		}

		/// <summary>
		/// Sets the index when any of the three bit fields equals which_Bit; fields left at 9999
		/// never match a bit from 0 to 15.
		/// </summary>
		public void SelectIndex_ComboBox_For_Default(int _index , int which_Bit) {
			if(_0xE153_bit == which_Bit)
				comboBox3.SelectedIndex = _index;
			if(_0xE154_bit == which_Bit)
				comboBox3.SelectedIndex = _index;
			if(_0xE155_bit == which_Bit)
				comboBox3.SelectedIndex = _index;
		}

		/// <summary>
		/// Chooses the index from the number in the first three characters of the current item:
		/// "230V" gives 230, at least 200, so index 1, and "120V" gives index 2. A selection must
		/// exist and begin with three digits.
		/// </summary>
		public void SelectIndex_ComboBox_For_Default_Inverter_voltage_configuraiton(int _index) {
			
			string _text = comboBox3.Items[comboBox3.SelectedIndex].ToString();
			int _data = Convert.ToInt32(_text.Substring(0, 3));
			Console.WriteLine(_text);
			if(_data >= 200) {
				comboBox3.SelectedIndex = 1;
			} else {
				comboBox3.SelectedIndex = 2;
			}

		}

		/// <summary>
		/// Label and selected item separated by a tab; a selection must exist, since index -1
		/// fails.
		/// </summary>
		public string GetValue() {
			return (label2.Text + "\t" + comboBox3.Items[comboBox3.SelectedIndex].ToString());
		}

		// 顯示中的值 (不含標題)
		public string Value() {
			return comboBox3.Text;
		}

		protected override void Dispose(bool disposing) {
			if(disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The DropDownList style set below lets the user pick only listed items, not type free
		/// text.
		/// </summary>
		private void InitializeComponent() {
			this.components = new Container();
			this.label2 = new Label();
			this.button8 = new Button();
			this.comboBox3 = new ComboBox();
			this.toolTip1 = new ToolTip(this.components);
			this.SuspendLayout();
			// label2
			this.label2.BackColor = Color.LightSkyBlue;
			this.label2.Font = new Font("新細明體", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(136)));
			this.label2.Location = new Point(2, 0);
			this.label2.Margin = new Padding(2, 0, 2, 0);
			this.label2.Name = "label2";
			this.label2.Size = new Size(272, 20);
			this.label2.TabIndex = 31;
			this.label2.Text = "DCbusP_DC_Offset\t\t\t";
			this.label2.TextAlign = ContentAlignment.MiddleLeft;
			this.label2.Click += new EventHandler(this.label78_Click);
			// button8
			this.button8.Location = new Point(410, 0);
			this.button8.Margin = new Padding(2, 3, 2, 3);
			this.button8.Name = "button8";
			this.button8.Size = new Size(77, 23);
			this.button8.TabIndex = 30;
			this.button8.Text = "Write";
			this.button8.UseVisualStyleBackColor = true;
			this.button8.Click += new EventHandler(this.button8_Click);
			// comboBox3
			this.comboBox3.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBox3.Font = new Font("新細明體", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(136)));
			this.comboBox3.FormattingEnabled = true;
			this.comboBox3.Location = new Point(282, 1);
			this.comboBox3.Margin = new Padding(2, 3, 2, 3);
			this.comboBox3.Name = "comboBox3";
			this.comboBox3.Size = new Size(123, 20);
			this.comboBox3.TabIndex = 29;
			this.comboBox3.SelectedIndexChanged += new EventHandler(this.comboBox3_SelectedIndexChanged);
			// WriteComboBox
			this.AutoScaleDimensions = new SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.Transparent;
			this.Controls.Add(this.label2);
			this.Controls.Add(this.button8);
			this.Controls.Add(this.comboBox3);
			this.Font = new Font("新細明體", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(136)));
			this.Margin = new Padding(2, 3, 2, 3);
			this.Name = "WriteComboBox";
			this.Size = new Size(500, 27);
			this.Load += new EventHandler(this.WriteComboBox_Load);
			this.ResumeLayout(false);
		}

	}
}
