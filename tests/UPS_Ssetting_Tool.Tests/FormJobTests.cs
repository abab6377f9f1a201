using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace UPS_Ssetting_Tool.Tests
{
    /// <summary>
    /// Form1 connected over USB to an ARES device stand-in, after its first read.
    /// </summary>
    public class Online : IDisposable
    {
        public readonly Device Ups;
        public readonly Rig Ui = Rig.Start();
        public readonly Form1 Main;

        /// <summary>
        /// The defaults are the ARES image, its version, machine index 2, and the box that ends the
        /// first read.
        /// </summary>
        public Online() : this("ares.csv", "AS1E012001", 2, "READ ALL Success.") { }

        protected Online(string Image, string Version, int Machine, string FirstBox)
        {
            Ups = new Device(Image, Version);
            // The static version must be set before connecting, because the command chunking
            // depends on it.
            Form4.FirmWare_Version = Version;
            Main = Ui.Connect(Machine, "USB", FirstBox);
        }

        public T Row<T>(string Page, int Register) where T : FatherObj
        {
            // First throws when no control of that type on the page has the register.
            return ((PageAllObj)Rig.Get(Main, Page)).ControlList.OfType<T>().First(x => x.MyAdress == Register);
        }

        /// <summary>
        /// Waits until the window is given back and no message is open, as a user would before the next step.
        /// </summary>
        public void Idle()
        {
            // The message box is recognised by type name. The wait gives up after 30 seconds.
            Rig.Until(() => Ui.Run(() => Main.Enabled && !Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name == "MessageBoxForm")), 30000);
        }

        public void Wait(Func<bool> Condition)
        {
            Assert.True(Rig.Until(Condition, 30000));
        }

        public void Click(object Owner, string ButtonName)
        {
            // Waiting first keeps the click from landing while the window is disabled.
            Idle();
            Ui.Run(() =>
            {
                Button Target = (Button)Rig.Get(Owner, ButtonName);
                // Every enclosing tab is selected, nested ones included. PerformClick raises Click
                // only on a button that can be selected, which needs it to be shown.
                for (Control Up = Target; Up != null; Up = Up.Parent)
                    if (Up is TabPage)
                        ((TabControl)Up.Parent).SelectedTab = (TabPage)Up;
                Target.PerformClick();
            });
        }

        public void Dispose()
        {
            Ui.Dispose();
            Ups.Dispose();
        }
    }

    /// <summary>
    /// One Online serves every test of this class. Each test starts from the state the previous one
    /// left, once the window is idle again.
    /// </summary>
    public class FormJobTests : IClassFixture<Online>
    {
        readonly Online On;
        readonly Device Ups;
        readonly Rig Ui;

        public FormJobTests(Online Fixture)
        {
            On = Fixture;
            Ups = On.Ups;
            Ui = On.Ui;
            On.Idle();
        }

        [Fact]
        public void ReadShowsTheEnabledPagesWithTheDeviceValues()
        {
            // A page not used by this device is detached from its TabControl, so its Parent is
            // null.
            Assert.Null(Ui.Run(() => ((TabPage)Rig.Get(On.Main, "tabPage11")).Parent));
            Assert.NotNull(Ui.Run(() => ((TabPage)Rig.Get(On.Main, "tabPage4")).Parent));
            WriteTextBox Batteries = On.Row<WriteTextBox>("BatteryStatus", 0xE149);
            Assert.True(Batteries.ShoOut);
            Assert.Equal(Ups.Read(0xE149).ToString(), Ui.Run(() => Batteries.Value()));
            // a page file ending with a new line is built the same
            string Ended = Path.GetTempFileName();
            File.WriteAllText(Ended, File.ReadAllText(Application.StartupPath + "/Page/Information.txt") + "\r\n");
            PageAllObj Page = new PageAllObj();
            // Climbing 30 levels above the root stays at the root, so this path still reaches the
            // temp file when a folder is put in front of it.
            Ui.Run(() => Rig.Call(On.Main, "MakeWritePage", new TabPage(), Page, "/" + string.Concat(Enumerable.Repeat("../", 30)) + Ended, 11, Rig.Get(On.Main, "JMC")));
            File.Delete(Ended);
            Assert.NotEmpty(Page.ControlList);
        }

        [Fact]
        public void MeasurementFollowsTheDevice()
        {
            WriteTextBox Input = On.Row<WriteTextBox>("Measurement", 0xE000);
            Ups.Write(0xE000, 2222);
            // One decimal place: 2222 shows as 222.2.
            On.Wait(() => Ui.Run(() => Input.Value()) == "222.2");
        }

        [Fact]
        public void WriteOneSettingReachesTheDevice()
        {
            WriteTextBox Table = On.Row<WriteTextBox>("TableStatus", 0xE10C);
            // The flag is cleared first, so reading 1 afterwards proves the write set it.
            Ups.Write(0xE1C8, 0);
            Ui.Run(() => ((TextBox)Rig.Get(Table, "textBox37")).Text = "1234");
            On.Click(Table, "button3");
            Ui.WaitBox("Write Battery run down table 00 Success.");
            Assert.Equal(1234, Ups.Read(0xE10C));
            Assert.Equal(1, Ups.Read(0xE1C8));
        }

        [Fact]
        public void WrongEntriesAreRefusedAndNothingIsSent()
        {
            WriteTextBox Table = On.Row<WriteTextBox>("TableStatus", 0xE10D);
            int Before = Ups.Read(0xE10D);
            // 99999 is out of range and 1.2.3 is not a number. Each must be refused with its own
            // message.
            foreach (string Entry in new[] { "99999", "1.2.3" })
            {
                Ui.Run(() => ((TextBox)Rig.Get(Table, "textBox37")).Text = Entry);
                On.Click(Table, "button3");
            }
            Assert.True(Ui.Saw("Input value out of range!"));
            Assert.True(Ui.Saw("Wrong Value!"));
            WriteTextBox Life = On.Row<WriteTextBox>("BatteryStatus", 0xE1AB); // keeps the month count it writes; shown in the viewer
            int Refusals = Ui.Count("Wrong Value!");
            // Calling the handler directly needs neither the button nor its tab to be shown.
            Ui.Run(() => { ((TextBox)Rig.Get(Life, "textBox37")).Text = "1.2.3"; Rig.Call(Life, "button3_Click", null, EventArgs.Empty); });
            On.Wait(() => Ui.Count("Wrong Value!") == Refusals + 1);
            // This gives any wrongly queued write time to reach the device before the value is
            // checked.
            System.Threading.Thread.Sleep(1500);
            Assert.Equal(Before, Ups.Read(0xE10D));
        }

        [Fact]
        public void ConfigureToDefaultSendsTheResetWord()
        {
            Ups.Write(0xE1C7, 0);
            On.Click(On.Main, "button21");
            On.Wait(() => Ups.Read(0xE1C7) == 3);
        }

        [Fact]
        public void ResetKeepingTheAdcValuesWritesThemBack()
        {
            // Register 0xE0C4 sits at byte 0xC4 * 2 of the image read at connect.
            int Saved = Ui.Run(() => Privinix.JbusTool.Jbus_GetWord(On.Main.ManagePrivinix.MachineJbusMem, 0xC4 * 2));
            int Before = Ui.Count("READ ALL Success.");
            Ups.Write(0xE1C7, 0);
            On.Click(On.Main, "button16");
            // The device changes the value after the click. The reset must write back the value
            // read before, not this one.
            Ups.Write(0xE0C4, Saved + 1);
            On.Wait(() => Ui.Count("READ ALL Success.") == Before + 1);
            Assert.Equal(1, Ups.Read(0xE1C7));
            Assert.Equal(Saved, Ups.Read(0xE0C4));
        }

        [Fact]
        public void OutletControlSetsTheChosenBitAndKeepsTheOther()
        {
            OutLet_setting_Group Group = ((PageAllObj)Rig.Get(On.Main, "OutLetRelay_1")).OutLet_Group_Object.First();
            int Before = Ui.Count("ReadData Success.");
            // 0x8002 with option 0 chosen must become 0x8003: bit 0 is set, and bits 1 and 15 are
            // kept.
            Ups.Write(0xE1E6, 0x8002);
            Ui.Run(() => ((ComboBox)Rig.Get(Group, "comboBox1")).SelectedIndex = 0);
            On.Click(Group, "button1");
            On.Wait(() => Ui.Count("ReadData Success.") == Before + 1);
            Assert.Equal(0x8003, Ups.Read(0xE1E6));
        }

        [Fact]
        public void DefaultsAreShownWithoutSending()
        {
            WriteTextBox Delay = On.Row<WriteTextBox>("UPSStatus", 0xE171);
            int Before = Ups.Read(0xE171);
            On.Click(On.Main, "button3");
            Ui.WaitBox("initial work completely");
            Assert.Equal("10", Ui.Run(() => Delay.Value()));
            Assert.Equal(Before, Ups.Read(0xE171));
        }

        [Fact]
        public void ReadRegisterReadsAllAgain()
        {
            int Before = Ui.Count("READ ALL Success.");
            On.Click(On.Main, "button19");
            On.Wait(() => Ui.Count("READ ALL Success.") == Before + 1);
        }

        [Fact]
        public void CancelStopsTheQueueAndGivesTheWindowBack()
        {
            int Before = Ui.Count("READ ALL Success.");
            Ui.Run(() =>
            {
                Rig.Call(On.Main, "button5_Click", null, EventArgs.Empty);
                Rig.Call(Rig.Get(On.Main, "F2"), "button1_Click", null, EventArgs.Empty);
            });
            Assert.True(Ui.Run(() => On.Main.Enabled && !((Form)Rig.Get(On.Main, "F2")).Visible));
            // No read-all may follow within 3 seconds of Cancel.
            System.Threading.Thread.Sleep(3000);
            Assert.Equal(Before, Ui.Count("READ ALL Success."));
            // When the key-table read was already under way, its answer starts the read-all and takes the
            // window again; the user presses Cancel once more and waits for the queue to be emptied.
            if (!Ui.Run(() => On.Main.Enabled))
            {
                Ui.Run(() => Rig.Call(Rig.Get(On.Main, "F2"), "button1_Click", null, EventArgs.Empty));
                System.Threading.Thread.Sleep(1000);
            }
            // Connect right after Cancel: the cancelled queue neither drops the new connection nor takes its commands.
            On.Idle();
            Before = Ui.Count("READ ALL Success.");
            Ui.Run(() =>
            {
                Rig.Call(On.Main, "button5_Click", null, EventArgs.Empty);
                Rig.Call(Rig.Get(On.Main, "F2"), "button1_Click", null, EventArgs.Empty);
                Rig.Call(On.Main, "button1_Click", null, EventArgs.Empty);
            });
            On.Wait(() => Ui.Count("READ ALL Success.") == Before + 1);
        }

        [Fact]
        public void SaveFileHoldsTheDeviceMemory()
        {
            string File = Path.GetTempFileName();
            Ui.OnDialog = Dialog =>
            {
                ((TextBox)Rig.Get(Dialog, "textBox1")).Text = File;
                ((Button)Rig.Get(Dialog, "button2")).PerformClick();
            };
            On.Click(On.Main, "button7");
            // The handler is reset, so later dialogs do not write into this file.
            Ui.OnDialog = Dialog => Dialog.Close();
            byte[] Saved = new byte[0x370E];
            FunctionClass.ReadFileToMem(ref Saved, File);
            // Register 0xE149 is stored at byte 0x292 of the saved image.
            Assert.Equal(Ups.Read(0xE149), Privinix.JbusTool.Jbus_GetWord(Saved, 0x149 * 2));

        }
    }

    /// <summary>
    /// Write-all, calibration and the battery date, on a Form1 apart from the one of FormJobTests.
    /// </summary>
    public class FreshFormJobTests : IClassFixture<Online>
    {
        readonly Online On;
        readonly Device Ups;
        readonly Rig Ui;

        public FreshFormJobTests(Online Fixture)
        {
            On = Fixture;
            Ups = On.Ups;
            Ui = On.Ui;
            On.Idle();
        }

        [Fact]
        public void WriteAllSendsTheSettingsBlock()
        {
            WriteStringBox Company = On.Row<WriteStringBox>("UPSStatus", 0xE122);
            Ui.Run(() => ((TextBox)Rig.Get(Company, "textBox1")).Text = "ACME");
            On.Click(On.Main, "button17");
            // Two ASCII characters per word, first one high: "AC" is 0x4143 and "ME" is 0x4D45.
            On.Wait(() => Ups.Read(0xE122) == 0x4143 && Ups.Read(0xE123) == 0x4D45);
            Ui.WaitBox("Save EE Data to EEPROM Success.");
        }

        [Fact]
        public void CalibrationSendsTheWordsThenTheStep()
        {
            WriteButton Step = ((PageAllObj)Rig.Get(On.Main, "Calibration")).ButtonList.First(b => b.MyText == "Calibration");
            WriteTextBox Output = On.Row<WriteTextBox>("Calibration", 0xE1CF);
            Ui.Run(() => ((TextBox)Rig.Get(Output, "textBox37")).Text = "230.5");
            Ui.Run(() => On.Main.ButtonWriteClickEventCallBack(Step));
            // 230.5 is sent as 2305 once the step word is 1.
            On.Wait(() => Ups.Read(0xE1CB) == 1 && Ups.Read(0xE1CF) == 2305);
        }

        /// <summary>
        /// ARES: the button reads 57506 and writes the value to 57538, then its own flag
        /// (leakage: 57800 save, enter calibration: 57802).
        /// </summary>
        [Theory]
        [InlineData(0xE0A2, 0xE1C8)]
        [InlineData(0xE1CA, 0xE1CA)]
        public void AresCalibrationButtonsWriteTheReadValueBack(int Button, int Flag)
        {
            WriteButton Target = ((PageAllObj)Rig.Get(On.Main, "Calibration")).ButtonList.First(b => b.MyAdress == Button);
            // The value differs per case, 2006 and 2002, so a value left by the other case cannot
            // pass.
            Ups.Write(0xE0A2, 2000 + Button % 100);
            Ups.Write(Flag, 0);
            On.Click(Target, "button8");
            On.Wait(() => Ups.Read(0xE0C2) == 2000 + Button % 100 && Ups.Read(Flag) == 1);
        }

        [Fact]
        public void BatteryDateIsHiddenAfterExpiryAndWritesBehindIt()
        {
            // The button is hidden, so its handler is called directly.
            Assert.False(Ui.Run(() => ((Button)Rig.Get(On.Main, "InToBatterySettingButton")).Visible));
            YearMonthDay Date = Form1.BatteryStatus.YearMonthDayList.First();
            Ui.Run(() => Rig.Call(On.Main, "InToBatterySettingButton_Click", null, EventArgs.Empty));
            Assert.True(Ui.Run(() => Date.Enabled));
            On.Click(Date, "button8");
            On.Wait(() => Ups.Read(57848) == 29591 && Ups.Read(57849) == 34368);
            Assert.Equal(int.Parse(Date.Year_Value()), Ups.Read(57769));
            // Month and day share one word: month 3, day 15 gives 315.
            Assert.Equal(int.Parse(Date.Month_Value()) * 100 + int.Parse(Date.Day_Value()), Ups.Read(57770));
        }
    }

    public sealed class DryCardOnline : Online
    {
        public DryCardOnline() : base("drycard.csv", "DC00012001", 1, " Success.") { }
    }

    public class DryCardJobTests : IClassFixture<DryCardOnline>
    {
        readonly DryCardOnline On;

        public DryCardJobTests(DryCardOnline Fixture)
        {
            On = Fixture;
            On.Idle();
        }

        [Fact]
        public void WriteAllIsReadBackAndCompared()
        {
            DryContactRealyObj Relay = On.Row<DryContactRealyObj>("Dry_Contract", 0xE300);
            int Before = On.Ui.Count(" Success.");
            // Combo index 4 is stored as 5.
            On.Ui.Run(() => ((ComboBox)Rig.Get(Relay, "comboBox1")).SelectedIndex = 4);
            On.Click(On.Main, "button9");
            On.Wait(() => On.Ui.Count(" Success.") == Before + 1);
            Assert.Equal(5, On.Ups.Read(0xE300));
        }

        [Fact]
        public void DefaultsComeBackAfterTheQuestionWithoutSending()
        {
            DryContactRealyObj Relay = On.Row<DryContactRealyObj>("Dry_Contract", 0xE301);
            int Before = On.Ups.Read(0xE301);
            On.Ui.Run(() => ((ComboBox)Rig.Get(Relay, "comboBox1")).SelectedIndex = 9);
            On.Click(On.Main, "button20");
            On.Ui.WaitBox("Reset parameters to default on software screen");
            // The default shows as index 1 on screen while the device keeps its value.
            Assert.Equal(1, On.Ui.Run(() => ((ComboBox)Rig.Get(Relay, "comboBox1")).SelectedIndex));
            System.Threading.Thread.Sleep(1000);
            Assert.Equal(Before, On.Ups.Read(0xE301));
        }
    }

    public class ViewerJobTests
    {
        [Fact]
        public void ViewerShowsTheFileValuesWithoutADevice()
        {
            string File = Path.GetTempFileName();
            byte[] Saved = new byte[0x370E];
            Privinix.JbusTool.Jbus_SetWord(Saved, 0x149 * 2, 17);
            FunctionClass.SaveMemToFile(Saved, File);
            using (Rig Ui = Rig.Start())
            {
                Ui.Run(() => new Form1("AS1E", File).Show());
                Ui.WaitBox("READ ALL Success.");
                WriteTextBox Batteries = Form1.BatteryStatus.TextList.First(x => x.MyAdress == 0xE149);
                Assert.True(Rig.Until(() => Ui.Run(() => Batteries.Value()) == "17", 10000));
            }
        }
    }
}
