/*
 * Lets the user pick a communication port, identifies the connected UPS from its version reply,
 * and records the result for the caller. Form4_Load fills the list with "USB" plus every serial
 * port name. Connect_Click then sends an "I" command over USB, or over serial while stepping
 * through baud rates with QoneIFCommandRs232, and passes the trimmed reply to
 * Check_CShop_VB_New_2019_04_11. That method sorts the model into a selection index and may send
 * further serial requests through DryCard_EN50171 and MS90Read. Public static fields carry the
 * version strings, the working baud and the model flags to other code after the dialog closes. The
 * two CSV handlers load a saved memory file for display instead of a live connection.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Text;
using System.Windows.Forms;

namespace UPS_Ssetting_Tool
{
    public partial class Form4 : Form
    {
        public Form4()
        {
            // Must run first, because comboBox1 is created inside InitializeComponent and the next
            // two lines would dereference a null field without it.
            InitializeComponent();
            // WinForms passes a HandledMouseEventArgs for MouseWheel, and marking it handled stops
            // a wheel turn over the closed list from silently changing the selected port.
            comboBox1.MouseWheel += (sender,e)=>((HandledMouseEventArgs)e).Handled = true;
            // DropDownList allows only listed entries, so SelectedItem in Connect_Click is always
            // one of the names added in Form4_Load and never free text.
            comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
        }
        /// <summary>
        /// Holds the whole version reply from the last Connect, before it is cut to eight
        /// characters, so later code sees the full string.
        /// </summary>
        public static string Ediction_Global = "";//V 2018_09_20 版本號放這邊 防止 read 亂 read
        /// <summary>
        /// Set only when the MS90 probe in Check_CShop_VB_New_2019_04_11 returns text containing
        /// "MS90"; otherwise it keeps its previous value.
        /// </summary>
        public static string E416_version="";//V 2018_09_20 版本號放這邊 防止 read 亂 read
        /// <summary>
        /// Receives the same untrimmed reply as Ediction_Global at the same two points in
        /// Connect_Click.
        /// </summary>
        public static string FirmWare_Version = "";  //2018-12-12
        /// <summary>
        /// Runs one text-mode version query on a serial port. Each RS232Connect call opens the
        /// port, sends the query, reads the reply and closes the port again, so one instance can be
        /// reused across the baud search in Connect_Click.
        /// </summary>
        public class QoneIFCommandRs232
        {
            /// <summary>
            /// Last parsed reply, overwritten by every RS232Connect call.
            /// </summary>
            private string Version;
            /// <summary>
            /// A single port object shared by RS232Connect and I_Instructon; it is reopened for
            /// each baud attempt.
            /// </summary>
            private SerialPort serialPort1 = new SerialPort();
            /// <summary>
            /// Returns the parsed version text, the literal "doesn't response!!" when the reply
            /// lacks a '#', or null after showing a message box when any step throws. In
            /// Connect_Click a null ends the baud search at once, because null differs from the
            /// sentinel.
            /// </summary>
            public string RS232Connect(string Device, int rate)
            {
                try
                {
                    // PortName has to be set while the port is closed, so it comes before Open.
                    serialPort1.PortName = Device;
                    serialPort1.Open();
                    // The rate is applied to the already open port before any byte is written, so
                    // the query below goes out at this rate.
                    serialPort1.BaudRate = rate;
                    // I_Instructon writes and reads on serialPort1 directly, so it is only valid
                    // between Open and Close.
                    Version = I_Instructon();
                    // Closing here frees the port so the next baud attempt can reopen the same
                    // name.
                    serialPort1.Close();
                    return Version;
                }
                catch (Exception)
                {
                    // Reached for a missing or busy port and for any read or write error, since
                    // every exception type is caught.
                    MessageBox.Show("Error ~ Not exist port no.");
                    return null;
                }
            }
            /// <summary>
            /// Writes ASCII "I" plus carriage return, waits a fixed half second, takes whatever
            /// bytes have arrived and extracts the last space-separated word of the reply.
            /// </summary>
            public string I_Instructon()
            {
                const string instruction_mode = "I\r";
                byte[] InstructionCode;
                InstructionCode = Encoding.ASCII.GetBytes(instruction_mode);
                serialPort1.Write(InstructionCode, 0, InstructionCode.Length);
                // No polling follows: a reply that starts after 500 ms is not seen and counts as
                // no response.
                System.Threading.Thread.Sleep(500);
                // Only bytes already buffered are read, so a reply still arriving is cut short at
                // this point.
                int bytes = serialPort1.BytesToRead;
                byte[] QoneInstructioData = new byte[bytes];
                // With zero bytes the array stays empty, the string below is empty and the method
                // returns the sentinel.
                if (bytes > 0) serialPort1.Read(QoneInstructioData, 0, bytes);
                // Encoding.Default is the system ANSI code page on .NET Framework, so non-ASCII
                // reply bytes depend on the PC's locale.
                string strdata = Encoding.Default.GetString(QoneInstructioData);

                // A '#' anywhere in the reply is taken as the mark of a valid answer.
                if (strdata.Contains("#"))
                {
                    // TrimEnd removes the trailing carriage return and spaces so the last word is
                    // not empty.
                    string reply = strdata.TrimEnd();
                    // Example: "#AB 12 XYZ12345\r" trims to "#AB 12 XYZ12345", the last space is
                    // at index 6, lastin is 7, and the result is "XYZ12345".
                    int lastindexof = reply.LastIndexOf(" ");
                    // When the reply has no space, LastIndexOf gives -1, lastin becomes 0 and the
                    // whole trimmed reply, '#' included, is returned.
                    int lastin = lastindexof + 1;
                    return reply.Substring(lastin, (reply.Length - lastin));
                }
                else
                    return "doesn't response!!";
            }
        }
        //MS90增加的MODEL
        public class MS90Read 
        {
            /// <summary>
            /// Begins as an unopened RS232 object only so that connectMS90 can call DisConnect on
            /// it before replacing it.
            /// </summary>
            private LanbeRix.ModelClass ConnectObj = new LanbeRix.RS232();
            /// <summary>
            /// Configured with "port,baud" by connectMS90 and used whenever the port is not "USB".
            /// </summary>
            private LanbeRix.RS232 RS232Obj = new LanbeRix.RS232();
            /// <summary>
            /// Used in place of RS232Obj when the port name is "USB".
            /// </summary>
            private LanbeRix.ARESUSB USB = new LanbeRix.ARESUSB();
            /// <summary>
            /// Written by InData after each attempt and read by the retry loop to decide whether to
            /// stop.
            /// </summary>
            private bool ReceiveOK = false;
            /// <summary>
            /// The request frame, rebuilt on every connectMS90 call.
            /// </summary>
            private byte[] SendByte = new byte[0];
            /// <summary>
            /// Filled by reference by GetReceiveWait. If no attempt connects it stays empty, and
            /// convertVersion then returns the sentinel because its loop never runs.
            /// </summary>
            private byte[] Recebyte = new byte[0];
            /// <summary>
            /// Expected reply length handed to GetReceiveWait, derived from the request in
            /// connectMS90.
            /// </summary>
            private int Anticipatelong = 0;
            /// <summary>
            /// Wait argument handed to GetReceiveWait on each attempt.
            /// </summary>
            private int Rs232WaitTime = 2000;
            /// <summary>
            /// Sleep in milliseconds between sending the request and reading the reply.
            /// </summary>
            private int BetweenSendAndReceiveDelay = 999;
            /// <summary>
            /// Either "USB" or a serial port name, taken from the selection in Form4.
            /// </summary>
            private string port = "";
            /// <summary>
            /// Kept as text because it is joined to the port name for SetDevice.
            /// </summary>
            private string baud = "";

            /// <summary>
            /// Only stores the connection settings; no I/O happens until connectMS90 is called.
            /// </summary>
            public MS90Read(string port, string baud)
            {
                this.port = port;
                this.baud = baud;
            }

            string Version = string.Empty;
            /// <summary>
            /// Picks the USB or serial transport, sends one request frame up to three times until
            /// InData accepts a reply, converts the last received bytes to text and disconnects. It
            /// returns text containing "MS90" or the sentinel "doesn't response!!".
            /// </summary>
            public string connectMS90()
            {
                //Close some port , or than you want to connect .if not it will be fault.
                ConnectObj.DisConnect();

                // "USB" is the literal entry that Form4_Load puts first in the port list.
                if (port.Equals("USB"))
                    ConnectObj = USB;
                else
                {
                    // The device string joins port and baud with a comma, for example "COM3" and
                    // "2400" become "COM3,2400".
                    RS232Obj.SetDevice(port + "," + baud);
                    ConnectObj = RS232Obj;
                }
                // A fresh six-byte request is built on each call, so a checksum added on an
                // earlier call is not carried over.
                SendByte = new byte[6] { 0xff, 0x03, 0xe4, 0x16, 0x00, 0x08 };
                // The frame is passed by ref to AddCrc before it is sent. The length below reads
                // only index 5, which the call does not need to change.
                Privinix.JbusTool.AddCrc(ref SendByte);
                // With byte 5 equal to 0x08 this gives 8 * 2 + 5 = 21 expected reply bytes.
                Anticipatelong = (SendByte[5] * 2) + 5;
                //Try to connect 3 times , if the response is correct , break the loop.
                for (int i = 0; i < 3; i++)
                {
                    //After close the social port , Need delay time for RS232 port release.
                    if (ConnectObj.Connect())
                    {
                        // A short pause after Connect succeeds, before the first byte is written.
                        System.Threading.Thread.Sleep(100);
                        ConnectObj.SendByte(SendByte);
                        // Nearly a second passes before reading, so each attempt costs at least
                        // about 1.1 s plus the receive wait.
                        System.Threading.Thread.Sleep(BetweenSendAndReceiveDelay);
                        // Recebyte is replaced by reference, so the bytes from a failed attempt
                        // are overwritten by the next one.
                        ConnectObj.GetReceiveWait(ref Recebyte, Rs232WaitTime, Anticipatelong);
                        // ReceiveOK is passed by ref to the field, so InData's verdict is what the
                        // check below reads.
                        InData(Recebyte, ref ReceiveOK);
                        // A good reply stops the retries. After three failed or unconnected
                        // attempts the loop simply ends.
                        if (ReceiveOK)
                        {
                            break;
                        }
                    }
                }
                // Conversion runs on whatever the last attempt left in Recebyte, even when no
                // reply passed InData; convertVersion's "MS90" test decides the result.
                Version = convertVersion(Recebyte);
                // The transport is closed on every path, so the port is free for the next caller.
                ConnectObj.DisConnect();
                return Version;
            }

            /// <summary>
            /// Accepts a reply only when DataCheck passes and the second byte is 0x03, the same
            /// value as the request's second byte, or 0x83. If DataCheck passes but that byte has
            /// another value, ReceiveOK keeps its prior value, which is false here because a true
            /// value ends the retry loop.
            /// </summary>
            private void InData(byte[] ReceiveData, ref bool ReceiveOK)
            {
                if (Privinix.JbusTool.DataCheck(ReceiveData))
                {
                    if (ReceiveData[1] == 0x03)
                        ReceiveOK = true;
                    else if (ReceiveData[1] == 0x83)
                        ReceiveOK = true;
                }
                else
                    ReceiveOK = false;
            }
            /// <summary>
            /// Skips the first three bytes and the last two, drops zero bytes and maps each
            /// remaining byte to a character. For a 21-byte reply, indices 3 through 18 give up to
            /// 16 characters. Shorter arrays simply yield fewer characters.
            /// </summary>
            private string convertVersion(byte[] ReceiveData)
            {
                string ver="";
                // The upper bound Length - 2 leaves out the final two bytes; for arrays shorter
                // than four bytes the loop does not run.
                for (int i = 3; i < ReceiveData.Length-2; i++)
                {
                    // Zero bytes are skipped rather than ending the string, so padding anywhere in
                    // the field is removed.
                    if (ReceiveData[i] == 0x00)
                        continue;
                    else
                        ver += Convert.ToChar(ReceiveData[i]).ToString();
                }
                // Only text containing "MS90" is returned; anything else becomes the same sentinel
                // used by the text-mode query.
                if (ver.Contains("MS90"))
                    return ver;
                // Check_CShop_VB_New_2019_04_11 tests the result with Contains("MS90"), so this
                // sentinel leaves the MS90 settings untouched.
                return "doesn't response!!";
            }
        }
        /// <summary>
        /// Sends a single binary request on a serial port and then drains the reply buffer.
        /// </summary>
        public class ASK_DRY_CARD //加問酷龍版本 V 2018_08_10
        {
            SerialPort serialPort1 = new SerialPort();
            string Version = string.Empty;
            /// <summary>
            /// Opens the port, applies the rate, writes the six-byte request after AddCrc, waits
            /// one second, reads every buffered byte and closes. On any exception it shows the port
            /// message and returns null.
            /// </summary>
            public string RS232Connect(string Device, int rate)
            {
                try
                {
                    // The name must be set before Open, as in QoneIFCommandRs232.
                    serialPort1.PortName = Device;
                    serialPort1.Open();
                    serialPort1.BaudRate = rate;
                    //給命令
                    byte[] cmd = new byte[6];
                    cmd[0] = 0xFF;
                    cmd[1] = 0x03;
                    cmd[2] = 0xF0;
                    cmd[3] = 0x00;
                    cmd[4] = 0x00;
                    cmd[5] = 0x40;
                    // The frame goes to AddCrc by ref, and the array it leaves behind is what is
                    // written, with cmd.Length taken after the call.
                    Privinix.JbusTool.AddCrc(ref cmd);
                    serialPort1.Write(cmd, 0, cmd.Length);
                    //抓值
                    System.Threading.Thread.Sleep(1000);
                    // The read covers only bytes that arrived within the one-second wait.
                    int bytes = serialPort1.BytesToRead;
                    byte[] QoneInstructioData = new byte[bytes];
                    // Reading drains the input buffer before Close.
                    serialPort1.Read(QoneInstructioData, 0, bytes);

                    // Closing frees the port name for the next opener.
                    serialPort1.Close();
                    return Version;
                }
                catch (Exception)
                {
                    MessageBox.Show("Error ~ Not exist port no.");
                    return null;
                }
            }
            /// <summary>
            /// Same text-mode exchange as QoneIFCommandRs232.I_Instructon on this class's own port,
            /// so it must be called while serialPort1 is open; with zero bytes waiting, the Read
            /// call asks for nothing.
            /// </summary>
            public string I_Instructon()
            {
                const string instruction_mode = "I\r";
                byte[] InstructionCode;
                InstructionCode = Encoding.ASCII.GetBytes(instruction_mode);
                serialPort1.Write(InstructionCode, 0, InstructionCode.Length);
                System.Threading.Thread.Sleep(500);
                int bytes = serialPort1.BytesToRead;
                byte[] QoneInstructioData = new byte[bytes];
                serialPort1.Read(QoneInstructioData, 0, bytes);
                // Decoded with the system ANSI code page, like the other text query.
                string strdata = Encoding.Default.GetString(QoneInstructioData);

                // The same '#' marker and last-word extraction as the other I_Instructon apply
                // here.
                if (strdata.Contains("#"))
                {
                    string reply = strdata.TrimEnd();
                    int lastindexof = reply.LastIndexOf(" ");
                    int lastin = lastindexof + 1;
                    return reply.Substring(lastin, (reply.Length - lastin));
                }
                else
                {
                    // This text matches the sentinel that Connect_Click checks for.
                    return "doesn't response!!";
                }

            }
        }


        /// <summary>
        /// Set in the baud loop to each rate tried, so it ends as the rate that answered or as
        /// "38400" when none did. The USB path leaves it at its previous value, and MS90Read
        /// receives it as the baud text.
        /// </summary>
        public static string tmpBaud = "2400" ;//RDC test時要用 write mem檔無法正確的判斷
        /// <summary>
        /// Set to true when the version contains "MS6" or "MSC". Nothing in this class sets it back
        /// to false, so it stays true for later connections.
        /// </summary>
        public static bool IsMS6B = false; // MSC Test
        /// <summary>
        /// Set to true for versions containing "DC02" or "DC03" and, like IsMS6B, never cleared
        /// here.
        /// </summary>
        public static bool DryCardIsSmall = false;
        /// <summary>
        /// Read-only view of the model index chosen by Check_CShop_VB_New_2019_04_11, for the
        /// caller after the dialog closes.
        /// </summary>
        public int MachineSelectIndex { get { return _MachineSelectindex; } }
        /// <summary>
        /// Returns the port text chosen when Connect was last pressed, whether or not the
        /// connection worked.
        /// </summary>
        public string UserSelect_Machine { get { return _UserSelect_Machine; } }
        /// <summary>
        /// Returns the port name kept for a recognised model; it stays empty when the model falls
        /// into index 6.
        /// </summary>
        public string GetPortSelectindex { get { return _MachinePortSelectindex; } }

        /// <summary>
        /// Starts at -1 and becomes 0 for MS6/MSC, 1 for DC models, 2 for supported AS models and 6
        /// otherwise. It stays -1 if Connect never reaches the identity check or the identity is
        /// Factory.
        /// </summary>
        private int _MachineSelectindex = -1;//小心......
        /// <summary>
        /// Assigned only in the branches that give indices 0, 1 and 2.
        /// </summary>
        private string _MachinePortSelectindex = string.Empty;
        /// <summary>
        /// Nothing in this class assigns it after initialisation, so Identity returns Agency and
        /// the identity test in Check_CShop_VB_New_2019_04_11 passes.
        /// </summary>
        private static identity thisSoftIdentity = identity.Agency;//工程bug專用讓工程還是可以做事 沒擋
        /// <summary>
        /// Working copy of the reply inside Connect_Click, cut to eight characters before the model
        /// check.
        /// </summary>
        private string Version;
        //V 2018_09_08 為了傳回外面的建構值
        private string _UserSelect_Machine = "";//小心......
        //V 2018_09_08 為了要開啟隱藏功能
        private specialSetting spSetting = new specialSetting();
        /// <summary>
        /// One settings object shared with the caller and with Form1 in the viewer path; the MS90
        /// branch changes its hide flags.
        /// </summary>
        public specialSetting specialSetting { get { return spSetting; } }
        /// <summary>
        /// Set to each rate during the serial search and read by Check_CShop_VB_New_2019_04_11 for
        /// the EN50171 probe. After a USB connection it keeps its earlier value, 2400 at start.
        /// </summary>
        public static int Connect_buad = 2400;
        /// <summary>
        /// Set to true for versions containing "AS1T" or "AS19" and not cleared in this class.
        /// </summary>
        public static bool isSpecificVer = false;
        /// <summary>
        /// Receives the eight-character version of every Agency or EndUser connection.
        /// </summary>
        public static string SpecialFor_Reset = "";
        /// <summary>
        /// Set to true when the version contains "AS2X"; that text is matched by the "AS2" test in
        /// the same branch.
        /// </summary>
        public static bool IsNXT = false;
        /// <summary>
        /// Overwritten on every identity check with the result of DryCard_EN50171, for every model.
        /// </summary>
        public static bool IsEN50171=false;//V2018_12_26 added EN50171 for MSC
        /// <summary>
        /// Byte image filled by button1_Click; each CSV row writes 32 bytes, so row i starts at
        /// byte (i - 1) * 32. Word offsets in the comments below are byte offsets divided by two.
        /// </summary>
        public byte[] MachineJbusMem_New = new byte[14094];//V 2018_12_28 for the cvs open
        #region Rs232 Connect

        /// <summary>
        /// Reads the device version over USB or serial, stores it in the static version fields,
        /// identifies the model and closes the dialog. When nothing answers, the user is told and
        /// the dialog stays open.
        /// </summary>
        private void Connect_Click(object sender, EventArgs e)
        {
            // Cleared first because the USB path appends characters to it.
            Version = string.Empty;
            // Recorded before any I/O, so UserSelect_Machine reflects the last choice even when
            // the connection fails.
            _UserSelect_Machine = comboBox1.SelectedItem.ToString();
            if (comboBox1.SelectedItem.ToString() == "USB")//
            {
                LanbeRix.ARESUSB usbObj = new LanbeRix.ARESUSB();
                // A false return skips the exchange and goes straight to the USB message.
                if (usbObj.Connect())//有連到USB 
                {
                    // The same "I" plus carriage return command as the serial query, sent through
                    // the USB transport.
                    const string instruction_mode = "I\r";
                    byte[] InstructionCode;
                    InstructionCode = Encoding.ASCII.GetBytes(instruction_mode);
                    usbObj.SendByte(InstructionCode);
                    // Fixed half-second wait before reading, as in the serial path.
                    System.Threading.Thread.Sleep(500);
                    byte[] bData = new byte[10000];
                    char[] chData = new char[39];
                    // The buffer goes by ref to GetReceiveDataUSB together with the two numeric
                    // arguments passed through unchanged.
                    usbObj.GetReceiveDataUSB(ref bData, 1000, 10);
                    for (int i = 0; i < bData.Length; i++)
                    {
                        chData[i] = Convert.ToChar(Convert.ToInt32(bData[i]));
                        // Only byte positions 28 to 35 of the reply, eight characters, form the
                        // version. Spaces inside that window are dropped, so "ABCD 123" becomes
                        // "ABCD123".
                        if (i >= 28 && i <= 35)
                        {
                            if (!chData[i].Equals(' '))
                                Version += chData[i].ToString();
                        }
                    }
                    // Disconnected before the model check, which opens its own serial connections.
                    usbObj.DisConnect();
                    Ediction_Global = Version;//V 2018_09_20 版本號放這邊 防止 read 亂 read
                    FirmWare_Version = Version;//2018-12-12
                    // Math.Min keeps Substring in range when fewer than eight characters were
                    // collected.
                    Version = Version.Substring(0, Math.Min(8, Version.Length));
                    // "doesn't " is the first eight characters of the sentinel "doesn't
                    // response!!", so this compares the trimmed value with the trimmed sentinel.
                    if (Version != "doesn't ")//V 2018_09_17
                    {

                        // Runs before Close so comboBox1 is still available and the static flags
                        // are set by the time the caller reads them.
                        Check_CShop_VB_New_2019_04_11(Identity, Version);
                        // Closing ends the dialog only after a reply, so the user can pick another
                        // port after a failure.
                        Close();
                    }
                    else
                        MessageBox.Show("There is no response! Please connect again!");
                }
                else
                    MessageBox.Show("No Connect ! Please check your USB facility");
            }
            else
            {
                // Every exception in the serial path, including those thrown by the identity
                // check, ends in the RS232 message below.
                try
                {
                    // Rates are tried in ascending order and the first one whose reply is not the
                    // sentinel wins, so a device that answers at 2400 is never tried at higher
                    // rates.
                    int[] searchingBaud = new int[] { 2400, 4800, 9600, 19200, 38400 };
                    // One query object is reused; its RS232Connect opens and closes the port on
                    // each attempt.
                    QoneIFCommandRs232 ediction = new QoneIFCommandRs232();
                    for (int i = 0; i < searchingBaud.Length; i++)
                    {
                        // Set before the attempt, so after the loop it holds the rate that
                        // answered, or 38400 when none did.
                        Connect_buad = searchingBaud[i];
                        // A null return, after the port error message, also ends the loop, because
                        // null is not equal to the sentinel.
                        Version = ediction.RS232Connect(comboBox1.SelectedItem.ToString(), searchingBaud[i]);
                        tmpBaud = searchingBaud[i].ToString();
                        // Example: at 2400 the reply is the sentinel, so 4800 is tried; if that
                        // returns "XYZ12345", the loop stops with Connect_buad 4800 and tmpBaud
                        // "4800".
                        if (Version != "doesn't response!!")
                        {
                            break;
                        }
                    }
                    // The untrimmed reply is published even when it is the sentinel.
                    Ediction_Global = Version;//V 2018_09_20 版本號放這邊 防止 read 亂 read
                    FirmWare_Version = Version;//2018-12-12
                    // Example: "XYZ123456789" becomes "XYZ12345". A null reply throws here, and
                    // the catch below shows the RS232 message.
                    Version = Version.Substring(0, Math.Min(8, Version.Length));
                    // The sentinel trimmed to eight characters is "doesn't ", so a silent device
                    // leads to the retry message.
                    if (Version != "doesn't ")//V 2018_09_17
                    {
                        // The same identity check as the USB path, now with Connect_buad and
                        // tmpBaud holding the rate that answered.
                        Check_CShop_VB_New_2019_04_11(Identity, Version);
                        Close();
                    }
                    else
                        MessageBox.Show("There is no response! Please connect again!");
                }
                catch (Exception)
                {
                    // Reached for any exception in the search, the trimming or the model check,
                    // and the dialog stays open.
                    MessageBox.Show("No Connect ! Please check your RS232 facility");
                }
            }
        }
        #endregion Rs232 Connect
        #region EN50171 For MSC
        /// <summary>
        /// Opens its own serial port, writes a fixed eight-byte frame as is, without AddCrc, waits
        /// half a second and reads the buffered reply. It returns true when bytes 4, 6, 8 and 10
        /// read as text containing "MS6B", and false on any other reply or exception.
        /// </summary>
        public bool DryCard_EN50171(string Device, int rate)
        {
            SerialPort serialPort1 = new SerialPort();
            try
            {
                // When Check_CShop_VB_New_2019_04_11 passes "USB" as the device, Open fails on
                // that name and the method returns false through the catch.
                serialPort1.PortName = Device;
                serialPort1.Open();
                serialPort1.BaudRate = rate;
                byte[] _sendbyte = { 0xff, 0x03, 0xe0, 0x90, 0x00, 0x10, 0x66, 0x35 };
                serialPort1.Write(_sendbyte, 0, _sendbyte.Length);
                // A reply arriving after 500 ms is not read and leads to a false result.
                System.Threading.Thread.Sleep(500);
                int bytes = serialPort1.BytesToRead;
                byte[] buffer = new byte[bytes];
                // Reads only the bytes already buffered. Fewer than 11 bytes make the indexing
                // below throw, which ends in the catch as false.
                serialPort1.Read(buffer, 0, bytes);
                string Rs232Convert = "";
                // Takes every second byte from index 4 to 10, four characters in all. Example:
                // bytes 4, 6, 8 and 10 holding 'M', 'S', '6', 'B' give "MS6B".
                for (int i = 4; i < 12; i += 2)
                {
                    Rs232Convert += Convert.ToChar(buffer[i]).ToString();
                }
                // The four-character string must be exactly "MS6B" to contain it.
                if (Rs232Convert.Contains("MS6B"))
                {
                    return true;
                }
                else
                    return false;

            }
            catch (Exception)
            {
                // Every failure, from opening the port to indexing a short reply, is reported as
                // false rather than thrown.
                return false;
            }
            finally
            {
                // The finally block runs after either return, so the port is closed on all paths;
                // closing a port that never opened raises no error.
                serialPort1.Close();
            }
        }
        #endregion EN50171 For MSC

        /// <summary>
        /// 依版本字串判斷機種並記下連線埠
        /// </summary>
        public void Check_CShop_VB_New_2019_04_11(identity id, string Version)
        {
            // Only Agency and EndUser are identified; for Factory nothing changes and the model
            // index keeps its earlier value.
            if (id == identity.Agency || id == identity.EndUser)
            {
                // The EN50171 probe runs first for every model, on the selected port at
                // Connect_buad, the rate found by the serial search or the earlier value after a
                // USB connection.
                IsEN50171 = DryCard_EN50171(comboBox1.SelectedItem.ToString(), Connect_buad);
                // Stores the eight-character version for every identified connection, whatever
                // branch follows.
                SpecialFor_Reset = Version;
                // Branch order matters: a version containing "MS6" or "MSC" is taken here before
                // the DC and AS tests are reached.
                if (Version.Contains("MS6") || Version.Contains("MSC"))
                {
                    IsMS6B = true;
                    _MachineSelectindex = 0;
                    _MachinePortSelectindex = comboBox1.SelectedItem.ToString();
                    // Only MS6B units get the extra MS90 query, on the same port and at the baud
                    // text in tmpBaud.
                    if (Version.Contains("MS6B"))
                    {
                        MS90Read ms90 = new MS90Read(comboBox1.SelectedItem.ToString(), tmpBaud);
                        string ms90Version = ms90.connectMS90();
                        // Any result without "MS90", including the sentinel, leaves E416_version
                        // and the settings flags unchanged.
                        if (ms90Version.Contains("MS90"))
                        {
                            E416_version = ms90Version;
                            // An MS90 answer hides the CVCF option and shows the EN50171 option in
                            // the shared settings object.
                            spSetting.CVCF_Hide = true;
                            spSetting.EN50171_Hide = false;
                        }
                    }
                }
                else if (Version.Contains("DC00") || Version.Contains("DC02") || Version.Contains("DC03"))
                {
                    // DC00 gets index 1 like DC02 and DC03 but leaves DryCardIsSmall unchanged.
                    if (Version.Contains("DC02") || Version.Contains("DC03"))
                        DryCardIsSmall = true;
                    _MachineSelectindex = 1;
                    _MachinePortSelectindex = comboBox1.SelectedItem.ToString();
                }
                else if (Version.Contains("AS0S") || Version.Contains("AS04") || Version.Contains("AS06"))
                {
                    // Characters 4 to 6 are read as hexadecimal, which assumes the model code
                    // fills the first four characters and the string has at least eight. Example:
                    // "AS0S1820" gives "182", which is 0x182 = 386 and exceeds 385. Non-hex digits
                    // make Convert throw a FormatException.
                    int versionNumber = Convert.ToInt32(Version.Substring(4, 3), 16);
                    // Character 7 is taken as its ASCII byte, so '0' is 48 and '1' is 49.
                    byte[] subVersion = Encoding.ASCII.GetBytes(Version.Substring(7, 1));
                    // 385 is 0x181, so any hex field above "181" is supported without checking the
                    // subversion.
                    if (versionNumber > 385)
                    {
                        _MachineSelectindex = 2;
                        _MachinePortSelectindex = comboBox1.SelectedItem.ToString();
                    }
                    else if (versionNumber == 385)
                    {
                        // At exactly "181", the eighth character must be '1' or a higher ASCII
                        // value: "AS0S1811" gives index 2, and "AS0S1810" gives 6.
                        if (subVersion[0] >= 49)
                        {
                            _MachineSelectindex = 2;
                            _MachinePortSelectindex = comboBox1.SelectedItem.ToString();
                        }
                        else
                            _MachineSelectindex = 6;
                    }
                    else
                        _MachineSelectindex = 6;
                }
                else if (Version.Contains("AS1E") || Version.Contains("AS1C") || Version.Contains("AS1F") || Version.Contains("AS1G")
                    || Version.Contains("AS1L") || Version.Contains("AS1L") || Version.Contains("AS1T") || Version.Contains("AS1U")
                    || Version.Contains("AS1V") || Version.Contains("AS10") || Version.Contains("AS11") || Version.Contains("AS19")
                    || Version.Contains("AS99") || Version.Contains("AS2") || Version.Contains("AS1N") || Version.Contains("AS2N")
                    || Version.Contains("AS1Y") || Version.Contains("ASP"))
                {
                    // These two codes also raise isSpecificVer on top of the common index 2.
                    if (Version.Contains("AS1T") || Version.Contains("AS19"))
                        isSpecificVer = true;
                    // "AS2X" reaches this branch through the "AS2" test above, and only it sets
                    // IsNXT.
                    if (Version.Contains("AS2X"))
                        IsNXT = true;
                    _MachineSelectindex = 2;
                    _MachinePortSelectindex = comboBox1.SelectedItem.ToString();
                }
                else
                    _MachineSelectindex = 6;
            }
        }

        /// <summary>
        /// Rebuilt by button1_Click on every load and passed to ForOpenCSV; because it is static,
        /// the last list stays reachable after the form closes.
        /// </summary>
        public static List<BitchData> AT = new List<BitchData>();
        /// <summary>
        /// 受檢查後軟體才會被判定為哪種軟體
        /// </summary>
        public static identity Identity { get { return thisSoftIdentity; } }

        //產工廠 代理經銷 終端客戶
        public enum identity
        {
            /// <summary>
            /// Factory makes the identity check skip classification entirely.
            /// </summary>
            Factory = 0,
            /// <summary>
            /// Agency and EndUser both go through the same classification.
            /// </summary>
            Agency = 1,
            EndUser = 2,
        }
        /// <summary>
        /// 本軟體可以操作的品牌，如果想增加可以在此post
        /// </summary>
        public enum softwareVersion
        {
            JBUS_MSIII,
            JBUS_DC,
            JBUS_Ares,
            VB,
            JP,
            ESS,
            Message
        }

        /// <summary>
        /// Fills the port list each time the form loads and selects the first entry.
        /// </summary>
        private void Form4_Load(object sender, EventArgs e)
        {
            // Returns the serial port names known to the system, possibly none, in which case only
            // "USB" is offered.
            string[] Port = SerialPort.GetPortNames();    //讀取通訊埠
            // "USB" always comes first, so index 0 always exists and the literal matches the tests
            // in Connect_Click and MS90Read.
            comboBox1.Items.Add("USB");                       //加USB進去
            for (int a = 0; a < Port.Length; a++)          //并將所有的&加進去
                comboBox1.Items.Add(Port[a]);
            // Selecting index 0 makes SelectedItem non-null before the user can press Connect.
            comboBox1.SelectedIndex = 0;//USB打頭陣

            // The viewer button is hidden when the form opens.
            btn_Viewer.Visible = false;
        }

        /// <summary>
        /// One name and value pair per displayed setting, collected in AT.
        /// </summary>
        public class BitchData
        {
            public string Name;
            /// <summary>
            /// Always stored as text, including numbers, flags and strings.
            /// </summary>
            public string _Value_;
        }
        /// <summary>
        /// Loads a CSV memory dump into MachineJbusMem_New, reads fixed byte offsets as words, bit
        /// flags or strings into named rows of AT, then hides this form and shows ForOpenCSV with
        /// that list.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // Cleared first so a second load does not append to the previous rows.
            AT.Clear();
            string strValue = "";
            double f = 0;
            openFileDialog1.Filter = "*.CSV|*.csv";
            openFileDialog1.Title = "Read file to memory.";
            
            // The result is kept so both the file name and the OK answer are checked below.
            DialogResult Chosen = openFileDialog1.ShowDialog();
            if (openFileDialog1.FileName != "")
            {
                if (Chosen == DialogResult.OK)
                {
                    // The whole file is read as one string and split on '\n', so lines ending in
                    // "\r\n" keep a trailing '\r' in their last cell.
                    string strRecord = Privinix.FileTool.ReadFile(openFileDialog1.FileName);
                    string[] LineData = strRecord.Split('\n');
                    string[] arrayData;
                    // The header is checked only when there are more than two lines; shorter files
                    // skip the check and are parsed anyway.
                    if (LineData.Length > 2)
                    {
                        arrayData = LineData[0].Split(',');
                        // The first header cell must be exactly "Adress", spelled as it stands.
                        if (arrayData[0] != "Adress")
                        {

                            MessageBox.Show("File format Error!");
                            return;
                        }
                    }
                    //先 解CSV
                    for (int i = 1; i < LineData.Length - 2; i++)//0是位址不算
                    {
                        arrayData = LineData[i].Split(',');
                        // Cell 0 holds the address and the last cell is skipped, which keeps the
                        // '\r'-bearing cell out of the integer conversion. With 16 value cells, a
                        // row fills 32 bytes.
                        for (int j = 1; j <= arrayData.Length - 2; j++)//0是位址不算
                        {
                            if (arrayData[j].StartsWith("0x"))
                                Privinix.JbusTool.Jbus_SetWord(MachineJbusMem_New, (i - 1) * 32 + ((j - 1) * 2), Convert.ToInt32(arrayData[j], 16));
                            else
                                Privinix.JbusTool.Jbus_SetWord(MachineJbusMem_New, (i - 1) * 32 + ((j - 1) * 2), Convert.ToInt32(arrayData[j], 10));
                        }
                    }
                    BitchData data = new BitchData();
                    // Byte 1600 begins the communication firmware string, 32 bytes long, which is
                    // memory row 51.
                    strValue = Privinix.JbusTool.Jbus_GetString(MachineJbusMem_New, 1600, 32);
                    data.Name = "Communication Firmware version";
                    data._Value_ = strValue;
                    AT.Add(data);
                    data = new BitchData();
                    strValue = Privinix.JbusTool.Jbus_GetString(MachineJbusMem_New, 9 * 32, 32);
                    data.Name = "UPS Controller";
                    data._Value_ = strValue;
                    AT.Add(data);
                    data = new BitchData();
                    strValue = Privinix.JbusTool.Jbus_GetString(MachineJbusMem_New, 8 * 32, 32);
                    data.Name = "Panel Firmware version";
                    data._Value_ = strValue;
                    AT.Add(data);
                    data = new BitchData();
                    // Byte 384 is word 192; the offsets below advance by two bytes for each word.
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 384);//偏移+192
                    data.Name = "DCbusP_DC_Offset";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 386);//偏移+193
                    data.Name = "DCbusN_DC_Offset";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 388);//偏移+194
                    data.Name = "LoadCurrent_DC_Offset";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 390);//偏移+195
                    data.Name = "InvCTout_DC_Offset";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 392);//偏移+196
                    data.Name = "PFCDNCT_DC_Offset";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 394);//偏移+197
                    data.Name = "PFCCT_DC_Offset";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 396);//偏移+198
                    data.Name = "X";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 398);//偏移+199
                    data.Name = "PFCUPCT_DC_Offset";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 400);//偏移+200
                    data.Name = "ACwaveC_DC_Offset";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 402);//偏移+201
                    data.Name = "Bypassin_DC_Offset";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);

                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 404);//偏移+202
                    data.Name = "ACwaveB_DC_Offset";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 406);//偏移+203
                    data.Name = "ACwaveA_DC_Offset";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 408);//偏移+204
                    data.Name = "InWave_DC_Offset";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 410);//偏移+205
                    data.Name = "Vbat_DC_Offset";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 412);//偏移+206
                    data.Name = "Balance_DC_Offset";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 414);//偏移+207
                    data.Name = "UPSout_DC_Offset";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 416);//偏移+208
                    data.Name = "Temperature_DC_Offset";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 418);//偏移+209
                    data.Name = "Fansersor_DC_Offset";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);

                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 420);//偏移+210
                    data.Name = "Charger_I_DC_Offset";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 422);//偏移+211
                    data.Name = "reserved_DC_Offset";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 424);//偏移+212
                    data.Name = "Temperature2_DC_Offset";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    // The list jumps from byte 424 to 430, so words 213 and 214 are not shown.
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 430);//偏移+215
                    data.Name = "UpDCBus_Ratio";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 432);//偏移+216
                    data.Name = "DnDCBus_Ratio";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 434);//偏移+217
                    data.Name = "ACwaveA_Vol_Ratio";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 436);//偏移+218
                    data.Name = "ACwaveB_Vol_Ratio";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 438);//偏移+219
                    data.Name = "ACwaveC_Vol_Ratio";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 440);//偏移+220
                    data.Name = "INV_Vol_Ratio";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 442);//偏移+221
                    data.Name = "BYP_Vol_Ratio";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);

                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 444);//偏移+222
                    data.Name = "Battery_Vol_Ratio";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 446);//偏移+223
                    data.Name = "Load_Vol_Ratio";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 448);//偏移+224
                    data.Name = "Load_P_Ratio";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 450);//偏移+225
                    data.Name = "Load_Cur_Ratio";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 452);//偏移+226
                    data.Name = "PFC_CT_Ratio";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 454);//偏移+227
                    data.Name = "PFC_Up_CT_Ratio";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 456);//偏移+228
                    data.Name = "PFC_Dn_CT_Ratio";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 458);//偏移+229
                    data.Name = "One_Bat_Vol_Ratio";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 460);//偏移+230
                    data.Name = "Bat_PreCostW_OneAH";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    // Byte 462, word 231, is skipped between the battery coefficient and the phase
                    // shift words.
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 464);//偏移+232
                    data.Name = "Inv_BYP_Phase_shift";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 466);//偏移+233
                    data.Name = "BYP_Phase_shift";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 468);//偏移+234
                    data.Name = "REC_Phase_shift";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 470);//偏移+235
                    data.Name = "AD_Inv_OutVol";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    bool[] Temp_Bool_06;
                    Temp_Bool_06 = new bool[16];//V2018_09_18 16
                    data = new BitchData();
                    // Splits the word at byte 472 into 16 flags, which Bool_Convert_to_Int joins
                    // back into a number with bit 0 as the lowest.
                    Privinix.JbusTool.Jbus_WordToBool(MachineJbusMem_New, 472, ref Temp_Bool_06);
                    f = Bool_Convert_to_Int(Temp_Bool_06);
                    data.Name = "Outlet Numbers";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    bool[] Temp_Bool_07;
                    Temp_Bool_07 = new bool[16];//V2018_09_18 16
                    data = new BitchData();
                    // The word at byte 474 carries two relays: relay 1 uses bits 0 to 4 in order,
                    // and relay 2 uses bits 12 down to 8.
                    Privinix.JbusTool.Jbus_WordToBool(MachineJbusMem_New, 474, ref Temp_Bool_07);
                    data.Name = "OutletRelay01 Turn ON DelayByUPSon";
                    data._Value_ = Convert.ToString(Temp_Bool_07[0]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "OutletRelay01 Turn OFF DelayByUtilityFail";
                    data._Value_ = Convert.ToString(Temp_Bool_07[1]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "OutletRelay01 Turn ON DelayByUtilityRecover";
                    data._Value_ = Convert.ToString(Temp_Bool_07[2]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "OutletRelay01 Turn OFF DelayByBatlow";
                    data._Value_ = Convert.ToString(Temp_Bool_07[3]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "OutletRelay01 Turn OFF ByOverload % ";
                    data._Value_ = Convert.ToString(Temp_Bool_07[4]);
                    AT.Add(data);



                    data = new BitchData();
                    data.Name = "OutletRelay02 Turn ON DelayByUPSon";
                    // Relay 2 reads its bits in reverse, so "Turn ON DelayByUPSon" is bit 12 while
                    // the same item for relay 1 is bit 0.
                    data._Value_ = Convert.ToString(Temp_Bool_07[12]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "OutletRelay02 Turn OFF DelayByUtilityFail";
                    data._Value_ = Convert.ToString(Temp_Bool_07[11]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "OutletRelay02 Turn ON DelayByUtilityRecover";
                    data._Value_ = Convert.ToString(Temp_Bool_07[10]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "OutletRelay02 Turn OFF DelayByBatlow";
                    data._Value_ = Convert.ToString(Temp_Bool_07[9]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "OutletRelay02 Turn OFF ByOverload %";
                    data._Value_ = Convert.ToString(Temp_Bool_07[8]);
                    AT.Add(data);
                    bool[] Temp_Bool_08;
                    Temp_Bool_08 = new bool[16];//V2018_09_18 16
                    data = new BitchData();
                    // Relays 3 and 4 come from byte 496 with the same bit layout as relays 1 and
                    // 2.
                    Privinix.JbusTool.Jbus_WordToBool(MachineJbusMem_New, 496, ref Temp_Bool_08);
                    data.Name = "OutletRelay03 Turn ON DelayByUPSon";
                    data._Value_ = Convert.ToString(Temp_Bool_08[0]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "OutletRelay03 Turn OFF DelayByUtilityFail";
                    data._Value_ = Convert.ToString(Temp_Bool_08[1]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "OutletRelay03 Turn ON DelayByUtilityRecover";
                    data._Value_ = Convert.ToString(Temp_Bool_08[2]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "OutletRelay03 Turn OFF DelayByBatlow";
                    data._Value_ = Convert.ToString(Temp_Bool_08[3]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "OutletRelay03 Turn OFF ByOverload % ";
                    data._Value_ = Convert.ToString(Temp_Bool_08[4]);
                    AT.Add(data);

                    data = new BitchData();
                    data.Name = "OutletRelay04 Turn ON DelayByUPSon";
                    data._Value_ = Convert.ToString(Temp_Bool_08[12]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "OutletRelay04 Turn OFF DelayByUtilityFail";
                    data._Value_ = Convert.ToString(Temp_Bool_08[11]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "OutletRelay04 Turn ON DelayByUtilityRecover";
                    data._Value_ = Convert.ToString(Temp_Bool_08[10]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "OutletRelay04 Turn OFF DelayByBatlow";
                    data._Value_ = Convert.ToString(Temp_Bool_08[9]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "OutletRelay04 Turn OFF ByOverload %";
                    data._Value_ = Convert.ToString(Temp_Bool_08[8]);
                    AT.Add(data);
                    data = new BitchData();
                    // The battery run-down table is 22 consecutive words, from byte 536 to 578.
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 536);//偏移+268
                    data.Name = "Battery run down table 00";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 538);//偏移+269
                    data.Name = "Battery run down table 01";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 540);//偏移+270
                    data.Name = "Battery run down table 02";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 542);//偏移+271
                    data.Name = "Battery run down table 03";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);

                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 544);//偏移+272
                    data.Name = "Battery run down table 04";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 546);//偏移+273
                    data.Name = "Battery run down table 05";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 548);//偏移+274
                    data.Name = "Battery run down table 06";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 550);//偏移+275
                    data.Name = "Battery run down table 07";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);

                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 552);//偏移+276
                    data.Name = "Battery run down table 08";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 554);//偏移+277
                    data.Name = "Battery run down table 09";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 556);//偏移+278
                    data.Name = "Battery run down table 10";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 558);//偏移+279
                    data.Name = "Battery run down table 11";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);

                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 560);//偏移+280
                    data.Name = "Battery run down table 12";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 562);//偏移+281
                    data.Name = "Battery run down table 13";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 564);//偏移+282
                    data.Name = "Battery run down table 14";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 566);//偏移+283
                    data.Name = "Battery run down table 15";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);

                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 568);//偏移+284
                    data.Name = "Battery run down table 16";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 570);//偏移+285
                    data.Name = "Battery run down table 17";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 572);//偏移+286
                    data.Name = "Battery run down table 18";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 574);//偏移+287
                    data.Name = "Battery run down table 19";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);

                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 576);//偏移+288
                    data.Name = "Battery run down table 20";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 578);//偏移+289
                    data.Name = "Battery run down table 21";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    // Three 20-byte strings follow back to back, at bytes 580, 600 and 620.
                    strValue = Privinix.JbusTool.Jbus_GetString(MachineJbusMem_New, 580, 20);//偏移+290
                    data.Name = "Company Name";
                    data._Value_ = strValue;
                    AT.Add(data);

                    data = new BitchData();
                    strValue = Privinix.JbusTool.Jbus_GetString(MachineJbusMem_New, 600, 20);//偏移+300
                    data.Name = "UPS_Model";
                    data._Value_ = strValue;
                    AT.Add(data);
                    data = new BitchData();
                    strValue = Privinix.JbusTool.Jbus_GetString(MachineJbusMem_New, 620, 20);//偏移+310
                    data.Name = "SerialNumber";
                    data._Value_ = strValue;
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 640);//偏移+320
                    data.Name = "Input low voltage transfer";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 642);//偏移+321
                    data.Name = "Input high voltage transfer";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);


                    data = new BitchData();
                    // Bytes 644 and 646, words 322 and 323, are skipped before the rating words.
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 648);//偏移+324
                    data.Name = "Nominal Volt-Amp rating";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 650);//偏移+325
                    data.Name = "Nominal Output Power";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 652);//偏移+326
                    data.Name = "OneBattery_RatioVol";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);

                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 654);//偏移+327
                    data.Name = "One Battery Capacity (AH)";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 656);//偏移+328
                    data.Name = "Number Of Battery String Per Battery Case";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 658);//偏移+329
                    data.Name = "Number Of Battery Per Battery String";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 660);//偏移+330
                    data.Name = "Per one Battery Cut Level start point";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);

                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 662);//偏移+331
                    data.Name = "Per one Battery Cut Level end point";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 664);//偏移+332
                    data.Name = "Per one Battery Low Level start point";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 666);//偏移+333
                    data.Name = "Per one Battery Low Level end point";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);

                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 668);//偏移+334
                    data.Name = "Per one Battery Rvr Level point band";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 670);//偏移+335
                    data.Name = "Battery voltage for Float to Bulk mode";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 672);//偏移+336
                    data.Name = "Translate current percent for Bulk to Float mode";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 674);//偏移+337
                    data.Name = "Maximum charge time of Bulk mode";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);

                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 676);//偏移+338
                    data.Name = "Battery_Brand_Type";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);

                    bool[] Temp_Bool_1;
                    Temp_Bool_1 = new bool[16];//V2018_09_18 16
                    data = new BitchData();
                    // Three 16-bit flag groups sit at bytes 678, 680 and 682, and every bit
                    // becomes its own row.
                    Privinix.JbusTool.Jbus_WordToBool(MachineJbusMem_New, 678, ref Temp_Bool_1);
                    data.Name = "Spec Function Flag Group1 Bit 0 ";
                    // Bits with a description show the text, a tab and "True" or "False"; the
                    // other bits show only "True" or "False".
                    if (Temp_Bool_1[0])
                        data._Value_ = "Daldelor Mode\t" + Convert.ToString(Temp_Bool_1[0]);
                    else
                        data._Value_ = "Seldetro Mode\t" + Convert.ToString(Temp_Bool_1[0]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "Spec Function Flag Group1 Bit 1 ";
                    if (Temp_Bool_1[1])
                        data._Value_ = "Enable always restart and backup shutdown when load < 5%\t" + Convert.ToString(Temp_Bool_1[1]);
                    else
                        data._Value_ = "Disable always restart and backup shutdown when load < 5%\t" + Convert.ToString(Temp_Bool_1[1]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "Spec Function Flag Group1 Bit 2 ";
                    data._Value_ = Convert.ToString(Temp_Bool_1[2]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "Spec Function Flag Group1 Bit 3 ";
                    data._Value_ = Convert.ToString(Temp_Bool_1[3]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "Spec Function Flag Group1 Bit 4 ";
                    data._Value_ = Convert.ToString(Temp_Bool_1[4]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "Spec Function Flag Group1 Bit 5 ";
                    data._Value_ = Convert.ToString(Temp_Bool_1[5]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "Spec Function Flag Group1 Bit 6 ";
                    data._Value_ = Convert.ToString(Temp_Bool_1[6]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "Spec Function Flag Group1 Bit 7 ";
                    data._Value_ = Convert.ToString(Temp_Bool_1[7]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "Spec Function Flag Group1 Bit 8 ";
                    data._Value_ = Convert.ToString(Temp_Bool_1[8]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "Spec Function Flag Group1 Bit 9 ";
                    data._Value_ = Convert.ToString(Temp_Bool_1[9]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "Spec Function Flag Group1 Bit 10 ";
                    data._Value_ = Convert.ToString(Temp_Bool_1[10]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "Spec Function Flag Group1 Bit 11 ";
                    data._Value_ = Convert.ToString(Temp_Bool_1[11]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "Spec Function Flag Group1 Bit 12 ";
                    data._Value_ = Convert.ToString(Temp_Bool_1[12]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "Spec Function Flag Group1 Bit 13 ";
                    data._Value_ = Convert.ToString(Temp_Bool_1[13]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "Spec Function Flag Group1 Bit 14 ";
                    data._Value_ = Convert.ToString(Temp_Bool_1[14]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "Spec Function Flag Group1 Bit 15 ";
                    data._Value_ = Convert.ToString(Temp_Bool_1[15]);
                    AT.Add(data);

                    bool[] Temp_Bool_2;
                    Temp_Bool_2 = new bool[16];//V2018_09_18 16
                    data = new BitchData();
                    Privinix.JbusTool.Jbus_WordToBool(MachineJbusMem_New, 680, ref Temp_Bool_2);
                    data.Name = "Spec Function Flag Group2 Bit 0 ";
                    if (Temp_Bool_2[0])
                        data._Value_ = "Enable Auto Bypass Mode\t" + Convert.ToString(Temp_Bool_2[0]);
                    else
                        data._Value_ = "Disable Auto Bypass Mode\t" + Convert.ToString(Temp_Bool_2[0]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "Spec Function Flag Group2 Bit 1 ";
                    data._Value_ = Convert.ToString(Temp_Bool_2[1]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "Spec Function Flag Group2 Bit 2 ";
                    data._Value_ = Convert.ToString(Temp_Bool_2[2]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "Spec Function Flag Group2 Bit 3 ";
                    data._Value_ = Convert.ToString(Temp_Bool_2[3]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "Spec Function Flag Group2 Bit 4 ";
                    data._Value_ = Convert.ToString(Temp_Bool_2[4]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "Spec Function Flag Group2 Bit 5 ";
                    data._Value_ = Convert.ToString(Temp_Bool_2[5]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "Spec Function Flag Group2 Bit 6 ";
                    data._Value_ = Convert.ToString(Temp_Bool_2[6]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "Spec Function Flag Group2 Bit 7 ";
                    data._Value_ = Convert.ToString(Temp_Bool_2[7]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "Spec Function Flag Group2 Bit 8 ";
                    data._Value_ = Convert.ToString(Temp_Bool_2[8]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "Spec Function Flag Group2 Bit 9 ";
                    data._Value_ = Convert.ToString(Temp_Bool_2[9]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "Spec Function Flag Group2 Bit 10 ";
                    data._Value_ = Convert.ToString(Temp_Bool_2[10]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "Spec Function Flag Group2 Bit 11 ";
                    data._Value_ = Convert.ToString(Temp_Bool_2[11]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "Spec Function Flag Group2 Bit 12 ";
                    data._Value_ = Convert.ToString(Temp_Bool_2[12]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "Spec Function Flag Group2 Bit 13 ";
                    data._Value_ = Convert.ToString(Temp_Bool_2[13]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "Spec Function Flag Group2 Bit 14 ";
                    data._Value_ = Convert.ToString(Temp_Bool_2[14]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "Spec Function Flag Group2 Bit 15 ";
                    data._Value_ = Convert.ToString(Temp_Bool_2[15]);
                    AT.Add(data);

                    bool[] Temp_Bool_3;
                    Temp_Bool_3 = new bool[16];//V2018_09_18 16
                    data = new BitchData();
                    Privinix.JbusTool.Jbus_WordToBool(MachineJbusMem_New, 682, ref Temp_Bool_3);
                    data.Name = "Spec Function Flag Group3 Bit 0 ";
                    if (Temp_Bool_3[0])
                        data._Value_ = "Light-on Alarm LED in Backup Mode\t" + Convert.ToString(Temp_Bool_3[0]);
                    else
                        data._Value_ = "Light-off Alarm LED in Backup Mode\t" + Convert.ToString(Temp_Bool_3[0]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "Spec Function Flag Group3 Bit 1 ";
                    if (Temp_Bool_3[1])
                        data._Value_ = "UPS With Built-in Batteries\t" + Convert.ToString(Temp_Bool_3[1]);
                    else
                        data._Value_ = "UPS Without Built-in Batteries\t" + Convert.ToString(Temp_Bool_3[1]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "Spec Function Flag Group3 Bit 2 ";
                    if (Temp_Bool_3[2])
                        data._Value_ = "UPS With Built-in Transformer\t" + Convert.ToString(Temp_Bool_3[2]);
                    else
                        data._Value_ = "UPS without Built-in Transformer\t" + Convert.ToString(Temp_Bool_3[2]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "Spec Function Flag Group3 Bit 3 ";
                    if (Temp_Bool_3[3])
                        data._Value_ = "Enable Display Battery Case & AH in LCD Setting Mode\t" + Convert.ToString(Temp_Bool_3[3]);
                    else
                        data._Value_ = "Disable Display Battery Case & AH in LCD Setting Mode\t" + Convert.ToString(Temp_Bool_3[3]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "Spec Function Flag Group3 Bit 4 ";
                    data._Value_ = Convert.ToString(Temp_Bool_3[4]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "Spec Function Flag Group3 Bit 5 ";
                    data._Value_ = Convert.ToString(Temp_Bool_3[5]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "Spec Function Flag Group3 Bit 6 ";
                    data._Value_ = Convert.ToString(Temp_Bool_3[6]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "Spec Function Flag Group3 Bit 7 ";
                    data._Value_ = Convert.ToString(Temp_Bool_3[7]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "Spec Function Flag Group3 Bit 8 ";
                    data._Value_ = Convert.ToString(Temp_Bool_3[8]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "Spec Function Flag Group3 Bit 9 ";
                    data._Value_ = Convert.ToString(Temp_Bool_3[9]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "Spec Function Flag Group3 Bit 10 ";
                    data._Value_ = Convert.ToString(Temp_Bool_3[10]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "Spec Function Flag Group3 Bit 11 ";
                    data._Value_ = Convert.ToString(Temp_Bool_3[11]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "Spec Function Flag Group3 Bit 12 ";
                    data._Value_ = Convert.ToString(Temp_Bool_3[12]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "Spec Function Flag Group3 Bit 13 ";
                    data._Value_ = Convert.ToString(Temp_Bool_3[13]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "Spec Function Flag Group3 Bit 14 ";
                    data._Value_ = Convert.ToString(Temp_Bool_3[14]);
                    AT.Add(data);
                    data = new BitchData();
                    data.Name = "Spec Function Flag Group3 Bit 15 ";
                    data._Value_ = Convert.ToString(Temp_Bool_3[15]);
                    AT.Add(data);
                    data = new BitchData();
                    // From byte 684 to 772 each consecutive word is shown as a plain number.
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 684);
                    data.Name = "Slave address";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 686);
                    data.Name = "Parallel_Enable";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 688);
                    data.Name = "Parallel_ID";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 690);
                    data.Name = "Parallel_Units";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 692);
                    data.Name = "UPS OS mode";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 694);
                    data.Name = "UPS Input Display System";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 696);
                    data.Name = "UPS Output Display System";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 698);
                    data.Name = "Bypass Dn Window Sensitivity Volt";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 700);
                    data.Name = "Bypass Up Window Sensitivity Volt";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 702);
                    data.Name = "Bypass Window Volt Band";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 704);
                    data.Name = "Bypass Synchronization Frequency (+/-)";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 706);
                    data.Name = "Bypass Synchronization Frequency band";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 708);
                    data.Name = "Inverter_Output_Voltage";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 710);
                    data.Name = "Inverter Output Adjust";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 712);
                    data.Name = "UPS_System_Frequency";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 714);
                    data.Name = "CVCF Mode Frequency";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 716);
                    data.Name = "Rectify Synchronization Frequency(+/-)";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 718);
                    data.Name = "Rectify Synchronization Frequency  band";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 720);
                    data.Name = "Overtemperature point";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 722);
                    data.Name = "Recover overtemperature point";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 724);
                    data.Name = "UPS Auto Restart Enabled";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 726);
                    data.Name = "UPS Error Retry Times";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 728);
                    data.Name = "ECO auto transfer to on-line mode after x times";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 730);
                    data.Name = "UPS Buzzer On/Off";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 732);
                    data.Name = "UPS Temp Status Flag";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 734);
                    data.Name = "Period of Inverter PLL rouitne";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 736);
                    data.Name = "Rectifier work mode";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 738);
                    data.Name = "Time of Battery disconnect check routine";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 740);
                    data.Name = "Time of Battery disconnect recover routine";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 742);
                    data.Name = "Fan start speed of 50% Load";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 744);
                    data.Name = "Output short circuit limit cycle";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 746);
                    data.Name = "Invert over current limit cycle";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);

                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 748);
                    data.Name = "PFC over current limit cycle";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 750);
                    data.Name = "DC Bus high-voltage-level abnormal";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 752);
                    data.Name = "DC Bus low-voltage-level abnormal";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);

                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 754);
                    data.Name = "Charger overcharge voltage per battery";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 756);
                    data.Name = "Er13 start check point voltage";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 758);
                    data.Name = "LCD Master/Slave Mode";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 760);
                    data.Name = "EPO Operating Mode";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 762);
                    data.Name = "Input Harmonic Controller";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 764);
                    data.Name = "Input Site Wiring Fault Mode";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 766);
                    data.Name = "DisplayBatRunDown On/Off";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 768);
                    data.Name = "UPS Shutdown Type";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);


                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 770);
                    data.Name = "Auto Restart delay time";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 772);
                    data.Name = "Battery Case Numbers";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);

                    data = new BitchData();
                    // The list jumps from byte 772 to 832, and again to 844 after this word.
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 832);//偏移+416
                    data.Name = "MCU UART BaudRate";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 844);//偏移+422
                    data.Name = "UPS Age";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 846);//偏移+423
                    data.Name = "UPS Avg Temp";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 848);//偏移+424
                    data.Name = "UPS Deep Discharger Times";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 850);//偏移+425
                    data.Name = "Battery Installed Year";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);

                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 852);//偏移+426
                    // The word is read as decimal MMDD: 1231 gives month 12 and day 31, shown as
                    // "12/31".
                    int Month = (int)f / 100;
                    int Day = (int)f % 100;
                    data.Name = "Battery Installed Month/Day";
                    data._Value_ = Month.ToString() + "/" + Day.ToString();
                    AT.Add(data);

                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 854);//偏移+427
                    data.Name = "Nominal Battery Life";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 856);//偏移+428
                    data.Name = "Inverter overload table 00";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 858);//偏移+429
                    data.Name = "Inverter overload table 01";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 860);//偏移+430
                    data.Name = "Inverter overload table 02";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 862);//偏移+431
                    data.Name = "Bypass overload table 00";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 864);//偏移+432
                    data.Name = "Bypass overload table 01";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 866);//偏移+433
                    data.Name = "Bypass overload table 02";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    // The two passkey words and the checksum word are the last three, at bytes 890
                    // to 894.
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 890);//偏移+445
                    data.Name = "UPS Battery Install PassKey1";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 892);//偏移+446
                    data.Name = "UPS Battery Install PassKey2";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);
                    data = new BitchData();
                    f = Privinix.JbusTool.Jbus_GetWord(MachineJbusMem_New, 894);//偏移+447
                    data.Name = "EEProm_CheckSum(CRC16)";
                    data._Value_ = Convert.ToString(f);
                    AT.Add(data);

                    // ForOpenCSV receives the list and this form, so it can refer back to this
                    // form after it is hidden.
                    ForOpenCSV FC = new ForOpenCSV(AT, this);

                    // Hiding before the modal ShowDialog leaves only the viewer window visible;
                    // this method does not show the form again.
                    this.Hide();
                    FC.ShowDialog();
                }
            }
        }
        /// <summary>
        /// 布林陣列轉換為整數 8Bits 16Bits 32bits 64bits(共用)
        /// </summary>
        /// <param name="Want_To_Convert"></param>
        /// <returns>整數</returns>        
        private long Bool_Convert_to_Int(bool[] Want_To_Convert)
        {
            // Bit i adds 2 to the power i, so index 0 is the least significant bit. Example:
            // {true, false, true} gives 1 + 4 = 5.
            long Converted_Data = 0;
            for (int i = 0; i < Want_To_Convert.Length; i++)
            {
                if (Want_To_Convert[i]) // 該Bit為使能
                {
                    // Math.Pow returns a double; for the 16-element arrays used here every power
                    // is exact, so the cast to long loses nothing.
                    Converted_Data += (long)Math.Pow(2, i);//加上相對應的值
                }
            }
            // An all-false or empty array returns 0.
            return Converted_Data;
        }
        /// <summary>
        /// 選開啟檔之後的類別 的BtnClick()
        /// </summary>      
        private void btn_Viewer_Click(object sender, EventArgs e)
        {
            openFileDialog1.Filter = "*.CSV|*.csv";
            openFileDialog1.Title = "Read file to memory.";


            string str = string.Empty;
            string SerialNumber = string.Empty;

            // This test runs before the dialog opens, so it checks the FileName already held by
            // the dialog, "openFileDialog1" from InitializeComponent on the first click.
            if (openFileDialog1.FileName != "")
            {
                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    #region CSV檔分割
                    string strRecord = Privinix.FileTool.ReadFile(openFileDialog1.FileName);
                    string[] LineData = strRecord.Split('\n');
                    string[] arrayData;
                    // As in button1_Click, the "Adress" header is checked only for files with more
                    // than two lines.
                    if (LineData.Length > 2)
                    {
                        arrayData = LineData[0].Split(',');
                        if (arrayData[0] != "Adress")
                        {

                            MessageBox.Show("File format Error!");
                            return;
                        }
                    }
                    for (int i = 1; i < LineData.Length - 2; i++)//0是位址可以跳過 記憶方式是16bit 所以是2
                    {
                        arrayData = LineData[10].Split(',');
                        for (int j = 1; j <= arrayData.Length - 2; j++)
                        {
                            // Only cells written as "0x" hex are decoded; decimal cells add
                            // nothing to the code.
                            if (arrayData[j].StartsWith("0x"))
                            {
                                // Takes the four hex digits after "0x", two characters per word;
                                // for example "0x4142" gives "4142", which ConvertHex turns into
                                // "AB".
                                str = arrayData[j].Substring(2, 4);
                                SerialNumber += ConvertHex(str);
                            }
                        }
                        break;
                    }
                    #endregion
                    // Forces exactly four characters: a shorter result is padded with spaces, so
                    // "AB" becomes "AB  ", and a longer one is cut.
                    SerialNumber = SerialNumber.PadRight(4).Substring(0, 4);

                    #region Model版本辨識->預防打錯
                    // Empty branches accept the code and fall through to open Form1; DC00, AS18
                    // and any code not listed stop with a message.
                    if (SerialNumber.Equals("MS60"))
                    {
                    }
                    else if (SerialNumber.Equals("MS61"))
                    {
                    }
                    else if (SerialNumber.Equals("MS62"))
                    {
                    }
                    else if (SerialNumber.Equals("MS63"))
                    {
                    }
                    else if(SerialNumber.Equals("MS70"))
                    {
                    }
                    else if (SerialNumber.Equals("DC00"))
                    {
                        MessageBox.Show("Doesn't support this edition");
                        return;
                    }
                    else if (SerialNumber.Contains("AS1"))
                    {
                        if (SerialNumber.Equals("AS18"))
                        {
                            MessageBox.Show("Doesn't support this edition");
                            return;
                        }
                    }
                    else if (SerialNumber.Equals("AS06"))
                    {
                    }
                    else if (SerialNumber.Equals("AS0S"))
                    {
                    }
                    else if (SerialNumber.Equals("MS6Z"))
                    {
                    }
                    else//這些型號就不讓過spec(BA)
                    {
                        // Unlisted codes, including blanks produced by padding, end here without
                        // opening Form1.
                        MessageBox.Show("Doesn't support this edition");
                        return;
                    }
                    #endregion

                    // Form1 receives the four-character code and the chosen file path.
                    Form1 fm = new Form1(SerialNumber,openFileDialog1.FileName);
                    //V 2018_09_08 為了開啟隱藏功能
                    fm.specialSetting = this.specialSetting;
                    // This form is hidden, not closed, while Form1 is shown modelessly.
                    this.Hide();
                    fm.Show();
                }
            }
        }
        /// <summary>
        /// Converts a string of hex digit pairs to characters, dropping NUL characters. Example:
        /// "4100" gives "A". An odd length or a non-hex pair throws inside the loop, and the catch
        /// then returns an empty string, discarding any characters already built.
        /// </summary>
        public static string ConvertHex(string hexString)
        {
            try
            {
                string ascii = string.Empty;
                for (int i = 0; i < hexString.Length; i += 2)
                {
                    // Each step takes two digits; with an odd length the last Substring runs past
                    // the end and throws.
                    string hs = hexString.Substring(i, 2);
                    uint decval = System.Convert.ToUInt32(hs, 16);
                    char character = System.Convert.ToChar(decval);
                    // Zero bytes are skipped, so padding words such as "0x4100" yield one
                    // character, not two.
                    if (character != 0)
                        ascii += character;
                }
                return ascii;
            }
            catch (Exception ex)
            {
                // The exception text goes only to the console; the caller sees just the empty
                // result.
                System.Console.WriteLine(ex.Message);
            }
            return string.Empty;
        }

    }
}
