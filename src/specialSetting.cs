namespace UPS_Ssetting_Tool
{
    /// <summary>
    /// 隱藏功能的設定 (由 Form4 依機種決定, 交給 Form1)
    /// </summary>
    public class specialSetting
    {
        public bool CVCF_Hide = false;
        public bool EN50171_Hide = false;
    }
}
