/*
 * Lays out the parameter controls of a settings tab and handles a few button events on the main
 * form. RenewInterface and RenewInterface_AutoRestart walk a PageAllObj's ControlList in list
 * order, take each control out of the TabPage, set its Visible from ShoOut and, if it is shown,
 * place it on a grid scaled by Obj_X_Position and Obj_Y_Position. Controls with X equal to 0 stack
 * in a left column, controls with any other X stack in a shared right-hand column, and full-width
 * controls start below whichever column is lower. The AutoRestart variant also resizes some
 * expandable controls from their current selections and pushes later right-column and full-width
 * controls down by the accumulated extra height. The handlers show a hover tip, reset the
 * on-screen dry-contact objects to defaults, and queue a one-word configure write to the device.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Security;
using System.Xml.XPath;
using Privinix;
using System.Xml.Schema;

namespace UPS_Ssetting_Tool
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Runs on every mouse move over the button, so TipForm2 is refilled, resized to 220 wide,
        /// shown and moved each time the pointer moves rather than only once on entry.
        /// </summary>
        private void button2_MouseMove(object sender, MouseEventArgs e)
        {
            TipForm2.ShowMsg("Reset EEPROM  to default value");
            TipForm2.setWidth(220);
            TipForm2.Show();
            // The tip is placed 10 pixels right of and below the current screen cursor position;
            // because this repeats on each move, the tip follows the pointer.
            TipForm2.Left = Cursor.Position.X + 10;
            TipForm2.Top = Cursor.Position.Y + 10;
        }

        /// <summary>
        /// Positions every control in PageObj.ControlList on InPanel without resizing any of them.
        /// It relies on the form fields Obj_X_Position (column width) and Obj_Y_Position (row
        /// height). The controls must already exist; this method only re-parents, shows or hides,
        /// and moves them, so it can be called again whenever ShoOut flags change.
        /// </summary>
        public void RenewInterface(TabPage InPanel, 
            PageAllObj PageObj)
        {
            // Two row counters: iIncreaseX is the next free row in the X == 0 column and
            // iIncreaseY is the next free row for every control whose X is not 0. For example,
            // with Obj_Y_Position at 30, the third visible left-column control has iIncreaseX = 2
            // and lands at Top 2 * 30 + 50 = 110.
            int iIncreaseX = 0; 
            int iIncreaseY = 0;
            // Extra pixels that only a visible AutonomyObj sets (to 125) and only a later
            // WriteCheckBox adds to its Top; no other branch reads it here.
            int iPlusHeight = 0;
            // Scrolling is turned off while controls are moved and turned back on at the end, so
            // the scroll range is rebuilt from the final positions instead of changing with every
            // intermediate move.
            InPanel.AutoScroll = false;
            // List order is layout order: within each column, earlier controls get higher rows.
            // The type tests below run in sequence and the first matching 'is' wins, so a type
            // deriving from one tested earlier would take that earlier branch.
            foreach (Control cTempObj in PageObj.ControlList)
            {
                if (cTempObj is WriteTextBox)
                {
                    // The control is removed and added back below, so it ends up at the end of the
                    // panel's control collection regardless of where it was.
                    InPanel.Controls.Remove(cTempObj);
                    // A hidden control keeps its old Left and Top and does not consume a row, so
                    // later controls close the gap.
                    cTempObj.Visible = ((WriteTextBox)cTempObj).ShoOut;
                    if (cTempObj.Visible)
                    {
                        InPanel.Controls.Add(cTempObj);
                        // Left is X column widths from a 60-pixel margin; X = 1 gives
                        // Obj_X_Position + 60.
                        cTempObj.Left = ((WriteTextBox)cTempObj).X * Obj_X_Position + 60;

                        // Only X == 0 uses the left counter; X = 1 and X = 2 both advance
                        // iIncreaseY, so controls in those columns never share a row index with
                        // each other.
                        if (((WriteTextBox)cTempObj).X == 0)
                        {
                            cTempObj.Top = iIncreaseX * Obj_Y_Position + 50;
                            iIncreaseX++;
                        }
                        else
                        {
                            cTempObj.Top = iIncreaseY * Obj_Y_Position + 50;
                            iIncreaseY++;
                        }
                        
                    }
                    // Controls are added back whether visible or not, so hidden ones remain
                    // children of InPanel and only their Visible flag changes.
                    InPanel.Controls.Add(cTempObj);
                }
                else if (cTempObj is WriteComboBox_plus_TextBox)
                {
                    // Same rule as the branch above: column from X, row from the matching counter,
                    // 50-pixel top margin, and one row per visible control.
                    InPanel.Controls.Remove(cTempObj);
                    cTempObj.Visible = ((WriteComboBox_plus_TextBox)cTempObj).ShoOut;
                    if (cTempObj.Visible)
                    {
                        cTempObj.Left = ((WriteComboBox_plus_TextBox)cTempObj).X * Obj_X_Position + 60;

                        if (((WriteComboBox_plus_TextBox)cTempObj).X == 0)
                        {
                            cTempObj.Top = iIncreaseX * Obj_Y_Position + 50;
                            iIncreaseX++;
                        }
                        else
                        {
                            cTempObj.Top = iIncreaseY * Obj_Y_Position + 50;
                            iIncreaseY++;
                        }
                    }
                    InPanel.Controls.Add(cTempObj);
                }
                else if (cTempObj is WriteComboBox)
                {
                    InPanel.Controls.Remove(cTempObj);
                    cTempObj.Visible = ((WriteComboBox)cTempObj).ShoOut;
                    if (cTempObj.Visible)
                    {
                        cTempObj.Left = ((WriteComboBox)cTempObj).X * Obj_X_Position + 60;

                        if (((WriteComboBox)cTempObj).X == 0)
                        {
                            cTempObj.Top = iIncreaseX * Obj_Y_Position + 50;
                            iIncreaseX++;
                        }
                        else
                        {
                            cTempObj.Top = iIncreaseY * Obj_Y_Position + 50;
                            iIncreaseY++;
                        }
                    }
                    // WriteComboBox is tested after WriteComboBox_plus_TextBox and
                    // WriteComboBox_Transformer, so those two types take their own branches if
                    // they derive from it.
                    InPanel.Controls.Add(cTempObj);
                }
                else if (cTempObj is WriteComboBox_Transformer)
                {
                    InPanel.Controls.Remove(cTempObj);
                    cTempObj.Visible = ((WriteComboBox_Transformer)cTempObj).ShoOut;
                    if (cTempObj.Visible)
                    {
                        cTempObj.Left = ((WriteComboBox_Transformer)cTempObj).X * Obj_X_Position + 60;

                        if (((WriteComboBox_Transformer)cTempObj).X == 0)
                        {
                            cTempObj.Top = iIncreaseX * Obj_Y_Position + 50;
                            iIncreaseX++;
                        }
                        else
                        {
                            cTempObj.Top = iIncreaseY * Obj_Y_Position + 50;
                            iIncreaseY++;
                        }
                    }
                    InPanel.Controls.Add(cTempObj);
                }
                else if (cTempObj is For_EPO_Operating_Mode_WriteComboBox)
                {
                    InPanel.Controls.Remove(cTempObj);
                    cTempObj.Visible = ((For_EPO_Operating_Mode_WriteComboBox)cTempObj).ShoOut;
                    if (cTempObj.Visible)
                    {
                        cTempObj.Left = ((For_EPO_Operating_Mode_WriteComboBox)cTempObj).X * Obj_X_Position + 60;

                        if (((For_EPO_Operating_Mode_WriteComboBox)cTempObj).X == 0)
                        {
                            cTempObj.Top = iIncreaseX * Obj_Y_Position + 50;
                            iIncreaseX++;
                        }
                        else
                        {
                            cTempObj.Top = iIncreaseY * Obj_Y_Position + 50;
                            iIncreaseY++;
                        }
                    }
                    InPanel.Controls.Add(cTempObj);
                }
                else if (cTempObj is WriteTextBox5978)
                {
                    InPanel.Controls.Remove(cTempObj);
                    cTempObj.Visible = ((WriteTextBox5978)cTempObj).ShoOut;
                    if (cTempObj.Visible)
                    {
                        cTempObj.Left = ((WriteTextBox5978)cTempObj).X * Obj_X_Position + 60;

                        if (((WriteTextBox5978)cTempObj).X == 0)
                        {
                            cTempObj.Top = iIncreaseX * Obj_Y_Position + 50;
                            iIncreaseX++;
                        }
                        else
                        {
                            cTempObj.Top = iIncreaseY * Obj_Y_Position + 50;
                            iIncreaseY++;
                        }
                    }
                    InPanel.Controls.Add(cTempObj);
                }
                else if (cTempObj is ForG8_WriteComboBox)
                {
                    InPanel.Controls.Remove(cTempObj);
                    cTempObj.Visible = ((ForG8_WriteComboBox)cTempObj).ShoOut;
                    if (cTempObj.Visible)
                    {
                        cTempObj.Left = ((ForG8_WriteComboBox)cTempObj).X * Obj_X_Position + 60;

                        if (((ForG8_WriteComboBox)cTempObj).X == 0)
                        {
                            cTempObj.Top = iIncreaseX * Obj_Y_Position + 50;
                            iIncreaseX++;
                        }
                        else
                        {
                            cTempObj.Top = iIncreaseY * Obj_Y_Position + 50;
                            iIncreaseY++;
                        }
                    }
                    InPanel.Controls.Add(cTempObj);
                }
                else if (cTempObj is CVCF_WriteComboBox)
                {
                    InPanel.Controls.Remove(cTempObj);
                    cTempObj.Visible = ((CVCF_WriteComboBox)cTempObj).ShoOut;
                    if (cTempObj.Visible)
                    {
                        cTempObj.Left = ((CVCF_WriteComboBox)cTempObj).X * Obj_X_Position + 60;

                        if (((CVCF_WriteComboBox)cTempObj).X == 0)
                        {
                            cTempObj.Top = iIncreaseX * Obj_Y_Position + 50;
                            iIncreaseX++;
                        }
                        else
                        {
                            cTempObj.Top = iIncreaseY * Obj_Y_Position + 50;
                            iIncreaseY++;
                        }
                    }
                    InPanel.Controls.Add(cTempObj);
                }
                else if (cTempObj is Label_ForStupid)
                {
                    InPanel.Controls.Remove(cTempObj);
                    cTempObj.Visible = ((Label_ForStupid)cTempObj).ShoOut;
                    if (cTempObj.Visible)
                    {
                        // Label_ForStupid follows the same two-column rule, so a label with X == 0
                        // takes a row from the left counter like any input control.
                        cTempObj.Left = ((Label_ForStupid)cTempObj).X * Obj_X_Position + 60;

                        if (((Label_ForStupid)cTempObj).X == 0)
                        {
                            cTempObj.Top = iIncreaseX * Obj_Y_Position + 50;
                            iIncreaseX++;
                        }
                        else
                        {
                            cTempObj.Top = iIncreaseY * Obj_Y_Position + 50;
                            iIncreaseY++;
                        }
                    }
                    InPanel.Controls.Add(cTempObj);
                }
                else if (cTempObj is OutLet_setting_Group)
                {
                    // Exceptions in this branch are caught so one failing group does not stop the
                    // rest of the page from being laid out.
                    try
                    {
                        InPanel.Controls.Remove(cTempObj);
                        cTempObj.Visible = ((OutLet_setting_Group)cTempObj).ShoOut;
                        if (cTempObj.Visible)
                        {
                            // Groups use a 30-pixel left margin instead of 60, so they start
                            // farther left than the other controls in the same column.
                            cTempObj.Left = ((OutLet_setting_Group)cTempObj).X * Obj_X_Position+30;
                            if (((OutLet_setting_Group)cTempObj).X == 0)
                            {
                                // In the left column a group sits 60 pixels below its row origin
                                // instead of 50; in other columns it uses the usual 50.
                                cTempObj.Top = iIncreaseX * Obj_Y_Position+60;
                                iIncreaseX++;
                            }
                            else
                            {
                                cTempObj.Top = iIncreaseY * Obj_Y_Position + 50;
                                iIncreaseY++;
                            }
                        }
                        InPanel.Controls.Add(cTempObj);
                    }
                    catch (Exception Err)
                    {
                        // The exception is only written to the console and the loop moves to the
                        // next control; if it is thrown after Remove, the group stays out of
                        // InPanel.Controls for this pass.
                        Console.WriteLine(Err.ToString());
                    }
                }
                else if (cTempObj is AutonomyObj)
                {
                    InPanel.Controls.Remove(cTempObj);
                    cTempObj.Visible = ((AutonomyObj)cTempObj).ShoOut;
                    if (cTempObj.Visible)
                    {
                        // A visible AutonomyObj sets the offset to a fixed 125 regardless of its
                        // height; it affects only WriteCheckBox controls that come after it in the
                        // list.
                        iPlusHeight = 125;
                        // Apart from setting iPlusHeight, the AutonomyObj uses the ordinary column
                        // rule and takes one row.
                        cTempObj.Left = ((AutonomyObj)cTempObj).X * Obj_X_Position + 60;

                        if (((AutonomyObj)cTempObj).X == 0)
                        {
                            cTempObj.Top = iIncreaseX * Obj_Y_Position + 50;
                            iIncreaseX++;
                        }
                        else
                        {
                            cTempObj.Top = iIncreaseY * Obj_Y_Position + 50;
                            iIncreaseY++;
                        }
                    }
                    InPanel.Controls.Add(cTempObj);
                }
                else if (cTempObj is WriteButton)
                {
                    InPanel.Controls.Remove(cTempObj);
                    cTempObj.Visible = ((WriteButton)cTempObj).ShoOut;
                    if (cTempObj.Visible)
                    {
                        // Full-width controls ignore their X and always start at the left margin
                        // of 60.
                        cTempObj.Left = 0 * Obj_X_Position + 60;

                        // Starting at the larger counter puts the button below both columns.
                        // Example: iIncreaseX = 3 and iIncreaseY = 5 place it on row 5, and both
                        // counters become 6, so the two columns restart level underneath it.
                        int iTempIntIncreaseY = Math.Max(iIncreaseX, iIncreaseY);
                        cTempObj.Top = iTempIntIncreaseY * Obj_Y_Position + 50;
                        iIncreaseX=iTempIntIncreaseY + 1;
                        iIncreaseY = iTempIntIncreaseY + 1;
                    }
                    InPanel.Controls.Add(cTempObj);
                }
                else if (cTempObj is WriteCheckBox)
                {
                    InPanel.Controls.Remove(cTempObj);
                    cTempObj.Visible = ((WriteCheckBox)cTempObj).ShoOut;
                    if (cTempObj.Visible)
                    {
                        cTempObj.Left = 0 * Obj_X_Position + 60;

                        int iTempIntIncreaseY = Math.Max(iIncreaseX, iIncreaseY);
                        // The checkbox is the only control in this method that adds iPlusHeight,
                        // so after a visible AutonomyObj it is pushed 125 pixels further down.
                        cTempObj.Top = iTempIntIncreaseY * Obj_Y_Position + 50+ iPlusHeight;
                        // A WriteCheckBox reserves 9 rows in both columns, so the next control
                        // starts 9 rows below the checkbox's row.
                        iIncreaseX = iTempIntIncreaseY + 9;
                        iIncreaseY = iTempIntIncreaseY + 9;
                    }
                    InPanel.Controls.Add(cTempObj);
                }
                else if (cTempObj is SpiritLine)
                {
                    InPanel.Controls.Remove(cTempObj);
                    cTempObj.Visible = ((SpiritLine)cTempObj).ShoOut;
                    if (cTempObj.Visible)
                    {
                        cTempObj.Left = 0 * Obj_X_Position + 60;

                        // The separator line takes one full-width row, levelling both columns
                        // below it like WriteButton.
                        int iTempIntIncreaseY = Math.Max(iIncreaseX, iIncreaseY);
                        cTempObj.Top = iTempIntIncreaseY * Obj_Y_Position + 50;
                        iIncreaseX = iTempIntIncreaseY + 1;
                        iIncreaseY = iTempIntIncreaseY + 1;
                    }
                    InPanel.Controls.Add(cTempObj);
                }
                else if (cTempObj is MonthDay)
                {
                    InPanel.Controls.Remove(cTempObj);
                    cTempObj.Visible = ((MonthDay)cTempObj).ShoOut;
                    if (cTempObj.Visible)
                    {
                        // MonthDay follows the two-column rule, with X choosing the column and
                        // counter.
                        cTempObj.Left = ((MonthDay)cTempObj).X * Obj_X_Position + 60;

                        if (((MonthDay)cTempObj).X == 0)
                        {
                            cTempObj.Top = iIncreaseX * Obj_Y_Position + 50;
                            iIncreaseX++;
                        }
                        else
                        {
                            cTempObj.Top = iIncreaseY * Obj_Y_Position + 50;
                            iIncreaseY++;
                        }
                    }
                    InPanel.Controls.Add(cTempObj);
                }
                else if (cTempObj is YearMonthDay)
                {
                    InPanel.Controls.Remove(cTempObj);
                    cTempObj.Visible = ((YearMonthDay)cTempObj).ShoOut;
                    if (cTempObj.Visible)
                    {
                        cTempObj.Left = ((YearMonthDay)cTempObj).X * Obj_X_Position + 60;

                        if (((YearMonthDay)cTempObj).X == 0)
                        {
                            cTempObj.Top = iIncreaseX * Obj_Y_Position + 50;
                            iIncreaseX++;
                        }
                        else
                        {
                            cTempObj.Top = iIncreaseY * Obj_Y_Position + 50;
                            iIncreaseY++;
                        }
                    }
                    InPanel.Controls.Add(cTempObj);
                }
                else if (cTempObj is DryContactRealyObj)
                {
                    InPanel.Controls.Remove(cTempObj);
                    cTempObj.Visible = ((DryContactRealyObj)cTempObj).ShoOut;
                    if (cTempObj.Visible)
                    {
                        // The relay object is full width and reserves 9 rows beneath its starting
                        // row in both columns.
                        cTempObj.Left = 0 * Obj_X_Position + 60;

                        int iTempIntIncreaseY = Math.Max(iIncreaseX, iIncreaseY);
                        cTempObj.Top = iTempIntIncreaseY * Obj_Y_Position + 50;
                        iIncreaseX = iTempIntIncreaseY + 9;
                        iIncreaseY = iTempIntIncreaseY + 9;
                    }
                    InPanel.Controls.Add(cTempObj);
                }
                else if (cTempObj is DryContactIOPutObj)
                {
                    InPanel.Controls.Remove(cTempObj);
                    cTempObj.Visible = ((DryContactIOPutObj)cTempObj).ShoOut;
                    if (cTempObj.Visible)
                    {
                        cTempObj.Left = 0 * Obj_X_Position + 60;

                        int iTempIntIncreaseY = Math.Max(iIncreaseX, iIncreaseY);
                        cTempObj.Top = iTempIntIncreaseY * Obj_Y_Position + 50;
                        // The I/O object reserves 7 rows, two fewer than the relay object, before
                        // the next control starts.
                        iIncreaseX = iTempIntIncreaseY + 7;
                        iIncreaseY = iTempIntIncreaseY + 7;
                    }
                    InPanel.Controls.Add(cTempObj);
                }
                
                else if (cTempObj is BaudandPriority)
                {
                    InPanel.Controls.Remove(cTempObj);
                    cTempObj.Visible = ((BaudandPriority)cTempObj).ShoOut;
                    if (cTempObj.Visible)
                    {
                        // BaudandPriority uses the ordinary two-column rule.
                        cTempObj.Left = ((BaudandPriority)cTempObj).X * Obj_X_Position + 60;

                        if (((BaudandPriority)cTempObj).X == 0)
                        {
                            cTempObj.Top = iIncreaseX * Obj_Y_Position + 50;
                            iIncreaseX++;
                        }
                        else
                        {
                            cTempObj.Top = iIncreaseY * Obj_Y_Position + 50;
                            iIncreaseY++;
                        }
                    }
                    InPanel.Controls.Add(cTempObj);
                }
                else if (cTempObj is ReadText)
                {
                    InPanel.Controls.Remove(cTempObj);
                    cTempObj.Visible = ((ReadText)cTempObj).ShoOut;
                    if (cTempObj.Visible)
                    {
                        // Read-only text controls take rows from the same counters as input
                        // controls, so they shift everything below them in their column.
                        cTempObj.Left = ((ReadText)cTempObj).X * Obj_X_Position + 60;

                        if (((ReadText)cTempObj).X == 0)
                        {
                            cTempObj.Top = iIncreaseX * Obj_Y_Position + 50;
                            iIncreaseX++;
                        }
                        else
                        {
                            cTempObj.Top = iIncreaseY * Obj_Y_Position + 50;
                            iIncreaseY++;
                        }
                    }
                    InPanel.Controls.Add(cTempObj);
                }
                else if (cTempObj is WriteStringBox)
                {
                    InPanel.Controls.Remove(cTempObj);
                    cTempObj.Visible = ((WriteStringBox)cTempObj).ShoOut;
                    if (cTempObj.Visible)
                    {
                        InPanel.Controls.Add(cTempObj);
                        cTempObj.Left = ((WriteStringBox)cTempObj).X * Obj_X_Position + 60;

                        if (((WriteStringBox)cTempObj).X == 0)
                        {
                            cTempObj.Top = iIncreaseX * Obj_Y_Position + 50;
                            iIncreaseX++;
                        }
                        else
                        {
                            cTempObj.Top = iIncreaseY * Obj_Y_Position + 50;
                            iIncreaseY++;
                        }

                    }
                    InPanel.Controls.Add(cTempObj);
                }
                else
                    MessageBox.Show("新物件未定義於RenewInterface");
            }
            iPlusHeight = 0;
            // Scrolling is re-enabled once every control has its final position.
            InPanel.AutoScroll = true;
        }

        /// <summary>
        /// Same two-column layout as RenewInterface, plus resizing: some controls are resized from
        /// their current selections and their extra height is accumulated in iPlusHeight. The
        /// offset is added to the Top of right-column and full-width controls but never to X == 0
        /// controls, so the left column is laid out as if nothing had grown. This method also
        /// handles ShowObj, ErrorCodeObj and WriteComboBox_Multiple, and it refreshes WriteTextBox
        /// visibility from machine memory.
        /// </summary>
        public void RenewInterface_AutoRestart(TabPage InPanel, PageAllObj PageObj)
        {
            int iIncreaseX = 0;
            int iIncreaseY = 0;
            InPanel.AutoScroll = false;
            // Each WriteComboBox_plus_TextBox branch overwrites this with the control's current
            // index before any height check reads it.
            int iTempIndex = 9999;
            int iComboBox3Count = 0;
            // Running total of extra pixels from grown controls; it only ever grows through the
            // plus-textbox and multiple combo branches and changes by Height - 40 for a visible
            // AutonomyObj.
            int iPlusHeight = 0;

            foreach (Control cTempObj in PageObj.ControlList)
            {
                if (cTempObj is WriteComboBox_plus_TextBox)
                {
                    // The selection index is read before visibility is decided and written to the
                    // console for every control of this type, hidden or not.
                    iTempIndex = ((WriteComboBox_plus_TextBox)cTempObj).Return_Index();
                    Console.WriteLine("RenewInterface " + iTempIndex.ToString());
                    InPanel.Controls.Remove(cTempObj);
                    cTempObj.Visible = ((WriteComboBox_plus_TextBox)cTempObj).ShoOut;
                    if (cTempObj.Visible)
                    {
                        cTempObj.Left = ((WriteComboBox_plus_TextBox)cTempObj).X * Obj_X_Position + 60;

                        // A plus-textbox control in the left column is never resized and does not
                        // add to iPlusHeight; only right-column ones expand.
                        if (((WriteComboBox_plus_TextBox)cTempObj).X == 0)
                        {
                            cTempObj.Top = iIncreaseX * Obj_Y_Position + 50;
                            iIncreaseX++;
                        }
                        else
                        {
                            // Top is set before iPlusHeight grows below, so a control's own
                            // expansion pushes only the controls after it, not itself.
                            cTempObj.Top = iIncreaseY * Obj_Y_Position + 50 + iPlusHeight;

                            // Indexes 0 and 1 collapse the control to a single 24-pixel line and
                            // add no extra height.
                            if (iTempIndex == 0 || iTempIndex == 1)
                            {
                                ((WriteComboBox_plus_TextBox)cTempObj).Height = 24;
                            }
                            else if (iTempIndex == 2)
                            {
                                // The two flags decide how many extra lines index 2 shows; each
                                // true flag adds about one 25-pixel line.
                                bool bComboBox2 = ((WriteComboBox_plus_TextBox)cTempObj).bool_0xE184;
                                bool bComboBox3 = ((WriteComboBox_plus_TextBox)cTempObj).bool_0xE185;

                                // Both flags true: height 80 and 50 extra pixels for later
                                // controls. One flag true: height 50 and 25 extra. Neither: height
                                // 25 and nothing extra. Example: two index-2 controls, each with
                                // one flag set, leave iPlusHeight at 50 for everything after them.
                                if (bComboBox2 == true && bComboBox3 == true)
                                {
                                    ((WriteComboBox_plus_TextBox)cTempObj).Height = 80;
                                    iPlusHeight = iPlusHeight + 50;
                                }
                                else if (bComboBox2 == true && bComboBox3 == false)
                                {
                                    ((WriteComboBox_plus_TextBox)cTempObj).Height = 50;
                                    iPlusHeight = iPlusHeight + 25;
                                }
                                else if (bComboBox2 == false && bComboBox3 == true)
                                {
                                    ((WriteComboBox_plus_TextBox)cTempObj).Height = 50;
                                    iPlusHeight = iPlusHeight + 25;
                                }
                                else if (bComboBox2 == false && bComboBox3 == false)
                                {
                                    ((WriteComboBox_plus_TextBox)cTempObj).Height = 25;
                                }
                            }

                            // Index values other than 0, 1 and 2 leave the height unchanged but
                            // still take one row.
                            iIncreaseY++;
                        }
                        
                    }
                    InPanel.Controls.Add(cTempObj);
                }
                else if (cTempObj is ShowObj)
                {
                    InPanel.Controls.Remove(cTempObj);
                    cTempObj.Visible = ((ShowObj)cTempObj).ShoOut;
                    if (cTempObj.Visible)
                    {
                        // ShowObj exists only in this layout method; RenewInterface would show its
                        // unknown-type message for it.
                        InPanel.Controls.Add(cTempObj);
                        cTempObj.Left = ((ShowObj)cTempObj).X * Obj_X_Position + 60;

                        if (((ShowObj)cTempObj).X == 0)
                        {
                            cTempObj.Top = iIncreaseX * Obj_Y_Position + 50;
                            iIncreaseX++;
                        }
                        else
                        {
                            // Like every right-column control in this method, ShowObj is shifted
                            // down by the height accumulated so far.
                            cTempObj.Top = iIncreaseY * Obj_Y_Position + 50 + iPlusHeight;
                            iIncreaseY++;
                        }
                        
                    }
                    InPanel.Controls.Add(cTempObj);
                }
                else if (cTempObj is WriteTextBox)
                {
                    InPanel.Controls.Remove(cTempObj);
                    ((WriteTextBox)cTempObj).SetShowOut(ManagePrivinix.MachineJbusMem);
                    cTempObj.Visible = ((WriteTextBox)cTempObj).ShoOut;
                    if (cTempObj.Visible)
                    {
                        InPanel.Controls.Add(cTempObj);
                        cTempObj.Left = ((WriteTextBox)cTempObj).X * Obj_X_Position + 60;

                        if (((WriteTextBox)cTempObj).X == 0)
                        {
                            cTempObj.Top = iIncreaseX * Obj_Y_Position + 50;
                            iIncreaseX++;
                        }
                        else
                        {
                            cTempObj.Top = iIncreaseY * Obj_Y_Position + 50 + iPlusHeight;
                            iIncreaseY++;
                        }
                        
                    }
                    InPanel.Controls.Add(cTempObj);
                }
                else if (cTempObj is WriteComboBox)
                {
                    InPanel.Controls.Remove(cTempObj);
                    cTempObj.Visible = ((WriteComboBox)cTempObj).ShoOut;
                    if (cTempObj.Visible)
                    {
                        cTempObj.Left = ((WriteComboBox)cTempObj).X * Obj_X_Position + 60;

                        if (((WriteComboBox)cTempObj).X == 0)
                        {
                            cTempObj.Top = iIncreaseX * Obj_Y_Position + 50;
                            iIncreaseX++;
                        }
                        else
                        {
                            // Plain combo boxes are not resized; they only move down by the
                            // accumulated offset.
                            cTempObj.Top = iIncreaseY * Obj_Y_Position + 50 + iPlusHeight;
                            iIncreaseY++;
                        }
                    }
                    InPanel.Controls.Add(cTempObj);
                }
                else if (cTempObj is WriteComboBox_Transformer)
                {
                    InPanel.Controls.Remove(cTempObj);
                    cTempObj.Visible = ((WriteComboBox_Transformer)cTempObj).ShoOut;
                    if (cTempObj.Visible)
                    {
                        cTempObj.Left = ((WriteComboBox_Transformer)cTempObj).X * Obj_X_Position + 60;

                        if (((WriteComboBox_Transformer)cTempObj).X == 0)
                        {
                            cTempObj.Top = iIncreaseX * Obj_Y_Position + 50;
                            iIncreaseX++;
                        }
                        else
                        {
                            cTempObj.Top = iIncreaseY * Obj_Y_Position + 50 + iPlusHeight;
                            iIncreaseY++;
                        }
                    }
                    InPanel.Controls.Add(cTempObj);
                }
                else if (cTempObj is For_EPO_Operating_Mode_WriteComboBox)
                {
                    InPanel.Controls.Remove(cTempObj);
                    cTempObj.Visible = ((For_EPO_Operating_Mode_WriteComboBox)cTempObj).ShoOut;
                    if (cTempObj.Visible)
                    {
                        cTempObj.Left = ((For_EPO_Operating_Mode_WriteComboBox)cTempObj).X * Obj_X_Position + 60;

                        if (((For_EPO_Operating_Mode_WriteComboBox)cTempObj).X == 0)
                        {
                            cTempObj.Top = iIncreaseX * Obj_Y_Position + 50;
                            iIncreaseX++;
                        }
                        else
                        {
                            cTempObj.Top = iIncreaseY * Obj_Y_Position + 50 + iPlusHeight;
                            iIncreaseY++;
                        }
                    }
                    InPanel.Controls.Add(cTempObj);
                }
                else if (cTempObj is WriteTextBox5978)
                {
                    InPanel.Controls.Remove(cTempObj);
                    cTempObj.Visible = ((WriteTextBox5978)cTempObj).ShoOut;
                    if (cTempObj.Visible)
                    {
                        cTempObj.Left = ((WriteTextBox5978)cTempObj).X * Obj_X_Position + 60;

                        if (((WriteTextBox5978)cTempObj).X == 0)
                        {
                            cTempObj.Top = iIncreaseX * Obj_Y_Position + 50;
                            iIncreaseX++;
                        }
                        else
                        {
                            cTempObj.Top = iIncreaseY * Obj_Y_Position + 50 + iPlusHeight;
                            iIncreaseY++;
                        }
                    }
                    InPanel.Controls.Add(cTempObj);
                }
                else if (cTempObj is ForG8_WriteComboBox)
                {
                    InPanel.Controls.Remove(cTempObj);
                    cTempObj.Visible = ((ForG8_WriteComboBox)cTempObj).ShoOut;
                    if (cTempObj.Visible)
                    {
                        cTempObj.Left = ((ForG8_WriteComboBox)cTempObj).X * Obj_X_Position + 60;

                        if (((ForG8_WriteComboBox)cTempObj).X == 0)
                        {
                            cTempObj.Top = iIncreaseX * Obj_Y_Position + 50;
                            iIncreaseX++;
                        }
                        else
                        {
                            cTempObj.Top = iIncreaseY * Obj_Y_Position + 50 + iPlusHeight;
                            iIncreaseY++;
                        }
                    }
                    InPanel.Controls.Add(cTempObj);
                }
                else if (cTempObj is CVCF_WriteComboBox)
                {
                    InPanel.Controls.Remove(cTempObj);
                    cTempObj.Visible = ((CVCF_WriteComboBox)cTempObj).ShoOut;
                    if (cTempObj.Visible)
                    {
                        cTempObj.Left = ((CVCF_WriteComboBox)cTempObj).X * Obj_X_Position + 60;

                        if (((CVCF_WriteComboBox)cTempObj).X == 0)
                        {
                            cTempObj.Top = iIncreaseX * Obj_Y_Position + 50;
                            iIncreaseX++;
                        }
                        else
                        {
                            cTempObj.Top = iIncreaseY * Obj_Y_Position + 50 + iPlusHeight;
                            iIncreaseY++;
                        }
                    }
                    InPanel.Controls.Add(cTempObj);
                }
                else if (cTempObj is Label_ForStupid)
                {
                    InPanel.Controls.Remove(cTempObj);
                    cTempObj.Visible = ((Label_ForStupid)cTempObj).ShoOut;
                    if (cTempObj.Visible)
                    {
                        cTempObj.Left = ((Label_ForStupid)cTempObj).X * Obj_X_Position + 60;

                        if (((Label_ForStupid)cTempObj).X == 0)
                        {
                            cTempObj.Top = iIncreaseX * Obj_Y_Position + 50;
                            iIncreaseX++;
                        }
                        else
                        {
                            cTempObj.Top = iIncreaseY * Obj_Y_Position + 50 + iPlusHeight;
                            iIncreaseY++;
                        }
                    }
                    InPanel.Controls.Add(cTempObj);
                }
                else if (cTempObj is OutLet_setting_Group)
                {
                    try
                    {
                        InPanel.Controls.Remove(cTempObj);
                        cTempObj.Visible = ((OutLet_setting_Group)cTempObj).ShoOut;
                        if (cTempObj.Visible)
                        {
                            // Group margins match RenewInterface: 30 to the left, 60 on top in the
                            // left column and 50 elsewhere.
                            cTempObj.Left = ((OutLet_setting_Group)cTempObj).X * Obj_X_Position + 30;
                            if (((OutLet_setting_Group)cTempObj).X == 0)
                            {
                                cTempObj.Top = iIncreaseX * Obj_Y_Position + 60;
                                iIncreaseX++;
                            }
                            else
                            {
                                // Only the right-column group gets the accumulated offset, so the
                                // left-column group keeps its fixed position.
                                cTempObj.Top = iIncreaseY * Obj_Y_Position + 50 + iPlusHeight;
                                iIncreaseY++;
                            }
                        }
                        InPanel.Controls.Add(cTempObj);
                    }
                    catch (Exception Err)
                    {
                        // The exception is logged and layout continues with the next control.
                        Console.WriteLine(Err.ToString());
                    }
                }
                else if (cTempObj is AutonomyObj)
                {
                    // All three combo indexes are read before visibility is checked, so they are
                    // read even when the object ends up hidden.
                    int iTempIndex1 = 0;
                    int iTempIndex2 = 0;
                    int iTempIndex3 = 0;
                    iTempIndex1 = ((AutonomyObj)cTempObj).Return_ComboBox1Index();
                    iTempIndex2 = ((AutonomyObj)cTempObj).Return_ComboBox2Index();
                    iTempIndex3 = ((AutonomyObj)cTempObj).Return_ComboBox3Index();

                    InPanel.Controls.Remove(cTempObj);
                    cTempObj.Visible = ((AutonomyObj)cTempObj).ShoOut;
                    if (cTempObj.Visible)
                    {
                        // The first combo at index 0 collapses the object to 35 pixels whatever
                        // the other two combos hold.
                        if(iTempIndex1==0)
                        {
                            cTempObj.Height = 35;
                        }
                        else
                        {
                            if (iTempIndex2 == 0)
                            {
                                // With the second combo at 0, the third combo chooses 100, 224 or
                                // 194 for indexes 0, 1 and 2; any other index leaves the height as
                                // it was.
                                if (iTempIndex3 == 0)
                                    cTempObj.Height = 100;
                                else if (iTempIndex3 == 1)
                                    cTempObj.Height = 224;
                                else if (iTempIndex3 == 2)
                                    cTempObj.Height = 194;
                            }
                            else
                            {
                                // With the second combo not 0, index 0 of the third combo gives
                                // 164 instead of 100; indexes 1 and 2 give the same 224 and 194 as
                                // above.
                                if (iTempIndex3 == 0)
                                    cTempObj.Height = 164;
                                else if (iTempIndex3 == 1)
                                    cTempObj.Height = 224;
                                else if (iTempIndex3 == 2)
                                    cTempObj.Height = 194;
                            }
                        }
                        cTempObj.Left = ((AutonomyObj)cTempObj).X * Obj_X_Position + 60;

                        if (((AutonomyObj)cTempObj).X == 0)
                        {
                            // AutonomyObj uses a 35-pixel top margin instead of 50, so it sits 15
                            // pixels higher than other controls in the same row.
                            cTempObj.Top = iIncreaseX * Obj_Y_Position + 35;
                            iIncreaseX++;
                        }
                        else
                        {
                            cTempObj.Top = iIncreaseY * Obj_Y_Position + 35 + iPlusHeight;
                            iIncreaseY++;
                        }
                        // Heights beyond 40 pixels are added to the offset for later controls, and
                        // this happens in both columns. Example: indexes 1, 0 and 0 give height
                        // 100 and add 60; a collapsed 35-pixel object subtracts 5.
                        iPlusHeight += cTempObj.Height-40;
                    }
                    InPanel.Controls.Add(cTempObj);
                }
                else if (cTempObj is WriteButton)
                {
                    InPanel.Controls.Remove(cTempObj);
                    cTempObj.Visible = ((WriteButton)cTempObj).ShoOut;
                    if (cTempObj.Visible)
                    {
                        cTempObj.Left = 0 * Obj_X_Position + 60;

                        // Full-width button placement is the same as in RenewInterface, then moved
                        // down by the accumulated offset.
                        int iTempIntIncreaseY = Math.Max(iIncreaseX, iIncreaseY);
                        cTempObj.Top = iTempIntIncreaseY * Obj_Y_Position + 50 + iPlusHeight;
                        iIncreaseX = iTempIntIncreaseY + 1;
                        iIncreaseY = iTempIntIncreaseY + 1;
                    }
                    InPanel.Controls.Add(cTempObj);
                }
                else if (cTempObj is WriteCheckBox)
                {
                    InPanel.Controls.Remove(cTempObj);
                    cTempObj.Visible = ((WriteCheckBox)cTempObj).ShoOut;
                    if (cTempObj.Visible)
                    {
                        cTempObj.Left = 0 * Obj_X_Position + 60;

                        int iTempIntIncreaseY = Math.Max(iIncreaseX, iIncreaseY);
                        // Unlike RenewInterface, the checkbox offset here is the running total
                        // from all grown controls, not a fixed 125.
                        cTempObj.Top = iTempIntIncreaseY * Obj_Y_Position + 50 + iPlusHeight;
                        iIncreaseX = iTempIntIncreaseY + 9;
                        iIncreaseY = iTempIntIncreaseY + 9;
                    }
                    InPanel.Controls.Add(cTempObj);
                }
                else if (cTempObj is SpiritLine)
                {
                    InPanel.Controls.Remove(cTempObj);
                    cTempObj.Visible = ((SpiritLine)cTempObj).ShoOut;
                    if (cTempObj.Visible)
                    {
                        cTempObj.Left = 0 * Obj_X_Position + 60;

                        int iTempIntIncreaseY = Math.Max(iIncreaseX, iIncreaseY);
                        // The separator is lowered by the same offset so it stays below any
                        // expanded right-column control above it.
                        cTempObj.Top = iTempIntIncreaseY * Obj_Y_Position + 50 + iPlusHeight;
                        iIncreaseX = iTempIntIncreaseY + 1;
                        iIncreaseY = iTempIntIncreaseY + 1;
                    }
                    InPanel.Controls.Add(cTempObj);
                }
                else if (cTempObj is MonthDay)
                {
                    InPanel.Controls.Remove(cTempObj);
                    cTempObj.Visible = ((MonthDay)cTempObj).ShoOut;
                    if (cTempObj.Visible)
                    {
                        cTempObj.Left = ((MonthDay)cTempObj).X * Obj_X_Position + 60;

                        if (((MonthDay)cTempObj).X == 0)
                        {
                            cTempObj.Top = iIncreaseX * Obj_Y_Position + 50;
                            iIncreaseX++;
                        }
                        else
                        {
                            cTempObj.Top = iIncreaseY * Obj_Y_Position + 50 + iPlusHeight;
                            iIncreaseY++;
                        }
                    }
                    InPanel.Controls.Add(cTempObj);
                }
                else if (cTempObj is YearMonthDay)
                {
                    InPanel.Controls.Remove(cTempObj);
                    cTempObj.Visible = ((YearMonthDay)cTempObj).ShoOut;
                    if (cTempObj.Visible)
                    {
                        cTempObj.Left = ((YearMonthDay)cTempObj).X * Obj_X_Position + 60;

                        if (((YearMonthDay)cTempObj).X == 0)
                        {
                            cTempObj.Top = iIncreaseX * Obj_Y_Position + 50;
                            iIncreaseX++;
                        }
                        else
                        {
                            cTempObj.Top = iIncreaseY * Obj_Y_Position + 50 + iPlusHeight;
                            iIncreaseY++;
                        }
                    }
                    InPanel.Controls.Add(cTempObj);
                }
                else if (cTempObj is DryContactRealyObj)
                {
                    InPanel.Controls.Remove(cTempObj);
                    cTempObj.Visible = ((DryContactRealyObj)cTempObj).ShoOut;
                    if (cTempObj.Visible)
                    {
                        cTempObj.Left = 0 * Obj_X_Position + 60;

                        int iTempIntIncreaseY = Math.Max(iIncreaseX, iIncreaseY);
                        // The relay block moves down by the offset and still reserves 9 rows in
                        // both columns.
                        cTempObj.Top = iTempIntIncreaseY * Obj_Y_Position + 50 + iPlusHeight;
                        iIncreaseX = iTempIntIncreaseY + 9;
                        iIncreaseY = iTempIntIncreaseY + 9;
                    }
                    InPanel.Controls.Add(cTempObj);
                }
                else if (cTempObj is DryContactIOPutObj)
                {
                    InPanel.Controls.Remove(cTempObj);
                    cTempObj.Visible = ((DryContactIOPutObj)cTempObj).ShoOut;
                    if (cTempObj.Visible)
                    {
                        cTempObj.Left = 0 * Obj_X_Position + 60;

                        int iTempIntIncreaseY = Math.Max(iIncreaseX, iIncreaseY);
                        // The I/O block moves down by the offset and reserves 7 rows.
                        cTempObj.Top = iTempIntIncreaseY * Obj_Y_Position + 50 + iPlusHeight;
                        iIncreaseX = iTempIntIncreaseY + 7;
                        iIncreaseY = iTempIntIncreaseY + 7;
                    }
                    InPanel.Controls.Add(cTempObj);
                }
                
                else if (cTempObj is BaudandPriority)
                {
                    InPanel.Controls.Remove(cTempObj);
                    cTempObj.Visible = ((BaudandPriority)cTempObj).ShoOut;
                    if (cTempObj.Visible)
                    {
                        cTempObj.Left = ((BaudandPriority)cTempObj).X * Obj_X_Position + 60;

                        if (((BaudandPriority)cTempObj).X == 0)
                        {
                            cTempObj.Top = iIncreaseX * Obj_Y_Position + 50;
                            iIncreaseX++;
                        }
                        else
                        {
                            cTempObj.Top = iIncreaseY * Obj_Y_Position + 50 + iPlusHeight;
                            iIncreaseY++;
                        }
                    }
                    InPanel.Controls.Add(cTempObj);
                }
                else if (cTempObj is ReadText)
                {
                    InPanel.Controls.Remove(cTempObj);
                    cTempObj.Visible = ((ReadText)cTempObj).ShoOut;
                    if (cTempObj.Visible)
                    {
                        cTempObj.Left = ((ReadText)cTempObj).X * Obj_X_Position + 60;

                        if (((ReadText)cTempObj).X == 0)
                        {
                            cTempObj.Top = iIncreaseX * Obj_Y_Position + 50;
                            iIncreaseX++;
                        }
                        else
                        {
                            cTempObj.Top = iIncreaseY * Obj_Y_Position + 50 + iPlusHeight;
                            iIncreaseY++;
                        }
                    }
                    InPanel.Controls.Add(cTempObj);
                }
                else if (cTempObj is WriteStringBox)
                {
                    InPanel.Controls.Remove(cTempObj);
                    cTempObj.Visible = ((WriteStringBox)cTempObj).ShoOut;
                    if (cTempObj.Visible)
                    {
                        InPanel.Controls.Add(cTempObj);
                        cTempObj.Left = ((WriteStringBox)cTempObj).X * Obj_X_Position + 60;

                        if (((WriteStringBox)cTempObj).X == 0)
                        {
                            cTempObj.Top = iIncreaseX * Obj_Y_Position + 50;
                            iIncreaseX++;
                        }
                        else
                        {
                            cTempObj.Top = iIncreaseY * Obj_Y_Position + 50 + iPlusHeight;
                            iIncreaseY++;
                        }

                    }
                    InPanel.Controls.Add(cTempObj);
                }
                else if (cTempObj is ErrorCodeObj)
                {
                    // ErrorCodeObj is handled only in this method; it is not resized and follows
                    // the ordinary column rule.
                    InPanel.Controls.Remove(cTempObj);
                    cTempObj.Visible = ((ErrorCodeObj)cTempObj).ShoOut;
                    if (cTempObj.Visible)
                    {
                        cTempObj.Left = ((ErrorCodeObj)cTempObj).X * Obj_X_Position + 60;

                        if (((ErrorCodeObj)cTempObj).X == 0)
                        {
                            cTempObj.Top = iIncreaseX * Obj_Y_Position + 50;
                            iIncreaseX++;
                        }
                        else
                        {
                            cTempObj.Top = iIncreaseY * Obj_Y_Position + 50 + iPlusHeight;
                            iIncreaseY++;
                        }
                    }
                    InPanel.Controls.Add(cTempObj);
                }
                else if (cTempObj is WriteComboBox_Multiple)
                {
                    // The current selection index of the multiple combo control decides how tall
                    // it becomes.
                    int iTempSelectIndex = ((WriteComboBox_Multiple)cTempObj).Return_Index();
                    InPanel.Controls.Remove(cTempObj);
                    cTempObj.Visible = ((WriteComboBox_Multiple)cTempObj).ShoOut;
                    if (cTempObj.Visible)
                    {
                        cTempObj.Left = ((WriteComboBox_Multiple)cTempObj).X * Obj_X_Position + 60;
                        // In the left column the control is neither resized nor counted toward
                        // iPlusHeight.
                        if (((WriteComboBox_Multiple)cTempObj).X == 0)
                        {
                            cTempObj.Top = iIncreaseX * Obj_Y_Position + 50;
                            iIncreaseX++;
                        }
                        else
                        {
                            // Index 0 shows a single 32-pixel line. Any other index shows one line
                            // plus one per sub-combo, with 8 pixels of padding. Example:
                            // getMulitComboBoxCount = 2 gives (1 + 2) * 32 + 8 = 104.
                            if (iTempSelectIndex == 0)
                                cTempObj.Height = 32;
                            else
                                cTempObj.Height = (1 + ((WriteComboBox_Multiple)cTempObj).getMulitComboBoxCount) * 32 + 8;
                            cTempObj.Top = iIncreaseY * Obj_Y_Position + 50 + iPlusHeight;
                            iIncreaseY++;
                            // Only the height beyond the single 32-pixel line is added to the
                            // offset; the 104-pixel example adds 72 pixels for later controls.
                            iPlusHeight += cTempObj.Height - 32;
                            iComboBox3Count++;
                        }
                    }
                    InPanel.Controls.Add(cTempObj);
                }
                else
                {
                    // An unknown control type produces a message naming this method and is left
                    // where it was.
                    MessageBox.Show("新物件未定義於RenewInterface_AutoRestart");
                }
                
                
                
            }
            // Scrolling is restored after all positions and heights are final.
            InPanel.AutoScroll = true;
        }
        
        /// <summary>
        /// Asks for confirmation and then resets the relay and I/O dry-contact objects listed in
        /// Dry_Contract to their defaults. Nothing is written to the device here.
        /// </summary>
        private void button20_Click_1(object sender, EventArgs e)
        {
            string sTempStr = "Reset parameters to default on software screen";
            // Any answer other than No, which can only be Yes for this dialog, continues to the
            // reset.
            DialogResult IsYes = MessageBox.Show(sTempStr, "", MessageBoxButtons.YesNo);
            if (IsYes == System.Windows.Forms.DialogResult.No)
                return;
            // Every relay object in the list is reset, including hidden ones.
            foreach (DryContactRealyObj tempobj in Dry_Contract.DryContactRealyList)
            {
                tempobj.SetDRY_Contact_Default();
            }
            // The I/O objects are reset after the relay objects, using their own default method.
            foreach (DryContactIOPutObj tempobj in Dry_Contract.DryContactIOList)
            {
                tempobj.SetDRY_IO_Default();
            }
            
        }

        private void button24_Click_1(object sender, EventArgs e)
        {
            

        }

        /// <summary>
        /// Sets a word in the interface memory, queues a one-word write command, and then switches
        /// the form to work mode, all with the same label text.
        /// </summary>
        private void button21_Click(object sender, EventArgs e)
        {
            // The value goes into InterFaceJbusMem before the write command is queued, so the
            // memory already holds it when the command is queued.
            Privinix.JbusTool.Jbus_SetWord(ManagePrivinix.InterFaceJbusMem, 910, 0x03);
            // Queues a write of one word at the given address through ManagePrivinix, with the
            // label text describing the operation.
            ManagePrivinix.AddWriteOneWordDataCommand(57799, 1, "Configure to  Default");

            // Enters work mode with the same text as the queued command.
            InToWorkMode("Configure to  Default");
        }

        /// <summary>
        /// Standard form disposal: the components container is disposed only for an explicit
        /// dispose and only if it exists, then the base class releases the form's own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
