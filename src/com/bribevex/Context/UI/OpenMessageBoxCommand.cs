/*
 * Opens a message box described by a table row. CommandParam looks up a TableTemplateMessageBox by
 * dictionary type. Any non-empty argument overrides the row's text, and the confirm and cancel
 * callbacks are wrapped so that the box closes itself. Execute dispatches the open signal. The
 * shape of ShowParams depends on which message box UI the row names.
 */
using System;
using System.Linq;
using com.bribevex.Common;

namespace com.bribevex.Context.UI
{
    public class OpenMessageBoxCommand : UIBaseCommand
    {
        public class CommandParam
        {
            /// <summary> 标题 </summary>
            public string TitleString;

            /// <summary> 显示文字1 </summary>
            public string ContentString1;
            /// <summary> 消耗金额 </summary>
            public int CurrencyTypeCount;
            /// <summary> 显示文字2 </summary>
            public string ContentString2;
            /// <summary> 显示文字3（警告） </summary>
            public string WarningContentString;
            /// <summary> OK反馈 </summary>
            public Action ConfirmAction;
            /// <summary> Cancel反馈 </summary>
            public Action CancelAction;
            /// <summary> OK按钮上的文字 </summary>
            public string ConfirmString;
            /// <summary> Cancel按钮上的文字</summary>
            public string CancelString;

            public UIDefine.Name MessageBoxUIName;
            /// <summary> 提示框表格行 </summary>
            public TableTemplateMessageBox Template;

            /// <summary>
            /// Leaves every field at its default; the caller fills them in.
            /// </summary>
            public CommandParam()
            {
                
            }

            /// <summary>
            /// If the row is missing, the error is logged and every field keeps its default,
            /// including MessageBoxUIName and Template.
            /// </summary>
            public CommandParam(
                MessageBoxDictType messageBoxDictType,
                Action confirmAction = null,
                Action cancelAction = null,
                string title = null,
                string content = null,
                string warningContent = null,
                string confirmString = null,
                string cancelString = null,
                int currencyCount = 0,
                bool isClose = true)
            {
                var template = ManagerMediator.DataManager.GetTableData<TableTemplateMessageBox>((int)messageBoxDictType);
                if (template == null)
                {
                    LogManager.LogError("无效的MessageBoxDictType:", messageBoxDictType);  
                    return;
                }

                // IsNullOrEmpty means passing "" falls back to the table text, just like passing
                // null.
                this.TitleString = string.IsNullOrEmpty(title) ? template.Title : title;
                this.ContentString1 = string.IsNullOrEmpty(content) ? template.Content1 : content;
                this.CurrencyTypeCount = currencyCount;

                this.ContentString2 = string.IsNullOrEmpty(content) ? template.Content2 : content;
                this.WarningContentString = string.IsNullOrEmpty(warningContent) ? template.WarningContent : warningContent;
                //OK默认关闭MessageBox
                this.ConfirmAction = null == confirmAction ? () =>
                {
                    // The lambdas read this.MessageBoxUIName when they run, not when they are
                    // created, so they still see the value assigned further down.
                    Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(this.MessageBoxUIName);
                } : () =>
                {
                    confirmAction();
                    //传入了confirm并且模板可关闭时关闭
                    if (template.IsClose && isClose)
                    {
                        Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(this.MessageBoxUIName);
                    }
                };
                // A supplied cancel callback replaces the default entirely, so the box closes on
                // Cancel only if that callback closes it.
                this.CancelAction = null == cancelAction ? () =>
                {
                    Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(this.MessageBoxUIName);                   
                } : cancelAction;
                this.ConfirmString = string.IsNullOrEmpty(confirmString) ? template.ConfirmText : confirmString;
                this.CancelString = string.IsNullOrEmpty(cancelString) ? template.CancelText : cancelString;
                // The target UI always comes from the table row; no argument can override it.
                this.MessageBoxUIName = template.UIName;
                this.Template = template;
            }
        }

        [Inject]
        public CommandParam Param { get; set; }

        public override void Execute()
        {
            this.ShowMessageBox();
        }

        /// <summary>
        /// 显示自定义信息对话框
        /// </summary>
        private void ShowMessageBox()
        {
            // The array order for MessageBox is fixed by the view's index enum, so reordering it
            // breaks that view. For MessageTextBox, the key is the LanguageIds entry whose value
            // equals the row's Content1Id; if nothing matches, FirstOrDefault returns a default
            // pair and its default Key is passed. Any other UI receives the whole Param object as
            // its single argument.
            this.UISignalManager.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
            {
                UIName = Param.MessageBoxUIName,
                ShowParams = UIDefine.Name.MessageBox == Param.MessageBoxUIName //MessageBoxUIView按EMessageBoxParamIndex取参数
                    ? new object[] { Param.CancelAction, Param.ConfirmAction, Param.TitleString, Param.ContentString1, Param.WarningContentString, Param.Template }
                    : UIDefine.Name.MessageTextBox == Param.MessageBoxUIName //MessageTextBoxUIView按文字类型取参数
                    ? new object[] { MessageTextBoxUIView.LanguageIds.FirstOrDefault(pair => pair.Value == Param.Template?.Content1Id).Key }
                    : new object[1]{ Param }
            });
        }
    }
}
