namespace UPS_Ssetting_Tool
{
    /// <summary>
    /// 重置 EEPROM 後要寫回的 ADC 值 (一個字組)
    /// </summary>
    public class SpecialforReset
    {
        public int Position;
        public int Resent_Value;
    }

    /// <summary>
    /// 重置 EEPROM 後要寫回的 ADC 值 (高低位元組)
    /// </summary>
    public class SpecialforReset_Multi
    {
        public int Position_high;
        public int Position_low;
        public byte Resent_Value_high;
        public byte Resent_Value_low;
    }
}
