/*
 * Adds selection state to a scroll list but leaves the choice to the view. A click only reports
 * the element's data index and current state through the callback, and the view answers by calling
 * SetToggle. Single mode keeps one selected index; multi mode keeps a set of indices. After a
 * change, SetToggle refreshes only the affected elements. Init sets the mode before the list's own
 * Init builds elements.
 */
using System;
using System.Collections.Generic;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// 可选中的滚动列表内容：点击元素时回调 onSetElementToggle(数据序号, 该元素当前是否选中)，
    /// 由视图决定选中结果后调用 SetToggle；单选时记下选中的数据序号。选中状态变了就重新初始化相关元素
    /// </summary>
    public class UIToggleScrollViewContent : UIScrollViewContent
    {
        private readonly HashSet<int> _multiToggled = new HashSet<int>();

        private Action<int, bool> _onSetElementToggle;

        /// <summary> 界面上按选中显示着的单选序号 </summary>
        private int _shownSingleSelectedIndex = -1;

        public bool IsSingleToggle { get; private set; } = true;

        /// <summary> 单选时是否允许一个都不选 </summary>
        public bool SingleIsCanAllNoSelect { get; private set; }

        /// <summary> 单选时选中的数据序号，-1 为未选中 </summary>
        public int SingleSelectedIndex { get; set; } = -1;

        /// <summary>
        /// 设置选中方式，需在列表 Init 之前调用
        /// </summary>
        public void Init(bool isSingleToggle = true, Action<int, bool> onSetElementToggle = null,
            int defaultSingleSelectedIndex = -1, bool singleIsCanAllNoSelect = false)
        {
            IsSingleToggle = isSingleToggle;
            _onSetElementToggle = onSetElementToggle;
            SingleIsCanAllNoSelect = singleIsCanAllNoSelect;
            // Multi mode ignores the default index and keeps the single-mode state at -1.
            SingleSelectedIndex = isSingleToggle ? defaultSingleSelectedIndex : -1;
            _shownSingleSelectedIndex = SingleSelectedIndex;
            _multiToggled.Clear();
        }

        public bool IsToggle(int dataIndex)
        {
            // A negative index never counts as selected in single mode, so -1 means none.
            return IsSingleToggle ? dataIndex >= 0 && dataIndex == SingleSelectedIndex : _multiToggled.Contains(dataIndex);
        }

        /// <summary>
        /// 设置某个数据的选中状态；单选时选中一个即取消其它
        /// </summary>
        public void SetToggle(int dataIndex, bool isToggle)
        {
            if (IsSingleToggle)
            {
                if (isToggle)
                {
                    SingleSelectedIndex = dataIndex;
                }
                else if (SingleSelectedIndex == dataIndex)
                {
                    SingleSelectedIndex = -1;
                }

                // SingleSelectedIndex has a public setter, so the shown index, not the old
                // selection, decides which element to redraw. For example, with 2 shown and the
                // index set directly to 5, SetToggle(7, true) refreshes 2 and 7.
                int lastShownIndex = _shownSingleSelectedIndex;
                _shownSingleSelectedIndex = SingleSelectedIndex;
                Refresh(lastShownIndex);
                // Skips a second refresh when the shown selection did not move.
                if (SingleSelectedIndex != lastShownIndex)
                {
                    Refresh(SingleSelectedIndex);
                }

                return;
            }

            if (isToggle)
            {
                _multiToggled.Add(dataIndex);
            }
            else
            {
                _multiToggled.Remove(dataIndex);
            }

            Refresh(dataIndex);
        }

        protected override void OnElementSpawned(UIContentElement element)
        {
            // Assigning the delegate replaces any earlier handler on a reused object, so a
            // respawned element does not stack clicks.
            element.gameObject.TouchComponent<EventTriggerListener>().OnClickDelegate = (go, eventData) =>
            {
                OnClickElement(element);
            };
        }

        private void OnClickElement(UIContentElement element)
        {
            if (null == element || null == _onSetElementToggle)
            {
                return;
            }

            // DataIndex is read at click time, so a recycled element reports the data it shows
            // now.
            int dataIndex = element.DataIndex;
            _onSetElementToggle(dataIndex, IsToggle(dataIndex));
        }
    }
}
