/*
 * Keeps one element per data index under this node, loading each one from a prefab through
 * RInstancePrefabLoader and passing it to caller callbacks for setup and teardown. Init stores the
 * callbacks and calls SetDataCount, which removes surplus elements, reuses or respawns the rest by
 * element-type index, reorders siblings and then runs the initialize callback on every element.
 * Despawned elements are either destroyed with their loader or hidden on a per-type stack for
 * Spawn to reuse. The scroll position is pushed to the parent ScrollRect when code sets it and
 * read back from its onValueChanged events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.bribevex.Common;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// 滚动列表内容（挂在 ScrollRect 的 Content 节点上）：按数据个数在本节点下生成元素，
    /// 生成/刷新时回调初始化（元素 GameObject，数据序号），回收时回调销毁；
    /// 回收的元素按 isNeedDestroyWhenDespawn 销毁或隐藏后留着复用；记下滚动条位置
    /// </summary>
    public class UIScrollViewContent : MonoBehaviour
    {
        /// <summary> 竖直滚动（滚动条值对应竖直方向），否则水平滚动 </summary>
        [SerializeField]
        private bool _isVertical = true;

        /// <summary> 按数据序号排列的在用元素 </summary>
        private readonly List<UIContentElement> _elements = new List<UIContentElement>();

        /// <summary> 回收后留着复用的元素，按元素类型序号分开 </summary>
        private readonly Dictionary<int, Stack<UIContentElement>> _elementPools = new Dictionary<int, Stack<UIContentElement>>();

        /// <summary>
        /// Starts at (0, 1), the same value Reset applies, and is kept in step with the ScrollRect
        /// both when code sets it and when the user drags.
        /// </summary>
        private Vector2 _normalizedPosition = new Vector2(0f, 1f);

        /// <summary>
        /// At most one animated scroll runs; SetNormalizedPosition stops the previous one before it
        /// applies or starts a new target.
        /// </summary>
        private Coroutine _scrollCoroutine;

        private ScrollRect _scrollRect;

        /// <summary>
        /// Stops OnScrollRectValueChanged from being added twice across repeated Init calls. It
        /// stays false if no ScrollRect was found, so a later Init tries again.
        /// </summary>
        private bool _isListeningScrollRect;

        /// <summary>
        /// Set by the first Init. AppendElements and WaitForSetUpdateRectElementAsync check it, and
        /// Init uses it to tell a prefab change apart from a first call.
        /// </summary>
        private bool _isInitialized;

        protected string PrefabPath;

        protected int DataCount;

        protected Action<GameObject, int> OnInitializeElement;

        protected Action<GameObject, int> OnDestroyElement;

        /// <summary> 滚动位置变化（拖动滚动条）时的回调，为 null 时不刷新 </summary>
        protected Action SetUpdateContentSize;

        /// <summary>
        /// Null means every data index maps to element type 0.
        /// </summary>
        protected Func<int, int> GetElementIndexFunc;

        /// <summary>
        /// Despawn reads this at the moment of each removal, so its value at that time decides
        /// between destroying and pooling.
        /// </summary>
        protected bool IsNeedDestroyWhenDespawn = true;

        public ScrollRect ScrollRect
        {
            get
            {
                // Looked up lazily through the parents, this node included, and then cached; while
                // none is found, the lookup repeats on each access.
                if (null == _scrollRect)
                {
                    _scrollRect = GetComponentInParent<ScrollRect>();
                }

                return _scrollRect;
            }
        }

        public bool IsVertical
        {
            get { return _isVertical; }
        }

        /// <summary> 当前元素个数（数据个数） </summary>
        public int Count
        {
            get { return DataCount; }
        }

        protected Vector2 NormalizedPosition
        {
            get { return _normalizedPosition; }
        }

        /// <summary>
        /// 初始化列表：按 count 生成（或复用）元素并逐个回调 onInitializeElement(元素, 数据序号)；
        /// 多出来的元素回调 onDestroyElement 后回收。再次调用即按新的数据重建
        /// </summary>
        public void Init(string prefabPath, int count, Action<GameObject, int> onInitializeElement,
            Action<GameObject, int> onDestroyElement, Action setUpdateContentSize = null,
            Func<int, int> getElementIndexFunc = null, bool isNeedDestroyWhenDespawn = true)
        {
            // This runs before the fields are overwritten, so OnDestroyAllElements still uses the
            // old destroy callback and the old despawn mode; anything it pushed into the pools is
            // then destroyed by ClearPools.
            if (_isInitialized && PrefabPath != prefabPath)
            {
                // 换了预设，旧元素不能再复用
                OnDestroyAllElements();
                ClearPools();
            }
            else if (isNeedDestroyWhenDespawn)
            {
                // 改为回收即销毁：留着复用的元素不再需要
                ClearPools();
            }

            // The new callbacks are stored before SetDataCount, so kept and newly spawned elements
            // are both initialized with them.
            PrefabPath = prefabPath;
            OnInitializeElement = onInitializeElement;
            OnDestroyElement = onDestroyElement;
            SetUpdateContentSize = setUpdateContentSize;
            GetElementIndexFunc = getElementIndexFunc;
            IsNeedDestroyWhenDespawn = isNeedDestroyWhenDespawn;
            _isInitialized = true;

            ListenScrollRect();
            // Negative counts become 0, which despawns every element.
            SetDataCount(Mathf.Max(0, count));
        }

        /// <summary> 等待元素都生成并放好 </summary>
        public IEnumerator WaitForSetUpdateRectElementAsync()
        {
            // Only waits until Init has run once.
            while (!_isInitialized)
            {
                yield return null;
            }
        }

        /// <summary> 滚动回起点（竖直为顶部，水平为左端） </summary>
        public void Reset()
        {
            SetNormalizedPosition(new Vector2(0f, 1f), 0f);
        }

        /// <summary> 用当前数据重新初始化所有在用元素 </summary>
        public void RefreshAll()
        {
            for (int i = 0; i < _elements.Count; ++i)
            {
                InitializeElement(i);
            }
        }

        /// <summary> 用当前数据重新初始化某个数据序号的元素 </summary>
        public void Refresh(int dataIndex)
        {
            InitializeElement(dataIndex);
        }

        public UIContentElement GetByDataIndex(int dataIndex)
        {
            if (dataIndex < 0 || dataIndex >= _elements.Count)
            {
                return null;
            }

            UIContentElement element = _elements[dataIndex];
            // Unity's overloaded equality treats a destroyed element as null, so this returns a
            // real null instead of a destroyed object.
            return null == element ? null : element;
        }

        /// <summary> 回收所有在用元素（逐个回调 onDestroyElement），数据个数归零 </summary>
        public void OnDestroyAllElements()
        {
            // Despawns from the last index down; when pooling is on, the elements end up in the
            // pools rather than being destroyed.
            for (int i = _elements.Count - 1; i >= 0; --i)
            {
                Despawn(_elements[i]);
            }

            _elements.Clear();
            DataCount = 0;
        }

        public void SetScrollbarValue(float value, float changeTime = 0)
        {
            // Only the scrolled axis changes; on a vertical list 1 is the top and 0 the bottom, as
            // in Unity's ScrollRect.
            Vector2 target = _isVertical
                ? new Vector2(_normalizedPosition.x, value)
                : new Vector2(value, _normalizedPosition.y);
            SetNormalizedPosition(target, changeTime);
        }

        public float GetScrollbarValue()
        {
            return _isVertical ? _normalizedPosition.y : _normalizedPosition.x;
        }

        /// <summary> 在末尾追加 addDataCount 个数据的元素 </summary>
        protected void AppendElements(int addDataCount)
        {
            if (!_isInitialized || addDataCount <= 0)
            {
                return;
            }

            // SetDataCount re-runs the initialize callback on every element, not only on the
            // appended ones.
            SetDataCount(DataCount + addDataCount);
        }

        /// <summary> 数据序号对应的元素类型序号 </summary>
        protected virtual int GetElementIndex(int dataIndex)
        {
            return null == GetElementIndexFunc ? 0 : GetElementIndexFunc(dataIndex);
        }

        /// <summary> 某类元素的预设路径 </summary>
        protected virtual string GetElementPrefabPath(int elementIndex)
        {
            return PrefabPath;
        }

        /// <summary> 某类元素放在哪个节点下 </summary>
        protected virtual Transform GetElementParent(int elementIndex)
        {
            return transform;
        }

        /// <summary> 元素生成（或从回收里取出）后、初始化回调前调用 </summary>
        protected virtual void OnElementSpawned(UIContentElement element)
        {
        }

        protected void SetNormalizedPosition(Vector2 target, float changeTime)
        {
            // Both axes are clamped to 0..1, so SetScrollbarValue(1.5f) scrolls to the end.
            target = new Vector2(Mathf.Clamp01(target.x), Mathf.Clamp01(target.y));
            if (null != _scrollCoroutine)
            {
                StopCoroutine(_scrollCoroutine);
                _scrollCoroutine = null;
            }

            // A zero time applies at once; an inactive object cannot start a coroutine, so it also
            // jumps straight to the target.
            if (changeTime <= 0 || !isActiveAndEnabled)
            {
                ApplyNormalizedPosition(target);
                return;
            }

            _scrollCoroutine = StartCoroutine(ScrollToAsync(target, changeTime));
        }

        private IEnumerator ScrollToAsync(Vector2 target, float changeTime)
        {
            Vector2 from = _normalizedPosition;
            float passedTime = 0f;
            // Interpolates from the position at the start: with changeTime 0.5 and y going from 1
            // to 0, y is 0.5 after 0.25 s.
            while (passedTime < changeTime)
            {
                passedTime += Time.deltaTime;
                ApplyNormalizedPosition(Vector2.Lerp(from, target, Mathf.Clamp01(passedTime / changeTime)));
                yield return null;
            }

            ApplyNormalizedPosition(target);
            _scrollCoroutine = null;
        }

        private void ApplyNormalizedPosition(Vector2 position)
        {
            // An unchanged position returns early, so neither the ScrollRect event nor the
            // content-size callback fires.
            if (position == _normalizedPosition)
            {
                return;
            }

            _normalizedPosition = position;
            ScrollRect scrollRect = ScrollRect;
            if (null != scrollRect)
            {
                // 与 Unity 一致：滚动位置变了就通知 onValueChanged（由监听回调刷新）
                scrollRect.normalizedPosition = position;
                // With the listener registered, this event reaches OnScrollRectValueChanged, which
                // calls the content-size callback.
                scrollRect.onValueChanged.Invoke(position);
                return;
            }

            SetUpdateContentSize?.Invoke();
        }

        private void ListenScrollRect()
        {
            if (_isListeningScrollRect)
            {
                return;
            }

            ScrollRect scrollRect = ScrollRect;
            if (null == scrollRect)
            {
                return;
            }

            scrollRect.onValueChanged.AddListener(OnScrollRectValueChanged);
            _isListeningScrollRect = true;
        }

        private void OnScrollRectValueChanged(Vector2 position)
        {
            _normalizedPosition = position;
            SetUpdateContentSize?.Invoke();
        }

        private void SetDataCount(int count)
        {
            // 多出来的元素回收
            for (int i = _elements.Count - 1; i >= count; --i)
            {
                // Slots beyond the new count are despawned from the end, so RemoveAt never shifts
                // the remaining entries.
                Despawn(_elements[i]);
                _elements.RemoveAt(i);
            }

            DataCount = count;
            for (int i = 0; i < count; ++i)
            {
                // A kept slot is reused only if its element exists and has the same type index;
                // otherwise it is despawned and respawned. For example, a type 0 element at index
                // 2 is replaced when GetElementIndexFunc(2) returns 1.
                int elementIndex = GetElementIndex(i);
                if (i < _elements.Count)
                {
                    UIContentElement element = _elements[i];
                    if (null == element || element.ElementIndex != elementIndex)
                    {
                        Despawn(element);
                        _elements[i] = Spawn(i, elementIndex);
                    }
                    else
                    {
                        element.DataIndex = i;
                    }
                }
                else
                {
                    // Spawn may return null after a failed load; the null stays in the list so
                    // list indices still match data indices.
                    _elements.Add(Spawn(i, elementIndex));
                }
            }

            // 元素按数据顺序排在列表节点下
            foreach (UIContentElement element in _elements)
            {
                // Only elements parented directly to this node are reordered; elements placed
                // under another parent by GetElementParent keep their sibling order.
                if (null != element && element.transform.parent == transform)
                {
                    element.transform.SetAsLastSibling();
                }
            }

            // Initialization runs after all spawning and ordering, so the callbacks see the final
            // hierarchy.
            for (int i = 0; i < count; ++i)
            {
                InitializeElement(i);
            }
        }

        private void InitializeElement(int dataIndex)
        {
            UIContentElement element = GetByDataIndex(dataIndex);
            if (null == element)
            {
                return;
            }

            OnInitializeElement?.Invoke(element.gameObject, dataIndex);
        }

        private UIContentElement Spawn(int dataIndex, int elementIndex)
        {
            // The parent is resolved first so that a pooled element is moved under it too.
            Transform parent = GetElementParent(elementIndex);
            UIContentElement element = PopFromPool(elementIndex);
            if (null == element)
            {
                string prefabPath = GetElementPrefabPath(elementIndex);
                RInstancePrefabLoader loader = RInstancePrefabLoader.Load(prefabPath, true, parent);
                // A missing instance is logged, its loader is released and null is returned.
                GameObject instance = loader.InstanceAsset;
                if (null == instance)
                {
                    LogManager.LogError("列表元素预设加载失败:", prefabPath);
                    loader.Release();
                    return null;
                }

                // The type index and loader are set only for new instances; pooled ones already
                // carry them from their first spawn, and their pool is keyed by the same type
                // index.
                element = instance.TouchComponent<UIContentElement>();
                element.Loader = loader;
                element.ElementIndex = elementIndex;
            }
            else
            {
                element.transform.SetParentSilent(parent, false);
            }

            element.Content = this;
            element.DataIndex = dataIndex;
            element.gameObject.SetActiveSilent(true);
            OnElementSpawned(element);
            return element;
        }

        private void Despawn(UIContentElement element)
        {
            if (null == element)
            {
                return;
            }

            // The destroy callback gets the element's last data index before the element is
            // destroyed or hidden.
            OnDestroyElement?.Invoke(element.gameObject, element.DataIndex);
            if (IsNeedDestroyWhenDespawn)
            {
                DestroyElement(element);
                return;
            }

            // Pooled elements are hidden but keep their parent and their loader.
            element.gameObject.SetActiveSilent(false);
            Stack<UIContentElement> pool;
            if (!_elementPools.TryGetValue(element.ElementIndex, out pool))
            {
                pool = new Stack<UIContentElement>();
                _elementPools.Add(element.ElementIndex, pool);
            }

            pool.Push(element);
        }

        private UIContentElement PopFromPool(int elementIndex)
        {
            Stack<UIContentElement> pool;
            if (!_elementPools.TryGetValue(elementIndex, out pool))
            {
                return null;
            }

            while (pool.Count > 0)
            {
                // Destroyed entries compare equal to null and are dropped until a live one is
                // found or the stack is empty.
                UIContentElement element = pool.Pop();
                if (null != element)
                {
                    return element;
                }
            }

            return null;
        }

        private void ClearPools()
        {
            foreach (Stack<UIContentElement> pool in _elementPools.Values)
            {
                foreach (UIContentElement element in pool)
                {
                    DestroyElement(element);
                }
            }

            _elementPools.Clear();
        }

        private static void DestroyElement(UIContentElement element)
        {
            if (null == element)
            {
                return;
            }

            RInstancePrefabLoader loader = element.Loader;
            // The reference is cleared first, so a later DestroyElement or ReleaseLoader on the
            // same element does not release the loader again.
            element.Loader = null;
            if (null != loader)
            {
                // 放下加载器时一并销毁实例
                loader.Release();
                return;
            }

            Object.Destroy(element.gameObject);
        }

        /// <summary> 元素可能已先于本节点销毁，仍要放下它的加载器 </summary>
        private static void ReleaseLoader(UIContentElement element)
        {
            // Uses ReferenceEquals rather than == so that an element Unity has already destroyed
            // still has its loader released.
            if (ReferenceEquals(null, element) || null == element.Loader)
            {
                return;
            }

            RInstancePrefabLoader loader = element.Loader;
            element.Loader = null;
            loader.Release();
        }

        protected virtual void OnDestroy()
        {
            // Reads the cached field rather than the property, so no parent lookup runs during
            // teardown.
            if (_isListeningScrollRect && null != _scrollRect)
            {
                _scrollRect.onValueChanged.RemoveListener(OnScrollRectValueChanged);
            }

            _isListeningScrollRect = false;

            // 元素随本节点一起销毁，这里只放下它们的加载器
            foreach (UIContentElement element in _elements)
            {
                ReleaseLoader(element);
            }

            foreach (Stack<UIContentElement> pool in _elementPools.Values)
            {
                foreach (UIContentElement element in pool)
                {
                    ReleaseLoader(element);
                }
            }

            _elements.Clear();
            _elementPools.Clear();
        }
    }
}
