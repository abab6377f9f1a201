/*
 * Turns write requests from the tool's setting controls into queued UPS register commands. Most
 * handlers first re-enter themselves on the UI thread through Invoke. They then have the control
 * serialize its value into ManagePrivinix.InterFaceJbusMem and stop if that returns false. Next
 * they usually copy the same value into MachineJbusMem, queue write or read commands on
 * ManagePrivinix, and finish with InToWorkMode and a label. Many handlers also set word 912 and
 * queue a write of register 57800 after the setting itself. The remaining handlers pick the port,
 * restore default selections, hand control to Form3 while the worker thread is stopped, and give
 * tab pages keyboard focus.
 */
using System;
using System.Windows.Forms;
using System.IO.Ports;
using System.Threading;


using UPS_Ssetting_Tool;
using Privinix;
using CODE;
namespace UPS_Ssetting_Tool
{
	public partial class Form1 : Form
	{
	    /// <summary>
	    /// Handles a checkbox write. The interface image is filled first, and its result decides
	    /// whether anything else happens. The machine image is then updated to match, and two
	    /// writes are queued: the control's own register, then register 57800.
	    /// </summary>
	    public void CheckWriteClickEventCallBack(WriteCheckBox Obj)
	    {
				// Called from another thread, this re-runs on the UI thread and returns, so the
				// body below runs only once per click.
				if(this.InvokeRequired) this.Invoke(new CheckWriteClickToInterfaceDelegate(this.CheckWriteClickEventCallBack),new object[]{Obj});
				else
				{
					bool Done=false;
					
	                // If the control rejects its value, nothing is mirrored or queued.
	                Done=Obj.DataInJbus(this.ManagePrivinix.InterFaceJbusMem);
	                if(Done==false) return;
	                
	                // Runs only after the interface image accepted the value, so the machine image
	                // never takes a value the interface image refused.
	                Obj.DataInJbus(this.ManagePrivinix.MachineJbusMem);
	                
					//寫入JBUS
					JbusTool.Jbus_SetWord(this.ManagePrivinix.InterFaceJbusMem,912,1);
					// Offset 912 pairs with register 57800 by the (address − 57344) × 2 rule
					// followed by every offset/address pair here: (57800 − 57344) × 2 = 912. The
					// setting's own write is queued before the 57800 write, so the device gets the
					// value first.
					this.ManagePrivinix.AddWriteOneWordDataCommand(Obj.MyAdress,Obj.PageNum,"Write "+Obj.MyText);
					
					//丟擲事件中,是否要使用戶重啟UPS
					this.ManagePrivinix.AddWriteOneWordDataCommand(57600+200,Obj.PageNum,"Write "+Obj.MyText);
					// The label passed here is the same text used on the queued commands.
					this.InToWorkMode("Write "+Obj.MyText);
				}
				
	    }
		
		/// <summary>
		/// Handles button writes. Address 57803 (57600+200+3) gets a two-step calibration sequence,
		/// ARES machines only queue a read, and every other machine writes the button's register
		/// directly.
		/// </summary>
		public void ButtonWriteClickEventCallBack(WriteButton Obj)
		{
			bool Done=false;
			if(this.InvokeRequired) this.Invoke(new ButtonWriteClickToInterfaceDelegate(this.ButtonWriteClickEventCallBack),new object[]{Obj});
			else
			{
				//考慮量測的特殊情事
				if(Obj.MyAdress==(57600+200+3))
				{
					// The skip text moves straight to step 1 and refreshes the calibration view
					// without queuing any command.
					if(Obj.MyText.Contains("Skip Calibration mode 1")==true  )
					{
						this.CalibationStep=1;
						this.ReNewCalibration();
						return;
					}
					
					// Step 0 sends the first calibration pass. Any other step value takes the
					// second pass in the else branch.
					if(this.CalibationStep==0)
					{
						// Sets the link type from the enum name (for example "MS_III" or "ARES")
						// before serializing, so the calibration data is built for the current
						// machine.
						this.Calibration.SetRs232orUSB(this.MachineMode.ToString());

						Done=this.Calibration.DataInJbus(this.ManagePrivinix.InterFaceJbusMem);
						if(Done==false) return;
						this.Calibration.DataInJbus(this.ManagePrivinix.MachineJbusMem);
						
						// Offset 918 is register 57803, set to 1 here to mark pass one. In the
						// else branch it is set to 2.
						JbusTool.Jbus_SetWord(this.ManagePrivinix.InterFaceJbusMem,918,1);
						JbusTool.Jbus_SetWord(this.ManagePrivinix.MachineJbusMem,918,1);
						
						// Queues the 7-word block 57804–57810 ahead of the single write of 57803,
						// so the data is on the device before the trigger word.
						this.ManagePrivinix.AddWriteDataCommand(57600+200+4,7,Obj.PageNum,"Calibration1");
	                    this.ManagePrivinix.AddWriteOneWordDataCommand(Obj.MyAdress,Obj.PageNum,"Write "+Obj.MyText);
	                   
		                    // On MS90 firmware, calibration words are copied into the 58482–58484
		                    // range as well.
		                    if(Form4.E416_version.Contains("MS90"))
		                    {
		                    	int Calibration_Value=0;
		                    	int Calibration_Value_2 = 0;
		                    	
		                    	// Offset 928 is register 57808, one of the words just serialized.
		                    	// Offset 2278 is register 58483.
		                    	Calibration_Value = JbusTool.Jbus_GetWord(this.ManagePrivinix.InterFaceJbusMem,928);
		                    	Calibration_Value_2=JbusTool.Jbus_GetWord(this.ManagePrivinix.InterFaceJbusMem,2278);
		                    	
		                    	// The first value goes to 58482 (offset 2276) in both images, and
		                    	// the second goes to 58483 and 58484, so the 3-word write below
		                    	// sends 58482–58484.
		                    	JbusTool.Jbus_SetWord(this.ManagePrivinix.InterFaceJbusMem,2276,Calibration_Value);
		                    	JbusTool.Jbus_SetWord(this.ManagePrivinix.MachineJbusMem,2276,Calibration_Value);
		                    	
		                    	JbusTool.Jbus_SetWord(this.ManagePrivinix.InterFaceJbusMem,2278,Calibration_Value_2);
		                    	JbusTool.Jbus_SetWord(this.ManagePrivinix.MachineJbusMem,2278,Calibration_Value_2);
		                    	
		                    	JbusTool.Jbus_SetWord(this.ManagePrivinix.InterFaceJbusMem,2280,Calibration_Value_2);
		                    	JbusTool.Jbus_SetWord(this.ManagePrivinix.MachineJbusMem,2280,Calibration_Value_2);
		                    	
		                        this.ManagePrivinix.AddWriteDataCommand(58482,3,Obj.PageNum,"Calibration1");
		                    // Offset 2274 is register 58481. It is set to 1 and written after the
		                    // 3-word block.
		                    JbusTool.Jbus_SetWord(this.ManagePrivinix.InterFaceJbusMem,2274,1);
		               		JbusTool.Jbus_SetWord(this.ManagePrivinix.MachineJbusMem,2274,1);
		               		this.ManagePrivinix.AddWriteOneWordDataCommand(58481,Obj.PageNum,"Write "+Obj.MyText);
		            }
	                // The label "Calibration1" is used for the whole first pass, including the
	                // MS90 part.
	                this.InToWorkMode("Calibration1");
					}
					else
					{
						// Pass two serializes the calibration data again, into both images, before
						// writing.
						Done=this.Calibration.DataInJbus(this.ManagePrivinix.InterFaceJbusMem);
						if(Done==false) return;
						this.Calibration.DataInJbus(this.ManagePrivinix.MachineJbusMem);
						
						JbusTool.Jbus_SetWord(this.ManagePrivinix.InterFaceJbusMem,918,2);
						JbusTool.Jbus_SetWord(this.ManagePrivinix.MachineJbusMem,918,2);
	                    // Register 57807 is written before the 57803 trigger carrying value 2.
	                    this.ManagePrivinix.AddWriteOneWordDataCommand(57807,Obj.PageNum,"Output Voltage");
	                    this.ManagePrivinix.AddWriteOneWordDataCommand(Obj.MyAdress,Obj.PageNum,"Write "+Obj.MyText);
	                    this.InToWorkMode("Calibration2");
					}
					
					// Calibration always returns here, so the general write paths below never run
					// for address 57803.
					return;
				}
				
				// On ARES the value is serialized into the interface image only, and the only
				// command queued is a read.
				if(this.MachineMode==MachineModeEnum.ARES)
				{
				
				      Done=false;
				      Done=Obj.DataInJbus(this.ManagePrivinix.InterFaceJbusMem);
		              
		              // The loop body runs once. It queues a read of one word at 57506 with tag
		              // -1357.
		              for(int n=0;n<1;n++)
		              {
		              	
		              	ManagePrivinix.AddReadDataCommand(57506,1,-1357,"READ Data");
		              	
		              }
		              
	              this.InToWorkMode("Write "+Obj.MyText);
	              
				}
				else
				{
					// Non-ARES path: the control's register is written without mirroring into the
					// machine image.
					Done=false;
					Done=Obj.DataInJbus(this.ManagePrivinix.InterFaceJbusMem);
					this.ManagePrivinix.AddWriteOneWordDataCommand(Obj.MyAdress,Obj.PageNum,"Write "+Obj.MyText);
					
					//丟擲事件中,是否要使用戶重啟UPS
					if(Form4.E416_version.Contains("MS90"))
					{
						// On MS90 firmware, register 58480 (offset 2272) is set to 1 and written
						// after the setting.
						JbusTool.Jbus_SetWord(this.ManagePrivinix.InterFaceJbusMem,2272,1);
						this.ManagePrivinix.AddWriteOneWordDataCommand(58480,Obj.PageNum,"Write "+Obj.MyText);
					}
					
					this.InToWorkMode("Write "+Obj.MyText);
				}
		        
			}
		
		}
		
		
		
		/// <summary>
		/// ARES-only version of the button handler. On any other machine mode it does nothing after
		/// marshalling. The read it queues uses tag -1359, which tells it apart from the -1357 read
		/// above.
		/// </summary>
		public void ButtonWriteClickEventCallBack_Ares(WriteButton Obj)
		{
			bool Done=false;
			if(this.InvokeRequired) this.Invoke(new ButtonWrite_Ares_ClickToInterfaceDelegate(this.ButtonWriteClickEventCallBack_Ares),new object[]{Obj});
			else
			{
				
				
				if(this.MachineMode==MachineModeEnum.ARES)
				{
				
				      Done=false;
				      
				      Done=Obj.DataInJbus(this.ManagePrivinix.InterFaceJbusMem);
		              
		              for(int n=0;n<1;n++)
		              {
		              	ManagePrivinix.AddReadDataCommand(57506,1,-1359,"READ Data");
		              	
		              }
		              
	              this.InToWorkMode("Write "+Obj.MyText);
	              
				}
				
		        
			}
		
		}
		
		/// <summary>
		/// Handles baud-rate and priority controls. These use the same serialize, mirror and write
		/// pattern as the checkbox handler, except that registers 58128–58143 skip the 57800 write.
		/// </summary>
		private void BaudandPriorityClickEventCallBack(BaudandPriority Obj)
		{
			bool Done=false;
			if(this.InvokeRequired) this.Invoke(new BaudandPriorityClickEventCallBackDelegate(this.BaudandPriorityClickEventCallBack),new object[]{Obj});
			else
			{
				Done=false;
				Done=Obj.DataInJbus(this.ManagePrivinix.InterFaceJbusMem);
				if(Done==false) return;
				
				Obj.DataInJbus(this.ManagePrivinix.MachineJbusMem);
              
              this.ManagePrivinix.AddWriteOneWordDataCommand(Obj.MyAdress,Obj.PageNum,"Write "+Obj.MyText);
              // Example: a control at 58130 queues only its own write, while one at 57700 also
              // sets word 912 and queues 57800.
              if(Obj.MyAdress <58128 || Obj.MyAdress>58143)
              {
              	JbusTool.Jbus_SetWord(this.ManagePrivinix.InterFaceJbusMem,912,1);
              	this.ManagePrivinix.AddWriteOneWordDataCommand(57600+200,Obj.PageNum,"Write "+Obj.MyText);
              }
              this.InToWorkMode("Write "+Obj.MyText);
			}
		}
		
		/// <summary>
		/// Writes a month/day control. The order is the same as the checkbox handler: validate into
		/// the interface image, mirror, write the register, then write 57800.
		/// </summary>
		public void MonthDayClickEventCallBack(MonthDay Obj)
		{
			if(this.InvokeRequired)this.Invoke(new MonthDayClickToInterfaceDelegate(this.MonthDayClickEventCallBack),new object[]{Obj});
			else
			{
				bool Done=false;
				Done=Obj.DataInJbus(this.ManagePrivinix.InterFaceJbusMem);
				if(Done==false) return;
				
				Obj.DataInJbus(this.ManagePrivinix.MachineJbusMem);
	              JbusTool.Jbus_SetWord(this.ManagePrivinix.InterFaceJbusMem,912,1);
	              //寫入指令
	              this.ManagePrivinix.AddWriteOneWordDataCommand(Obj.MyAdress,Obj.PageNum,"Write "+Obj.MyText);
	              this.ManagePrivinix.AddWriteOneWordDataCommand(57600+200,Obj.PageNum,"Write "+Obj.MyText);
	              this.InToWorkMode("Write "+Obj.MyText);  
			}
			
		
		}
		
		/// <summary>
		/// Writes a year/month/day control into the interface image only, then queues a fixed
		/// sequence: 57848 and 57849 with constant values, the year to 57769, month and day to
		/// 57770, battery life to 57771, and finally 57800.
		/// </summary>
		public void YearMonthDayClickEventCallBack(YearMonthDay Obj)
		{
			if(this.InvokeRequired)this.Invoke(new YearMonthDayClickToInterfaceDelegate(this.YearMonthDayClickEventCallBack),new object[]{Obj});
			else
			{
				bool Done=false;
				Done=Obj.DataInJbus(this.ManagePrivinix.InterFaceJbusMem);
				if(Done==false) return;
		              	
		              	// Offsets 1008 and 1010 pair with 57848 and 57849. The constants are
		              	// written as given, and both writes use page 1 rather than the control's
		              	// page.
		              	JbusTool.Jbus_SetWord(this.ManagePrivinix.InterFaceJbusMem,1008,29591);
		              	this.ManagePrivinix.AddWriteOneWordDataCommand((ushort)57848,1,"Write 0xE1F8");
		              	JbusTool.Jbus_SetWord(this.ManagePrivinix.InterFaceJbusMem,1010,34368);
		              	this.ManagePrivinix.AddWriteOneWordDataCommand((ushort)57849,1,"Write 0xE1F9");
		              	
		              	string year_value=Obj.Year_Value();
		              	string month_value=Obj.Month_Value();
		              	string day_value=Obj.Day_Value();
		              	// Pads a one-character day with a leading zero so month and day join into
		              	// one number. Example: month "3", day "5" gives "305", which becomes 305.
		              	// Month "12", day "25" gives 1225.
		              	if(day_value.Length>1)
		              	{
		              		//Nothing special do
		              	}else day_value="0"+day_value;
		              	
	
		              	// Convert.ToInt32 throws FormatException if the year, month or day text is
		              	// not numeric.
		              	JbusTool.Jbus_SetWord(this.ManagePrivinix.InterFaceJbusMem,850,Convert.ToInt32(year_value));
		              	this.ManagePrivinix.AddWriteOneWordDataCommand((ushort)57769,1,"Write 0xE1A9");
		              	JbusTool.Jbus_SetWord(this.ManagePrivinix.InterFaceJbusMem,852,Convert.ToInt32(month_value+day_value));
		              	this.ManagePrivinix.AddWriteOneWordDataCommand((ushort)57770,1,"Write 0xE1AA");
		              	
		               	// Battery life comes from the static WriteTextBox.Nomal_Battery_Life, not
		               	// from this control.
		               	int Batter_Life=WriteTextBox.Nomal_Battery_Life;
		              	JbusTool.Jbus_SetWord(this.ManagePrivinix.InterFaceJbusMem,854,Batter_Life);
		              	this.ManagePrivinix.AddWriteOneWordDataCommand((ushort)57771,Obj.PageNum,"Write "+Obj.MyText);
		              	
		              	JbusTool.Jbus_SetWord(this.ManagePrivinix.InterFaceJbusMem,912,1);
		              	// The final 57800 write is queued after all the date words.
		              	this.ManagePrivinix.AddWriteOneWordDataCommand((ushort)57800,1,"Write ALL");
		              	this.InToWorkMode("Write "+Obj.MyText);  
			}

		}

		/// <summary>
		/// Generic write for any FatherObj. It sends a one-word or multi-word write depending on
		/// DataLen and then decides whether to add the 57800 write.
		/// </summary>
		public void WriteFatherClickEventCallBack(FatherObj  Obj)
		{
			
			if(this.InvokeRequired)this.Invoke(new WriteClickFatherDelegate(this.WriteFatherClickEventCallBack),new object[]{Obj});
			else
			{
				bool Done=false;
				Done=Obj.DataInJbus(this.ManagePrivinix.InterFaceJbusMem);
				if(Done==false) return;
				
				Obj.DataInJbus(this.ManagePrivinix.MachineJbusMem);
				// A DataLen of 1 uses the one-word command. Any other length writes DataLen words
				// starting at MyAdress.
				if(Obj.DataLen==1)
				this.ManagePrivinix.AddWriteOneWordDataCommand(Obj.MyAdress,Obj.PageNum,"Write "+Obj.MyText);
				else
				this.ManagePrivinix.AddWriteDataCommand(Obj.MyAdress,Obj.DataLen,Obj.PageNum,"Write "+Obj.MyText);
				
                //監聽清除資訊的動作
                if(Obj.MyAdress>=57634 && Obj.MyAdress<=57663)
                {
                	// Registers 57634–57663 set DoneAllClearInformation so other code can tell
                	// that a clear operation was sent.
                	this.DoneAllClearInformation=true;
                }
                //監聽UPS Resturt
                if(Obj.MyAdress>=57802 && Obj.MyAdress<=57810)
                {
                	//NOP
                }
                else
                {
                //丟擲事件中,是否要使用戶重啟UPS
                JbusTool.Jbus_SetWord(this.ManagePrivinix.InterFaceJbusMem,912,1);
                // Skipped for registers 57802–57810, so writes in that range are not followed by a
                // 57800 write.
                this.ManagePrivinix.AddWriteOneWordDataCommand(57600+200,Obj.PageNum,"Write "+Obj.MyText);
                }
                this.InToWorkMode("Write "+Obj.MyText);
			}
		}
		
		/// <summary>
		/// A selection change only refreshes the auto-restart view on tabPage3 from UPSStatus. No
		/// command is queued.
		/// </summary>
		public void WriteSelectEventCallBack(WriteComboBox_plus_TextBox Obj)
		{
			if(this.InvokeRequired)this.Invoke(new WriteComboBoxSelect_Form1Delegate(this.WriteSelectEventCallBack),new object[]{Obj});
			else
			{
				this.RenewInterface_AutoRestart(this.tabPage3,this.UPSStatus);
			}
		}
		/// <summary>
		/// Same refresh as the single-combo handler, for the multiple-choice combo.
		/// </summary>
		public void MulitWriteSelectEventCallBack(WriteComboBox_Multiple Obj)
		{
			if(this.InvokeRequired)this.Invoke(new WriteMultiComboBoxSelect_Form1Delegate(this.MulitWriteSelectEventCallBack),new object[]{Obj});
			else
			{
				this.RenewInterface_AutoRestart(this.tabPage3,this.UPSStatus);
			}
		}
		
		/// <summary>
		/// Same refresh, triggered by the autonomy control.
		/// </summary>
		public void AutonomyObjSelectEventCallBack(AutonomyObj Obj)
		{
			if(this.InvokeRequired)this.Invoke(new AutonomyObjSelect_Form1Delegate(this.AutonomyObjSelectEventCallBack),new object[]{Obj});
			else
			{
				this.RenewInterface_AutoRestart(this.tabPage3,this.UPSStatus);
				
			}
		}
		
		
		
		/// <summary>
		/// Writes one dry-contact I/O register, then reads back the 9-word block at 58112 with tag
		/// -14877 so the view can pick up the device state.
		/// </summary>
		private void DryContactIOnputWriteEvent(DryContactIOPutObj Obj)
		{
			bool Done=false;
			Done=Obj.DataInJbus(this.ManagePrivinix.InterFaceJbusMem);
			this.ManagePrivinix.AddWriteOneWordDataCommand(Obj.MyAdress,Obj.PageNum,"Write "+Obj.MyText);
			this.ManagePrivinix.AddReadDataCommand(58112,9,-14877,"");
			this.InToWorkMode("Write "+Obj.MyText);
		}
		/// <summary>
		/// Writes one relay register without a read-back.
		/// </summary>
		private void DryContactRealyWriteEvent(DryContactRealyObj Obj)
		{
			bool Done=false;
			Done=Obj.DataInJbus(this.ManagePrivinix.InterFaceJbusMem);
			this.ManagePrivinix.AddWriteOneWordDataCommand(Obj.MyAdress,Obj.PageNum,"Write "+Obj.MyText);
			this.InToWorkMode("Write "+Obj.MyText);
		}
		/// <summary>
		/// Writes one relay register, then reads back the 9-word block at 58112 with tag -14788.
		/// </summary>
		private void DryContactRealyWriteAndReadAllEvent(DryContactRealyObj Obj)
		{
			bool Done=false;
			Done=Obj.DataInJbus(this.ManagePrivinix.InterFaceJbusMem);
			this.ManagePrivinix.AddWriteOneWordDataCommand(Obj.MyAdress,Obj.PageNum,"Write "+Obj.MyText);
			this.ManagePrivinix.AddReadDataCommand(58112,9,-14788,"");
			this.InToWorkMode("Write "+Obj.MyText);
		}
		
		/// <summary>
		/// Sets drycard_Default_seperate and enters work mode before asking the relay object to
		/// send its text. No JBUS write is queued here.
		/// </summary>
		private void DryContactRealy_WriteEvent_Default_All(DryContactRealyObj Obj)
		{
			if(this.InvokeRequired)
			{
				
				this.Invoke(new DryContactRealyDelegate_Default_All_inForm1(this.DryContactRealy_WriteEvent_Default_All),new object[]{Obj});
			}
			else
			{
			drycard_Default_seperate=true;
			
			this.InToWorkMode("Write "+Obj.MyText);
			Obj.SendTexttoDryRelay();
			}
		}
		
		/// <summary>
		/// Writes the whole dry-contact block (9 words from 58112, page -1), then reads it back.
		/// For an agency user on a small Dry_Card, every I/O entry is first set to short before
		/// serializing.
		/// </summary>
		private void button9_Click(object sender, EventArgs e)
		{
			if(IsAgency==true && Machine_Type == "Dry_Card" && Form4.DryCardIsSmall)
			{
				foreach(DryContactIOPutObj Inside_Obj in this.Dry_Contract.DryContactIOList)
				{
					Inside_Obj.SetShortTrue();
				}
			}
			
			bool Done=false;
			// Both images are filled before the block write is queued. The Done result is not used
			// to stop the write.
			Done=Dry_Contract.DataInJbus(this.ManagePrivinix.InterFaceJbusMem);
			Dry_Contract.DataInJbus(this.ManagePrivinix.MachineJbusMem);
			
			this.ManagePrivinix.AddWriteDataCommand(58112,9,-1,"Write ALL ");
			this.ManagePrivinix.AddReadDataCommand(58112,9,-1487,"Read data");
			this.InToWorkMode("Write ALL");
		}
		
		/// <summary>
		/// Saves the chosen port name to Set.imy in the startup folder, then calls button1_Click
		/// with null arguments. SelectedItem must be non-null, or ToString throws.
		/// </summary>
		private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
		{
			string MyPortData=this.comboBox1.SelectedItem.ToString();
			Privinix.FileTool.WriteFile(Application.StartupPath+"\\Set.imy",MyPortData);
			this.button1_Click(null,null);
		}
		
		/// <summary>
		/// Rebuilds the port list on every drop-down. "USB" always comes first and the system
		/// serial ports follow.
		/// </summary>
		private void comboBox1_DropDown(object sender, EventArgs e)
		{
			this.comboBox1.Items.Clear();
			string[] vPortName=SerialPort.GetPortNames();
			this.comboBox1.Items.Add("USB");
			
			for(int MyList=0;MyList<vPortName.Length;MyList++)
			this.comboBox1.Items.Add(vPortName[MyList]);
			
			// When no serial port exists, "COM1" is added, so the list always has USB plus at
			// least one COM entry.
			if(vPortName.Length==0)
			this.comboBox1.Items.Add("COM1");
			
		}
		/// <summary>
		/// Restores default selections on the status controls by register address, then shows a
		/// confirmation message.
		/// </summary>
		private void button3_Click(object sender, EventArgs e)
		{
			foreach(WriteComboBox MyWrite in UPSStatus.ComboList)
			{
				
				if(MyWrite.MyAdress==57696)
				{
					MyWrite.SelectIndex_ComboBox_For_Default(1);
				}
				if(MyWrite.MyAdress==57709)
				{
					MyWrite.SelectIndex_ComboBox_For_Default(1);
				}
				if(MyWrite.MyAdress==57698)
				{
					MyWrite.SelectIndex_ComboBox_For_Default_Inverter_voltage_configuraiton(0);
				}
				if(MyWrite.MyAdress==57693)
				{
					MyWrite.SelectIndex_ComboBox_For_Default(1);
				}
				if(MyWrite.MyAdress==57726)
				{
					MyWrite.SelectIndex_ComboBox_For_Default(1);
				}
				// 57685 is matched twice in this loop. On MS_III the second block overrides the
				// (0,3) choice with (1,0), and on ARES with (0,0). Any other mode keeps (0,3).
				if(MyWrite.MyAdress==57685)
				{
					MyWrite.SelectIndex_ComboBox_For_Default(0,3);
				}
				if(MyWrite.MyAdress==57685)
				{
					if(this.MachineMode==MachineModeEnum.MS_III)
						MyWrite.SelectIndex_ComboBox_For_Default(1,0);
					else if(this.MachineMode==MachineModeEnum.ARES)
						MyWrite.SelectIndex_ComboBox_For_Default(0,0);
					
				}
				if(MyWrite.MyAdress==57684)
				{
					if(this.MachineMode==MachineModeEnum.ARES)
						MyWrite.SelectIndex_ComboBox_For_Default(0,0);
				}
				
			}
			
			// The G8 combo list is walked twice, once for 57699 and once for 57693.
			foreach(ForG8_WriteComboBox MyWrite in UPSStatus.ComboList_ForG8)
			{
				if(MyWrite.MyAdress==57699)
				{
					MyWrite.SelectIndex_ComboBox_For_Default(0);
				}
			}
			
			foreach(ForG8_WriteComboBox MyWrite in UPSStatus.ComboList_ForG8)
			{
				if(MyWrite.MyAdress==57693)
				{
					MyWrite.SelectIndex_ComboBox_For_Default(1);
				}
			}
			foreach(WriteComboBox_Transformer MyWrite in UPSStatus.ComboBoxTransformer_Object)
			{
				if(MyWrite.MyAdress==57685)
				{
					MyWrite.SelectIndex_ComboBox_For_Default(0);
				}
			}
			foreach(For_EPO_Operating_Mode_WriteComboBox MyWrite in UPSStatus.ComboList_EPO_Operating_Mode)
			{
				if(MyWrite.MyAdress==57724)
				{
					MyWrite.SelectIndex_ComboBox_For_Default(0);
				}
			}
			foreach(AutonomyObj MyObj in UPSStatus.Autonomy_Object)
			{
				if(MyObj.MyAdress==57727)
				{
					MyObj.SelectIndex_ComboBox_For_Default(0);
				}
			}
			
			foreach(CVCF_WriteComboBox MyObj in UPSStatus.ComboList_CVCF)
			{
				if(MyObj.MyAdress==57690)
				{
					MyObj.SelectIndex_ComboBox_For_Default(0);
				}
			}
			foreach(WriteComboBox_plus_TextBox MyObj in UPSStatus.ComboList_ForAutoRestart)
			{
				if(MyObj.MyAdress==57706)
				{
					MyObj.SelectIndex_ComboBox_For_Default(1);
				}
			}
			// Text defaults depend on the mode name. ARES gets "10" at 57713 and "15" at 57734.
			// MS_III gets "120" at 57713. Other modes are left unchanged.
			foreach(WriteTextBox MyTextbox in UPSStatus.TextList)
			{
				if(this.MachineMode.ToString()=="ARES")
				{
				if(MyTextbox.MyAdress==57713)
				{
					MyTextbox.SelectIndex_TextBox_For_Default("10");
				}
				
				if(MyTextbox.MyAdress==57734)
				{
					MyTextbox.SelectIndex_TextBox_For_Default("15");
				}
				}
				else if(this.MachineMode.ToString()=="MS_III")
				{
					if(MyTextbox.MyAdress==57713)
				{
					MyTextbox.SelectIndex_TextBox_For_Default("120");
				}
				}
				
			}

			// Outlet defaults are restored only on ARES.
			foreach(OutLet_setting_Group MyObj in OutLetRelay_1.OutLet_Group_Object)
			{
				if(this.MachineMode.ToString()=="ARES")
					MyObj.SelectIndex_Outlet_Setting_For_Default();
			}
				
			
			foreach(WriteComboBox_Multiple MyWrite in UPSStatus.ComboMultiList)
			{
				
				if(MyWrite.MyAdress==57685)
				{
					MyWrite.SelectIndex_ComboBox_For_Default(0);
				}
			}	
				
			MessageBox.Show("initial work completely");
		}
	
	/// <summary>
	/// Switches to Form3. It stops the worker loop, hides this form during the modal dialog, then
	/// starts a new WorkLoop thread and calls button5_Click once Form3 closes.
	/// </summary>
	private void button14_Click(object sender, EventArgs e)
	{
		Form3 form3=new Form3(this);
		// Clearing Working and sleeping one second gives WorkLoop a chance to exit before the
		// thread is aborted and joined.
		this.Working=false;
		Thread.Sleep(1000);
		//Stop Form1 thread
		if(this.workerThread!=null)
		{
			this.workerThread.Abort();
			this.workerThread.Join();
		}
		
		this.Visible=false;
		form3.ShowDialog();
		this.Working=true;
		// A new Thread object is required because the aborted thread cannot be restarted.
		this.workerThread=new Thread(new ThreadStart(this.WorkLoop));
		this.workerThread.Start();
		this.Visible=true;
		button5_Click(null,null);
	}
		
		
		private void groupBox3_Enter(object sender, System.EventArgs e)
		{
			
		}
		
		//指定Tab page為可接收鍵盤的
		private void tabPage2_Click(object sender, System.EventArgs e)
		{
			// Focusing the clicked page lets it receive keyboard input. The other tab-page
			// handlers below do the same for their pages.
			this.tabPage2.Focus();
		}
		private void tabPage3_Click(object sender, System.EventArgs e)
		{
			this.tabPage3.Focus();
		}
		
		private void tabPage7_Click(object sender, System.EventArgs e)
		{
			this.tabPage7.Focus();
		}
		private void tabPage10_Click(object sender, System.EventArgs e)
		{
			this.tabPage10.Focus();
		}
		private void tabPage12_Click(object sender, System.EventArgs e)
		{
			this.tabPage12.Focus();
		}
		private void tabPage4_Click(object sender, System.EventArgs e)
		{
			this.tabPage4.Focus();
		}
		private void tabPage6_Click(object sender, System.EventArgs e)
		{
			this.tabPage6.Focus();
		}
		private void tabPage11_Click(object sender, System.EventArgs e)
		{
			this.tabPage11.Focus();
		}
		
		private void tabPage8_Click(object sender, System.EventArgs e)
		{
			this.tabPage8.Focus();
		}
		
		private void tabPage9_Click(object sender, System.EventArgs e)
		{
			this.tabPage9.Focus();
		}
		
		
		/// <summary>
		/// In fake mode this calls button5_Click directly. Otherwise, selecting PortName raises
		/// SelectedIndexChanged when it changes the selection, which saves the port and calls
		/// button1_Click.
		/// </summary>
		private void Form1_Shown(object sender, System.EventArgs e)
		{
			if(fakeFlag) button5_Click(null, null);
			else comboBox1.SelectedItem = PortName;
		}
	}
}
