/*
 * Contracts for plain, non-MonoBehaviour view objects that expose their node and click delegate
 * and get an OnRegister call. The content variant adds a prefab path, an element count, and
 * per-element initialize and destroy callbacks.
 */
using System.Collections;
using UnityEngine;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// 界面里的元素视图（非 MonoBehaviour）：持有自己的节点和点击回调，由所在界面自动注入后调用 OnRegister
    /// </summary>
    public interface IUIElementView
    {
        Transform Transform { get; }

        RectTransform RectTransform { get; }

        EventTriggerListener.PointerDelegate OnClickDelegate { get; }

        void OnRegister();
    }

    /// <summary>
    /// 带内容列表的元素视图：给出元素预设路径、元素个数，以及元素生成/回收时的回调
    /// </summary>
    public interface IUIContentElementView : IUIElementView
    {
        string GetElementPrefabResourcePath();

        int ElementCount();

        void OnInitializeElement(GameObject go, int dataIndex);

        void OnDestroyElement(GameObject go, int dataIndex);

        IEnumerator WaitForFinishInitializeElementAsync();
    }
}
