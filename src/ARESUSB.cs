/*
 * Talks to a HID device through feature reports with report ID 6, on top of the USB base class,
 * which finds and opens the device. Connect reuses that discovery but forces the feature report
 * length to 262 bytes, so every later read requests 262 bytes through HidD_GetFeature. GetReceive
 * and GetReceiveWait trim the raw report to a packet chosen by the code in byte 2. For the
 * measurement codes the packet size comes from byte 3; for the other two code pairs it is a fixed
 * 8 bytes. GetReceiveDataUSB keeps the first 39 bytes instead.
 */
using System;
using System.IO.IsolatedStorage;
using System.Windows.Forms;

using Microsoft.VisualBasic;


using System.Xml.Serialization;
using System.Net.Sockets;
using SolarObj;


using Microsoft.Win32.SafeHandles;

namespace LanbeRix
{
    class ARESUSB : USB
    {
        public ARESUSB()
        {
            // Goes into byte 0 of every feature report that this class and its base send or
            // request.
            FeatureReportID = 6;
        }

        public ARESUSB(string InData)
        {
            FeatureReportID = 6;
            SetDevice(InData);
        }

        public override Boolean Connect()
        {
            try
            {
                DisConnect();
                if (GetUSBDevice() == true)
                {

                    IntPtr lpData = IntPtr.Zero;
                    HidApiDeclarations.HidD_GetPreparsedData(DeviceHandle, ref lpData);
                    HidApiDeclarations.HidP_GetCaps(lpData, ref Capabilities);
                    HidApiDeclarations.HidD_FreePreparsedData(lpData);

                    // Replaces the length returned by HidP_GetCaps, so both buffers and every
                    // later HidD_GetFeature and HidD_SetFeature call use 262 bytes. A count byte
                    // of 255 needs 260 bytes copied from index 1, which still ends inside the
                    // report.
                    Capabilities.FeatureReportByteLength = 262;

                    OutFeatureReportBuffer = new Byte[Capabilities.FeatureReportByteLength];
                    InFeatureReportBuffer = new Byte[Capabilities.FeatureReportByteLength];

                    ConState = true;

                    return ConState;
                }
                return false;


            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Makes one feature-report read with no retry. The wait time is not used. InData is filled
        /// only when some byte after the report ID is nonzero and byte 2 holds a known code.
        /// </summary>
        public override int GetReceiveWait(ref byte[] InData, int InWaitTime, int InAnticipatelong)
        {
            uint StartTime = GetTickCount();

            Boolean Success = false;
            Boolean GetData = false;
            int iLength = 0;

            Array.Resize(ref InData, 0);
            byte[] mData = new byte[Capabilities.FeatureReportByteLength];
            try
            {
                // Before Connect the report length is 0, so writing here throws and the catch
                // returns 0 with an empty InData.
                mData[0] = FeatureReportID;
                Success = HidApiDeclarations.HidD_GetFeature(DeviceHandle, ref mData[0], Capabilities.FeatureReportByteLength);

                if (Success == true)
                {

                    // A report that is all zero after the ID byte counts as no data, and InData
                    // stays empty.
                    for (int i = 1; i < mData.Length; i++)
                    {
                        if (mData[i] != 0x00)
                        {
                            GetData = true;
                            break;
                        }
                    }
                }

                if (GetData == true)
                {

                    if (mData[2] == 0x03 || mData[2] == 0x83) //측정 Data에 대한 응답
                    {
                        if (mData[3] > 0)
                        {
                            // Example: byte 3 = 10 gives a 15-byte packet copied from mData[1] to
                            // mData[15], so InData[1] is the code and InData[2] the count. A count
                            // of 0 leaves InData empty.
                            Array.Resize(ref InData, mData[3] + 5);
                            System.Array.Copy(mData, 1, InData, 0, mData[3] + 5);
                        }
                    }
                    else if (mData[2] == 0x06 || mData[2] == 0x86) //출력에 대한 응답
                    {
                        Array.Resize(ref InData, 8);
                        System.Array.Copy(mData, 1, InData, 0, 8);
                    }
                    else if (mData[2] == 0x10 || mData[2] == 0x90) //출력에 대한 응답
                    {
                        Array.Resize(ref InData, 8);
                        System.Array.Copy(mData, 1, InData, 0, 8);
                    }
                }
                else iLength = 0;


                return iLength;
            }
            catch
            {
                InData = new Byte[0];
                return 0;
            }
        }

        /// <summary>
        /// Reads one feature report and copies mData[1] to mData[39] without checking any code
        /// byte. Returns 39 when some byte after the ID is nonzero; otherwise returns 0, with
        /// InData already resized to 39.
        /// </summary>
        public int GetReceiveDataUSB(ref byte[] InData, int InWaitTime, int InAnticipatelong)
        {
            uint StartTime = GetTickCount();
            Boolean Success = false;
            Boolean GetData = false;
            Array.Resize(ref InData, 39);

            byte[] mData = new byte[Capabilities.FeatureReportByteLength];

            try
            {
                mData[0] = FeatureReportID;
                Success = HidApiDeclarations.HidD_GetFeature(DeviceHandle, ref mData[0], Capabilities.FeatureReportByteLength);

                if (Success == true)
                {
                    for (int i = 1; i < mData.Length; i++)
                    {
                        if (mData[i] != 0x00)
                        {
                            GetData = true;
                            break;
                        }
                    }
                }

                if (GetData == true)
                {
                    for (int i = 1; i < 40; i++)  
                    {
                        InData[i-1] = mData[i];
                    }

                    return InData.Length;
                }
                else
                {
                    return 0;
                }
            }
            catch
            {
                InData = new Byte[0];
                return 0;
            }
        }

        /// <summary>
        /// Same trimming as GetReceiveWait but without the all-zero check. A successful read
        /// returns the report length even when byte 2 matches no known code and InData stays empty,
        /// so InData.Length, not the return value, shows whether a packet arrived.
        /// </summary>
        public override int GetReceive(ref byte[] InData)
        {
            Boolean Success = false;
            Array.Resize(ref InData, 0);
            byte[] mData = new byte[Capabilities.FeatureReportByteLength];
            try
            {
                mData[0] = FeatureReportID;
                Success = HidApiDeclarations.HidD_GetFeature(DeviceHandle, ref mData[0], Capabilities.FeatureReportByteLength);

                if (Success == true)
                {

                    if (mData[2] == 0x03 || mData[2] == 0x83) //측정 Data에 대한 응답
                    {
                        if (mData[3] > 0)
                        {
                            Array.Resize(ref InData, mData[3] + 5);
                            System.Array.Copy(mData, 1, InData, 0, mData[3] + 5);
                        }
                    }
                    else if (mData[2] == 0x06 || mData[2] == 0x86) //출력에 대한 응답
                    {
                        Array.Resize(ref InData, 8);
                        System.Array.Copy(mData, 1, InData, 0, 8);
                    }
                    else if (mData[2] == 0x10 || mData[2] == 0x90) //출력에 대한 응답
                    {
                        Array.Resize(ref InData, 8);
                        System.Array.Copy(mData, 1, InData, 0, 8);
                    }

                    return Capabilities.FeatureReportByteLength;
                }
                else
                {
                    return 0;
                }
            }
            catch
            {
                return 0;
            }
        }
    }
}
