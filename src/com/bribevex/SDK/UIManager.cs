/*
 * Holds one reconnect prompt whose Show and Hide do nothing, so callers can call them without any
 * UI appearing.
 */
using System;

namespace com.bribevex.SDK
{
    /// <summary>
    /// 壳层的界面：壳包登录前连不上服务器时的重连提示框
    /// </summary>
    public class UIManager
    {
        public ShellMessageBoxUiView ShellMessageBoxUiView { get; } = new ShellMessageBoxUiView();
    }

    /// <summary>
    /// 重连提示框：游戏包里没有壳层的界面，连不上服务器时由游戏自己的重连框（NewerRedCoinMessage）提示并重新登录，这里不再叠一个
    /// </summary>
    public class ShellMessageBoxUiView
    {
        public void Show(string content, Action<bool> onClose)
        {
        }

        public void Hide()
        {
        }
    }
}
