using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace UPS_Ssetting_Tool.Tests
{
    /// <summary>
    /// The device stand-in (stubs/bin/upsdevice) on its own pseudo terminal and TCP port.
    /// </summary>
    public sealed class Device : IDisposable
    {
        static int Count;
        public static readonly string Stubs = FindStubs();
        public readonly int Port;
        public readonly string Tty;
        readonly Process Proc;

        public Device(string Image, string Version, int Baud = 0)
        {
            // Each test process gets its own block of 20 numbers from its process id, so hosts
            // running side by side do not share a port or terminal while each starts at most 20
            // devices. Example: pid 1234 gives 34 * 20 = 680, so the first device is n = 681, port
            // 6681, /dev/ttyUSB781.
            int n = Interlocked.Increment(ref Count) + (Process.GetCurrentProcess().Id % 50) * 20;
            Port = 6000 + n;
            Tty = "/dev/ttyUSB" + (100 + n);
            Proc = Process.Start(new ProcessStartInfo(Path.Combine(Stubs, "bin/upsdevice"),
                string.Format("{0} {1} {2} {3} {4}", Path.Combine(Stubs, Image), Version, Tty, Port, Baud > 0 ? Baud.ToString() : ""))
            { UseShellExecute = false, RedirectStandardOutput = true });
            // The stub's output is redirected, so it is drained and dropped; an unread pipe would
            // fill and stall the stub.
            Proc.OutputDataReceived += (s, e) => { };
            Proc.BeginOutputReadLine();
            // Gives the stub up to 5 s to make its terminal before the program opens it.
            Rig.Until(() => File.Exists(Tty), 5000);
            // Process-wide, so the Device made last decides the port.
            Environment.SetEnvironmentVariable("UPS_DEVICE_PORT", Port.ToString());
        }

        static string FindStubs()
        {
            string Dir = AppDomain.CurrentDomain.BaseDirectory;
            // TrimEnd lets GetDirectoryName step up from a path ending in '/'. With no "stubs" in
            // any parent folder, the walk ends in an exception rather than looping.
            while (!Directory.Exists(Path.Combine(Dir, "stubs")))
                Dir = Path.GetDirectoryName(Dir.TrimEnd('/'));
            return Path.Combine(Dir, "stubs");
        }

        /// <summary>
        /// One Jbus request over TCP; returns the reply.
        /// </summary>
        byte[] Ask(byte[] Frame, int ReplyLength)
        {
            // Frame is passed by ref and may be replaced, so its length is read only after this.
            Privinix.JbusTool.AddCrc(ref Frame);
            using (TcpClient Client = new TcpClient("127.0.0.1", Port))
            {
                NetworkStream Stream = Client.GetStream();
                // A silent device ends the read with an IOException after 3 s instead of hanging.
                Stream.ReadTimeout = 3000;
                Stream.Write(Frame, 0, Frame.Length);
                byte[] Reply = new byte[ReplyLength];
                // TCP may split the reply, so reading goes on until ReplyLength bytes have come.
                for (int Got = 0; Got < ReplyLength; )
                    Got += Stream.Read(Reply, Got, ReplyLength - Got);
                return Reply;
            }
        }

        public int Read(int Register)
        {
            // Function 3 reads one register at slave address 0xFF. The 7-byte reply is address,
            // function, byte count, the word high byte first, then two CRC bytes.
            byte[] Reply = Ask(new byte[] { 0xFF, 3, (byte)(Register >> 8), (byte)Register, 0, 1 }, 7);
            return Reply[3] * 256 + Reply[4];
        }

        public void Write(int Register, int Value)
        {
            // Function 6 writes one word, cut to 16 bits; the 8-byte echo is read only so the
            // exchange completes.
            Ask(new byte[] { 0xFF, 6, (byte)(Register >> 8), (byte)Register, (byte)(Value >> 8), (byte)Value }, 8);
        }

        public void Dispose()
        {
            if (!Proc.HasExited) Proc.Kill(); // Kill throws once the process has gone
            Proc.WaitForExit();
            File.Delete(Tty);
        }
    }

    /// <summary>
    /// A UI thread with a message loop; message boxes and dialogs are answered as a user would and their texts kept.
    /// </summary>
    public sealed class Rig : IDisposable
    {
        public readonly List<string> Boxes = new List<string>();
        public Action<Form> OnDialog = Dialog => Dialog.Close();
        Control Marshal;
        readonly Thread UiThread;

        /// <summary>
        /// The program reads its page files and work-mode table beside its executable; under the test host
        /// that is the test host's folder, so they are linked there from the test output.
        /// </summary>
        static Rig()
        {
            // -f replaces an existing link, and -n keeps ln from putting the Page link inside the
            // folder an old link points to.
            foreach (string Name in new[] { "Page", "WorkMode.jmc" })
                Process.Start("ln", "-sfn " + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Name) + " " + Path.Combine(Application.StartupPath, Name)).WaitForExit();
        }

        /// <summary>
        /// The one UI thread of the tests: Mono's X11 driver is not safe with controls on several threads.
        /// </summary>
        public static readonly Rig Shared = new Rig();

        Rig()
        {
            ManualResetEvent Ready = new ManualResetEvent(false);
            UiThread = new Thread(() =>
            {
                // Invoke marshals to the thread that made this control's handle, so the handle is
                // forced here on the UI thread.
                Marshal = new Control();
                Marshal.CreateControl();
                // This timer ticks on the UI thread even while a modal dialog runs its own loop,
                // so boxes shown by the code under test still get answered.
                System.Windows.Forms.Timer Closer = new System.Windows.Forms.Timer { Interval = 100 };
                Closer.Tick += (s, e) => CloseDialogs();
                Closer.Start();
                Ready.Set();
                Application.Run();
            });
            UiThread.SetApartmentState(ApartmentState.STA);
            UiThread.IsBackground = true;
            UiThread.Start();
            Ready.WaitOne();
        }

        /// <summary>
        /// The shared UI thread for one test, its message list empty and dialogs closed unless the test says otherwise.
        /// </summary>
        public static Rig Start()
        {
            Shared.OnDialog = Dialog => Dialog.Close();
            // Boxes is filled on the UI thread and read from test threads, so access to it is
            // locked.
            lock (Shared.Boxes) Shared.Boxes.Clear();
            return Shared;
        }

        /// <summary>
        /// Closes each message box (first button), keeping its text, and hands other dialogs to OnDialog.
        /// </summary>
        void CloseDialogs()
        {
            // Copied first because closing a form changes OpenForms.
            foreach (Form Open in Application.OpenForms.Cast<Form>().ToList())
            {
                // Mono's message box type is matched by name, and its text is read from a private
                // field.
                if (Open.GetType().Name == "MessageBoxForm" && Open.Visible)
                {
                    lock (Boxes)
                        Boxes.Add((string)Open.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Open));
                    Open.Controls.OfType<Button>().First().PerformClick();
                }
                else if (Open.Modal && !(Open is Form2))
                    OnDialog(Open);
            }
        }

        public T Run<T>(Func<T> Work)
        {
            // Invoke blocks until Work ends and rethrows its exception here.
            return (T)Marshal.Invoke(Work);
        }

        public void Run(Action Work)
        {
            Marshal.Invoke(Work);
        }

        public int Count(string Text)
        {
            lock (Boxes)
                return Boxes.Count(b => b == Text);
        }

        public bool Saw(string Text)
        {
            lock (Boxes)
                return Boxes.Any(b => b.Contains(Text));
        }

        /// <summary>
        /// Waits until a message box containing Text was answered.
        /// </summary>
        public void WaitBox(string Text, int Milliseconds = 60000)
        {
            if (!Until(() => Saw(Text), Milliseconds))
                throw new TimeoutException("no message \"" + Text + "\"; saw: " + string.Join(" | ", Boxes));
        }

        public static bool Until(Func<bool> Condition, int Milliseconds)
        {
            Stopwatch Watch = Stopwatch.StartNew();
            while (!Condition())
            {
                // Condition is checked at least once, and the timeout is noticed within about 50
                // ms.
                if (Watch.ElapsedMilliseconds > Milliseconds) return false;
                Thread.Sleep(50);
            }
            return true;
        }

        public static object Get(object Obj, string Name)
        {
            // GetField does not return private fields of base classes, so each type up the chain
            // is asked. A field wins over a property of the same name.
            for (Type T = Obj.GetType(); T != null; T = T.BaseType)
            {
                FieldInfo F = T.GetField(Name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
                if (F != null) return F.GetValue(Obj);
                PropertyInfo P = T.GetProperty(Name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
                if (P != null) return P.GetValue(Obj);
            }
            throw new MissingMemberException(Name);
        }

        public static object Call(object Obj, string Name, params object[] Args)
        {
            // Private methods of base classes are not found, and a missing name ends in a
            // NullReferenceException.
            return Obj.GetType().GetMethod(Name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Obj, Args);
        }

        /// <summary>
        /// Form1 on the device, connected on Port, after its first read's message.
        /// </summary>
        public Form1 Connect(int Machine, string Port, string FirstBox)
        {
            Form1 Main = Run(() => { Form1 F = new Form1(Machine, Port); F.Show(); return F; });
            WaitBox(FirstBox);
            return Main;
        }

        /// <summary>
        /// Closes the forms once no message box is open, so no worker is left waiting on this thread.
        /// </summary>
        public void Dispose()
        {
            Until(() => Run(() => !Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name == "MessageBoxForm")), 30000);
            Thread.Sleep(500);
            // Copied first because Close removes forms from OpenForms.
            Run(() => { foreach (Form Open in Application.OpenForms.Cast<Form>().ToList()) Open.Close(); });
        }
    }
}
