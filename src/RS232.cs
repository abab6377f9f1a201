/*
 * Wraps one SerialPort behind the ModelClass connection interface. SetDevice sets name and baud
 * rate from a comma-separated string. Connect opens the port. SendByte, GetReceive and
 * GetReceiveWait move raw bytes. These methods and DisConnect catch exceptions and report failure
 * through their return value; SetDevice does not. ConState records whether the port is taken to be
 * open, and is cleared by DisConnect or a failed write.
 */
using System;
using System.IO.Ports;

namespace LanbeRix
{
    /// <summary>
    /// 序列埠連線, SetDevice("COM1,2400")
    /// </summary>
    class RS232 : ModelClass
    {
        /// <summary>
        /// One SerialPort instance is reused across every SetDevice and Connect call.
        /// </summary>
        private SerialPort PortObj = new SerialPort();
        private Boolean ConState = false;
        private Boolean SetState = false;

        public override void SetDevice(String InData)
        {
            string[] tmpstr = InData.Split(new char[] { ',' });
            // The port is closed first because SerialPort rejects a PortName change while open.
            // "COM1,2400" gives PortName COM1 and BaudRate 2400. A string without a comma throws
            // IndexOutOfRangeException, and a non-numeric rate throws FormatException.
            DisConnect();

            PortObj.PortName = tmpstr[0];
            PortObj.BaudRate = Convert.ToInt32(tmpstr[1]);
        }

        public override Boolean Connect()
        {
            try
            {
                // Closing first makes a repeated Connect reopen rather than fail on an open port.
                // If Open throws on a missing or busy port, ConState stays false from DisConnect.
                DisConnect();
                PortObj.Open();
                ConState = true;
                return ConState;
            }
            catch
            {
                return false;
            }
        }

        public override Boolean DisConnect()
        {
            try
            {
                // Flags are cleared before Close, so they are false even if Close throws.
                ConState = false;
                SetState = false;
                PortObj.Close();
                return true;
            }
            catch
            {
                return false;
            }
        }

        public override int SendByte(byte[] InData)
        {
            try
            {
                // SlowPort writes one byte at a time with a pause of about 1 ms between bytes.
                if (SlowPort)
                {
                    for (int i = 0; i < InData.Length; i++)
                    {
                        PortObj.Write(InData, i, 1);
                        System.Threading.Thread.Sleep(1);
                    }
                }
                else
                    PortObj.Write(InData, 0, InData.Length);
                return InData.Length;
            }
            catch
            {
                // Any write failure returns 0, even if some bytes already went out in slow mode,
                // and marks the connection as lost.
                ConState = false;
                return 0;
            }
        }

        public override int GetReceive(ref byte[] InData)
        {
            // InData starts empty, so the caller sees a zero-length array when nothing is
            // buffered.
            Array.Resize(ref InData, 0);

            try
            {
                int iLength = PortObj.BytesToRead;

                if (iLength > 0)
                {
                    Array.Resize(ref InData, iLength);
                    PortObj.Read(InData, 0, iLength);
                }

                return iLength;
            }
            catch
            {
                InData = new Byte[0];
                return 0;
            }
        }

        public override int GetReceiveWait(ref byte[] InData, int InWaitTime, int InAnticipatelong)
        {
            // Polls every 10 ms until InAnticipatelong bytes are buffered or more than InWaitTime
            // ms pass, then returns whatever is there. For example, with 8 bytes expected and a
            // 500 ms limit, 5 bytes that arrive in time come back after about 500 ms as a 5-byte
            // array.
            uint StartTime = GetTickCount();

            try
            {
                while (true)
                {
                    if (PortObj.BytesToRead >= InAnticipatelong) break;
                    // The difference is taken in uint arithmetic, so it stays right if the tick
                    // count wraps between the two reads.
                    if (GetTickCount() - StartTime > InWaitTime) break;
                    System.Threading.Thread.Sleep(10);
                }
            }
            catch
            {
                InData = new Byte[0];
                return 0;
            }
            return GetReceive(ref InData);
        }

        public override byte[] GetMakeLinkSetByte()
        {
            // Returns an empty array, so callers have no link setup bytes to send for this
            // connection type.
            return new Byte[0];
        }

        public override Boolean IsSetting
        {
            get
            {
                return SetState;
            }
            set
            {
                SetState = value;
            }
        }

        public override Boolean GetIsConnect
        {
            get
            {
                return ConState;
            }
        }

        public override String GetConnectType
        {
            get
            {
                return "RS232";
            }
        }
    }
}
