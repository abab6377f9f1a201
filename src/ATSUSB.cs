/*
 * Reads packets from a HID device through feature reports with report ID 6. It relies on the USB
 * base class for discovery, Connect and sending, so the report length is whatever HidP_GetCaps
 * reports. Both read methods request one full feature report and keep only the packet chosen by
 * the code in byte 2. That packet is sized from byte 3 for the measurement codes and fixed at 8
 * bytes otherwise. GetReceiveWait differs from GetReceive by polling until a nonzero report
 * arrives or the wait time runs out.
 */
using System;
using System.IO.IsolatedStorage;
using System.Windows.Forms;

using Microsoft.VisualBasic;

using System.Threading;

using System.Xml.Serialization;
using System.Net.Sockets;
using SolarObj;


using Microsoft.Win32.SafeHandles;

namespace LanbeRix
{
    class ATSUSB : USB
    {
        public ATSUSB()
        {
            FeatureReportID = 6;
        }

        public ATSUSB(string InData)
        {
            FeatureReportID = 6;
            SetDevice(InData);
        }

        /// <summary>
        /// Single read with no all-zero check. Success returns the report length even if InData
        /// stays empty, so callers must look at InData.Length.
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
                        // A count of 0 leaves InData empty. If the count plus its 5 extra bytes
                        // runs past the end of the report, the copy throws and the catch returns
                        // 0.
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
                // Polls every 100 ms, re-reading the report on each pass, until a byte after the
                // ID is nonzero or more than InWaitTime ms have passed since StartTime. Example:
                // InWaitTime 500 with an idle device gives reads at about 0, 100, …, 600 ms, seven
                // in all, before giving up.
                while (true)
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

                    if (GetData == true) break;
                    if (GetTickCount() - StartTime > InWaitTime) break;
                    System.Threading.Thread.Sleep(100);
                }

                // If the loop ended on timeout, no packet is extracted and InData stays empty.
                if (GetData == true)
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
    }
}
