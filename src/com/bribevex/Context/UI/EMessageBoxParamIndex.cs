namespace com.bribevex.Context.UI
{
    /// <summary>
    /// 通用提示框（MessageBoxUIView）打开参数 ShowParams 里各项的位置
    /// </summary>
    public enum EMessageBoxParamIndex
    {
        /// <summary> 左按钮回调 Action </summary>
        LeftButtonAction = 0,

        /// <summary> 右按钮回调 Action </summary>
        RightButtonAction = 1,

        /// <summary> 标题文字 </summary>
        TitleText = 2,

        /// <summary> 提示文字 </summary>
        TipText = 3,

        /// <summary> 警告提示文字 </summary>
        WarningTipText = 4,

        /// <summary> 提示框表格行 TableTemplateMessageBox（按钮文字） </summary>
        MessageBoxParams = 5,
    }
}
