/*
 * Builds a tab menu from fixed child paths. Init finds each numbered tab and page and stores them
 * in two parallel lists, with null where one is missing. It then wires a click listener on each
 * tab that was found and selects the start tab. Clicks go through OnClickToggle, which ignores the
 * current tab and the optional pre-check before calling Select. Select shows only the chosen page
 * and Select marker, then fires the toggle callback. Both paths read the lists that Init fills.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// 页签菜单：页签按钮为本节点下 "Toggle/Toggle1".."Toggle/ToggleN"（选中时显示其 "Select" 子节点），
    /// 对应页面为 "Panel/Panel1".."Panel/PanelN"；同时只显示选中的页面。
    /// 点击页签时先问 clickPreFunc(序号)，通过后切换并回调 onToggle(页签节点, 序号)
    /// </summary>
    public class UIMenu : MonoBehaviour
    {
        private const string ToggleRootName = "Toggle";
        private const string TogglePrefix = "Toggle";
        private const string PanelRootName = "Panel";
        private const string PanelPrefix = "Panel";
        private const string SelectName = "Select";

        private readonly List<GameObject> _toggles = new List<GameObject>();
        private readonly List<GameObject> _panels = new List<GameObject>();

        private Action<GameObject, int> _onToggle;
        private Func<int, bool> _clickPreFunc;

        /// <summary> 当前选中的序号，-1 为未选中 </summary>
        public int CurrentIndex { get; private set; } = -1;

        /// <summary>
        /// 初始化 count 个页签并选中 startIndex（会回调一次 onToggle）
        /// </summary>
        public void Init(int count, Action<GameObject, int> onToggle, int startIndex = 0, Func<int, bool> clickPreFunc = null)
        {
            _onToggle = onToggle;
            _clickPreFunc = clickPreFunc;
            _toggles.Clear();
            _panels.Clear();
            // When count is 0, Select(-1) returns early, so this reset is what leaves the menu at
            // -1.
            CurrentIndex = -1;

            Transform toggleRoot = transform.Find(ToggleRootName);
            Transform panelRoot = transform.Find(PanelRootName);
            for (int i = 0; i < count; ++i)
            {
                // Names are 1-based: index 0 maps to Toggle/Toggle1 and Panel/Panel1.
                Transform toggle = null == toggleRoot ? null : toggleRoot.Find(TogglePrefix + (i + 1));
                Transform panel = null == panelRoot ? null : panelRoot.Find(PanelPrefix + (i + 1));
                _toggles.Add(null == toggle ? null : toggle.gameObject);
                _panels.Add(null == panel ? null : panel.gameObject);

                if (null != toggle)
                {
                    // Copied on each pass so every closure keeps its own index; the shared loop
                    // variable would read count by the time a tab is clicked.
                    int toggleIndex = i;
                    toggle.gameObject.TouchComponent<EventTriggerListener>().OnClickDelegate = (go, eventData) =>
                    {
                        OnClickToggle(toggleIndex);
                    };
                }
            }

            // startIndex is clamped: 5 with count 3 selects 2. A count of 0 passes -1, which
            // Select rejects, so no callback fires.
            Select(count <= 0 ? -1 : Mathf.Clamp(startIndex, 0, count - 1));
        }

        /// <summary> 选中某个页签（不经过 clickPreFunc） </summary>
        public void Select(int index)
        {
            // Because the lists are parallel, checking _toggles.Count also bounds _panels.
            if (index < 0 || index >= _toggles.Count)
            {
                return;
            }

            CurrentIndex = index;
            for (int i = 0; i < _toggles.Count; ++i)
            {
                bool isSelected = i == index;
                GameObjectHelper.SetActiveSilent(_panels[i], isSelected);
                if (null != _toggles[i])
                {
                    Transform select = _toggles[i].transform.Find(SelectName);
                    if (null != select)
                    {
                        GameObjectHelper.SetActiveSilent(select.gameObject, isSelected);
                    }
                }
            }

            // The callback also fires from Init and from a direct Select of the already selected
            // index; only clicks on the current tab are filtered out.
            _onToggle?.Invoke(_toggles[index], index);
        }

        private void OnClickToggle(int index)
        {
            if (index == CurrentIndex)
            {
                return;
            }

            // A pre-check that returns false leaves both CurrentIndex and the shown page
            // unchanged.
            if (null != _clickPreFunc && !_clickPreFunc(index))
            {
                return;
            }

            Select(index);
        }
    }
}
