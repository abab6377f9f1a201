namespace UPS_Ssetting_Tool
{
    /// <summary>
    /// 機種, 順序同 Form4.MachineSelectIndex
    /// </summary>
    public enum MachineModeEnum
    {
        MS_III,
        Dry_Card,
        ARES
    }
}
