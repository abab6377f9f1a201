/*
 * Offers the same connect, send and receive calls as the USB classes, but over a TCP socket.
 * SetDevice only stores the endpoint taken from an "address,port" string. Connect replaces the
 * socket with a new non-blocking one and starts the connection; the send and receive methods then
 * work on that socket. Reading never blocks on the socket: it takes only what Available reports,
 * optionally after polling. ConState and SetState are cleared whenever the socket is closed.
 */
using System;
using System.IO.IsolatedStorage;
using System.Windows.Forms;

using Microsoft.VisualBasic;

using System.Threading;

using System.IO;
using System.Xml.Serialization;
using System.Net;
using System.Net.Sockets;
using SolarObj;


namespace LanbeRix
{
    class RJ45 : ModelClass
    {

        private IPAddress IPAddr;
        private IPEndPoint ConIPEndPoint;
        /// <summary>
        /// Created up front so that DisConnect, which SetDevice calls before any Connect, has a
        /// socket to close.
        /// </summary>
        private Socket SocketObj = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        private Boolean ConState = false;
        private Boolean SetState = false;

        public RJ45()
        {
        }
        public RJ45(string InData)
        {
            SetDevice(InData);
        }

        public override void SetDevice(String InData)
        {
            // The first part must be a literal IP address for IPAddress.Parse and the second a
            // decimal port. Bad text throws out of this method, which has no catch.
            string[] tmpstr = InData.Split(new char[] { ',' });
            DisConnect();

            IPAddr = System.Net.IPAddress.Parse(tmpstr[0]);
            ConIPEndPoint = new IPEndPoint(IPAddr, Convert.ToInt32(tmpstr[1]));
        }

        public override Boolean Connect()
        {      
            try
            {
                DisConnect();
                // A closed socket cannot reconnect, so each attempt builds a new one.
                SocketObj = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                SocketObj.Blocking = false;

                SocketObj.BeginConnect(ConIPEndPoint, new AsyncCallback(ConnectCallBack), SocketObj);
                // The connection gets 200 ms. If it has not completed when Connected is read,
                // Connect returns false even though the attempt may finish later.
                Thread.Sleep(200);
                ConState = SocketObj.Connected;
                return ConState;
            }
            catch
            {
                return false;
            }
        }
        private void ConnectCallBack(IAsyncResult ar)
        {
        }

        public override Boolean DisConnect()
        {
            try
            {
                ConState = false;
                SetState = false;
                SocketObj.Close();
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
                // A failed or timed-out send marks the link as down, which GetIsConnect then
                // reports.
                SocketObj.SendTimeout = 150;
                return SocketObj.Send(InData, InData.Length, SocketFlags.None);
            }
            catch
            {
                ConState = false;
                return 0;
            }
        }

        public override int GetReceive(ref byte[] InData)
        {
            Array.Resize(ref InData, 0);

            try
            {
                // Takes only bytes already buffered. With none, InData stays empty and 0 is
                // returned without waiting.
                int iLength = SocketObj.Available;

                if (iLength > 0)
                {

                    Array.Resize(ref InData, iLength);
                    Array.Clear(InData, 0, InData.Length);
                    SocketObj.Receive(InData, iLength, SocketFlags.None);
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
            uint StartTime = GetTickCount();
            int iLength = 0;

            try
            {

                // Polls every 10 ms until at least InAnticipatelong bytes are buffered or
                // InWaitTime ms pass, then reads all that is available, which may be fewer or more
                // than expected. Example: anticipating 20 with 12 arrived returns 12 after the
                // wait. With none, it returns 0 and leaves InData as passed in.
                while (true)
                {
                    if (SocketObj.Available >= InAnticipatelong) break;
                    if (GetTickCount() - StartTime > InWaitTime) break;
                    System.Threading.Thread.Sleep(10);
                }

                iLength = SocketObj.Available;

                if (iLength > 0)
                {

                    Array.Resize(ref InData, iLength);
                    Array.Clear(InData, 0, InData.Length);
                    SocketObj.Receive(InData, iLength, SocketFlags.None);

                }
                return iLength;
            }
            catch
            {
                InData = new Byte[0];
                return 0;
            }
        }

        public override byte[] GetMakeLinkSetByte()
        {
            Byte[] tmpbyte = new Byte[6];
            tmpbyte[0] = 0x00;
            tmpbyte[1] = 0x06;
            tmpbyte[2] = 0x17;
            tmpbyte[3] = 0x00;
            tmpbyte[4] = 0x00;
            tmpbyte[5] = 0x03;
            return tmpbyte;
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
                return "RJ45";
            }
        }

    }
}
