/*
 * Abstract link contract (device setup, connect, send, receive and state) that each connection
 * class implements; only GetTickCount has a body here.
 */
using System;

namespace LanbeRix
{
    /// <summary>
    /// 連線方式 (USB, RS232, RJ45) 的共同介面
    /// </summary>
    public abstract class ModelClass
    {
        public bool SlowPort { get; set; }

        public abstract void SetDevice(String InData);
        public abstract Boolean Connect();
        public abstract Boolean DisConnect();
        public abstract int SendByte(byte[] InData);
        public abstract int GetReceive(ref byte[] InData);
        public abstract int GetReceiveWait(ref byte[] InData, int InWaitTime, int InAnticipatelong);
        public abstract Boolean GetIsConnect { get; }
        public abstract String GetConnectType { get; }
        public abstract Boolean IsSetting { get; set; }
        public abstract byte[] GetMakeLinkSetByte();

        /// <summary>
        /// 開機後的毫秒數
        /// </summary>
        public static uint GetTickCount()
        {
            // Environment.TickCount is a signed millisecond count that goes negative after about
            // 24.9 days of uptime. The uint cast keeps it rising until it wraps to 0 after about
            // 49.7 days.
            return (uint)Environment.TickCount;
        }
    }
}
