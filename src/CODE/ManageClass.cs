/*
 * Queues register read, write, wait and connection-probe commands for a device reached over a
 * serial port or USB, and runs them one step at a time through a string-keyed stage machine.
 * Callers add work with the Add... and DoConnect... methods. ProcessControl (or
 * Fake_ProcessControl) is called repeatedly; on each call it builds a frame with MakeSendByte,
 * sends it, waits, and hands the reply to InData, which copies read data into MachineJbusMem.
 * CommandStack is shared between the callers that add work and the stepping loop, and it serves as
 * its own lock object. When the queue is empty and the key table has been read, the stepper polls
 * fixed measurement blocks, and it reports completion and failure through DoneOneEvent and
 * DoneAllEvent.
 */
namespace CODE {
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;

    public class ManageClass {
        /// <summary>
        /// Reports the connection flag that InData sets on any valid reply and that the stepper
        /// clears after repeated failures.
        /// </summary>
        public bool GetIsConnect {
            get {
                return this.IsConnect;
            }
        }

        /// <summary>
        /// Gives the percentage of the queue already consumed, measured against WorkMax, which is
        /// the queue length after the most recent AddCommand. With WorkMax 10 and 4 commands left,
        /// (10 - 4) * 100 / 10 gives 60. Each AddCommand resets WorkMax, so adding work mid-run
        /// restarts the scale from the new length.
        /// </summary>
        public int getWorkschedule() {
            return (int) (((this.WorkMax - this.CommandStack.Count) * 100f) / this.WorkMax);
        }

        /// <summary>
        /// Returns the same value as getWorkschedule.
        /// </summary>
        public int Fake_getWorkschedule()
        {
            return (int) (((this.WorkMax - this.CommandStack.Count) * 100f) / this.WorkMax);
        }

        /// <summary>
        /// Returns MyCommand, which the stepper sets to "Null" after each finished read,
        /// multi-register write or wait command.
        /// </summary>
        public string GetStepCommand() {
            return this.MyCommand;
        }

        /// <summary>
        /// Queues a command and splits it into chunks of at most MaxLen registers, so that each
        /// frame's register-count and byte-count fields fit in one byte. The caller's object is
        /// changed in place: its Adress advances, its Len shrinks, and that same object becomes the
        /// last chunk.
        /// </summary>
        public void AddCommand(CommandClass InCommand) {
            // The chunk size is 0x74 (116) registers by default and 0x20 (32) for MS6 firmware
            // over USB. Example: Len 250 at 0xE000 with a limit of 116 is queued as 116 at 0xE000,
            // 116 at 0xE074 and 18 at 0xE0E8.
            int MaxLen = 0x74;
            if (UPS_Ssetting_Tool.Form4.FirmWare_Version.Contains("MS6") && this.ConnectSetting.Equals("USB")) {
                MaxLen = 0x20;
            }
            // The whole split runs under the list lock, so other code that takes the same lock
            // sees either none or all of the chunks.
            lock (this.CommandStack) while (true) {
                if (InCommand.Len > MaxLen) {
                    CommandClass item = InCommand.Clone();
                    item.Len = MaxLen;
                    this.CommandStack.Add(item);
                    InCommand.Len -= MaxLen;
                    InCommand.Adress += MaxLen;
                    continue;
                }
                this.CommandStack.Add(InCommand);
                // WorkMax is reset to the full queue length after every add, and getWorkschedule
                // measures progress against it.
                this.WorkMax = this.CommandStack.Count;
                return;
            }
        }

        /// <summary>
        /// Queues a read of Len registers from Adress. The reply is stored in MachineJbusMem at
        /// byte offset (Adress - 0xE000) * 2.
        /// </summary>
        public void AddReadDataCommand(int Adress, int Len, int PageNum, string Description) {
            CommandClass inCommand = new CommandClass();
            inCommand.Kind = CommandKind.ReadCommand;
            inCommand.Adress = Adress;
            inCommand.Len = Len;
            inCommand.PageNumber = PageNum;
            inCommand.Description = Description;
            this.AddCommand(inCommand);
        }

        /// <summary>
        /// Works like AddReadDataCommand, but a successful read sets ReadedKeyTable, which enables
        /// measurement polling when the queue is idle. Reset also keeps these commands while the
        /// key table is still unread.
        /// </summary>
        public void AddReadKeyTableCommand(int Adress, int Len, int PageNum, string Description) {
            CommandClass inCommand = new CommandClass();
            inCommand.Kind = CommandKind.ReadKeyTableCommand;
            inCommand.Adress = Adress;
            inCommand.Len = Len;
            inCommand.PageNumber = PageNum;
            inCommand.Description = Description;
            this.AddCommand(inCommand);
        }

        /// <summary>
        /// Queues a pause. The WaitComplte stage passes DelayTime to Thread.Sleep, so the value is
        /// in milliseconds, and the pause's events carry the stepper's initial errcode of -1.
        /// </summary>
        public void AddWaitCommand(int TimeMinSec, int PageNum, string Description) {
            CommandClass inCommand = new CommandClass();
            inCommand.Kind = CommandKind.WaitCommand;
            inCommand.PageNumber = PageNum;
            inCommand.Description = Description;
            inCommand.DelayTime = TimeMinSec;
            this.AddCommand(inCommand);
        }

        /// <summary>
        /// Queues a multi-register write whose data is taken from MachineJbusMem at the offset
        /// matching Adress.
        /// </summary>
        public void AddWriteDataCommand(int Adress, int Len, int PageNum, string Description) {
            CommandClass inCommand = new CommandClass();
            inCommand.Kind = CommandKind.Write0x10Command;
            inCommand.Adress = Adress;
            inCommand.Len = Len;
            inCommand.PageNumber = PageNum;
            inCommand.Description = Description;
            inCommand.UseInterfaceMem = false;
            this.AddCommand(inCommand);
        }

        /// <summary>
        /// Same as the overload above, except that InUseInterfaceMem true makes MakeSendByte take
        /// the data from InterFaceJbusMem instead.
        /// </summary>
        public void AddWriteDataCommand(int Adress, int Len, int PageNum, string Description, bool InUseInterfaceMem) {
            CommandClass inCommand = new CommandClass();
            inCommand.Kind = CommandKind.Write0x10Command;
            inCommand.Adress = Adress;
            inCommand.Len = Len;
            inCommand.PageNumber = PageNum;
            inCommand.Description = Description;
            inCommand.UseInterfaceMem = InUseInterfaceMem;
            this.AddCommand(inCommand);
        }

        /// <summary>
        /// Queues a single-register write. MakeSendByte always takes the two data bytes for this
        /// kind from InterFaceJbusMem.
        /// </summary>
        public void AddWriteOneWordDataCommand(int Adress, int PageNum, string Description) {
            CommandClass inCommand = new CommandClass();
            inCommand.Kind = CommandKind.Write0x06Command;
            inCommand.Adress = Adress;
            inCommand.Len = 1;
            inCommand.PageNumber = PageNum;
            inCommand.Description = Description;
            this.AddCommand(inCommand);
        }

        /// <summary>
        /// With InNoRetry true, a write that gets no valid reply is dropped after one attempt and
        /// reported through DoneAllEvent with code 10, instead of being retried.
        /// </summary>
        public void AddWriteOneWordDataCommand(int Adress, int PageNum, string Description, bool InNoRetry) {
            CommandClass inCommand = new CommandClass();
            inCommand.Kind = CommandKind.Write0x06Command;
            inCommand.Adress = Adress;
            inCommand.Len = 1;
            inCommand.PageNumber = PageNum;
            inCommand.Description = Description;
            inCommand.NoRetry = InNoRetry;
            this.AddCommand(inCommand);
        }

        /// <summary>
        /// Builds the request frame for the current Stage and returns, through Anticipatelong, the
        /// reply length to wait for. It also sets Adress, the MachineJbusMem byte offset where
        /// InData will store the reply, so it must run before InData for the same exchange.
        /// </summary>
        public byte[] MakeSendByte(ref int Anticipatelong) {
            // If Stage matches none of the cases, this empty array is returned after a message
            // box.
            byte[] buffer = new byte[0];
            switch (this.Stage) {
                case "Measurement1":
                    // Fixed read of 0x74 registers starting at register 0xE000, stored from offset
                    // 0. Every read frame is address 0xFF, function 3, two start-register bytes
                    // and two count bytes.
                    buffer = new byte[6];
                    buffer[0] = 0xff;
                    buffer[1] = 3;
                    buffer[2] = 0xe0;
                    buffer[3] = 0;
                    buffer[4] = 0;
                    buffer[5] = 0x74;
                    // AddCrc takes the buffer by ref, so it can hand back a longer array with
                    // check bytes appended.
                    Privinix.JbusTool.AddCrc(ref buffer);
                    this.Adress = 0;
                    // A read reply has address, function and byte-count bytes, then two bytes per
                    // register, then two check bytes. For 116 registers that is 116 * 2 + 5 = 237.
                    Anticipatelong = (buffer[5] * 2) + 5;
                    return buffer;

                case "Measurement2":
                    buffer = new byte[6];
                    buffer[0] = 0xff;
                    buffer[1] = 3;
                    buffer[2] = 0xe0;
                    buffer[3] = 160;
                    buffer[4] = 0;
                    buffer[5] = 19;
                    Privinix.JbusTool.AddCrc(ref buffer);
                    // Register 0xE0A0 maps to byte offset (0xE0A0 - 0xE000) * 2 = 320.
                    this.Adress = 320;
                    Anticipatelong = (buffer[5] * 2) + 5;
                    return buffer;

                case "Measurement3":
                    buffer = new byte[6];
                    buffer[0] = 0xff;
                    buffer[1] = 3;
                    buffer[2] = 0xe1;
                    buffer[3] = 0x22;
                    buffer[4] = 0;
                    buffer[5] = 30;
                    Privinix.JbusTool.AddCrc(ref buffer);
                    // Register 0xE122 maps to 0x122 * 2 = 580, the same region ClearVal resets.
                    this.Adress = 580;
                    Anticipatelong = (buffer[5] * 2) + 5;
                    return buffer;

                case "SendRead":
                case "SendReadKeytable":
                    // countA only counts how many read frames have been built.
                    this.countA++;
                    buffer = new byte[6];
                    buffer[0] = 0xff;
                    buffer[1] = 3;
                    // The start register is written big-endian, so 0xE0A2 gives 0xE0 and then
                    // 0xA2.
                    buffer[2] = (byte)(this.CommandStack[0].Adress / 0x100);
                    buffer[3] = (byte)(this.CommandStack[0].Adress % 0x100);
                    buffer[4] = 0;
                    buffer[5] = (byte)this.CommandStack[0].Len;
                    Privinix.JbusTool.AddCrc(ref buffer);
                    // Byte offset in MachineJbusMem for the reply, two bytes per register counted
                    // from 0xE000.
                    this.Adress = (this.CommandStack[0].Adress - 0xe000) * 2;
                    Anticipatelong = (buffer[5] * 2) + 5;
                    return buffer;

                case "SendWrite":
                    // Function 0x10 frame: seven header bytes (address, function, start register,
                    // register count, byte count) followed by Len * 2 data bytes. After
                    // AddCommand's split Len is at most 116, so the byte count is at most 232 and
                    // fits in one byte.
                    buffer = new byte[7 + (this.CommandStack[0].Len * 2)];
                    buffer[0] = 0xff;
                    buffer[1] = 0x10;
                    buffer[2] = (byte)(this.CommandStack[0].Adress / 0x100);
                    buffer[3] = (byte)(this.CommandStack[0].Adress % 0x100);
                    buffer[4] = 0;
                    buffer[5] = (byte)this.CommandStack[0].Len;
                    buffer[6] = (byte)(this.CommandStack[0].Len * 2);
                    if (this.CommandStack[0].UseInterfaceMem) {
                        for (int j = 0; j < (this.CommandStack[0].Len * 2); j++) {
                            // Each data byte is copied from the offset its register occupies in
                            // the chosen memory image.
                            buffer[7 + j] = this.InterFaceJbusMem[(this.CommandStack[0].Adress - 0xe000) * 2 + j];
                        }
                    } else {
                        for (int k = 0; k < (this.CommandStack[0].Len * 2); k++) {
                            buffer[7 + k] = this.MachineJbusMem[(this.CommandStack[0].Adress - 0xe000) * 2 + k];
                        }
                    }
                    Privinix.JbusTool.AddCrc(ref buffer);
                    this.Adress = (this.CommandStack[0].Adress - 0xe000) * 2;
                    // A write acknowledgement is a fixed 8 bytes: the six header bytes echoed back
                    // plus two check bytes.
                    Anticipatelong = 8;
                    return buffer;

                case "SendWriteOne":
                    // Function 6 frame: the register address is followed directly by the single
                    // register value, with no count fields.
                    buffer = new byte[6];
                    buffer[0] = 0xff;
                    buffer[1] = 6;
                    buffer[2] = (byte)(this.CommandStack[0].Adress / 0x100);
                    buffer[3] = (byte)(this.CommandStack[0].Adress % 0x100);
                    for (int i = 0; i < 2; i++) {
                        buffer[4 + i] = this.InterFaceJbusMem[(this.CommandStack[0].Adress - 0xe000) * 2 + i];
                    }
                    Privinix.JbusTool.AddCrc(ref buffer);
                    this.Adress = (this.CommandStack[0].Adress - 0xe000) * 2;
                    Anticipatelong = 8;
                    return buffer;

                // Probe frame sent after switching port or baud rate. It reads 66 registers from
                // 0xF000, and the reply is stored from offset 0.
                case "TestConnect":
                    buffer = new byte[6];
                    buffer[0] = 0xff;
                    buffer[1] = 3;
                    buffer[2] = 240;
                    buffer[3] = 0;
                    buffer[4] = 0;
                    buffer[5] = 66;
                    Privinix.JbusTool.AddCrc(ref buffer);
                    this.Adress = 0;
                    Anticipatelong = (buffer[5] * 2) + 5;
                    return buffer;
            }
            // Reached for any stage that has no case above, such as Start or CheckUserCommand.
            MessageBox.Show("MakeSendByte進入不可能的stage = " + this.Stage);
            return buffer;
        }

        /// <summary>
        /// Runs one stage of the command state machine per call and then returns, so it has to be
        /// called in a loop. Each exchange follows the same pattern: sleep BeforeSendWaitTime,
        /// build and send a frame, sleep BetweenSendAndReceiveDelay, wait for Anticipatelong bytes,
        /// then let InData judge the reply. On success the head command is removed and DoneOneEvent
        /// fires, plus DoneAllEvent when the queue becomes empty. Repeated failures mark the link
        /// down and return the machine to Start.
        /// </summary>
        public void ProcessControl(string Result) {
            // errcode starts at -1 and only InData replaces it, so stages that skip InData, such
            // as WaitComplte, report -1.
            int errcode = -1;
            byte[] ReceiveData = new byte[0];
            byte[] SendBuffer = new byte[0];
            int Anticipatelong = 0;
            bool ReceiveOK = false;
            // The delays, in milliseconds, are recomputed on every call from the link type,
            // firmware and baud rate. USB with MS6 firmware gets 750 before sending and 999 before
            // reading. Other USB gets 50 and 350, plus 200 extra on writes. ESS over USB gets 750
            // and 750.
            if (this.ConnectSetting.Equals("USB")) {
                if (UPS_Ssetting_Tool.Form4.FirmWare_Version.Contains("MS6")) {
                    // This branch leaves ExtraWriteTime at whatever value it already holds.
                    this.BeforeSendWaitTime = 0x2ee;
                    this.BetweenSendAndReceiveDelay = 0x3e7;
                } else {
                    this.BeforeSendWaitTime = 50;
                    this.BetweenSendAndReceiveDelay = 350;
                    this.ExtraWriteTime = 200;
                }
                if (UPS_Ssetting_Tool.Form1.IsESS) {
                    this.BeforeSendWaitTime = 0x2ee;
                    this.BetweenSendAndReceiveDelay = 0x2ee;
                }
            } else {
                // Serial links add no extra write delay. 2400 baud gets 750/999 ms, 4800 to 19200
                // baud get 100/500, and any other rate, such as 38400, gets 50/350.
                this.ExtraWriteTime = 0;
                switch (this.Tmp_BaudRate) {
                    case 2400:
                        this.BeforeSendWaitTime = 0x2ee;
                        this.BetweenSendAndReceiveDelay = 0x3e7;
                        break;
                    case 4800:
                    case 9600:
                    case 19200:
                        this.BeforeSendWaitTime = 100;
                        this.BetweenSendAndReceiveDelay = 500;
                        break;
                    default:
                        this.BeforeSendWaitTime = 50;
                        this.BetweenSendAndReceiveDelay = 350;
                        break;
                }
            }
            // A dropped link is treated as a disconnect only when no connection probe is queued. A
            // queued probe is left to run and set up the link itself.
            if (!this.ConnectObj.GetIsConnect && !this.UserConnecting()) {
                this.IsConnect = false;
                this.Stage = "Start";
            }
            // A pending Reset empties the queue, except that key-table reads are kept while the
            // key table is unread, so polling can still begin later. Walking backwards lets
            // RemoveAt run without skipping entries.
            lock (this.CommandStack) if (this.ResetCommand) {
                if (this.ReadedKeyTable) {
                    this.CommandStack.Clear();
                } else {
                    for (int i = this.CommandStack.Count - 1; i >= 0; i--) {
                        if (!(this.CommandStack[i].Kind == CommandKind.ReadKeyTableCommand)) {
                            this.CommandStack.RemoveAt(i);
                        }
                    }
                }
                this.Stage = "Start";
                this.ResetCommand = false;
            }
            switch (this.Stage) {
                // Tries to connect with the current ConnectObj, pausing 250 ms before each
                // attempt. A queued probe skips this attempt because TestConnect builds its own
                // connection.
                case "Start":
                    if (this.ConnectObj.GetIsConnect || this.UserConnecting()) {
                        this.Stage = "CheckUserCommand";
                        this.ErrorTime = 0;
                    } else {
                        Thread.Sleep(250);
                        this.ConnectObj.Connect();
                        if (this.ConnectObj.GetIsConnect) {
                            this.Stage = "CheckUserCommand";
                            this.ErrorTime = 0;
                        } else {
                            this.Stage = "Start";
                        }
                    }
                    return;

                case "CheckUserCommand":
                    // Picks the stage from the head command and records that command in
                    // ProcessingCommand, which ClearForConnect uses to keep a command whose
                    // exchange is in progress. The head is not removed here; each stage removes it
                    // once it finishes.
                    lock (this.CommandStack) if (this.CommandStack.Count != 0) {
                        this.ProcessingCommand = this.CommandStack[0];
                        if (this.CommandStack[0].Kind == CommandKind.ReadCommand) {
                            this.Stage = "SendRead";
                        } else if (this.CommandStack[0].Kind == CommandKind.Write0x10Command) {
                            this.Stage = "SendWrite";
                        } else if (this.CommandStack[0].Kind == CommandKind.Write0x06Command) {
                            this.Stage = "SendWriteOne";
                        } else if (this.CommandStack[0].Kind == CommandKind.ReadKeyTableCommand) {
                            this.Stage = "SendReadKeytable";
                        } else if (this.CommandStack[0].Kind == CommandKind.WaitCommand) {
                            this.Stage = "WaitComplte";
                        } else if (this.CommandStack[0].Kind == CommandKind.RS232Connect) {
                            this.Stage = "TestConnect";
                        } else if (this.CommandStack[0].Kind == CommandKind.USBConnect) {
                            this.Stage = "TestConnect";
                        }
                        return;
                    }
                    // With nothing queued, polling of the measurement blocks starts only after the
                    // key table has been read. Otherwise the machine stays idle in this stage.
                    if (this.ReadedKeyTable) {
                        this.Stage = "Measurement1";
                        return;
                    }
                    this.Stage = "CheckUserCommand";
                    return;

                case "TestConnect":
                {
                    // The probe is removed before it runs, so CommandStack.Count below is the
                    // number of probes still waiting.
                    CommandClass DoneCommand = this.CommandStack[0];
                    lock (this.CommandStack) this.CommandStack.RemoveAt(0);
                    this.ConnectObj.DisConnect();
                    if (this.ConnectSetting.Equals("USB")) {
                        // For_PID_VID picks which USB device ID string to open. After a failure it
                        // is set from the remaining probe count, below.
                        if (this.For_PID_VID == 0) {
                            this.USB.SetDevice("0x0000,0xFFFF");
                            this.ConnectObj = this.USB;
                        } else if (this.For_PID_VID == 1) {
                            this.USB.SetDevice("0x0035,0x1CB0");
                            this.ConnectObj = this.USB;
                        } else if (this.For_PID_VID == 2) {
                            this.USB.SetDevice("0x5161,0x0665");
                            this.ConnectObj = this.USB;
                        }
                    } else {
                        // A serial probe opens ConnectSetting plus the baud rate carried in the
                        // command's Description, for example "<setting>,9600".
                        this.RS232Obj.SetDevice(this.ConnectSetting + "," + DoneCommand.Description);
                        this.ConnectObj = this.RS232Obj;
                        this.ConnectObj.SlowPort = UPS_Ssetting_Tool.Form4.IsMS6B;
                    }
                    this.ConnectObj.Connect();
                    Thread.Sleep(100);
                    SendBuffer = this.MakeSendByte(ref Anticipatelong);
                    this.ConnectObj.SendByte(SendBuffer);
                    Thread.Sleep(this.BetweenSendAndReceiveDelay);
                    this.ConnectObj.GetReceiveWait(ref ReceiveData, this.Rs232WaitTime, Anticipatelong);
                    this.InData(ReceiveData, ref ReceiveOK, ref errcode, ref this.IsConnect);
                    // On a valid reply, the probe's baud rate becomes Tmp_BaudRate for the delay
                    // table above, the remaining probes are dropped, and both events fire with
                    // 0x63. A Description that fails to convert leaves Tmp_BaudRate unchanged.
                    if (ReceiveOK) {
                        Console.WriteLine("baudrate set to :" + DoneCommand.Description);
                        try {
                            this.Tmp_BaudRate = Convert.ToInt32(DoneCommand.Description);
                        } catch (Exception) {
                        }
                        lock (this.CommandStack) this.CommandStack.Clear();
                        this.DoneOneEvent(0x63, DoneCommand);
                        this.DoneAllEvent(0x63, DoneCommand);
                        this.Stage = "CheckUserCommand";
                        return;
                    }
                    // After a failed probe, the number of probes left sets the next USB ID choice.
                    // DoConnectUSB queues two probes, so from the initial value 1 the first try
                    // uses index 1 and the second uses index 0. When none remain, DoneAllEvent(0,
                    // null) fires and the choice returns to 1. With three or more probes left,
                    // only DoneOneEvent(-99) fires.
                    if (this.CommandStack.Count == 0) {
                        this.DoneAllEvent(0, null);
                        this.For_PID_VID = 1;
                    } else if (this.CommandStack.Count == 1) {
                        this.For_PID_VID = 0;
                    } else if (this.CommandStack.Count == 2) {
                        this.For_PID_VID = 2;
                    } else {
                        this.DoneOneEvent(-99, DoneCommand);
                    }
                    this.Stage = "CheckUserCommand";
                    return;
                }
                // Reads the first fixed block and moves on to Measurement2. Three failed attempts
                // in a row mark the link down.
                case "Measurement1":
                    Thread.Sleep(this.BeforeSendWaitTime);
                    SendBuffer = this.MakeSendByte(ref Anticipatelong);
                    this.ConnectObj.SendByte(SendBuffer);
                    Thread.Sleep(this.BetweenSendAndReceiveDelay);
                    this.ConnectObj.GetReceiveWait(ref ReceiveData, this.Rs232WaitTime, Anticipatelong);
                    this.InData(ReceiveData, ref ReceiveOK, ref errcode, ref this.IsConnect);
                    if (ReceiveOK) {
                        this.Stage = "Measurement2";
                        this.ErrorTime = 0;
                        return;
                    }
                    // ErrorTime counts consecutive failures: the first two failures retry this
                    // stage and the third resets to Start.
                    this.ErrorTime++;
                    if (this.ErrorTime <= 2) {
                        this.Stage = "Measurement1";
                    } else {
                        this.IsConnect = false;
                        this.ErrorTime = 0;
                        this.Stage = "Start";
                    }
                    return;

                // After the second block, control returns to CheckUserCommand, so queued user
                // commands get a turn between polling rounds.
                case "Measurement2":
                    Thread.Sleep(this.BeforeSendWaitTime);
                    SendBuffer = this.MakeSendByte(ref Anticipatelong);
                    this.ConnectObj.SendByte(SendBuffer);
                    Thread.Sleep(this.BetweenSendAndReceiveDelay);
                    this.ConnectObj.GetReceiveWait(ref ReceiveData, this.Rs232WaitTime, Anticipatelong);
                    this.InData(ReceiveData, ref ReceiveOK, ref errcode, ref this.IsConnect);
                    if (ReceiveOK) {
                        this.Stage = "CheckUserCommand";
                        this.ErrorTime = 0;
                        return;
                    }
                    this.ErrorTime++;
                    if (this.ErrorTime <= 2) {
                        this.Stage = "Measurement2";
                    } else {
                        this.IsConnect = false;
                        this.ErrorTime = 0;
                        this.Stage = "Start";
                    }
                    return;

                // Third fixed block. A valid reply sets ReadInfornationOk, which
                // Fake_ProcessControl checks to skip this block on later rounds.
                case "Measurement3":
                    Thread.Sleep(this.BeforeSendWaitTime);
                    SendBuffer = this.MakeSendByte(ref Anticipatelong);
                    this.ConnectObj.SendByte(SendBuffer);
                    Thread.Sleep(this.BetweenSendAndReceiveDelay);
                    this.ConnectObj.GetReceiveWait(ref ReceiveData, this.Rs232WaitTime, Anticipatelong);
                    this.InData(ReceiveData, ref ReceiveOK, ref errcode, ref this.IsConnect);
                    if (ReceiveOK) {
                        this.ReadInfornationOk = true;
                        this.Stage = "CheckUserCommand";
                        this.ErrorTime = 0;
                        return;
                    }
                    this.ErrorTime++;
                    if (this.ErrorTime <= 2) {
                        this.Stage = "Measurement3";
                    } else {
                        this.IsConnect = false;
                        this.ErrorTime = 0;
                        this.Stage = "Start";
                    }
                    return;

                // Reads the head command. By the time ReceiveOK is tested, InData has already
                // copied the reply into MachineJbusMem at the offset MakeSendByte set.
                case "SendRead":
                    Thread.Sleep(this.BeforeSendWaitTime);
                    SendBuffer = this.MakeSendByte(ref Anticipatelong);
                    this.ConnectObj.SendByte(SendBuffer);
                    Thread.Sleep(this.BetweenSendAndReceiveDelay);
                    this.ConnectObj.GetReceiveWait(ref ReceiveData, this.Rs232WaitTime, Anticipatelong);
                    this.InData(ReceiveData, ref ReceiveOK, ref errcode, ref this.IsConnect);
                    if (ReceiveOK) {
                        this.ErrorTime = 0;
                        CommandClass DoneCommand = this.CommandStack[0];
                        lock (this.CommandStack) this.CommandStack.RemoveAt(0);
                        // For register 0xE1E6, the raw reply goes to AskCommand_returnData, and
                        // the first returned register (bytes 3 and 4, big-endian) is stored on
                        // Form1.
                        if (DoneCommand.Adress == 0xe1e6) {
                            this.AskCommand_returnData(0, DoneCommand, ReceiveData);
                            UPS_Ssetting_Tool.Form1.Manual_Outlet_Control_Switch_Value = ReceiveData[3] * 256 + ReceiveData[4];
                        }
                        // On ARES machines, each reply from 0xE0A2 adds its first register (high
                        // byte * 256 + low byte) to Calibration_Take_Value. When the queue
                        // empties, the total is divided by 1 and rounded, so
                        // Return_Calibration_Value receives the accumulated sum; readings 100 and
                        // 102 give 202. The counters then restart.
                        if ((DoneCommand.Adress == 0xe0a2) && (UPS_Ssetting_Tool.Form1.Machine_Type == "ARES")) {
                            int High = (Convert.ToInt16(ReceiveData[3]) * 0x10) * 0x10;
                            int Low = Convert.ToInt16(ReceiveData[4]);
                            Calibration_Take_Value += High + Low;
                            Count_Calibration++;
                            if ((this.CommandStack.Count == 0) && (Count_Calibration > 0)) {
                                double Average = Calibration_Take_Value / 1;
                                Calibration_Take_Value = (int) Math.Round(Average, 0, MidpointRounding.AwayFromZero);
                                Return_Calibration_Value = Calibration_Take_Value;
                                Calibration_Take_Value = 0;
                                Count_Calibration = 0;
                            }
                        }
                        if (this.CommandStack.Count != 0) {
                            this.DoneOneEvent(0, DoneCommand);
                        } else {
                            // On Dry_Card machines, if the last read of the queue starts at
                            // 0xE300, it is unpacked into nine big-endian register values, with
                            // value i taken from reply bytes 3 + 2i and 4 + 2i.
                            if ((DoneCommand.Adress == 0xe300) && (UPS_Ssetting_Tool.Form1.Machine_Type == "Dry_Card")) {
                                int index = 0;
                                for (int j = 0; index < Return_DryCard_Nine_Value.Length; j += 2) {
                                    Return_DryCard_Nine_Value[index] = (ReceiveData[j + 3] * 0x100) + ReceiveData[j + 4];
                                    index++;
                                }
                            }
                            this.DoneOneEvent(0, DoneCommand);
                            this.DoneAllEvent(0, DoneCommand);
                        }
                        this.Stage = "CheckUserCommand";
                        this.MyCommand = "Null";
                        return;
                    }
                    // A missing or invalid reply is retried twice. The third failure marks the
                    // link down and returns to Start, leaving the command at the head of the
                    // queue.
                    this.ErrorTime++;
                    if (this.ErrorTime <= 2) {
                        this.Stage = "SendRead";
                    } else {
                        this.IsConnect = false;
                        this.ErrorTime = 0;
                        this.Stage = "Start";
                    }
                    return;

                // Reads a key-table block. Success sets ReadedKeyTable and passes InData's errcode
                // to the events: 0 for normal data, or the device's code from an 0x83 reply.
                case "SendReadKeytable":
                    Thread.Sleep(this.BeforeSendWaitTime);
                    SendBuffer = this.MakeSendByte(ref Anticipatelong);
                    this.ConnectObj.SendByte(SendBuffer);
                    Thread.Sleep(this.BetweenSendAndReceiveDelay);
                    this.ConnectObj.GetReceiveWait(ref ReceiveData, this.Rs232WaitTime, Anticipatelong);
                    this.InData(ReceiveData, ref ReceiveOK, ref errcode, ref this.IsConnect);
                    if (ReceiveOK) {
                        this.ErrorTime = 0;
                        CommandClass DoneCommand = this.CommandStack[0];
                        lock (this.CommandStack) this.CommandStack.RemoveAt(0);
                        this.ReadedKeyTable = true;
                        if (this.CommandStack.Count == 0) {
                            this.DoneOneEvent(errcode, DoneCommand);
                            this.DoneAllEvent(errcode, DoneCommand);
                        } else {
                            this.DoneOneEvent(errcode, DoneCommand);
                        }
                        this.Stage = "CheckUserCommand";
                        this.MyCommand = "Null";
                        return;
                    }
                    this.ErrorTime++;
                    // The < 3 test allows the same three attempts as the <= 2 tests elsewhere.
                    if (this.ErrorTime < 3) {
                        this.Stage = "SendReadKeytable";
                    } else {
                        this.IsConnect = false;
                        this.ErrorTime = 0;
                        this.Stage = "Start";
                    }
                    return;

                // Write stages add ExtraWriteTime before sending and three times that amount
                // before reading. Over non-MS6 USB this means 50 + 200 ms before the send and 350
                // + 600 ms after it.
                case "SendWrite":
                    Thread.Sleep(this.BeforeSendWaitTime);
                    Thread.Sleep(this.ExtraWriteTime);
                    SendBuffer = this.MakeSendByte(ref Anticipatelong);
                    this.ConnectObj.SendByte(SendBuffer);
                    Thread.Sleep(this.BetweenSendAndReceiveDelay);
                    Thread.Sleep(this.ExtraWriteTime * 3);
                    this.ConnectObj.GetReceiveWait(ref ReceiveData, this.Rs232WaitTime, Anticipatelong);
                    this.InData(ReceiveData, ref ReceiveOK, ref errcode, ref this.IsConnect);
                    if (ReceiveOK) {
                        CommandClass DoneCommand = this.CommandStack[0];
                        // A valid frame that is not a 0x10 acknowledgement comes back with errcode
                        // -1, and the write is resent up to two more times before giving up.
                        if (errcode != 0) {
                            this.ErrorTime++;
                            if (this.ErrorTime <= 2) {
                                this.Stage = "SendWrite";
                            } else if ((SendBuffer[2].ToString() == "225") && (SendBuffer[3].ToString() == "131")) {
                                if (UPS_Ssetting_Tool.Form4.FirmWare_Version == "MS6116CR") {
                                    this.ErrorTime = 0;
                                    lock (this.CommandStack) this.CommandStack.RemoveAt(0);
                                    this.DoneOneEvent(0, DoneCommand);
                                    this.Stage = "CheckUserCommand";
                                    this.MyCommand = "Null";
                                    return;
                                }
                                lock (this.CommandStack) this.CommandStack.Clear();
                                this.DoneAllEvent(errcode, DoneCommand);
                            } else {
                                lock (this.CommandStack) this.CommandStack.Clear();
                                this.DoneAllEvent(errcode, DoneCommand);
                            }
                        } else {
                            // On acknowledgement, the command is removed and the usual per-command
                            // and end-of-queue events fire.
                            this.ErrorTime = 0;
                            lock (this.CommandStack) this.CommandStack.RemoveAt(0);
                            if (this.CommandStack.Count == 0) {
                                this.DoneOneEvent(0, DoneCommand);
                                this.DoneAllEvent(0, DoneCommand);
                            } else {
                                this.DoneOneEvent(0, DoneCommand);
                            }
                        }
                        this.Stage = "CheckUserCommand";
                        this.MyCommand = "Null";
                        return;
                    }
                    // When no valid reply arrives, writes get five attempts in total before the
                    // link is marked down.
                    this.ErrorTime++;
                    if (this.ErrorTime <= 4) {
                        this.Stage = "SendWrite";
                    } else {
                        this.IsConnect = false;
                        this.ErrorTime = 0;
                        this.Stage = "Start";
                    }
                    return;

                // Single-register write. Unlike SendWrite, a device error here is not retried: the
                // queue is cleared and the error code from byte 2 of the reply is reported.
                case "SendWriteOne":
                    Thread.Sleep(this.BeforeSendWaitTime);
                    Thread.Sleep(this.ExtraWriteTime);
                    SendBuffer = this.MakeSendByte(ref Anticipatelong);
                    this.ConnectObj.SendByte(SendBuffer);
                    Thread.Sleep(this.BetweenSendAndReceiveDelay);
                    Thread.Sleep(this.ExtraWriteTime * 3);
                    this.ConnectObj.GetReceiveWait(ref ReceiveData, this.Rs232WaitTime, Anticipatelong);
                    this.InData(ReceiveData, ref ReceiveOK, ref errcode, ref this.IsConnect);
                    if (ReceiveOK) {
                        this.ErrorTime = 0;
                        CommandClass DoneCommand = this.CommandStack[0];
                        lock (this.CommandStack) this.CommandStack.RemoveAt(0);
                        if (errcode != 0) {
                            lock (this.CommandStack) this.CommandStack.Clear();
                            this.DoneAllEvent(errcode, DoneCommand);
                        } else if (this.CommandStack.Count == 0) {
                            this.DoneOneEvent(0, DoneCommand);
                            this.DoneAllEvent(0, DoneCommand);
                            // If the command that empties the queue is described as "Reset to
                            // EEProm Default", Form1.RestIsOK is set.
                            if (DoneCommand.Description == "Reset to EEProm Default") {
                                UPS_Ssetting_Tool.Form1.RestIsOK = true;
                            }
                        } else {
                            this.DoneOneEvent(0, DoneCommand);
                        }
                        this.Stage = "CheckUserCommand";
                        return;
                    }
                    // A NoRetry command is dropped after one failed attempt and reported with code
                    // 10, and the stepper goes on to the next command.
                    if (this.CommandStack[0].NoRetry) {
                        CommandClass DoneCommand = this.CommandStack[0];
                        lock (this.CommandStack) this.CommandStack.RemoveAt(0);
                        this.DoneAllEvent(10, DoneCommand);
                        this.Stage = "CheckUserCommand";
                        return;
                    }
                    this.ErrorTime++;
                    if (this.ErrorTime <= 4) {
                        this.Stage = "SendWriteOne";
                        return;
                    }
                    // After the fifth failed attempt, the link is marked down, the whole queue is
                    // cleared, and DoneAllEvent reports code 10 together with the failing command.
                    this.IsConnect = false;
                    this.ErrorTime = 0;
                    this.Stage = "Start";
                    {
                        CommandClass DoneCommand = this.CommandStack[0];
                        lock (this.CommandStack) this.CommandStack.Clear();
                        this.DoneAllEvent(10, DoneCommand);
                    }
                    return;

                // Sleeps DelayTime milliseconds on the stepping thread, so nothing else in the
                // queue runs during the pause.
                case "WaitComplte":
                    Thread.Sleep(this.CommandStack[0].DelayTime);
                    {
                        CommandClass DoneCommand = this.CommandStack[0];
                        lock (this.CommandStack) this.CommandStack.RemoveAt(0);
                        if (this.CommandStack.Count == 0) {
                            this.DoneOneEvent(errcode, DoneCommand);
                            this.DoneAllEvent(errcode, DoneCommand);
                        } else {
                            this.DoneOneEvent(errcode, DoneCommand);
                        }
                    }
                    this.Stage = "CheckUserCommand";
                    this.MyCommand = "Null";
                    return;
            }
            // Shown for any stage not handled above.
            MessageBox.Show("ProcessControl進入不可能的stage = " + this.Stage);
        }

        /// <summary>
        /// Variant stepper with the same stages and queue handling but looser checks. Start moves
        /// straight to CheckUserCommand without connecting, the read, key-table and probe stages
        /// treat the exchange as done whatever InData reports, and failures that return to Start
        /// also call ClearVal. It sets no delays itself, so it uses whatever BeforeSendWaitTime and
        /// BetweenSendAndReceiveDelay already hold. Reads and key-table reads use fixed 20 ms and
        /// 30 ms pauses instead.
        /// </summary>
        public void Fake_ProcessControl(string Result) {
            int errcode = -1;
            byte[] ReceiveData = new byte[0];
            byte[] SendBuffer = new byte[0];
            int Anticipatelong = 0;
            // ReceiveOK starts true here, so a reply that passes DataCheck but has an unexpected
            // function code still counts as received.
            bool ReceiveOK = true;
            // The disconnect check runs only while First_Time is set, so it runs once unless
            // something sets First_Time back to true.
            if (!this.ConnectObj.GetIsConnect && !this.UserConnecting() && First_Time) {
                this.IsConnect = false;
                this.Stage = "Start";
                First_Time = false;
            }
            lock (this.CommandStack) if (this.ResetCommand) {
                if (this.ReadedKeyTable) {
                    this.CommandStack.Clear();
                } else {
                    for (int i = this.CommandStack.Count - 1; i >= 0; i--) {
                        if (!(this.CommandStack[i].Kind == CommandKind.ReadKeyTableCommand)) {
                            this.CommandStack.RemoveAt(i);
                        }
                    }
                }
                this.Stage = "Start";
                this.ResetCommand = false;
            }
            switch (this.Stage) {
                case "Start":
                    this.Stage = "CheckUserCommand";
                    this.ErrorTime = 0;
                    return;

                case "CheckUserCommand":
                    lock (this.CommandStack) if (this.CommandStack.Count != 0) {
                        this.ProcessingCommand = this.CommandStack[0];
                        if (this.CommandStack[0].Kind == CommandKind.ReadCommand) {
                            this.Stage = "SendRead";
                        } else if (this.CommandStack[0].Kind == CommandKind.Write0x10Command) {
                            this.Stage = "SendWrite";
                        } else if (this.CommandStack[0].Kind == CommandKind.Write0x06Command) {
                            this.Stage = "SendWriteOne";
                        } else if (this.CommandStack[0].Kind == CommandKind.ReadKeyTableCommand) {
                            this.Stage = "SendReadKeytable";
                        } else if (this.CommandStack[0].Kind == CommandKind.WaitCommand) {
                            this.Stage = "WaitComplte";
                        } else if (this.CommandStack[0].Kind == CommandKind.RS232Connect) {
                            this.Stage = "TestConnect";
                        } else if (this.CommandStack[0].Kind == CommandKind.USBConnect) {
                            this.Stage = "TestConnect";
                        }
                        return;
                    }
                    if (this.ReadedKeyTable) {
                        this.Stage = "Measurement1";
                        return;
                    }
                    this.Stage = "CheckUserCommand";
                    return;

                case "Measurement1":
                    Thread.Sleep(this.BeforeSendWaitTime);
                    SendBuffer = this.MakeSendByte(ref Anticipatelong);
                    this.ConnectObj.SendByte(SendBuffer);
                    Thread.Sleep(this.BetweenSendAndReceiveDelay);
                    this.ConnectObj.GetReceiveWait(ref ReceiveData, this.Rs232WaitTime, Anticipatelong);
                    this.InData(ReceiveData, ref ReceiveOK, ref errcode, ref this.IsConnect);
                    if (ReceiveOK) {
                        this.Stage = "Measurement2";
                        this.ErrorTime = 0;
                        return;
                    }
                    this.ErrorTime++;
                    if (this.ErrorTime <= 2) {
                        this.Stage = "Measurement1";
                    } else {
                        this.IsConnect = false;
                        this.ErrorTime = 0;
                        this.Stage = "Start";
                        // ClearVal also clears ReadInfornationOk, so the next round reads
                        // Measurement3 again.
                        ClearVal();
                    }
                    return;

                case "Measurement2":
                    Thread.Sleep(this.BeforeSendWaitTime);
                    SendBuffer = this.MakeSendByte(ref Anticipatelong);
                    this.ConnectObj.SendByte(SendBuffer);
                    Thread.Sleep(this.BetweenSendAndReceiveDelay);
                    this.ConnectObj.GetReceiveWait(ref ReceiveData, this.Rs232WaitTime, Anticipatelong);
                    this.InData(ReceiveData, ref ReceiveOK, ref errcode, ref this.IsConnect);
                    // Measurement3 is read only until it succeeds once; after that,
                    // ReadInfornationOk sends each round straight back to CheckUserCommand.
                    if (ReceiveOK) {
                        if (this.ReadInfornationOk) {
                            this.Stage = "CheckUserCommand";
                        } else {
                            this.Stage = "Measurement3";
                        }
                        this.ErrorTime = 0;
                        return;
                    }
                    this.ErrorTime++;
                    if (this.ErrorTime <= 2) {
                        this.Stage = "Measurement2";
                    } else {
                        this.IsConnect = false;
                        this.ErrorTime = 0;
                        this.Stage = "Start";
                        ClearVal();
                    }
                    return;

                case "Measurement3":
                    Thread.Sleep(this.BeforeSendWaitTime);
                    SendBuffer = this.MakeSendByte(ref Anticipatelong);
                    this.ConnectObj.SendByte(SendBuffer);
                    Thread.Sleep(this.BetweenSendAndReceiveDelay);
                    this.ConnectObj.GetReceiveWait(ref ReceiveData, this.Rs232WaitTime, Anticipatelong);
                    this.InData(ReceiveData, ref ReceiveOK, ref errcode, ref this.IsConnect);
                    if (ReceiveOK) {
                        this.ReadInfornationOk = true;
                        this.Stage = "CheckUserCommand";
                        this.ErrorTime = 0;
                        return;
                    }
                    this.ErrorTime++;
                    if (this.ErrorTime <= 2) {
                        this.Stage = "Measurement3";
                    } else {
                        this.IsConnect = false;
                        this.ErrorTime = 0;
                        this.Stage = "Start";
                        ClearVal();
                    }
                    return;

                case "SendRead":
                    // Fixed 20 ms and 30 ms pauses replace the configured delays for reads.
                    Thread.Sleep(20);
                    SendBuffer = this.MakeSendByte(ref Anticipatelong);
                    this.ConnectObj.SendByte(SendBuffer);
                    Thread.Sleep(30);
                    this.ConnectObj.GetReceiveWait(ref ReceiveData, this.Rs232WaitTime, Anticipatelong);
                    this.InData(ReceiveData, ref ReceiveOK, ref errcode, ref this.IsConnect);
                    // InData still parses the reply into memory, but the command is marked done
                    // whatever InData decided.
                    ReceiveOK = true;
                    if (ReceiveOK) {
                        this.ErrorTime = 0;
                        CommandClass DoneCommand = this.CommandStack[0];
                        lock (this.CommandStack) this.CommandStack.RemoveAt(0);
                        if (this.CommandStack.Count == 0) {
                            this.DoneOneEvent(0, DoneCommand);
                            this.DoneAllEvent(0, DoneCommand);
                        } else {
                            this.DoneOneEvent(0, DoneCommand);
                        }
                        this.Stage = "CheckUserCommand";
                        this.MyCommand = "Null";
                        return;
                    }
                    this.ErrorTime++;
                    if (this.ErrorTime <= 2) {
                        this.Stage = "SendRead";
                    } else {
                        this.IsConnect = false;
                        this.ErrorTime = 0;
                        this.Stage = "Start";
                        ClearVal();
                    }
                    return;

                case "SendReadKeytable":
                    Thread.Sleep(20);
                    SendBuffer = this.MakeSendByte(ref Anticipatelong);
                    this.ConnectObj.SendByte(SendBuffer);
                    Thread.Sleep(30);
                    this.ConnectObj.GetReceiveWait(ref ReceiveData, this.Rs232WaitTime, Anticipatelong);
                    this.InData(ReceiveData, ref ReceiveOK, ref errcode, ref this.IsConnect);
                    // Key-table reads are likewise forced to succeed with errcode 0, which sets
                    // ReadedKeyTable and starts measurement polling.
                    ReceiveOK = true;
                    errcode = 0;
                    if (ReceiveOK) {
                        this.ErrorTime = 0;
                        CommandClass DoneCommand = this.CommandStack[0];
                        lock (this.CommandStack) this.CommandStack.RemoveAt(0);
                        this.ReadedKeyTable = true;
                        if (this.CommandStack.Count == 0) {
                            this.DoneOneEvent(errcode, DoneCommand);
                            this.DoneAllEvent(errcode, DoneCommand);
                        } else {
                            this.DoneOneEvent(errcode, DoneCommand);
                        }
                        this.Stage = "CheckUserCommand";
                        this.MyCommand = "Null";
                        return;
                    }
                    this.ErrorTime++;
                    if (this.ErrorTime < 3) {
                        this.Stage = "SendReadKeytable";
                    } else {
                        this.IsConnect = false;
                        this.ErrorTime = 0;
                        this.Stage = "Start";
                        ClearVal();
                    }
                    return;

                // Same as the write stage in ProcessControl, but without ExtraWriteTime and
                // without the exception for register 0xE183.
                case "SendWrite":
                    Thread.Sleep(this.BeforeSendWaitTime);
                    SendBuffer = this.MakeSendByte(ref Anticipatelong);
                    this.ConnectObj.SendByte(SendBuffer);
                    Thread.Sleep(this.BetweenSendAndReceiveDelay);
                    this.ConnectObj.GetReceiveWait(ref ReceiveData, this.Rs232WaitTime, Anticipatelong);
                    this.InData(ReceiveData, ref ReceiveOK, ref errcode, ref this.IsConnect);
                    if (ReceiveOK) {
                        CommandClass DoneCommand = this.CommandStack[0];
                        if (errcode != 0) {
                            this.ErrorTime++;
                            if (this.ErrorTime <= 2) {
                                this.Stage = "SendWrite";
                            } else {
                                lock (this.CommandStack) this.CommandStack.Clear();
                                this.DoneAllEvent(errcode, DoneCommand);
                            }
                        } else {
                            this.ErrorTime = 0;
                            lock (this.CommandStack) this.CommandStack.RemoveAt(0);
                            if (this.CommandStack.Count == 0) {
                                this.DoneOneEvent(0, DoneCommand);
                                this.DoneAllEvent(0, DoneCommand);
                            } else {
                                this.DoneOneEvent(0, DoneCommand);
                            }
                        }
                        this.Stage = "CheckUserCommand";
                        this.MyCommand = "Null";
                        return;
                    }
                    this.ErrorTime++;
                    if (this.ErrorTime <= 4) {
                        this.Stage = "SendWrite";
                        return;
                    }
                    this.IsConnect = false;
                    this.ErrorTime = 0;
                    this.Stage = "Start";
                    ClearVal();
                    return;

                case "SendWriteOne":
                    Thread.Sleep(this.BeforeSendWaitTime);
                    SendBuffer = this.MakeSendByte(ref Anticipatelong);
                    this.ConnectObj.SendByte(SendBuffer);
                    Thread.Sleep(this.BetweenSendAndReceiveDelay);
                    this.ConnectObj.GetReceiveWait(ref ReceiveData, this.Rs232WaitTime, Anticipatelong);
                    this.InData(ReceiveData, ref ReceiveOK, ref errcode, ref this.IsConnect);
                    if (ReceiveOK) {
                        this.ErrorTime = 0;
                        CommandClass DoneCommand = this.CommandStack[0];
                        lock (this.CommandStack) this.CommandStack.RemoveAt(0);
                        if (errcode != 0) {
                            lock (this.CommandStack) this.CommandStack.Clear();
                            this.DoneAllEvent(errcode, DoneCommand);
                        } else if (this.CommandStack.Count == 0) {
                            this.DoneOneEvent(0, DoneCommand);
                            this.DoneAllEvent(0, DoneCommand);
                        } else {
                            this.DoneOneEvent(0, DoneCommand);
                        }
                        this.Stage = "CheckUserCommand";
                        return;
                    }
                    if (this.CommandStack[0].NoRetry) {
                        CommandClass DoneCommand = this.CommandStack[0];
                        lock (this.CommandStack) this.CommandStack.RemoveAt(0);
                        this.DoneAllEvent(10, DoneCommand);
                        this.Stage = "CheckUserCommand";
                        return;
                    }
                    this.ErrorTime++;
                    if (this.ErrorTime <= 4) {
                        this.Stage = "SendWriteOne";
                        return;
                    }
                    this.IsConnect = false;
                    this.ErrorTime = 0;
                    this.Stage = "Start";
                    ClearVal();
                    {
                        CommandClass DoneCommand = this.CommandStack[0];
                        lock (this.CommandStack) this.CommandStack.Clear();
                        this.DoneAllEvent(10, DoneCommand);
                    }
                    return;

                case "WaitComplte":
                    Thread.Sleep(this.CommandStack[0].DelayTime);
                    {
                        CommandClass DoneCommand = this.CommandStack[0];
                        lock (this.CommandStack) this.CommandStack.RemoveAt(0);
                        if (this.CommandStack.Count == 0) {
                            this.DoneOneEvent(errcode, DoneCommand);
                            this.DoneAllEvent(errcode, DoneCommand);
                        } else {
                            this.DoneOneEvent(errcode, DoneCommand);
                        }
                    }
                    this.Stage = "CheckUserCommand";
                    this.MyCommand = "Null";
                    return;

                // Probe that never calls Connect and makes no USB ID choice. It always opens the
                // same USB ID string or the serial setting, sends the probe, and reports success
                // with 0x63 regardless of the reply. Tmp_BaudRate is not updated.
                case "TestConnect":
                {
                    CommandClass DoneCommand = this.CommandStack[0];
                    lock (this.CommandStack) this.CommandStack.RemoveAt(0);
                    this.ConnectObj.DisConnect();
                    if (this.ConnectSetting.Equals("USB")) {
                        this.USB.SetDevice("0x0000,0xFFFF");
                        this.ConnectObj = this.USB;
                    } else {
                        this.RS232Obj.SetDevice(this.ConnectSetting + "," + DoneCommand.Description);
                        this.ConnectObj = this.RS232Obj;
                    }
                    Thread.Sleep(100);
                    SendBuffer = this.MakeSendByte(ref Anticipatelong);
                    this.ConnectObj.SendByte(SendBuffer);
                    Thread.Sleep(this.BetweenSendAndReceiveDelay);
                    this.ConnectObj.GetReceiveWait(ref ReceiveData, this.Rs232WaitTime, Anticipatelong);
                    this.InData(ReceiveData, ref ReceiveOK, ref errcode, ref this.IsConnect);
                    ReceiveOK = true;
                    if (ReceiveOK) {
                        lock (this.CommandStack) this.CommandStack.Clear();
                        this.DoneOneEvent(0x63, DoneCommand);
                        this.DoneAllEvent(0x63, DoneCommand);
                        this.Stage = "CheckUserCommand";
                        return;
                    }
                    if (this.CommandStack.Count == 0) {
                        this.DoneAllEvent(-99, DoneCommand);
                    } else {
                        this.DoneOneEvent(-99, DoneCommand);
                    }
                    this.Stage = "CheckUserCommand";
                    return;
                }
            }
            MessageBox.Show("ProcessControl進入不可能的stage = " + this.Stage);
        }

        /// <summary>
        /// Clears the Measurement3 flag and calls Jbus_SetString on the 60 bytes at offset 580, the
        /// block Measurement3 fills (30 registers * 2).
        /// </summary>
        public void ClearVal() {
            this.ReadInfornationOk = false;
            Privinix.JbusTool.Jbus_SetString(MachineJbusMem, 580, "", 60);
        }

        /// <summary>
        /// Replaces the queue with five serial probes at 2400, 4800, 9600, 19200 and 38400 baud,
        /// which the TestConnect stage tries in that order until one gets a valid reply. Holding
        /// the lock across ClearForConnect and all the adds keeps CheckUserCommand, which takes the
        /// same lock, from seeing a partial set.
        /// </summary>
        public void DoConnectRS232() {
            lock (this.CommandStack) {
            this.ClearForConnect();
            CommandClass inCommand = new CommandClass {
                Kind = CommandKind.RS232Connect,
                Description = "2400"
            };
            this.AddCommand(inCommand);
            inCommand = new CommandClass {
                Kind = CommandKind.RS232Connect,
                Description = "4800"
            };
            this.AddCommand(inCommand);
            inCommand = new CommandClass {
                Kind = CommandKind.RS232Connect,
                Description = "9600"
            };
            this.AddCommand(inCommand);
            inCommand = new CommandClass {
                Kind = CommandKind.RS232Connect,
                Description = "19200"
            };
            this.AddCommand(inCommand);
            inCommand = new CommandClass {
                Kind = CommandKind.RS232Connect,
                Description = "38400"
            };
            this.AddCommand(inCommand);
            }
        }

        /// <summary>
        /// Queues the same probe object twice. The two TestConnect attempts differ only through
        /// For_PID_VID, which the first failure changes.
        /// </summary>
        public void DoConnectUSB() {
            lock (this.CommandStack) {
            this.ClearForConnect();
            CommandClass inCommand = new CommandClass { Kind = CommandKind.USBConnect };
            this.AddCommand(inCommand);
            this.AddCommand(inCommand);
            }
        }

        /// <summary>
        /// Returns a new 19-element array whose elements are all null; nothing is read from memory.
        /// </summary>
        public string[] GetData() {
            string[] strArray = new string[0x13];
            return strArray;
        }

        /// <summary>
        /// Judges a reply for the current Stage and reports through its ref parameters. ReceiveOK
        /// says a usable frame arrived. DataResult is 0 for success, a device code, or -1.
        /// IsConnect is only ever set to true here. If a frame passes DataCheck but has a function
        /// code the read branch does not expect, ReceiveOK and DataResult keep the values the
        /// caller passed in.
        /// </summary>
        public void InData(byte[] ReceiveData, ref bool ReceiveOK, ref int DataResult, ref bool IsConnect) {
            if (this.Stage == "Measurement1" || this.Stage == "Measurement2" ||
                this.Stage == "Measurement3" || this.Stage == "SendRead" ||
                this.Stage == "SendReadKeytable" || this.Stage == "TestConnect") {
                if (Privinix.JbusTool.DataCheck(ReceiveData)) {
                    if (ReceiveData[1] == 3) {
                        // Hands WriteMemory the reply, the start index 3, the byte count from
                        // ReceiveData[2] and the target offset Adress that MakeSendByte stored.
                        Privinix.JbusTool.WriteMemory(ReceiveData, 3, ReceiveData[2], ref this.MachineJbusMem, this.Adress);
                        ReceiveOK = true;
                        IsConnect = true;
                        DataResult = 0;
                    } else if (ReceiveData[1] == 0x83) {
                        DataResult = ReceiveData[2];
                        ReceiveOK = true;
                        IsConnect = true;
                    }
                } else {
                    ReceiveOK = false;
                    DataResult = -1;
                }
            } else if (this.Stage == "SendWrite") {
                if (Privinix.JbusTool.DataCheck(ReceiveData)) {
                    ReceiveOK = true;
                    IsConnect = true;
                    // Any valid frame counts as a received reply, but only a 0x10 acknowledgement
                    // gives DataResult 0; 0x90 and any other code give -1.
                    if (ReceiveData[1] == 0x10) {
                        DataResult = 0;
                    } else if (ReceiveData[1] == 0x90) {
                        DataResult = -1;
                    } else {
                        DataResult = -1;
                    }
                } else {
                    ReceiveOK = false;
                    DataResult = -1;
                }
            } else if (this.Stage == "SendWriteOne") {
                if (Privinix.JbusTool.DataCheck(ReceiveData)) {
                    ReceiveOK = true;
                    IsConnect = true;
                    // For 0x86 and 0x83 replies, byte 2 of the reply is passed on as DataResult.
                    if (ReceiveData[1] == 6) {
                        DataResult = 0;
                    } else if (ReceiveData[1] == 0x86) {
                        DataResult = ReceiveData[2];
                    } else if (ReceiveData[1] == 0x83) {
                        DataResult = ReceiveData[2];
                    } else {
                        DataResult = -1;
                    }
                } else {
                    ReceiveOK = false;
                    DataResult = -1;
                }
            } else {
                MessageBox.Show("InData進入不可能的Stage中STage為" + this.Stage);
            }
        }

        /// <summary>
        /// Formats bytes as lowercase hex separated by spaces, so { 0x0A, 0xFF } gives "0a ff".
        /// </summary>
        public static string ByteArrayToHexStrNew(byte[] vabytData) {
            return BitConverter.ToString(vabytData).Replace("-", " ").ToLower();
        }

        private void JbusMenToVal() {
        }

        /// <summary>
        /// Only sets a flag. The queue is trimmed at the start of the next ProcessControl call,
        /// under the list lock.
        /// </summary>
        public void Reset() {
            this.ResetCommand = true;
        }

        public void ClearCommand() {
            this.CommandStack.Clear();
        }

        // 工作執行緒正在送出的命令 (CheckUserCommand 已選出) 留給它處理完, 其餘清掉; 未處理的 Reset 一併取消
        private void ClearForConnect() {
            bool Sending = this.Stage.StartsWith("Send") || this.Stage == "WaitComplte";
            // Both connect methods hold the CommandStack lock while calling this. The kept command
            // stays at index 0, ahead of the probes they add next.
            this.CommandStack.RemoveAll(c => !Sending || c != this.ProcessingCommand);
            this.ResetCommand = false;
        }

        /// <summary>
        /// True when the head of the queue is a serial or USB probe. ProcessControl uses this so
        /// that a dropped link is not treated as a failure while a probe is waiting.
        /// </summary>
        private bool UserConnecting() {
            lock (this.CommandStack) if (this.CommandStack.Count > 0) {
                return (this.CommandStack[0].Kind == CommandKind.RS232Connect) || (this.CommandStack[0].Kind == CommandKind.USBConnect);
            }
            return false;
        }

        /// <summary>
        /// Appends one line to Log.txt in the application's startup folder, creating the file first
        /// if it does not exist.
        /// </summary>
        private void WriteLog(string LogString) {
            string path = Application.StartupPath + @"\Log.txt";
            if (!File.Exists(path)) {
                File.Create(path).Dispose();
                using (TextWriter writer = new StreamWriter(path)) {
                    writer.WriteLine(LogString);
                    writer.Close();
                }
            } else {
                using (TextWriter writer = new StreamWriter(path, true)) {
                    writer.WriteLine(LogString);
                    writer.Close();
                }
            }
        }

        protected bool IsConnect = false;
        protected string Stage = "Start";
        protected string MyCommand = "Start";
        /// <summary>
        /// Image of the device registers, two bytes per register, with register 0xE000 at offset 0.
        /// Reads land here and plain multi-register writes send from here; 0x370E bytes hold 7047
        /// registers.
        /// </summary>
        public byte[] MachineJbusMem = new byte[0x370e];
        /// <summary>
        /// Parallel image with the same layout. It is the data source for single-register writes
        /// and for multi-register writes flagged UseInterfaceMem.
        /// </summary>
        public byte[] InterFaceJbusMem = new byte[0x370e];
        /// <summary>
        /// Byte offset that MakeSendByte sets and InData reads for the same exchange.
        /// </summary>
        private int Adress = 0;
        /// <summary>
        /// First-in, first-out list of pending commands. The stages always act on index 0, and the
        /// list is also the lock object for queue changes.
        /// </summary>
        private List<CommandClass> CommandStack = new List<CommandClass>();
        public int Workschedule = 0;
        /// <summary>
        /// Queue length after the last AddCommand, used as the base of the progress percentage.
        /// </summary>
        public float WorkMax = 0f;
        public int BeforeSendWaitTime = 50;
        /// <summary>
        /// 0x7D0 (2000) is passed to GetReceiveWait as the wait argument for every exchange, serial
        /// or USB.
        /// </summary>
        private int Rs232WaitTime = 0x7d0;
        public int BetweenSendAndReceiveDelay = 350;
        public int ExtraWriteTime = 0;
        /// <summary>
        /// Set once a key-table read succeeds. It gates measurement polling and changes what Reset
        /// clears.
        /// </summary>
        public bool ReadedKeyTable = false;
        protected bool ResetCommand = false;
        /// <summary>
        /// The active link. TestConnect replaces it with RS232Obj or USB depending on
        /// ConnectSetting.
        /// </summary>
        public LanbeRix.ModelClass ConnectObj = new LanbeRix.RS232();
        /// <summary>
        /// "USB" selects the USB link; any other value becomes the first part of the serial device
        /// string.
        /// </summary>
        public string ConnectSetting = "";
        /// <summary>
        /// Baud rate used only to pick the serial delays. It starts from Form4.tmpBaud and is
        /// replaced after a successful serial probe.
        /// </summary>
        private int Tmp_BaudRate = Convert.ToInt32(UPS_Ssetting_Tool.Form4.tmpBaud);
        private LanbeRix.RS232 RS232Obj = new LanbeRix.RS232();
        private LanbeRix.ARESUSB USB = new LanbeRix.ARESUSB();
        public event DoneDelegate DoneOneEvent;
        public event DoneDelegate DoneAllEvent;
        public event AskData_Delegate AskCommand_returnData;
        /// <summary>
        /// Count of consecutive failures in the current stage. It is reset to 0 on success and when
        /// a failure sends the stepper back to Start.
        /// </summary>
        private int ErrorTime = 0;
        public bool ReadInfornationOk = false;
        public int Calibration_Take_Value = 0;
        /// <summary>
        /// Starts at 1 but is cleared to 0 after the first completed calibration total; it only
        /// gates the end-of-queue step.
        /// </summary>
        public int Count_Calibration = 1;
        /// <summary>
        /// Static, so these results are shared by every instance.
        /// </summary>
        public static int Return_Calibration_Value = 0;
        public static int[] Return_DryCard_Nine_Value = new int[9];
        /// <summary>
        /// Index of the USB ID string for the next TestConnect: 1 at first, then 0, and 2 when two
        /// probes remain after a failure.
        /// </summary>
        public int For_PID_VID = 1;

        private int countA = 0;
        /// <summary>
        /// Head command chosen by the last CheckUserCommand; ClearForConnect compares queued
        /// entries against it.
        /// </summary>
        private CommandClass ProcessingCommand = null;

        /// <summary>
        /// Gates the one-time disconnect check in Fake_ProcessControl.
        /// </summary>
        public bool First_Time = true;
    }
}
