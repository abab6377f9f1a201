using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Forms;
using Privinix;
using Xunit;

namespace UPS_Ssetting_Tool.Tests
{
    /// <summary>
    /// The page rows: what ShowData shows for the device's words, the words DataInJbus writes for it,
    /// the refusals and the key-table rule. Images are written "E147=0064 E148=1" (register=hex word).
    /// </summary>
    public class WidgetTests
    {
        // A member by name, private ones too: a field's value, or a method's result.
        static object Priv(object Obj, string Name, params object[] Args)
        {
            const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
            FieldInfo F = Obj.GetType().GetField(Name, All);
            // A field wins. Otherwise the method is chosen by the runtime types of Args, so no
            // argument may be null.
            return F != null ? F.GetValue(Obj) : Obj.GetType().GetMethod(Name, All, null, Args.Select(a => a.GetType()).ToArray(), null).Invoke(Obj, Args);
        }

        static byte[] Image(string Words)
        {
            // 0x370E bytes hold 0x1B87 words, registers E000 to FB86, which covers the key words
            // from F01E on.
            byte[] Mem = new byte[0x370E];
            foreach (string[] Pair in Words.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(w => w.Split('=')))
                JbusTool.Jbus_SetWord(Mem, (Convert.ToInt32(Pair[0], 16) - 0xE000) * 2, Convert.ToInt32(Pair[1], 16));
            return Mem;
        }

        static T[] Kids<T>(Control Parent) where T : Control
        {
            // Searches depth first, including descendants, with each parent before its own
            // children.
            return Parent.Controls.Cast<Control>().SelectMany(c => (c is T ? new[] { (T)c } : new T[0]).Concat(Kids<T>(c))).ToArray();
        }

        /// <summary>
        /// A row as MakeWritePage makes it: Registers "E1A9" or "E1A9/E1AA" (MyAdress2), Options its "text,value" pairs
        /// ("|" between the combos of a multi-combo row, "bit,n" for the bit of E153/E155, "a*b*0*c*1" for a sub-combo),
        /// every event hooked, and the key table read with every row listed.
        /// </summary>
        static FatherObj Make(string Kind, string Registers, int Len, int Rate, double Min, double Max, string Options)
        {
            FatherObj Row = (FatherObj)Activator.CreateInstance(typeof(FatherObj).Assembly.GetType("UPS_Ssetting_Tool." + Kind));
            int[] Adress = Registers.Split('/').Select(r => Convert.ToInt32(r, 16)).ToArray();
            Row.MyText = "Row";
            Row.MyAdress = Adress[0];
            // With one register, MyAdress2 equals MyAdress.
            Row.MyAdress2 = Adress.Last();
            Row.AdressOffset = 0xE000;
            Row.DataLen = Len;
            Row.Rate = Rate;
            Row.Min = Min;
            Row.Max = Max;
            // Every event declared in the program's namespace gets a do-nothing handler of its own
            // delegate type, so a row raising one finds a handler.
            foreach (EventInfo E in Row.GetType().GetEvents().Where(e => e.DeclaringType != typeof(Control) && e.DeclaringType.Namespace == "UPS_Ssetting_Tool"))
                E.AddEventHandler(Row, Expression.Lambda(E.EventHandlerType, Expression.Empty(),
                    E.EventHandlerType.GetMethod("Invoke").GetParameters().Select(p => Expression.Parameter(p.ParameterType))).Compile());
            if (Row is WriteButton && Options != "") ((WriteButton)Row).DefaultValue = Convert.ToInt32(Options, 16);
            else if (Row is DryContactRealyObj) ((DryContactRealyObj)Row).Init();
            else if (Options != "")
            {
                string[] Combos = Options.Split('|');
                for (int c = 0; c < Combos.Length; c++)
                {
                    // A single combo uses MyComboBox and ComboVal; several use MyComboBox1 with
                    // ComboVal_1, and so on.
                    string Suffix = Combos.Length > 1 ? (c + 1).ToString() : "";
                    ComboBox Box = (ComboBox)Row.GetType().GetProperty("MyComboBox" + Suffix).GetValue(Row);
                    List<int> Values = (List<int>)Priv(Row, "ComboVal" + (Suffix == "" ? "" : "_" + Suffix));
                    string[] Part = Combos[c].Split(',');
                    for (int i = 0; i < Part.Length; i += 2)
                    {
                        // A sub-combo takes one slot, not a pair: i-- followed by i += 2 moves on
                        // by one.
                        if (Part[i].Contains("*")) { Priv(Row, "getMulitpleString", Part[i--]); continue; }
                        // "bit,5" on E155 sets the field _0xE155_bit to 5.
                        if (Part[i] == "bit") { Row.GetType().GetField("_0x" + Adress[0].ToString("X") + "_bit").SetValue(Row, int.Parse(Part[i + 1])); continue; }
                        Box.Items.Add(Part[i]);
                        Values.Add(int.Parse(Part[i + 1]));
                    }
                    // Each combo needs at least one text item, or this throws.
                    Box.SelectedIndex = 0;
                }
            }
            // With every word 0xFFFF, every key-table bit is set.
            Row.GetType().GetMethod("SetShowOut").Invoke(Row, new object[] { Enumerable.Repeat((byte)0xFF, 0x370E).ToArray() });
            return Row;
        }

        // Runs a write that must be refused and returns the texts of the message boxes it showed (the shared UI thread closes them).
        static string Refused(Func<byte[], bool> Write, byte[] Mem)
        {
            // Start empties Boxes, so only this write's texts come back. The boxes are modal on
            // the UI thread and the timer answers them.
            Rig Ui = Rig.Start();
            Assert.False(Write(Mem));
            lock (Ui.Boxes)
                return string.Join(" | ", Ui.Boxes);
        }

        /// <summary>
        /// Worked rows: 0x0911 = 2321 / 10 = 232.1. A negative Rate reads the word signed: 0xFFE7 =
        /// -25 / 10 = -2.5. Len 2 puts the high word first: 0x00011170 = 70000. 0x04CF = 1231 shows
        /// as 12/31. 0x07E8 = 2024 and 0x013B = 315 give 2024/3/15. In 0x2B, bits 3 and 1 show
        /// Enable and With, and writing gives 0x8001 | 0x0A = 0x800B. Five string words zero E139
        /// and E13A but leave E13B. Written "" means the row writes nothing.
        /// </summary>
        [Theory]
        [InlineData("WriteTextBox", "E147", 1, 1, 1, 200, "", "E147=64", "100")]
        [InlineData("WriteTextBox", "E1CE", 1, 10, 0, 300, "", "E1CE=0911", "232.1")]
        [InlineData("WriteTextBox", "E14E", 1, 100, 0, 2, "", "E14E=9B", "1.55")] // battery levels go through decimal
        [InlineData("WriteTextBox", "E1B5", 1, -10, -6, 6, "", "E1B5=FFE7", "-2.5")]
        [InlineData("WriteTextBox", "E1A6", 2, 1, 0, 100000, "", "E1A6=1 E1A7=1170", "70000")]
        [InlineData("WriteComboBox", "E16D", 1, 1, 0, 1, "Off,0,On,1", "E16D=1", "On", "E16D=1 E16E=F0")]
        [InlineData("WriteComboBox", "E155", 1, 1, 0, 1, "Disable,0,Enable,1,bit,5", "E155=25", "Enable", "E155=8021")]
        [InlineData("WriteComboBox", "E1BB", 1, 1, 0, 1, "Off,0,On,1", "E1BB=1", "On")]
        [InlineData("WriteComboBox", "E162/E002", 1, 1, 0, 4, "220V,0,230V,1,240V,2,200V,3,208V,4", "E162=2 E002=2000", "120V", "E162=2")] // E002 bit 13: 110V list
        [InlineData("WriteButton", "E1CB", 1, 1, 0, 2, "2", null, null, "E1CB=2")]
        [InlineData("MonthDay", "E1AA", 1, 1, 101, 1231, "", "E1AA=04CF", "12/31")]
        [InlineData("YearMonthDay", "E1A9/E1AA", 1, 1, 2000, 2099, "", "E1A9=07E8 E1AA=013B", "2024/3/15")]
        [InlineData("WriteStringBox", "E136", 5, 1, 0, 0, "", "E136=534E E137=3132 E138=3300", "SN123", "E136=534E E137=3132 E138=3300 E139=0 E13A=0")]
        [InlineData("BaudandPriority", "E1A1", 1, 1, 0, 15, "", "E1A1=0305", "19200\t5")]
        [InlineData("ErrorCodeObj", "E0B2", 1, 1, 0, 99, "No Error,0,Er01,1,Er13,13", "E0B2=D", "Er13", "")]
        [InlineData("ShowObj", "E0B0", 1, 10, -40, 150, "", "E0B0=FD", "25.3", "")]
        [InlineData("ShowObj", "E0B0", 1, -10, -40, 150, "", "E0B0=FF9C", "-10.0", "")]
        [InlineData("WriteTextBox5978", "E0E6", 1, 1, 0, 65535, "", "E0E6=9C40", "40000")]
        [InlineData("WriteTextBox5978", "E0E6", 1, -10, -6, 6, "", "E0E6=FFE7", "-2.5")]
        [InlineData("ForG8_WriteComboBox", "E163", 1, -10, -6, 6, G8, "E163=FFE7", "-\t2 . 5")]
        [InlineData("ForG8_WriteComboBox", "E163", 1, -10, -6, 6, G8, "E163=FFFB", "-\t0 . 5")]
        [InlineData("ForG8_WriteComboBox", "E163", 1, -10, -6, 6, G8, "E163=F", "+\t1 . 5")]
        [InlineData("For_EPO_Operating_Mode_WriteComboBox", "E17C", 1, 1, 0, 1, "Normally Open,0,Normally Closed,1", "E17C=1", "Normally Closed")]
        [InlineData("WriteComboBox_Multiple", "E155", 1, 1, 0, 15, "Disable,0,Enable,8,Built-in Batteries*Without*0*With*2", "E155=2B", "Enable\tWith", "E155=800B")]
        [InlineData("WriteComboBox_plus_TextBox", "E16A", 1, 1, 0, 100, Restart, "E16A=2 E184=5 E185=14", "Enable with Shutdown Level\t5\t20")]
        [InlineData("WriteComboBox_plus_TextBox", "E16A", 1, 1, 0, 100, Restart, "E16A=1 E184=5 E185=14", "Enable", "E16A=1")]
        [InlineData("WriteComboBox_Transformer", "E155", 1, 1, 0, 1, "Without,0,With,1", "E155=5", "With", "E155=8005")]
        [InlineData("AutonomyObj", "E17F", 1, 1, 0, 15, "", "E17F=1B", "Enable\t1\t2", "E17F=800B")]
        [InlineData("CVCF_WriteComboBox", "E15A/E165", 1, 1, 0, 3, "Online,0,ECO,1,CVCF,2,EN50171,3|50Hz,0,60Hz,1", "E15A=2 E165=1", "CVCF\t60Hz")]
        [InlineData("OutLet_setting_Group", "E1E6", 1, 1, 0, 3, "", "E1E6=0102", "Group 1 OFF\tGroup 2 ON", "E1E6=8002")]
        public void RowShowsTheDeviceWordsAndWritesThem(string Kind, string Registers, int Len, int Rate, double Min, double Max, string Options,
            string Device, string Shown, string Written = null)
        {
            Rig.Shared.Run(() =>
            {
                FatherObj Row = Make(Kind, Registers, Len, Rate, Min, Max, Options);
                if (Device != null)
                {
                    Priv(Row, "ShowData", Image(Device));
                    // Rows with a parameterless GetValue are read through it; the others are read
                    // through the first combo's text.
                    Assert.Equal("Row\t" + Shown, Row.GetType().GetMethod("GetValue", Type.EmptyTypes) != null ? Priv(Row, "GetValue") : "Row\t" + Kids<ComboBox>(Row)[0].Text);
                }
                // into an image where the row's words hold other bits, beside words of other rows: only the row's words/bits change
                byte[] Mem = Image(Others);
                Assert.True(Row.DataInJbus(Mem));
                // Expects the row's words laid over Others, with any other change failing.
                Assert.Equal(Image(Others + " " + (Written ?? Device)), Mem);
            });
        }

        /// <summary>
        /// Nonzero words that rows share or sit beside: E155 bit 15, E16E, and the words after
        /// E136's string.
        /// </summary>
        const string Others = "E16E=F0 E155=8001 E17F=8000 E1E6=8001 E139=5858 E13A=5858 E13B=5858";

        const string G8 = "+,0,-,1|0,0,1,1,2,2,3,3,4,4,5,5,6,6|0,0,1,1,2,2,3,3,4,4,5,5,6,6,7,7,8,8,9,9";
        const string Restart = "Disable,0,Enable,1,Enable with Shutdown Level,2";

        [Theory]
        [InlineData("DryContactRealyObj", "E302", 18, "E302=7", "7")]
        [InlineData("DryContactIOPutObj", "E307", 1, "E307=1", "1")]
        public void DryContactRowsKeepWhatTheyWriteForTheReadBackCompare(string Kind, string Register, int Max, string Device, string Shown)
        {
            Rig.Shared.Run(() =>
            {
                // The kept arrays are static and shared, so they are copied and restored.
                int[] Relays = (int[])DryContactRealyObj.DryCard_WriteValue_Temp.Clone(), Inputs = (int[])DryContactIOPutObj.DryCard_IO_WriteValue_Temp.Clone();
                try
                {
                    FatherObj Row = Make(Kind, Register, 1, 1, 0, Max, "");
                    Priv(Row, "ShowData", Image(Device));
                    Assert.Equal("Row\t" + Shown, Priv(Row, "GetValue"));
                    byte[] Mem = Image("");
                    Assert.True(Row.DataInJbus(Mem));
                    Assert.Equal(Image(Device), Mem);
                    int[] Kept = Row is DryContactRealyObj ? DryContactRealyObj.DryCard_WriteValue_Temp : DryContactIOPutObj.DryCard_IO_WriteValue_Temp;
                    // Values are kept by offset from E300: E302 at index 2, E307 at index 7.
                    Assert.Equal(int.Parse(Shown), Kept[Row.MyAdress - 0xE300]);
                }
                finally
                {
                    Array.Copy(Relays, DryContactRealyObj.DryCard_WriteValue_Temp, Relays.Length);
                    Array.Copy(Inputs, DryContactIOPutObj.DryCard_IO_WriteValue_Temp, Inputs.Length);
                }
            });
        }

        [Fact]
        public void WriteCheckBoxShowsBitNInBoxN()
        {
            Rig.Shared.Run(() =>
            {
                WriteCheckBox Check = (WriteCheckBox)Make("WriteCheckBox", "E153", 1, 1, 0, 65535, "");
                Check.ShowData(Image("E153=8005"));
                // 0x8005 sets bits 0, 2 and 15.
                Assert.Equal(new[] { 0, 2, 15 }, Enumerable.Range(0, 16).Where(i => Check.CheckArray[i].Checked));
                Check.CheckArray[0].Checked = false;
                byte[] Mem = Image("");
                Assert.True(Check.DataInJbus(Mem));
                // Unchecking box 0 clears bit 0, so 0x8005 becomes 0x8004.
                Assert.Equal(Image("E153=8004"), Mem);
            });
        }

        /// <summary>
        /// Out of range: 0xC9 = 201 &gt; 200; 0x07CF = 1999 &lt; 2000; 0x46 = 70 / 10 = 7 &gt; 6,
        /// and G8 0x41 = 6.5 &gt; 6; 0x65 = 101 &gt; 100; BaudandPriority low byte 0x10 = 16 &gt;
        /// 15. A zero date word, 0x0705 where 0x0305 shows 19200, or text that is not a number
        /// gives Wrong Value.
        /// </summary>
        [Theory]
        [InlineData("WriteTextBox", "E147", 1, 1, 200, "", "E147=C9", null, "Input value out of range!")]
        [InlineData("WriteTextBox", "E147", 1, 1, 200, "", "", "12x", "Wrong Value!")]
        [InlineData("MonthDay", "E1AA", 1, 101, 1231, "", "", null, "Wrong Value!")] // no valid date shown
        [InlineData("YearMonthDay", "E1A9/E1AA", 1, 2000, 2099, "", "E1A9=07CF E1AA=013B", null, "Input value out of range!")]
        [InlineData("YearMonthDay", "E1A9/E1AA", 1, 2000, 2099, "", "E1A9=07E8", null, "Wrong Value!")]
        [InlineData("BaudandPriority", "E1A1", 1, 0, 15, "", "E1A1=0310", null, "Input value out of range!")]
        [InlineData("BaudandPriority", "E1A1", 1, 0, 15, "", "E1A1=0705", null, "Wrong Value!")]
        [InlineData("WriteTextBox5978", "E0E6", -10, -6, 6, "", "E0E6=46", null, "Input value out of range!")]
        [InlineData("WriteTextBox5978", "E0E6", -10, -6, 6, "", "", "x", "Wrong Value!")]
        [InlineData("ForG8_WriteComboBox", "E163", -10, -6, 6, G8, "E163=41", null, "Input value out of range!")]
        [InlineData("WriteComboBox_plus_TextBox", "E16A", 1, 0, 100, Restart, "E16A=2 E185=65", null, "Input value out of range!")]
        [InlineData("WriteComboBox_plus_TextBox", "E16A", 1, 0, 100, Restart, "E16A=2", "5%", "Wrong Value!")]
        public void RowRefusesBadInputWithAMessageAndWritesNothing(string Kind, string Registers, int Rate, double Min, double Max, string Options,
            string Device, string Typed, string Message)
        {
            Rig.Shared.Run(() =>
            {
                FatherObj Row = Make(Kind, Registers, 1, Rate, Min, Max, Options);
                Priv(Row, "ShowData", Image(Device));
                // The typed text replaces what ShowData put in the first TextBox.
                if (Typed != null) Kids<TextBox>(Row)[0].Text = Typed;
                byte[] Mem = Image("");
                Assert.Contains(Message, Refused(Row.DataInJbus, Mem));
                // A refused row leaves the image untouched.
                Assert.Equal(Image(""), Mem);
            });
        }

        [Fact]
        public void PageDataInJbusStopsAtTheFirstRefusal()
        {
            Rig.Shared.Run(() =>
            {
                PageAllObj Page = new PageAllObj();
                foreach (string Typed in new[] { "5", "x", "7" })
                {
                    // Gives registers E147, E148 and E149, in the order typed.
                    FatherObj Box = Make("WriteTextBox", (0xE147 + Page.ControlList.Count).ToString("X"), 1, 1, 0, 100, "");
                    Kids<TextBox>(Box).Single().Text = Typed;
                    Page.ControlList.Add(Box);
                }
                byte[] Mem = Image("");
                Assert.Equal("Wrong Value!", Refused(Page.DataInJbus, Mem));
                // "5" is written, "x" is refused, and "7" is never reached.
                Assert.Equal(Image("E147=5"), Mem);
            });
        }

        [Theory]
        [InlineData("WriteTextBox", 0xE147)]
        [InlineData("WriteTextBox", 0xE310)]
        [InlineData("WriteComboBox", 0xE16D)]
        [InlineData("WriteComboBox", 0xE310)]
        [InlineData("WriteCheckBox", 0xE153)]
        [InlineData("WriteButton", 0xE1CA)]
        [InlineData("MonthDay", 0xE1AA)]
        [InlineData("YearMonthDay", 0xE1A9)]
        [InlineData("WriteStringBox", 0xE136)]
        [InlineData("WriteStringBox", 0xE320)]
        [InlineData("BaudandPriority", 0xE1A1)]
        [InlineData("BaudandPriority", 0xE310)]
        [InlineData("ErrorCodeObj", 0xE0B2)]
        [InlineData("ShowObj", 0xE0B0)]
        [InlineData("WriteTextBox5978", 0xE0E6)]
        [InlineData("ForG8_WriteComboBox", 0xE163)]
        [InlineData("For_EPO_Operating_Mode_WriteComboBox", 0xE17C)]
        [InlineData("WriteComboBox_Multiple", 0xE155)]
        [InlineData("WriteComboBox_plus_TextBox", 0xE16A)]
        [InlineData("WriteComboBox_Transformer", 0xE155)]
        [InlineData("AutonomyObj", 0xE17F)]
        [InlineData("CVCF_WriteComboBox", 0xE15A)]
        [InlineData("OutLet_setting_Group", 0xE1E6)]
        [InlineData("DryContactRealyObj", 0xE300)]
        [InlineData("DryContactIOPutObj", 0xE308)]
        public void RowIsShownWhenItsKeyTableBitIsSetAndItsWorkModeIsNotZero(string Kind, int Register)
        {
            Rig.Shared.Run(() =>
            {
                FatherObj Row = Make(Kind, Register.ToString("X"), 1, 1, 0, 0, "");
                JBUSMemClass WorkModes = new JBUSMemClass();
                // The work-mode word sits at the same offset as the register; 1 makes it nonzero.
                JbusTool.Jbus_SetWord(WorkModes.Mem, (Register - 0xE000) * 2, 1);
                Row.SetWorkModeShowOut(WorkModes);
                // key word of register R: F01E + (R - E000) / 16, from E310 on F040 + (R - E310) / 16 (as WriteTextBox.SetShowOut reads it)
                string Key = (Register >= 0xE310 ? 0xF040 + ((Register - 0xE310) >> 4) : 0xF01E + ((Register - 0xE000) >> 4)).ToString("X") + "=";
                // Example: E147 reads F01E + 0x14 = F032, bit 7; E320 reads F041, bit 0.
                Func<string, bool> Shown = Word => { Priv(Row, "SetShowOut", Image(Key + Word)); return Row.ShoOut; };

                // Every bit but the row's own is set, so the row stays hidden.
                Assert.False(Shown((0xFFFF ^ (1 << (Register & 15))).ToString("X")));
                Assert.True(Shown((1 << (Register & 15)).ToString("X")));
                JbusTool.Jbus_SetWord(WorkModes.Mem, (Register - 0xE000) * 2, 0);
                Row.SetWorkModeShowOut(WorkModes);
                // Work mode 0 hides the row even with its key bit set.
                Assert.False(Shown((1 << (Register & 15)).ToString("X")));
            });
        }
    }
}
