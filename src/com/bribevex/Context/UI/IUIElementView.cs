/*
 * Base classes that tie a UI element's Transform to a scroll-list content component found among
 * its children, and pass list operations on to that component. Each scroll variant finds its
 * content in OnRegister. Subclasses then call InitUIWrapContent, which gives the content the
 * overridable prefab path, the element count and the per-element create and destroy callbacks; the
 * content calls back into those overrides. Members that go through the content field need
 * OnRegister to have run first, because until then the field is null. The toggle variant adds
 * single or multi selection state on top of the plain scroll view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// Holds the element's Transform, its RectTransform looked up once at construction, and the
    /// click delegate passed in. OnRegister is an empty hook that subclasses override to find their
    /// child components.
    /// </summary>
    [Serializable]
    public abstract class UIElementView : IUIElementView
    {
        public Transform                  Transform    { get; private set; }
        public RectTransform              RectTransform{ get; private set; }
        public EventTriggerListener.PointerDelegate OnClickDelegate    { get; private set; }
        
        protected UIElementView(Transform elementViewTransform, EventTriggerListener.PointerDelegate onClickDelegate)
        {
            Transform    = elementViewTransform;
            // GetComponent yields null when the transform has no RectTransform, so RectTransform
            // can be null for non-UI transforms.
            RectTransform = elementViewTransform.GetComponent<RectTransform>();
            OnClickDelegate = onClickDelegate;
        }


        public virtual void OnRegister()
        {

        }
    }

    /// <summary>
    /// Scroll list over a UIScrollViewContent; subclasses supply the prefab path, count and element
    /// callbacks by overriding the virtual members below.
    /// </summary>
    [Serializable]
    public abstract class UIScrollElementView : UIElementView, IUIContentElementView
    {
        protected UIScrollViewContent UIWrapContent;

        protected UIScrollElementView(Transform elementViewTransform, EventTriggerListener.PointerDelegate onClickDelegate) : base(elementViewTransform, onClickDelegate)
        {
        }

        public override void OnRegister()
        {
            // Takes the first UIScrollViewContent on this object or its children; includeInactive
            // is not passed, so content under inactive children is not found.
            UIWrapContent = Transform.gameObject.GetComponentInChildren<UIScrollViewContent>();
        }

        /// <summary> 不想刷新 拖动滚动条时 设置 setUpdateContentSize = null。  不想删除节点 设置 isNeedDestroyWhenDespawn = false </summary>
        protected void InitUIWrapContent(Action setUpdateContentSize = null, bool isNeedDestroyWhenDespawn = false)
        {
            // ElementCount() is read once here, so later growth must go through AddUIWrapContent
            // or another Init. The four virtual members become the content's callbacks, and null
            // is passed for the element-index function.
            UIWrapContent.Init(GetElementPrefabResourcePath(), ElementCount(), OnInitializeElement, OnDestroyElement,
                setUpdateContentSize, null, isNeedDestroyWhenDespawn);
        }

        /// <summary>
        /// Requires the found content to be a UISmartScrollViewContent; for any other content type
        /// the cast throws InvalidCastException.
        /// </summary>
        protected void AddUIWrapContent(int addDataCount = 1)
        {
            ((UISmartScrollViewContent)UIWrapContent).AddElements(addDataCount);

        }

        public void Reset()
        {
            UIWrapContent.Reset();
        }

        /// <summary>
        /// The defaults give an empty prefab path and zero elements, so a subclass must override
        /// both before InitUIWrapContent builds anything.
        /// </summary>
        public virtual string GetElementPrefabResourcePath()
        {
            return string.Empty;
        }

        public virtual int ElementCount()
        {
            return 0;
        }


        public virtual void OnInitializeElement(GameObject go, int dataIndex)
        {
        }

        /// <summary>
        /// Because of the null check, callers can wait before OnRegister has found a content; in
        /// that case the coroutine ends at once.
        /// </summary>
        public IEnumerator WaitForFinishInitializeElementAsync()
        {
            if (null == UIWrapContent)
            {
                yield break;
            }

            yield return UIWrapContent.WaitForSetUpdateRectElementAsync();
        }

        public virtual void OnDestroyElement(GameObject go, int elementIndex)
        {
        }

        public void DestroyAll()
        {
            UIWrapContent.OnDestroyAllElements();
        }


        public void RefreshAll()
        {
            UIWrapContent.RefreshAll();
        }

        public void Refresh(int dataIndex)
        {
            UIWrapContent.Refresh(dataIndex);
        }

        public UIContentElement GetByDataIndex(int dataIndex)
        {
            return UIWrapContent.GetByDataIndex(dataIndex);
        }

        public void SetScrollbarValue(float value, float changeTime = 0)
        {
            UIWrapContent.SetScrollbarValue(value, changeTime);
        }

        public float GetScrollbarValue()
        {
            return UIWrapContent.GetScrollbarValue();
        }

    }

    /// <summary>
    /// Same pattern as UIScrollElementView, but over a UIMapScrollViewContent with a two-axis
    /// scroll position and an element-index callback.
    /// </summary>
    public class UIScrollMapElementView : UIElementView, IUIContentElementView
    {
        public UIMapScrollViewContent UIMapWrapContent;

        protected UIScrollMapElementView(Transform elementViewTransform, EventTriggerListener.PointerDelegate onClickDelegate) : base(elementViewTransform, onClickDelegate)
        {
        }

        public override void OnRegister()
        {
            UIMapWrapContent = Transform.gameObject.GetComponentInChildren<UIMapScrollViewContent>();
        }



        /// <summary> 不想刷新 拖动滚动条时 设置 setUpdateContentSize = null。 </summary>
        protected void InitUIWrapContent(Action setUpdateContentSize = null)
        {
            // Unlike the plain list, this one passes GetElementIndexFunc and leaves the
            // destroy-on-despawn flag to the content's default.
            UIMapWrapContent.Init(GetElementPrefabResourcePath(), ElementCount(), OnInitializeElement, OnDestroyElement,
                setUpdateContentSize, GetElementIndexFunc);

        }

        /// <summary>
        /// Subscribes to the content's ScrollRect value-changed event, which reports the position
        /// as a Vector2; needs OnRegister first.
        /// </summary>
        protected void OnValueChangedAddListener(UnityEngine.Events.UnityAction<Vector2> onValueChanged)
        {
            UIMapWrapContent.ScrollRect.onValueChanged.AddListener(onValueChanged);
        }

        public virtual string GetElementPrefabResourcePath()
        {
            return string.Empty;
        }

        public virtual int ElementCount()
        {
            return 0;
        }


        public virtual void OnInitializeElement(GameObject go, int dataIndex)
        {
        }

        public IEnumerator WaitForFinishInitializeElementAsync()
        {
            if (null == UIMapWrapContent)
            {
                yield break;
            }

            yield return UIMapWrapContent.WaitForSetUpdateRectElementAsync();
        }

        public virtual void OnDestroyElement(GameObject go, int dataIndex)
        {
        }

        /// <summary>
        /// By default every data index maps to element index 0; override this to return a different
        /// index per data item.
        /// </summary>
        public virtual int GetElementIndexFunc(int dataIndex)
        {
            return 0;
        }

       
        public void SetScrollbarValue(Vector2 value, float changeTime = 0)
        {
            UIMapWrapContent.SetScrollbarValue(value, changeTime);
        }

        public Vector2 GetScrollbarValue()
        {
           return UIMapWrapContent.GetScrollbarValue();
        }

    }


    /// <summary>
    /// Like UIScrollElementView, but over a UIMultiSmartScrollViewContent, with an element-index
    /// callback and a reinit flag.
    /// </summary>
    public class UIScrollMultiElementView : UIElementView, IUIContentElementView
    {
        public UIMultiSmartScrollViewContent UiMultiWrapContent;

        protected UIScrollMultiElementView(Transform elementViewTransform, EventTriggerListener.PointerDelegate onClickDelegate) : base(elementViewTransform, onClickDelegate)
        {
        }

        public override void OnRegister()
        {
            // Passing true includes inactive children, so the content is found even while its
            // object is hidden.
            UiMultiWrapContent = Transform.gameObject.GetComponentInChildren<UIMultiSmartScrollViewContent>(true);
        }



        /// <summary> 不想刷新 拖动滚动条时 设置 setUpdateContentSize = null。</summary>
        protected void InitUIWrapContent(Action setUpdateContentSize = null, bool isReinit = false)
        {
            // isReinit is passed through by name; what it does is up to the content.
            UiMultiWrapContent.Init(GetElementPrefabResourcePath(), ElementCount(), OnInitializeElement, OnDestroyElement,
                setUpdateContentSize, GetElementIndexFunc, isReinit: isReinit);
        }

        protected void AddUIWrapContent(int addDataCount = 1)
        {
            UiMultiWrapContent.AddElements(addDataCount);
        }

        public void Reset()
        {
            UiMultiWrapContent.Reset();
        }

        public virtual string GetElementPrefabResourcePath()
        {
            return string.Empty;
        }

        public virtual int ElementCount()
        {
            return 0;
        }


        public virtual void OnInitializeElement(GameObject go, int dataIndex)
        {
        }

        public IEnumerator WaitForFinishInitializeElementAsync()
        {
            if (null == UiMultiWrapContent)
            {
                yield break;
            }

            yield return UiMultiWrapContent.WaitForSetUpdateRectElementAsync();
        }

        public virtual void OnDestroyElement(GameObject go, int dataIndex)
        {
        }

        public virtual int GetElementIndexFunc(int dataIndex)
        {
            return 0;
        }
        
        public void RefreshAll()
        {
            UiMultiWrapContent.RefreshAll();
        }

        public void Refresh(int dataIndex)
        {
            UiMultiWrapContent.Refresh(dataIndex);

        }

        public UIContentElement GetByDataIndex(int dataIndex)
        {
            return UiMultiWrapContent.GetByDataIndex(dataIndex);
        }

        public void SetScrollbarValue(float value, float changeTime = 0)
        {
            UiMultiWrapContent.SetScrollbarValue(value, changeTime);
        }

        public float GetScrollbarValue()
        {
            return UiMultiWrapContent.GetScrollbarValue();
        }

    
    }


    /// <summary>
    /// Adds selection state to a scroll list whose content is a UIToggleScrollViewContent. In
    /// single mode the selected index lives on the content and MultiSelected is null; in multi mode
    /// MultiSelected holds the selected data indexes.
    /// </summary>
    [Serializable]
    public abstract class UIScrollToggleElementView : UIScrollElementView
    {
        public          HashSet<int> MultiSelected;
        private         Action              _onSelectedChanged;
        private         Func<int, bool, bool> _surePreFunc;
        public          int SingleSelectedIndex
        {
            get => UIToggleWrapContent.SingleSelectedIndex;
        }

        /// <summary>
        /// Null when the registered content is not a UIToggleScrollViewContent; every toggle member
        /// that dereferences it then throws.
        /// </summary>
        public UIToggleScrollViewContent UIToggleWrapContent => UIWrapContent as UIToggleScrollViewContent;

        /// <summary>
        /// Cap checked only when a new multi selection is added. Zero, the Init default, blocks
        /// every new multi selection.
        /// </summary>
        private int _maxMultiToggleCount;

        protected UIScrollToggleElementView(Transform elementViewTransform, EventTriggerListener.PointerDelegate onClickDelegate) : base(elementViewTransform, onClickDelegate)
        {
        }


        /// <summary>
        ///  Call this function before  RegisterElementUIListener
        /// </summary>
        protected void Init(
            Action        onSelectedChanged      = null
            , bool        isSingleToggle         = true
            , int         defaultSingleSelectedIndex = -1
            , bool        singleIsCanAllNoSelect = false
            , Func<int, bool, bool> surePreFunc = null
            , int maxMultiToggleCount            = 0
            , List<int> dataIndexs = null
            ,bool isNeedDestroyWhenDespawn = false
        )
        {
            _onSelectedChanged = onSelectedChanged;
            _maxMultiToggleCount = maxMultiToggleCount;
            _surePreFunc = surePreFunc;
            // Single mode drops any earlier set. Multi mode starts a fresh set seeded from
            // dataIndexs; duplicates collapse, and the seed is not checked against
            // maxMultiToggleCount.
            if (isSingleToggle)
            {
                MultiSelected = null;
            }
            else
            {
                MultiSelected = new HashSet<int>();
                if (dataIndexs != null)
                {
                    for (int i = 0; i < dataIndexs.Count; i++)
                    {
                        MultiSelected.Add(dataIndexs[i]);
                    }
                }

            }

            // The toggle settings reach the content before InitUIWrapContent runs, and
            // OnSetElementToggle becomes the content's toggle callback.
            UIToggleWrapContent.Init(isSingleToggle: isSingleToggle, onSetElementToggle: OnSetElementToggle, defaultSingleSelectedIndex: defaultSingleSelectedIndex, singleIsCanAllNoSelect:
              singleIsCanAllNoSelect);
            InitUIWrapContent(isNeedDestroyWhenDespawn: isNeedDestroyWhenDespawn);

            // Fires once after setup, so listeners can read the initial selection without any
            // click.
            _onSelectedChanged?.Invoke();
        }

  
        /// <summary>
        /// Entry point that the toggle content calls. Indexes outside 0..ElementCount()-1 are
        /// dropped, and _surePreFunc, when set, can veto the change by returning false before any
        /// state changes.
        /// </summary>
        protected void OnSetElementToggle(int dataIndex, bool isToggle)
        {
            if (dataIndex < 0 || dataIndex >= ElementCount())
            {
                return;
            }

            if (null != _surePreFunc)
            {
                if (!_surePreFunc(dataIndex, isToggle))
                {
                    return;
                }
            }
            SetElementToggle(dataIndex, isToggle);
        }

        protected void SetElementToggle(int dataIndex, bool isToggle)
        {
            if (UIToggleWrapContent.IsSingleToggle)
            {
                if (isToggle && !UIToggleWrapContent.SingleIsCanAllNoSelect)//该Log属性不支持全都不选中
                {
                    return;
                }
                // Example: isToggle false with index 3 selects 3. isToggle true gets here only
                // when SingleIsCanAllNoSelect is set, and clears the selection to -1. The listener
                // runs before SetToggle pushes the new index, including -1, to the content.
                UIToggleWrapContent.SingleSelectedIndex = isToggle ? -1 : dataIndex;
                _onSelectedChanged?.Invoke();
                UIToggleWrapContent.SetToggle(UIToggleWrapContent.SingleSelectedIndex, true);
            }
            else
            {
                //挤出去了  
                if (MultiSelected.Count >= _maxMultiToggleCount && !MultiSelected.Contains(dataIndex))
                {
                    return;
                }

                // Multi mode ignores isToggle and flips membership, calling the listener after
                // each change. Example: with a cap of 3 and {1,4,7} selected, index 2 was rejected
                // above, while index 4 is removed here.
                if (!MultiSelected.Contains(dataIndex))
                {
                    UIToggleWrapContent.SetToggle(dataIndex, true);
                    MultiSelected.Add(dataIndex);
                    _onSelectedChanged?.Invoke();
                }
                else
                {
                    UIToggleWrapContent.SetToggle(dataIndex, false);
                    MultiSelected.Remove(dataIndex);
                    _onSelectedChanged?.Invoke();
                }

            }
        }



        /// <summary>
        ///  Call this function after  RegisterElementUIListener
        /// </summary>
        protected bool OnGetElementToggle(int dataIndex)
        {
            // Out-of-range indexes read as unselected. Single mode compares with the content's
            // selected index, so -1 matches no valid index; multi mode checks the set.
            if (dataIndex < 0 || dataIndex >= ElementCount())
            {
                return false;
            }

            if (UIToggleWrapContent.IsSingleToggle)//该Log属性不支持全都不选中
            {
                return dataIndex == UIToggleWrapContent.SingleSelectedIndex;
            }

            return MultiSelected.Contains(dataIndex);




        }



    }




}
