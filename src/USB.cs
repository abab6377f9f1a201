/*
 * Finds a USB HID device by vendor and product ID and exchanges data with it through Win32
 * handles. SetDevice stores the wanted IDs. Connect calls GetUSBDevice to open the first present
 * HID interface matching that pair or one of two built-in pairs, then sizes the feature buffers
 * from the device capabilities. SendByte and GetReceive use feature reports on DeviceHandle, with
 * FeatureReportID in byte 0. GetReceive_In and SendByte_Out move 64-byte reports with report ID 0,
 * reading through a second, overlapped handle. DisConnect closes both handles and runs before each
 * new search.
 */
using System;
using System.IO.IsolatedStorage;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.VisualBasic;

using System.Runtime.InteropServices;

using System.Xml.Serialization;
using System.Net.Sockets;
using SolarObj;


using Microsoft.Win32.SafeHandles;

namespace LanbeRix
{
    class USB : ModelClass
    {
        /// <summary>
        /// Handle for feature reports and synchronous writes; set to -1 by DisConnect.
        /// </summary>
        protected int DeviceHandle;
        /// <summary>
        /// Second handle to the same device, opened with FILE_FLAG_OVERLAPPED and read only by
        /// GetReceive_In.
        /// </summary>
        protected int ReadDeviceHandle;
        /// <summary>
        /// Allocated by Connect at the feature report length; until then SendByte throws internally
        /// and returns 0.
        /// </summary>
        protected Byte[] OutFeatureReportBuffer;
        protected Byte[] InFeatureReportBuffer;

        protected Boolean ConState = false;
        protected Boolean SetState = false;

        /// <summary>
        /// Set by SetDevice. GetUSBDevice also accepts the two fixed pairs below, whatever these
        /// hold.
        /// </summary>
        protected Int16 ProductID = 0;
        protected Int16 VendorID = -1;

        protected Int16 ProductID_1 = 53;  //0x35;
        protected Int16 VendorID_1 = 7344; //0x1CB0
        protected Int16 ProductID_2 = 20833; //0x5161;
        protected Int16 VendorID_2 = 1637;//0x0665;

        protected byte FeatureReportID = 6;
        protected HidApiDeclarations.HIDP_CAPS Capabilities = new HidApiDeclarations.HIDP_CAPS();

        /// <summary>
        /// Payload bytes per input or output report in GetReceive_In and SendByte_Out; their
        /// buffers add one byte for the report ID.
        /// </summary>
        protected int USB_BUFFER_SIZE = 64;

        public USB()
        {

        }
        public USB(string InData)
        {
            SetDevice(InData);
        }

        public override void SetDevice(String InData)
        {
            // Input is "product,vendor". Example: "0x0035,0x1CB0" starts with 0x, so both parts
            // parse as hex to 53 and 7344, while "53,7344" parses as decimal. The first part alone
            // decides the base for both, and decimal text above 32767 throws out of this method.
            string[] tmpstr = InData.Split(new char[] { ',' });
            // Closes any device opened under the previous IDs.
            DisConnect();

            if (tmpstr[0].Length > 2)
            {
                if (tmpstr[0].Substring(0, 2).Equals("0x"))
                {
                    ProductID = Convert.ToInt16(tmpstr[0], 16);
                    VendorID = Convert.ToInt16(tmpstr[1], 16);
                }
                else
                {
                    ProductID = Convert.ToInt16(tmpstr[0]);
                    VendorID = Convert.ToInt16(tmpstr[1]);
                }
            }
            else
            {
                ProductID = Convert.ToInt16(tmpstr[0]);
                VendorID = Convert.ToInt16(tmpstr[1]);
            }
        }

        public override Boolean Connect()
        {
            try
            {
                DisConnect();
                if (GetUSBDevice() == true)
                {

                    IntPtr lpData = IntPtr.Zero;
                    // Reads the capabilities to learn the feature report length; the preparsed
                    // data is freed right after.
                    HidApiDeclarations.HidD_GetPreparsedData(DeviceHandle, ref lpData);
                    HidApiDeclarations.HidP_GetCaps(lpData, ref Capabilities);
                    HidApiDeclarations.HidD_FreePreparsedData(lpData);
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
        public override bool DisConnect()
        {
            try
            {
                FileIOApiDeclarations.CloseHandle(DeviceHandle);
                FileIOApiDeclarations.CloseHandle(ReadDeviceHandle);
                DeviceHandle = ReadDeviceHandle = -1;
                ConState = false;
                SetState = false;
                return true;
            }
            catch
            {
                return false;
            }
        }

        public override int SendByte(byte[] InData)
        {
            Boolean Success = false;
            try
            {
                // Clearing first keeps bytes from a longer earlier message out of this report.
                // InData may hold at most the report length minus one byte; a longer array makes
                // Array.Copy throw, and the link is marked down.
                Array.Clear(OutFeatureReportBuffer, 0, OutFeatureReportBuffer.Length);
                OutFeatureReportBuffer[0] = FeatureReportID;
                System.Array.Copy(InData, 0, OutFeatureReportBuffer, 1, InData.Length); //1=Control Report ID

                Success = HidApiDeclarations.HidD_SetFeature(DeviceHandle, ref OutFeatureReportBuffer[0], Capabilities.FeatureReportByteLength);

                // Success returns the full report length, not InData.Length.
                if (Success == true) return Capabilities.FeatureReportByteLength;
                else
                {
                    ConState = false;
                    return 0;
                }
            }
            catch
            {
                ConState = false;
                return 0;
            }
        }

        public override int GetReceiveWait(ref byte[] InData, int InWaitTime, int InAnticipatelong)
        {
            // The base class has no waiting receive: it returns 0 and leaves InData untouched.
            // ARESUSB and ATSUSB override it.
            return 0;
        }


        public override Boolean GetIsConnect
        {
            get
            {
                return ConState;
            }
        }

        protected Boolean GetUSBDevice()
        {
            System.Guid HidGuid = System.Guid.Empty;
            IntPtr hDevInfo = IntPtr.Zero;

            DeviceManagementApiDeclarations.SP_DEVICE_INTERFACE_DATA DevInterfaceData = new DeviceManagementApiDeclarations.SP_DEVICE_INTERFACE_DATA();
            int Success = 0;
            int j = 0;
            int NeedSize = 0;

            IntPtr DevInterfaceDetailData;
            // Starts with room for 128 paths and doubles when full, so the slot after the last
            // path is always null; that null ends the second loop.
            String[] DevicePath = new String[128];
            string MyDevicePathName = "";
            Boolean MyDeviceDetected = false;

            //Gets the GUID assigned to the system for the device class.
            HidApiDeclarations.HidD_GetHidGuid(ref HidGuid);

            hDevInfo = DeviceManagementApiDeclarations.SetupDiGetClassDevs(ref HidGuid, null,
            0, DeviceManagementApiDeclarations.DIGCF_PRESENT | DeviceManagementApiDeclarations.DIGCF_DEVICEINTERFACE);

            //Fills an array with the device path for each device with a matching GUID
            do
            {
                // cbSize must be set before each enumeration call. A zero return means there is no
                // interface at index j and ends the loop.
                DevInterfaceData.cbSize = Marshal.SizeOf(DevInterfaceData);
                Success = DeviceManagementApiDeclarations.SetupDiEnumDeviceInterfaces(hDevInfo, 0, ref HidGuid, j, ref DevInterfaceData);
                if (Success == 0) break;

                // The first call, with no buffer, only reports the needed size; the second call
                // fills the allocated block.
                DeviceManagementApiDeclarations.SetupDiGetDeviceInterfaceDetail(hDevInfo, ref DevInterfaceData, IntPtr.Zero, 0, ref NeedSize, IntPtr.Zero);
                DevInterfaceDetailData = Marshal.AllocHGlobal(NeedSize);
                Marshal.WriteInt32(DevInterfaceDetailData, 4 + Marshal.SystemDefaultCharSize);

                //The first 4 bytes (cbSize) must contain the structure's size
                DeviceManagementApiDeclarations.SetupDiGetDeviceInterfaceDetail(hDevInfo, ref DevInterfaceData, DevInterfaceDetailData, NeedSize, ref NeedSize,
                                                                           IntPtr.Zero);
                // The path text follows the 4-byte size field. The block is freed once the string
                // has been copied out.
                IntPtr pDevicePathName = new IntPtr(DevInterfaceDetailData.ToInt64() + 4);
                DevicePath[j] = Marshal.PtrToStringAuto(pDevicePathName);
                Marshal.FreeHGlobal(DevInterfaceDetailData);

                j++;
                if (j == DevicePath.Length) Array.Resize(ref DevicePath, j * 2);

            } while (true);
            // Releases the device list once all paths are held as strings.
            DeviceManagementApiDeclarations.SetupDiDestroyDeviceInfoList(hDevInfo);

            //*******************************************************************************
            ///Searches the device paths for a device with a matching VID and PID

            HidApiDeclarations.HIDD_ATTRIBUTES Attributes = new HidApiDeclarations.HIDD_ATTRIBUTES();
            FileIOApiDeclarations.SECURITY_ATTRIBUTES security = new FileIOApiDeclarations.SECURITY_ATTRIBUTES();


            j = 0;
            // Opens each collected path twice and checks its IDs through the synchronous handle,
            // stopping at the first match. Attributes.Size must be set before HidD_GetAttributes.
            do
            {
                security.lpSecurityDescriptor = 0;
                security.bInheritHandle = Convert.ToInt32(true);
                security.nLength = Marshal.SizeOf(security);

                DeviceHandle = FileIOApiDeclarations.CreateFile
                    (DevicePath[j],
                     FileIOApiDeclarations.GENERIC_READ | FileIOApiDeclarations.GENERIC_WRITE,
                     FileIOApiDeclarations.FILE_SHARE_READ | FileIOApiDeclarations.FILE_SHARE_WRITE, ref security,
                     FileIOApiDeclarations.OPEN_EXISTING, 0, 0);

                ReadDeviceHandle = FileIOApiDeclarations.CreateFile
                    (DevicePath[j],
                     FileIOApiDeclarations.GENERIC_READ | FileIOApiDeclarations.GENERIC_WRITE,
                     FileIOApiDeclarations.FILE_SHARE_READ | FileIOApiDeclarations.FILE_SHARE_WRITE, ref security,
                     FileIOApiDeclarations.OPEN_EXISTING, FileIOApiDeclarations.FILE_FLAG_OVERLAPPED, 0);


                if (DeviceHandle != -1)
                {
                    Attributes.Size = Marshal.SizeOf(Attributes);
                    Success = HidApiDeclarations.HidD_GetAttributes(DeviceHandle, ref Attributes);
                    if (Success != 0)
                    {
                        if ((Attributes.VendorID == VendorID) & (Attributes.ProductID == ProductID))
                        {
                            MyDevicePathName = DevicePath[j];
                            MyDeviceDetected = true;
                        }
                        else if ((Attributes.VendorID == VendorID_1) & (Attributes.ProductID == ProductID_1))
                        {
                            MyDevicePathName = DevicePath[j];
                            MyDeviceDetected = true;
                        }
                        else if ((Attributes.VendorID == VendorID_2) & (Attributes.ProductID == ProductID_2))
                        {
                            MyDevicePathName = DevicePath[j];
                            MyDeviceDetected = true;
                        }
                    }
                }
                // A non-matching device has both handles closed here, so only a matched device
                // stays open. When nothing matches, both fields end at -1.
                if (!MyDeviceDetected) DisConnect();
                j += 1;
            } while (!(MyDeviceDetected | DevicePath[j] == null));

            return MyDeviceDetected;
        }

        public override int GetReceive(ref byte[] InData)
        {
            bool Success = false;
            // Returns the raw report with the report ID still in byte 0, unlike the ARESUSB and
            // ATSUSB overrides. InData is resized to the report length even when the read fails.
            Array.Resize(ref InData, Capabilities.FeatureReportByteLength);
            try
            {
                Array.Clear(InData, 0, InData.Length);
                InData[0] = FeatureReportID;
                Success = HidApiDeclarations.HidD_GetFeature(DeviceHandle, ref InData[0], Capabilities.FeatureReportByteLength);

                if (Success == true)
                    return Capabilities.FeatureReportByteLength;
                else 
                    return 0;
            }
            catch
            {
                return 0;
            }
        }

        public override String GetConnectType
        {
            get
            {
                return "USB";
            }
        }

        public override bool IsSetting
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

        public override Byte[] GetMakeLinkSetByte()
        {
            Byte[] tmpbyte = new Byte[11];
            tmpbyte[0] = 0x00;
            tmpbyte[1] = 0x01;
            tmpbyte[2] = 0x08;
            tmpbyte[3] = 0x00;
            tmpbyte[4] = 0x06;
            tmpbyte[5] = 0x19;
            tmpbyte[6] = 0x64;
            tmpbyte[7] = 0x00;
            tmpbyte[8] = 0x03;
            tmpbyte[9] = 0x8e;
            tmpbyte[10] = 0x99;
            return tmpbyte;
        }

        public int GetReceive_In(ref byte[] InData)
        {
            // Example: 64 payload bytes plus a leading report ID make a 65-byte read. On success,
            // bytes 1 to 64 are copied, dropping the ID.
            int iLengh = USB_BUFFER_SIZE;

            Array.Resize(ref InData, iLengh);
            byte[] mData = new byte[iLengh + 1];
            GCHandle hData = GCHandle.Alloc(mData, GCHandleType.Pinned); //重疊讀取完成前 mData 不可被移動

            try
            {
                FileIOApiDeclarations.SECURITY_ATTRIBUTES lpEventAttributes = new FileIOApiDeclarations.SECURITY_ATTRIBUTES();                           
                int hEvent = FileIOApiDeclarations.CreateEvent(ref lpEventAttributes, false, true, "");
                FileIOApiDeclarations.OVERLAPPED HIDOverlapped = new FileIOApiDeclarations.OVERLAPPED();
                HIDOverlapped.hEvent = hEvent;

                HIDOverlapped.Offset = 0;
                HIDOverlapped.OffsetHigh = 0;

                mData[0] = 0x00;
                int numberOfBytesRead = 0;
                // The read runs overlapped on ReadDeviceHandle, and completion is detected through
                // the event, with a wait of up to 1000 ms.
                FileIOApiDeclarations.ReadFile(ReadDeviceHandle, ref mData[0], iLengh + 1, ref numberOfBytesRead, ref HIDOverlapped);

                int WaitResult = FileIOApiDeclarations.WaitForSingleObject(hEvent, 1000);
                if (WaitResult != 0) //逾時: 取消讀取並等它結束, 之後才不會再寫入 mData 與 HIDOverlapped
                {
                    FileIOApiDeclarations.CancelIo(ReadDeviceHandle);
                    FileIOApiDeclarations.WaitForSingleObject(hEvent, -1);
                }
                FileIOApiDeclarations.CloseHandle(hEvent);

                // On timeout this returns 0, and InData keeps its 64-byte size with no new data.
                if (WaitResult == 0)
                {

                    System.Array.Copy(mData, 1, InData, 0, iLengh);
                    return numberOfBytesRead;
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
            finally
            {
                hData.Free();
            }
        }

        /// <summary>
        /// Example: 100 bytes go out as two 65-byte reports. The first carries bytes 0 to 63; the
        /// second carries bytes 64 to 99, then 28 bytes of 0xFF. A failed write returns 0 at once,
        /// after earlier chunks have already gone out. An empty InData writes nothing and returns
        /// 0.
        /// </summary>
        public int SendByte_Out(byte[] InData)
        {
            int iLengh = USB_BUFFER_SIZE;

            byte[] mData = new byte[iLengh + 1];
            try
            {
                for (int i = 0; i < InData.Length; i += iLengh)
                {
                    for (int j = 0; j < mData.Length; j++) mData[j] = 0xff;
                    mData[0] = 0x00; //Report ID
                    if ((i + iLengh) < InData.Length)
                    {
                        for (int j = i; j < i + iLengh; j++) mData[j - i + 1] = InData[j];
                    }
                    else
                    {
                        for (int j = i; j < InData.Length; j++) mData[j - i + 1] = InData[j];
                    }

                    int numberOfBytesWritten = 0;

                    if (FileIOApiDeclarations.WriteFile(DeviceHandle, ref mData[0], iLengh + 1, ref numberOfBytesWritten, 0) == 0) return 0;
                }
                return InData.Length;
            }
            catch
            {
                return 0;
            }
        }

    }
}
