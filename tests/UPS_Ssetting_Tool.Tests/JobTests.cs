/*
 * These tests drive the program's forms on Rig's shared UI thread against a Device process that
 * serves an image file and a firmware version, and check both form state and the message-box texts
 * Rig collected. Identify builds and shows a Form4, selects a port and invokes its private
 * Connect_Click. This is the same path the connect button takes, and each step runs through
 * Rig.Run on that thread.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace UPS_Ssetting_Tool.Tests
{
    /// <summary>
    /// The jobs of the program, run as a service person runs them, against the device stand-in.
    /// </summary>
    public class JobTests
    {
        [Fact]
        public void LicenceCheckStopsTheStart()
        {
            using (Rig Ui = Rig.Start())
            {
                // Runs the program's entry point on the UI thread; the one collected box and no
                // open Form4 show that startup stopped at the licence check.
                Ui.Run(() => typeof(Form4).Assembly.EntryPoint.Invoke(null, null));
                Assert.Equal(new[] { "License is invalid or expired!" }, Ui.Boxes);
                Assert.Empty(Ui.Run(() => Application.OpenForms.OfType<Form4>().ToList()));
            }
        }

        [Fact]
        public void PortListHoldsUsbAndTheDevicePort()
        {
            using (Device Ups = new Device("ares.csv", "AS1E0123"))
            using (Rig Ui = Rig.Start())
            {
                // Form4 is shown before its port list is read; the list should start with USB and
                // hold the Device's tty.
                ComboBox Ports = Ui.Run(() => { Form4 F = new Form4(); F.Show(); return (ComboBox)Rig.Get(F, "comboBox1"); });
                Assert.Equal("USB", Ports.Items[0]);
                Assert.Contains(Ups.Tty, Ports.Items.Cast<string>());
            }
        }

        static Form4 Identify(Rig Ui, string Port)
        {
            return Ui.Run(() =>
            {
                Form4 F = new Form4();
                F.Show();
                ((ComboBox)Rig.Get(F, "comboBox1")).SelectedItem = Port;
                Rig.Call(F, "Connect_Click", null, EventArgs.Empty);
                return F;
            });
        }

        /// <summary>
        /// Each version string is paired with the MachineSelectIndex that Form4 should choose for
        /// it; the unknown XX prefix expects 6.
        /// </summary>
        [Theory]
        [InlineData("AS1E0123", 2)]
        [InlineData("AS1E12", 2)] // a version under eight characters, without the reply's padding
        [InlineData("MS600123", 0)]
        [InlineData("DC000123", 1)]
        [InlineData("XX990123", 6)]
        public void UsbIdentifiesTheFamilyFromTheVersion(string Version, int Machine)
        {
            using (new Device("ares.csv", Version))
            using (Rig Ui = Rig.Start())
            {
                Form4 F = Identify(Ui, "USB");
                Assert.Equal(Machine, F.MachineSelectIndex);
                Assert.Equal(Version, Form4.FirmWare_Version);
            }
        }

        [Fact]
        public void SerialTriesBaudRatesUntilTheDeviceAnswers()
        {
            // This Device answers only at 9600 baud, so identification must settle on that rate
            // and keep it in tmpBaud.
            using (Device Ups = new Device("ares.csv", "AS1E0123", 9600))
            using (Rig Ui = Rig.Start())
            {
                Form4 F = Identify(Ui, Ups.Tty);
                Assert.Equal(2, F.MachineSelectIndex);
                Assert.Equal(Ups.Tty, F.GetPortSelectindex);
                Assert.Equal("9600", Form4.tmpBaud);
            }
        }

        [Fact]
        public void ConnectionFailuresAreReported()
        {
            using (Device Silent = new Device("ares.csv", "AS1E0123", 57600))
            using (Rig Ui = Rig.Start())
            {
                Identify(Ui, Silent.Tty);
                // Device set UPS_DEVICE_PORT to its TCP port; port 1 has no Device behind it, so
                // the USB attempt gets no reply.
                Environment.SetEnvironmentVariable("UPS_DEVICE_PORT", "1");
                Form4 F = Identify(Ui, "USB");
                // Waits for the failure box before checking the index and both collected texts in
                // their order.
                Ui.WaitBox("No Connect ! Please check your USB facility");
                Assert.Equal(-1, F.MachineSelectIndex);
                Assert.Equal(new[] { "There is no response! Please connect again!", "No Connect ! Please check your USB facility" }, Ui.Boxes);
            }
        }
    }
}
