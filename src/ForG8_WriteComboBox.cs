namespace UPS_Ssetting_Tool
{
    /// <summary>
    /// G8 用三個下拉選單 (正負號, 整數位, 小數位) = Inverter_WriteComboBox 的另一個名字
    /// </summary>
    public class ForG8_WriteComboBox : Inverter_WriteComboBox { }
}
