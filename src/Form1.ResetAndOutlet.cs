/*
 * Part of the main form: snapshots device registers around a reset, restores them afterwards,
 * saves a settings block, and toggles outlet switch bits. Registers are reached through two byte
 * images, MachineJbusMem (values read from the device) and InterFaceJbusMem (values to write),
 * where register R sits at byte offset (R - 57344) * 2. Each reset handler copies registers 57536
 * to 57579, queues the reset command, then starts a background thread. That thread polls the
 * static flag Form1.RestIsOK and writes the snapshot back only after seeing it true. The outlet
 * path works the same way, waiting on Manual_Outlet_Control_Switch_Readed before changing bits of
 * register 57830.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CODE;
using System.Threading;
using Microsoft.Win32;
namespace UPS_Ssetting_Tool
{
	public partial class Form1 : Form
	{
		/// <summary>
		/// Gathers the current value of every control wrapper on every settings page into
		/// _All_Imformation_ by calling GetValue on each. Pages are visited in a fixed order:
		/// Measurement, TPage1Obj, ADCStatus, UPSStatus, SPECFUN, OutLetRelay, OutLetRelay_1,
		/// BatteryStatus, Calibration, SoftwareInformation, TableStatus, Information. Within a page
		/// the lists are visited in the same fixed order. The method only appends; nothing here
		/// clears the list first, so entries from an earlier call stay in front of these.
		/// </summary>
		private void WriteLog(PageAllObj PageObj)
		{
			// Measurement's lists come first; any list with no items adds nothing.
			foreach (AutonomyObj S in Measurement.Autonomy_Object)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (BaudandPriority S in Measurement.BaudandPriorityList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (OutLet_setting_Group S in Measurement.OutLet_Group_Object)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteCheckBox S in Measurement.CheckList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteComboBox_Transformer S in Measurement.ComboBoxTransformer_Object)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteComboBox S in Measurement.ComboList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (CVCF_WriteComboBox S in Measurement.ComboList_CVCF)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (For_EPO_Operating_Mode_WriteComboBox S in Measurement.ComboList_EPO_Operating_Mode)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (ForG8_WriteComboBox S in Measurement.ComboList_ForG8)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (MonthDay S in Measurement.MonthDayList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteTextBox S in Measurement.TextList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteStringBox S in Measurement.WriteStringList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteTextBox5978 S in Measurement.WriteTextBox_5978)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			// TPage1Obj is iterated directly as a collection of ShowObj, unlike the other pages,
			// whose values come from their typed lists.
			foreach (ShowObj S in TPage1Obj)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			// ADCStatus follows the same thirteen-list pattern used for Measurement.
			foreach (AutonomyObj S in ADCStatus.Autonomy_Object)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (BaudandPriority S in ADCStatus.BaudandPriorityList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (OutLet_setting_Group S in ADCStatus.OutLet_Group_Object)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteCheckBox S in ADCStatus.CheckList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteComboBox_Transformer S in ADCStatus.ComboBoxTransformer_Object)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteComboBox S in ADCStatus.ComboList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (CVCF_WriteComboBox S in ADCStatus.ComboList_CVCF)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (For_EPO_Operating_Mode_WriteComboBox S in ADCStatus.ComboList_EPO_Operating_Mode)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (ForG8_WriteComboBox S in ADCStatus.ComboList_ForG8)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (MonthDay S in ADCStatus.MonthDayList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteTextBox S in ADCStatus.TextList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteStringBox S in ADCStatus.WriteStringList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteTextBox5978 S in ADCStatus.WriteTextBox_5978)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			// UPSStatus has the same thirteen lists plus two of its own, read at the end of its
			// block.
			foreach (AutonomyObj S in UPSStatus.Autonomy_Object)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (BaudandPriority S in UPSStatus.BaudandPriorityList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (OutLet_setting_Group S in UPSStatus.OutLet_Group_Object)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteCheckBox S in UPSStatus.CheckList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteComboBox_Transformer S in UPSStatus.ComboBoxTransformer_Object)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteComboBox S in UPSStatus.ComboList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (CVCF_WriteComboBox S in UPSStatus.ComboList_CVCF)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (For_EPO_Operating_Mode_WriteComboBox S in UPSStatus.ComboList_EPO_Operating_Mode)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (ForG8_WriteComboBox S in UPSStatus.ComboList_ForG8)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (MonthDay S in UPSStatus.MonthDayList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteTextBox S in UPSStatus.TextList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteStringBox S in UPSStatus.WriteStringList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteTextBox5978 S in UPSStatus.WriteTextBox_5978)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			// Only UPSStatus contributes YearMonthDay and combo-plus-textbox values; no other page
			// is queried for these two list types.
			foreach (YearMonthDay S in UPSStatus.YearMonthDayList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteComboBox_plus_TextBox S in UPSStatus.ComboList_ForAutoRestart)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			// SPECFUN and the pages after it repeat the standard thirteen-list sequence.
			foreach (AutonomyObj S in SPECFUN.Autonomy_Object)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (BaudandPriority S in SPECFUN.BaudandPriorityList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (OutLet_setting_Group S in SPECFUN.OutLet_Group_Object)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteCheckBox S in SPECFUN.CheckList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteComboBox_Transformer S in SPECFUN.ComboBoxTransformer_Object)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteComboBox S in SPECFUN.ComboList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (CVCF_WriteComboBox S in SPECFUN.ComboList_CVCF)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (For_EPO_Operating_Mode_WriteComboBox S in SPECFUN.ComboList_EPO_Operating_Mode)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (ForG8_WriteComboBox S in SPECFUN.ComboList_ForG8)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (MonthDay S in SPECFUN.MonthDayList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteTextBox S in SPECFUN.TextList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteStringBox S in SPECFUN.WriteStringList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteTextBox5978 S in SPECFUN.WriteTextBox_5978)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (AutonomyObj S in OutLetRelay.Autonomy_Object)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (BaudandPriority S in OutLetRelay.BaudandPriorityList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (OutLet_setting_Group S in OutLetRelay.OutLet_Group_Object)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteCheckBox S in OutLetRelay.CheckList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteComboBox_Transformer S in OutLetRelay.ComboBoxTransformer_Object)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteComboBox S in OutLetRelay.ComboList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (CVCF_WriteComboBox S in OutLetRelay.ComboList_CVCF)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (For_EPO_Operating_Mode_WriteComboBox S in OutLetRelay.ComboList_EPO_Operating_Mode)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (ForG8_WriteComboBox S in OutLetRelay.ComboList_ForG8)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (MonthDay S in OutLetRelay.MonthDayList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteTextBox S in OutLetRelay.TextList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteStringBox S in OutLetRelay.WriteStringList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteTextBox5978 S in OutLetRelay.WriteTextBox_5978)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			// OutLetRelay_1 is collected separately from OutLetRelay, so both relay pages appear
			// in the output.
			foreach (AutonomyObj S in OutLetRelay_1.Autonomy_Object)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (BaudandPriority S in OutLetRelay_1.BaudandPriorityList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (OutLet_setting_Group S in OutLetRelay_1.OutLet_Group_Object)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteCheckBox S in OutLetRelay_1.CheckList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteComboBox_Transformer S in OutLetRelay_1.ComboBoxTransformer_Object)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteComboBox S in OutLetRelay_1.ComboList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (CVCF_WriteComboBox S in OutLetRelay_1.ComboList_CVCF)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (For_EPO_Operating_Mode_WriteComboBox S in OutLetRelay_1.ComboList_EPO_Operating_Mode)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (ForG8_WriteComboBox S in OutLetRelay_1.ComboList_ForG8)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (MonthDay S in OutLetRelay_1.MonthDayList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteTextBox S in OutLetRelay_1.TextList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteStringBox S in OutLetRelay_1.WriteStringList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteTextBox5978 S in OutLetRelay_1.WriteTextBox_5978)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			// BatteryStatus uses the same sequence even where its loop variable is named
			// differently.
			foreach (AutonomyObj _S in BatteryStatus.Autonomy_Object)
			{
				_All_Imformation_.Add(_S.GetValue());
			}
			foreach (BaudandPriority S in BatteryStatus.BaudandPriorityList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (OutLet_setting_Group S in BatteryStatus.OutLet_Group_Object)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteCheckBox S in BatteryStatus.CheckList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteComboBox_Transformer _S in BatteryStatus.ComboBoxTransformer_Object)
			{
				_All_Imformation_.Add(_S.GetValue());
			}


			foreach (WriteComboBox S in BatteryStatus.ComboList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (CVCF_WriteComboBox S in BatteryStatus.ComboList_CVCF)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (For_EPO_Operating_Mode_WriteComboBox S in BatteryStatus.ComboList_EPO_Operating_Mode)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (ForG8_WriteComboBox S in BatteryStatus.ComboList_ForG8)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (MonthDay S in BatteryStatus.MonthDayList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteTextBox S in BatteryStatus.TextList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteStringBox S in BatteryStatus.WriteStringList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteTextBox5978 S in BatteryStatus.WriteTextBox_5978)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (AutonomyObj S in Calibration.Autonomy_Object)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (BaudandPriority S in Calibration.BaudandPriorityList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (OutLet_setting_Group S in Calibration.OutLet_Group_Object)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteCheckBox S in Calibration.CheckList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteComboBox_Transformer S in Calibration.ComboBoxTransformer_Object)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteComboBox S in Calibration.ComboList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (CVCF_WriteComboBox S in Calibration.ComboList_CVCF)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (For_EPO_Operating_Mode_WriteComboBox S in Calibration.ComboList_EPO_Operating_Mode)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (ForG8_WriteComboBox S in Calibration.ComboList_ForG8)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (MonthDay S in Calibration.MonthDayList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteTextBox S in Calibration.TextList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteStringBox S in Calibration.WriteStringList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteTextBox5978 S in Calibration.WriteTextBox_5978)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (AutonomyObj S in SoftwareInformation.Autonomy_Object)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (BaudandPriority S in SoftwareInformation.BaudandPriorityList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (OutLet_setting_Group S in SoftwareInformation.OutLet_Group_Object)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteCheckBox S in SoftwareInformation.CheckList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteComboBox_Transformer S in SoftwareInformation.ComboBoxTransformer_Object)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteComboBox S in SoftwareInformation.ComboList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (CVCF_WriteComboBox S in SoftwareInformation.ComboList_CVCF)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (For_EPO_Operating_Mode_WriteComboBox S in SoftwareInformation.ComboList_EPO_Operating_Mode)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (ForG8_WriteComboBox S in SoftwareInformation.ComboList_ForG8)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (MonthDay S in SoftwareInformation.MonthDayList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteTextBox S in SoftwareInformation.TextList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteStringBox S in SoftwareInformation.WriteStringList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteTextBox5978 S in SoftwareInformation.WriteTextBox_5978)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (AutonomyObj S in TableStatus.Autonomy_Object)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (BaudandPriority S in TableStatus.BaudandPriorityList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (OutLet_setting_Group S in TableStatus.OutLet_Group_Object)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteCheckBox S in TableStatus.CheckList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteComboBox_Transformer S in TableStatus.ComboBoxTransformer_Object)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteComboBox S in TableStatus.ComboList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (CVCF_WriteComboBox S in TableStatus.ComboList_CVCF)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (For_EPO_Operating_Mode_WriteComboBox S in TableStatus.ComboList_EPO_Operating_Mode)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (ForG8_WriteComboBox S in TableStatus.ComboList_ForG8)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (MonthDay S in TableStatus.MonthDayList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteTextBox S in TableStatus.TextList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteStringBox S in TableStatus.WriteStringList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteTextBox5978 S in TableStatus.WriteTextBox_5978)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			// Information is the last page, so its values end the list.
			foreach (AutonomyObj S in Information.Autonomy_Object)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (BaudandPriority S in Information.BaudandPriorityList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (OutLet_setting_Group S in Information.OutLet_Group_Object)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteCheckBox S in Information.CheckList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteComboBox_Transformer S in Information.ComboBoxTransformer_Object)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteComboBox S in Information.ComboList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (CVCF_WriteComboBox S in Information.ComboList_CVCF)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (For_EPO_Operating_Mode_WriteComboBox S in Information.ComboList_EPO_Operating_Mode)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (ForG8_WriteComboBox S in Information.ComboList_ForG8)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (MonthDay S in Information.MonthDayList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteTextBox S in Information.TextList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteStringBox S in Information.WriteStringList)
			{
				_All_Imformation_.Add(S.GetValue());
			}
			foreach (WriteTextBox5978 S in Information.WriteTextBox_5978)
			{
				_All_Imformation_.Add(S.GetValue());
			}
		}
		private void button15_Click(object sender, EventArgs e)
		{
		}
        /// <summary>
        /// Snapshots registers 57536 to 57579 (44 registers) as whole words, asks the device to
        /// reset to EEPROM defaults, and hands the snapshot to a background thread. The snapshot
        /// must be taken before the reset command is queued, because the reset overwrites the same
        /// registers on the device.
        /// </summary>
        private void button15_Click_1(object sender, EventArgs e)
        {
            List<SpecialforReset> SFList = new List<SpecialforReset>();
            int POS = 0;
            double ADC_DATA = 0;
            // The bounds are inclusive: 57579 - 57536 + 1 = 44 entries.
            for (int i = 57536; i <= 57579; i++)
            {
                SpecialforReset ResetItem = new SpecialforReset();
                // Converts the register address to a byte offset in the machine image, for example
                // 57536 gives (57536 - 57344) * 2 = 384.
                POS = (i - 57344) * 2;
                // Reads the stored word for this register from the last data received from the
                // device.
                ADC_DATA = Privinix.JbusTool.Jbus_GetWord(ManagePrivinix.MachineJbusMem, POS);
                ResetItem.Position = i;
                // Register 57574 (byte offset 460) is the only one handled specially. In ARES mode
                // with the AS19 option it keeps its current value; in ARES mode without that
                // option it is restored as 0. Every other register, and 57574 in other modes,
                // keeps the value just read.
                if (((Form4.SpecialFor_Reset == "AS19") && (this.MachineMode.ToString() == "ARES"))
                    && ((i == 57574)))
                {
                    ResetItem.Resent_Value = (int)ADC_DATA;
                }
                else if ((this.MachineMode.ToString() == "ARES") && (i == 57574))
                {
                    // ARES without the AS19 option: 57574 is written back as 0 after the reset
                    // instead of its earlier value.
                    ResetItem.Resent_Value = 0;
                }
                else
                {
                    ResetItem.Resent_Value = (int)ADC_DATA;
                }
                SFList.Add(ResetItem);
            }
            // Byte offset 910 is register 57344 + 910 / 2 = 57799, the same register the next line
            // queues for writing.
            Privinix.JbusTool.Jbus_SetWord(ManagePrivinix.InterFaceJbusMem, 910, 1);//WP Mode
            ManagePrivinix.AddWriteOneWordDataCommand(57799, 1, "Reset to EEProm Default");//WP Mode
            // Runs the queued command; the wait thread below relies on RestIsOK turning true once
            // the reset has gone through.
            InToWorkMode("Reset to EEProm Default");
            // The thread is marked background so a restore still waiting on RestIsOK does not keep
            // the process alive after the form closes.
            Thread As = new Thread(x => WaitForResetToStart(SFList));
            As.IsBackground = true;
            As.Start();
        }


        /// <summary>
        /// Same reset-and-restore sequence as button15_Click_1, but the snapshot is kept as raw
        /// byte pairs copied straight from the machine image instead of decoded words. The restore
        /// also goes through ADCStatus and ends with a save to EEPROM.
        /// </summary>
        private void button16_Click(object sender, EventArgs e)
        {
            List<SpecialforReset_Multi> SFList = new List<SpecialforReset_Multi>();
            int POS = 0;
            // Covers the same 44 registers, 57536 to 57579 inclusive.
            for (int i = 57536; i <= 57579; i++)
            {
                POS = 0;
                SpecialforReset_Multi ResetItem = new SpecialforReset_Multi();
                // Each register occupies two bytes: the first byte is stored as the high part, the
                // following byte as the low part.
                POS = (i - 57344) * 2;
                ResetItem.Position_high=POS;
                ResetItem.Position_low = POS+1;
                // Register 57574 follows the same rule as in button15_Click_1. Its bytes are kept
                // for ARES with the AS19 option, zeroed for ARES without it, and copied unchanged
                // otherwise.
                if ((Form4.SpecialFor_Reset == "AS19") && (this.MachineMode.ToString() == "ARES")
                    && (i == 57574))
                {
                    ResetItem.Resent_Value_high =(ManagePrivinix.MachineJbusMem[POS]);
                    ResetItem.Resent_Value_low = (ManagePrivinix.MachineJbusMem[POS+1]);
                }
                else if ((this.MachineMode.ToString() == "ARES") && (i == 57574))
                {
                    ResetItem.Resent_Value_high = Convert.ToByte(0);
                    ResetItem.Resent_Value_low = Convert.ToByte(0);
                }
                else
                {
                    ResetItem.Resent_Value_high = (ManagePrivinix.MachineJbusMem[POS]);
                    ResetItem.Resent_Value_low = (ManagePrivinix.MachineJbusMem[POS + 1]);
                }
                SFList.Add(ResetItem);
            }
            // Byte offset 910 maps to register 57799, the reset command register.
            Privinix.JbusTool.Jbus_SetWord(ManagePrivinix.InterFaceJbusMem, 910, 1);//WP Mode
            ManagePrivinix.AddWriteOneWordDataCommand(57799, 1, "Reset to EEProm Default");//WP Mode
            InToWorkMode("Reset to EEProm Default");
            // The wait thread restores the bytes and writes them to the device once the reset is
            // reported done.
            Thread As = new Thread(x => WaitForResetToStart_MutilWrite(SFList));
            As.IsBackground = true;
            As.Start();
        }

        /// <summary>
        /// Background-thread body for button15_Click_1: blocks until the reset is reported, then
        /// restores every saved register one word at a time. For each entry it puts the value into
        /// the interface image and queues and runs a single-word write. Afterwards it calls
        /// button5_Click with null arguments from this thread.
        /// </summary>
        private void WaitForResetToStart(List<SpecialforReset> SR)
        {
            // Polls every 50 ms with no timeout; if RestIsOK never becomes true, this thread waits
            // for as long as the process runs.
            while (true)
            {
                if (Form1.RestIsOK == true)
                {
                    // Clears the flag right away so the next reset waits for its own confirmation
                    // instead of reusing this one.
                    Form1.RestIsOK = false;
                    break;
                }
                Thread.Sleep(50);
            }

            foreach (SpecialforReset O in SR)
            {
                // The value goes into the interface image at the register's byte offset, because
                // the write command sends from that image.
                Privinix.JbusTool.Jbus_SetWord(ManagePrivinix.InterFaceJbusMem, (O.Position - 57344) * 2, O.Resent_Value);

                ManagePrivinix.AddWriteOneWordDataCommand(O.Position, 1, "Write Write ALL");
                // Each register is sent as its own command, so the 44 restores run as 44 separate
                // write cycles.
                InToWorkMode("Write ALL");
            }
            button5_Click(null, null);
        }
        /// <summary>
        /// Background-thread body for button16_Click. After RestIsOK, it writes the saved byte
        /// pairs back into the machine image and lets ADCStatus load from it. It then sends the
        /// restored block as one multi-word write and finally asks the device to save its settings
        /// to EEPROM.
        /// </summary>
        private void WaitForResetToStart_MutilWrite(List<SpecialforReset_Multi> SR)
        {
            // Same 50 ms poll with no timeout as WaitForResetToStart.
            while (true)
            {
                if (Form1.RestIsOK == true)
                {
                    Form1.RestIsOK = false;
                    break;
                }
                Thread.Sleep(50);
            }

            // Overwrites the machine image, which holds the reset defaults by now, with the bytes
            // saved before the reset.
            foreach (SpecialforReset_Multi O in SR)
            {
                ManagePrivinix.MachineJbusMem[O.Position_high] = O.Resent_Value_high;
                ManagePrivinix.MachineJbusMem[O.Position_low] = O.Resent_Value_low;
            }
            // If ADCStatus cannot load the restored image, the method returns before anything is
            // written or saved to EEPROM.
            if (!ADCStatus.DataInJbus(ManagePrivinix.MachineJbusMem))
                return;
            // In ARES mode only 39 words are written, registers 57536 to 57574, so 57575 to 57579
            // keep their post-reset values. Other modes write all 44 words, up to 57579.
            if (MachineMode.ToString() == "ARES")
            {
                // Waits 200 ms before the block write; identical in both branches.
                Thread.Sleep(200);
                ManagePrivinix.AddWriteDataCommand(57536, 39, -1, "Write ALL ");

                InToWorkMode("Write ALL");

            }
            else
            {
                Thread.Sleep(200);
                ManagePrivinix.AddWriteDataCommand(57536, 44, -1, "Write ALL ");
                InToWorkMode("Write ALL");
            }
            // Byte offset 912 is register 57344 + 456 = 57800, the save-to-EEPROM register written
            // on the next line.
            Privinix.JbusTool.Jbus_SetWord(ManagePrivinix.InterFaceJbusMem, 912, 1);//ObEeWrt
            ManagePrivinix.AddWriteOneWordDataCommand(57800, 1, "Save EE Data to EEPROM");
            InToWorkMode("Save EE Data to EEPROM");
            // Calls button5_Click with null sender and arguments from the background thread once
            // saving has run.
            button5_Click(null, null);
        }

        /// <summary>
        /// Saves the UPSStatus page: it loads the page into the interface image, checks two
        /// settings registers, then writes 10 words from 57634 (57634 to 57643). The last step
        /// makes the device save to EEPROM.
        /// </summary>
        private void button17_Click(object sender, EventArgs e)
        {
            bool m_boIsUpdateSuccessfully;
            // If the page cannot load into the interface image, nothing is written.
            m_boIsUpdateSuccessfully = UPSStatus.DataInJbus(ManagePrivinix.InterFaceJbusMem);
            if (!m_boIsUpdateSuccessfully) return;
            // Register 57671 has its two bytes at offsets 654 and 655. When that register is
            // non-zero and byte 655 differs between device and interface images, the user must
            // confirm with OK or the save stops.
            if (JMC.GetWord(57671) != 0)//確認充電器設定沒有被更動
            {
                if (ManagePrivinix.MachineJbusMem[655] != ManagePrivinix.InterFaceJbusMem[655])
                {
                    if (MessageBox.Show("Please ensure charger & battery configuration before setting change.", "", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                    {
                        return;
                    }
                }
            }
            // Same check for register 57672, whose bytes sit at offsets 656 and 657.
            if (JMC.GetWord(57672) != 0)
            {
                if (ManagePrivinix.MachineJbusMem[657] != ManagePrivinix.InterFaceJbusMem[657])
                {
                    if (MessageBox.Show("Please ensure charger & battery configuration before setting change.", "", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                    {
                        return;
                    }
                }
            }
            // Loads the page into the machine image as well; the return value is not checked here.
            UPSStatus.DataInJbus(ManagePrivinix.MachineJbusMem);//Update Data
            ManagePrivinix.AddWriteDataCommand(57634, 10, -1, "Write ALL ");

            InToWorkMode("Write ALL");

            // Offset 912 is register 57800; setting it to 1 makes the following command save to
            // EEPROM.
            Privinix.JbusTool.Jbus_SetWord(ManagePrivinix.InterFaceJbusMem, 912, 1);//ObEeWrt
            ManagePrivinix.AddWriteOneWordDataCommand(57800, 1, "Save EE Data to EEPROM");
            InToWorkMode("Save EE Data to EEPROM");
        }
        /// <summary>
        /// Queues a one-word read of register 61503 with the -52 argument, then runs the work-mode
        /// loop twice.
        /// </summary>
        private void button19_Click(object sender, EventArgs e)
        {
            ManagePrivinix.AddReadDataCommand(61503, 1, -52, "ReadData");
            InToWorkMode("ReadData");
            InToWorkMode("ReadData");
        }
        public static void Command_One()
        {
        }
        /// <summary>
        /// Callback from an outlet settings group. If called off the UI thread, it re-invokes
        /// itself through Invoke with the same arguments. On the UI thread it starts AskBoard on a
        /// new thread so the polling does not block the form.
        /// </summary>
        public void OutLet_Setting_ClickEventCallBack(OutLet_setting_Group Obj, int OutletCommand)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new OutLet_Setting_Click_To_Interface_Delegate(OutLet_Setting_ClickEventCallBack), new object[] { Obj, OutletCommand });
            }
            else
            {
                // This thread is not marked background, unlike the reset wait threads.
                Thread S = new Thread(x => AskBoard(OutletCommand));
                S.Start();
            }
        }
        /// <summary>
        /// Reads outlet control register 57830, waits for the reply, changes one bit according to
        /// OutletCommand, and writes the register back. After the write it queues a read of the
        /// register.
        /// </summary>
        private void AskBoard(int OutletCommand)
        {
            // The -78 argument marks this read of 57830 ("E1E6"), so its reply should fill
            // Manual_Outlet_Control_Switch_Value.
            ManagePrivinix.AddReadDataCommand(57830, 1, -78, "READ E1E6");
            InToWorkMode("ReadData");
            int SwitchValue = 0;
            // The flag is cleared after the read has been queued and run.
            Manual_Outlet_Control_Switch_Readed = false;
            // Checks every 500 ms with no timeout until the reply sets the flag.
            while (!Manual_Outlet_Control_Switch_Readed)
            {
                System.Threading.Thread.Sleep(500);

                if (Manual_Outlet_Control_Switch_Readed == true)
                {
                    break;
                }
            }
			// Clears the flag again so the next outlet command waits for its own fresh read.
			Manual_Outlet_Control_Switch_Readed = false;
            // temp[15] is the lowest bit and temp[0] the highest.
            bool[] temp = GetBinaryBoolArray(Manual_Outlet_Control_Switch_Value);
            
            
            // Commands 1 and 2 set and clear bit 0; commands 3 and 4 set and clear bit 1; any
            // other value writes the register back unchanged. Example: read value 2 with command 1
            // sets bit 0 and gives 3.
            if (OutletCommand == 1)
                temp[15] = true;
            else if (OutletCommand == 2)
                temp[15] = false;
            else if (OutletCommand == 3)
                temp[14] = true;
            else if (OutletCommand == 4)
                temp[14] = false;

            // Rebuilds the 16-bit value from the changed array; the result fits in an int because
            // at most bits 0 to 15 are set.
            SwitchValue = Convert.ToInt32(Bool_Convert_to_Int(temp));
            
            
            // Byte offset 972 is register 57344 + 486 = 57830, so the new value sits where the
            // next write command sends it from.
            Privinix.JbusTool.Jbus_SetWord(ManagePrivinix.InterFaceJbusMem, 972, SwitchValue);
            ManagePrivinix.AddWriteOneWordDataCommand(57830, 1, "Write Write ALL");
            // Queues a read-back of 57830 after the write, with the -52 argument.
            ManagePrivinix.AddReadDataCommand(57830, 1, -52, "ReadData");
            InToWorkMode("Write ALL");
        }

        /// <summary>
        /// Splits a number into 16 flags, highest bit first. The number is written in binary,
        /// left-padded with '0' to 16 characters, and character k becomes temp[k]. Example: 5 gives
        /// "0000000000000101", so temp[13] and temp[15] are true.
        /// </summary>
        private bool[] GetBinaryBoolArray(int Number)
        {
            bool[] temp = new bool[16];
            string B = Convert.ToString((Number), 2).PadLeft(16, '0');
            for (int i = 15; i >= 0; i--)
            {
                string A = B.Substring(15 - i, 1);
                Console.WriteLine(A);
                // Converts each '0' or '1' character to 0 or 1, then to false or true.
                temp[15 - i] = Convert.ToBoolean(Convert.ToInt16(B.Substring(15 - i, 1)));
            }
            return temp;
        }

        /// <summary>
        /// Inverse of GetBinaryBoolArray: element i adds 2^(15 - i), so temp[15] is worth 1 and
        /// temp[0] 32768. Only indices 0 to 15 are read, so the array must hold at least 16 items.
        /// Example: only temp[14] and temp[15] true gives 2 + 1 = 3.
        /// </summary>
        private long Bool_Convert_to_Int(bool[] Want_To_Convert)
        {
            long temp = 0;
            for (int i = 15; i >= 0; i--)
            {
                // A false element adds nothing.
                if (Want_To_Convert[i] == true)
                    temp += (long)Math.Pow(2, 15 - i);
                else
                    temp += (long)(0 * Math.Pow(2, 15 - i));
            }
            return temp;
        }
        #region [EasyButton]



        /// <summary>
        /// Hides the shared tooltip form when the pointer leaves button16.
        /// </summary>
        private void button16_MouseLeave(object sender, EventArgs e)
        {
            TipForm.Hide();
        }

        /// <summary>
        /// Each pointer move over button16 sets the tooltip text and width and shows the form.
        /// </summary>
        private void button16_MouseMove(object sender, MouseEventArgs e)
        {
            
            TipForm.ShowMsg("Reset  EEPROM  to default value except  ADC dc offset value");
            TipForm.setWidth(400);
            TipForm.Show();
            // Places the tooltip 10 pixels right of and below the screen cursor, so it follows the
            // pointer.
            TipForm.Left = Cursor.Position.X + 10;
            TipForm.Top = Cursor.Position.Y + 10;
        }


        #endregion
        #region [Reset Button and Save]
        /// <summary>
        /// Hides the second tooltip form when the pointer leaves button2.
        /// </summary>
        private void button2_MouseLeave(object sender, EventArgs e)
        {
            TipForm2.Hide();
        }
        #endregion
    }

}
