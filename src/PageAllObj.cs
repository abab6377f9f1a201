/*
 * Holds the row controls of one page, both in ControlList and in one list per concrete type, and
 * runs page-wide passes over them. ShowData and the SetShowOut variants are called through each
 * typed list, so they bind to the methods of that element type. ControlList, typed as FatherObj,
 * serves the passes that need only base members: GetPageShowOut reads ShoOut, and DataInJbus calls
 * the virtual write. A control held only in a typed list is refreshed and gets visibility, but
 * GetPageShowOut and DataInJbus ignore it. A control held only in ControlList is reached by those
 * two, and by the three refresh passes only if it is a ShowObj.
 */
using System.Collections.Generic;
using System.Linq;

namespace UPS_Ssetting_Tool
{
    /// <summary>
    /// 一個頁面上的所有控件: 依型別分表, 並提供整頁的顯示/寫入動作
    /// </summary>
    public class PageAllObj
    {
        #region Field

        /// <summary>
        /// All controls of the page in write order; DataInJbus walks this list from first to last.
        /// </summary>
        public List<FatherObj> ControlList = new List<FatherObj>();
        public List<WriteTextBox> TextList = new List<WriteTextBox>();
        public List<WriteComboBox> ComboList = new List<WriteComboBox>();
        public List<WriteCheckBox> CheckList = new List<WriteCheckBox>();
        public List<WriteButton> ButtonList = new List<WriteButton>();
        public List<SpiritLine> SpiritLineList = new List<SpiritLine>();
        public List<MonthDay> MonthDayList = new List<MonthDay>();
        public List<DryContactRealyObj> DryContactRealyList = new List<DryContactRealyObj>();
        public List<DryContactIOPutObj> DryContactIOList = new List<DryContactIOPutObj>();
        public List<BaudandPriority> BaudandPriorityList = new List<BaudandPriority>();
        public List<ReadText> ReadTextList = new List<ReadText>();
        public List<WriteStringBox> WriteStringList = new List<WriteStringBox>();
        public List<For_EPO_Operating_Mode_WriteComboBox> ComboList_EPO_Operating_Mode = new List<For_EPO_Operating_Mode_WriteComboBox>();
        public List<ErrorCodeObj> ErrorCodeList = new List<ErrorCodeObj>();
        public List<OutLet_setting_Group> OutLet_Group_Object = new List<OutLet_setting_Group>();
        public List<Label_ForStupid> LabelList_Label_ForStupid = new List<Label_ForStupid>();
        public List<YearMonthDay> YearMonthDayList = new List<YearMonthDay>();
        public List<WriteComboBox_Multiple> ComboMultiList = new List<WriteComboBox_Multiple>();
        public List<WriteComboBox_plus_TextBox> ComboList_ForAutoRestart = new List<WriteComboBox_plus_TextBox>();
        public List<WriteComboBox_Transformer> ComboBoxTransformer_Object = new List<WriteComboBox_Transformer>();
        public List<WriteTextBox5978> WriteTextBox_5978 = new List<WriteTextBox5978>();
        public List<ForG8_WriteComboBox> ComboList_ForG8 = new List<ForG8_WriteComboBox>();
        public List<AutonomyObj> Autonomy_Object = new List<AutonomyObj>();
        public List<CVCF_WriteComboBox> ComboList_CVCF = new List<CVCF_WriteComboBox>();

        public bool Lock = false;

        #endregion

        #region Function

        /// <summary>
        /// 將 JBUS MEMORY 顯示到頁面上每個控件 (ShowObj 沒有分表, 由 ControlList 取出)
        /// </summary>
        public void JbusMenToObjData(byte[] JbusMem)
        {
            // Typed lists are refreshed in this fixed order. ButtonList, SpiritLineList and
            // LabelList_Label_ForStupid are left out here and get visibility only.
            TextList.ForEach(x => x.ShowData(JbusMem));
            ComboList.ForEach(x => x.ShowData(JbusMem));
            CheckList.ForEach(x => x.ShowData(JbusMem));
            MonthDayList.ForEach(x => x.ShowData(JbusMem));
            DryContactRealyList.ForEach(x => x.ShowData(JbusMem));
            DryContactIOList.ForEach(x => x.ShowData(JbusMem));
            BaudandPriorityList.ForEach(x => x.ShowData(JbusMem));
            ReadTextList.ForEach(x => x.ShowData(JbusMem));
            WriteStringList.ForEach(x => x.ShowData(JbusMem));
            ComboList_EPO_Operating_Mode.ForEach(x => x.ShowData(JbusMem));
            ErrorCodeList.ForEach(x => x.ShowData(JbusMem));
            OutLet_Group_Object.ForEach(x => x.ShowData(JbusMem));
            YearMonthDayList.ForEach(x => x.ShowData(JbusMem));
            ComboMultiList.ForEach(x => x.ShowData(JbusMem));
            ComboList_ForAutoRestart.ForEach(x => x.ShowData(JbusMem));
            ComboBoxTransformer_Object.ForEach(x => x.ShowData(JbusMem));
            WriteTextBox_5978.ForEach(x => x.ShowData(JbusMem));
            ComboList_ForG8.ForEach(x => x.ShowData(JbusMem));
            Autonomy_Object.ForEach(x => x.ShowData(JbusMem));
            ComboList_CVCF.ForEach(x => x.ShowData(JbusMem));
            // ShowObj rows have no typed list, so they are picked out of ControlList by type.
            foreach (ShowObj Obj in ControlList.OfType<ShowObj>()) Obj.ShowData(JbusMem);
        }

        /// <summary>
        /// 依 KEY TABLE 決定每個控件是否顯示
        /// </summary>
        public void SetShowOut(byte[] JbusMem)
        {
            // Each call binds to the SetShowOut visible on the list's element type.
            TextList.ForEach(x => x.SetShowOut(JbusMem));
            ComboList.ForEach(x => x.SetShowOut(JbusMem));
            CheckList.ForEach(x => x.SetShowOut(JbusMem));
            ButtonList.ForEach(x => x.SetShowOut(JbusMem));
            SpiritLineList.ForEach(x => x.SetShowOut(JbusMem));
            MonthDayList.ForEach(x => x.SetShowOut(JbusMem));
            DryContactRealyList.ForEach(x => x.SetShowOut(JbusMem));
            DryContactIOList.ForEach(x => x.SetShowOut(JbusMem));
            BaudandPriorityList.ForEach(x => x.SetShowOut(JbusMem));
            ReadTextList.ForEach(x => x.SetShowOut(JbusMem));
            WriteStringList.ForEach(x => x.SetShowOut(JbusMem));
            ComboList_EPO_Operating_Mode.ForEach(x => x.SetShowOut(JbusMem));
            ErrorCodeList.ForEach(x => x.SetShowOut(JbusMem));
            OutLet_Group_Object.ForEach(x => x.SetShowOut(JbusMem));
            // Through a List<Label_ForStupid> the hiding new SetShowOut runs, so these rows follow
            // the work mode only and skip the key table; reached through FatherObj, they would use
            // the base version.
            LabelList_Label_ForStupid.ForEach(x => x.SetShowOut(JbusMem));
            YearMonthDayList.ForEach(x => x.SetShowOut(JbusMem));
            ComboMultiList.ForEach(x => x.SetShowOut(JbusMem));
            ComboList_ForAutoRestart.ForEach(x => x.SetShowOut(JbusMem));
            ComboBoxTransformer_Object.ForEach(x => x.SetShowOut(JbusMem));
            WriteTextBox_5978.ForEach(x => x.SetShowOut(JbusMem));
            ComboList_ForG8.ForEach(x => x.SetShowOut(JbusMem));
            Autonomy_Object.ForEach(x => x.SetShowOut(JbusMem));
            ComboList_CVCF.ForEach(x => x.SetShowOut(JbusMem));
            // ShowObj rows are again found by type inside ControlList.
            foreach (ShowObj Obj in ControlList.OfType<ShowObj>()) Obj.SetShowOut(JbusMem);
        }

        /// <summary>
        /// (檔案檢視用) 只依工作模式決定每個控件是否顯示
        /// </summary>
        public void SetShowOutForFake(byte[] JbusMem)
        {
            // Same lists in the same order as SetShowOut; only the variant called differs.
            TextList.ForEach(x => x.SetShowOutForFake(JbusMem));
            ComboList.ForEach(x => x.SetShowOutForFake(JbusMem));
            CheckList.ForEach(x => x.SetShowOutForFake(JbusMem));
            ButtonList.ForEach(x => x.SetShowOutForFake(JbusMem));
            SpiritLineList.ForEach(x => x.SetShowOutForFake(JbusMem));
            MonthDayList.ForEach(x => x.SetShowOutForFake(JbusMem));
            DryContactRealyList.ForEach(x => x.SetShowOutForFake(JbusMem));
            DryContactIOList.ForEach(x => x.SetShowOutForFake(JbusMem));
            BaudandPriorityList.ForEach(x => x.SetShowOutForFake(JbusMem));
            ReadTextList.ForEach(x => x.SetShowOutForFake(JbusMem));
            WriteStringList.ForEach(x => x.SetShowOutForFake(JbusMem));
            ComboList_EPO_Operating_Mode.ForEach(x => x.SetShowOutForFake(JbusMem));
            ErrorCodeList.ForEach(x => x.SetShowOutForFake(JbusMem));
            OutLet_Group_Object.ForEach(x => x.SetShowOutForFake(JbusMem));
            // The hiding new variant runs here too, for the same static-type reason as in
            // SetShowOut.
            LabelList_Label_ForStupid.ForEach(x => x.SetShowOutForFake(JbusMem));
            YearMonthDayList.ForEach(x => x.SetShowOutForFake(JbusMem));
            ComboMultiList.ForEach(x => x.SetShowOutForFake(JbusMem));
            ComboList_ForAutoRestart.ForEach(x => x.SetShowOutForFake(JbusMem));
            ComboBoxTransformer_Object.ForEach(x => x.SetShowOutForFake(JbusMem));
            WriteTextBox_5978.ForEach(x => x.SetShowOutForFake(JbusMem));
            ComboList_ForG8.ForEach(x => x.SetShowOutForFake(JbusMem));
            Autonomy_Object.ForEach(x => x.SetShowOutForFake(JbusMem));
            ComboList_CVCF.ForEach(x => x.SetShowOutForFake(JbusMem));
            foreach (ShowObj Obj in ControlList.OfType<ShowObj>()) Obj.SetShowOutForFake(JbusMem);
        }

        /// <summary>
        /// 頁面上只要有一個控件顯示, 此頁就要顯示
        /// </summary>
        public bool GetPageShowOut()
        {
            // An empty ControlList gives false, so a page without controls stays hidden. ShoOut
            // reflects only the last SetShowOut or SetShowOutForFake pass.
            return ControlList.Exists(x => x.ShoOut);
        }

        /// <summary>
        /// 將頁面上每個控件的值寫入 JBUS MEMORY, false = 有控件的輸入值不正確 (之後的控件不寫)
        /// </summary>
        public bool DataInJbus(byte[] JbusMem)
        {
            // Writing stops at the first control that returns false. Controls before it have
            // already changed JbusMem, so the buffer may be left partly updated.
            foreach (FatherObj Obj in ControlList)
            {
                if (!Obj.DataInJbus(JbusMem))
                    return false;
            }
            // Every control in ControlList accepted its value.
            return true;
        }

        /// <summary>
        /// 唯一的呼叫者 (校正按鈕) 傳入的是機型 (MS_III/ARES/Dry_Card) 而不是連線方式;
        /// 頁面上的控件都不需要它, 所以不做任何事
        /// </summary>
        public void SetRs232orUSB(string Mode)
        {
        }

        #endregion
    }
}
