namespace UPS_Ssetting_Tool
{
    /// <summary>
    /// 軟體版本號 (顯示於 Form4)
    /// </summary>
    static class Version_Code
    {
        public const string code = "2019_04_11";
    }
}
