using System;
using com.bribevex.Common;
using com.bribevex.Context.UI;

namespace com.bribevex.SDK
{
    /// <summary>
    /// 壳层的界面：登录前连不上服务器时的重连提示框
    /// </summary>
    public class UIManager
    {
        public ShellMessageBoxUiView ShellMessageBoxUiView { get; } = new ShellMessageBoxUiView();
    }

    /// <summary>
    /// 重连提示框：确认或取消时回调，Hide关闭它
    /// </summary>
    public class ShellMessageBoxUiView
    {
        private OpenMessageBoxCommand.CommandParam _param;

        public void Show(string content, Action<bool> onClose)
        {
            _param = new OpenMessageBoxCommand.CommandParam(MessageBoxDictType.Reconnect,
                () => onClose(true), () => onClose(false), content: content, isClose: false);
            Singleton<UISignalManager>.Instance.OpenMessageBoxSignal.Dispatch(_param);
        }

        public void Hide()
        {
            if (null != _param)
            {
                Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(_param.MessageBoxUIName);
                _param = null;
            }
        }
    }
}
