/*
 * Fills the [AutoUIInject] fields of a component by finding nodes under its transform and turning
 * each found node into the field's type. Per-type reflection results are built once and cached.
 * GetUIInject drives Inject, which recurses into nested UIElementView instances and collects their
 * OnRegister calls. A UIView's OnClick is wired to every EventTriggerListener and UIElementView
 * created along the way. The collected registrations are either handed to a UIViewBase or run at
 * once.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using UnityEngine;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// 自动注入工厂：按字段上的 [AutoUIInject] 从节点下查找对象并赋值，每个类型的反射结果只计算一次。
    /// 支持 GameObject、Transform、RectTransform、组件（EventTriggerListener 没有时自动添加）、UIElementView、AutoInjectUI 以及它们的数组。
    /// 界面（UIView）的按钮点击转给界面的 OnClick；UIElementView 的 OnRegister 在界面启动时调用
    /// </summary>
    public class AutoUIInjectFactory : Singleton<AutoUIInjectFactory>
    {
        /// <summary>
        /// Chosen once per field from its element type; CreateValue uses it to decide how a found
        /// node becomes a value.
        /// </summary>
        private enum InjectKind
        {
            GameObject,
            Transform,
            RectTransform,
            EventTriggerListener,
            AutoInjectUI,
            UIElementView,
            Component,
        }

        /// <summary>
        /// 一个要注入的字段
        /// </summary>
        private class FieldInject
        {
            public FieldInfo Field;
            public AutoUIInjectAttribute Attribute;
            public bool IsArray;
            public Type ElementType;
            public InjectKind Kind;
            public ConstructorInfo ElementViewConstructor;
        }

        /// <summary>
        /// The exact constructor signature required of injectable UIElementView types: the view's
        /// node, then the click delegate.
        /// </summary>
        private static readonly Type[] s_ElementViewConstructorTypes = { typeof(Transform), typeof(EventTriggerListener.PointerDelegate) };

        /// <summary>
        /// Cache keyed by the concrete runtime type. Entries are never removed, and a type with no
        /// usable fields caches an empty array.
        /// </summary>
        private readonly Dictionary<Type, FieldInject[]> _fieldInjects = new Dictionary<Type, FieldInject[]>();

        /// <summary>
        /// 从对象自身的节点注入它的字段
        /// </summary>
        public void GetUIInject(IAutoInjectUI autoInjectUI)
        {
            var component = autoInjectUI as Component;
            if (null == component)
            {
                LogManager.LogError("AutoUIInject 的对象必须是组件：", null == autoInjectUI ? "null" : autoInjectUI.GetType().Name);
                return;
            }

            var uiView = autoInjectUI as UIView;
            // Non-view components get a null delegate, so their listeners keep whatever click
            // handler they already had.
            EventTriggerListener.PointerDelegate onClickDelegate = null == uiView ? null : new EventTriggerListener.PointerDelegate(uiView.OnClick);

            var registerActions = new List<Action>();
            Inject(autoInjectUI, component.transform, onClickDelegate, registerActions);

            // Views keep the registrations for later via AddRegisterActions; any other component
            // runs them right after injection, in the collected order.
            var uiViewBase = autoInjectUI as UIViewBase;
            if (null != uiViewBase)
            {
                uiViewBase.AddRegisterActions(registerActions);
                return;
            }

            foreach (var registerAction in registerActions)
            {
                registerAction();
            }
        }

        /// <summary>
        /// 注入对象的字段；新建的 UIElementView 的 OnRegister 按内层先、外层后的顺序放进 registerActions
        /// </summary>
        private void Inject(object target, Transform root, EventTriggerListener.PointerDelegate onClickDelegate, List<Action> registerActions)
        {
            foreach (var fieldInject in GetFieldInjects(target.GetType()))
            {
                string[] paths = fieldInject.Attribute.GetPaths(fieldInject.Field.Name);
                if (fieldInject.IsArray)
                {
                    // Missing nodes or components are logged as warnings and skipped, so the array
                    // can be shorter than the path list: ("X/Cash?", 1, 3) with Cash2 absent
                    // produces a two-element array.
                    var values = new List<object>();
                    foreach (var path in paths)
                    {
                        Transform child = FindChild(root, path);
                        if (null == child)
                        {
                            LogManager.LogWarning(target.GetType().Name, ".", fieldInject.Field.Name, " 找不到节点 ", path);
                            continue;
                        }

                        object value = CreateValue(fieldInject, child, onClickDelegate, registerActions);
                        if (null == value)
                        {
                            LogManager.LogWarning(target.GetType().Name, ".", fieldInject.Field.Name, " 节点 ", path, " 上没有 ", fieldInject.ElementType.Name);
                            continue;
                        }

                        values.Add(value);
                    }

                    Array array = Array.CreateInstance(fieldInject.ElementType, values.Count);
                    for (int i = 0; i < values.Count; i++)
                    {
                        array.SetValue(values[i], i);
                    }
                    fieldInject.Field.SetValue(target, array);
                }
                else
                {
                    // For a single field the paths are alternatives: the first one that resolves
                    // wins, and only a total miss leaves the field untouched.
                    Transform child = null;
                    foreach (var path in paths)
                    {
                        child = FindChild(root, path);
                        if (null != child)
                        {
                            break;
                        }
                    }

                    if (null == child)
                    {
                        LogManager.LogError(target.GetType().Name, ".", fieldInject.Field.Name, " 找不到节点 ", string.Join(", ", paths));
                        continue;
                    }

                    object value = CreateValue(fieldInject, child, onClickDelegate, registerActions);
                    if (null == value)
                    {
                        LogManager.LogError(target.GetType().Name, ".", fieldInject.Field.Name, " 节点 ", child.name, " 上没有 ", fieldInject.ElementType.Name);
                    }
                    // When the node exists but the conversion yields null, the field is still
                    // overwritten with null after the error.
                    fieldInject.Field.SetValue(target, value);
                }
            }
        }

        private static Transform FindChild(Transform root, string path)
        {
            // An empty path is how GetPaths marks the root node itself.
            if (string.IsNullOrEmpty(path))
            {
                return root;
            }

            return root.Find(path);
        }

        private object CreateValue(FieldInject fieldInject, Transform child, EventTriggerListener.PointerDelegate onClickDelegate, List<Action> registerActions)
        {
            switch (fieldInject.Kind)
            {
                case InjectKind.GameObject:
                    return child.gameObject;
                case InjectKind.Transform:
                    return child;
                case InjectKind.RectTransform:
                    // Under a Canvas the transform already is the RectTransform; a plain Transform
                    // gives null, which the caller logs.
                    return child as RectTransform ?? child.GetComponent<RectTransform>();
                case InjectKind.EventTriggerListener:
                {
                    // The listener is added when missing. Its click delegate is replaced only when
                    // there is a view to forward to.
                    var listener = child.GetComponent(fieldInject.ElementType) as EventTriggerListener;
                    if (null == listener)
                    {
                        listener = child.gameObject.AddComponent(fieldInject.ElementType) as EventTriggerListener;
                    }

                    if (null != listener && null != onClickDelegate)
                    {
                        listener.OnClickDelegate = onClickDelegate;
                    }
                    return listener;
                }
                case InjectKind.AutoInjectUI:
                    return AutoInjectUI.TouchAutoInjectUI(child.gameObject, fieldInject.ElementType);
                case InjectKind.UIElementView:
                {
                    // The nested view is injected from its own node before its OnRegister is
                    // queued, so for views nested A > B > C the queue runs C, B, A.
                    var elementView = (UIElementView)fieldInject.ElementViewConstructor.Invoke(new object[] { child, onClickDelegate });
                    Inject(elementView, child, onClickDelegate, registerActions);
                    registerActions.Add(elementView.OnRegister);
                    return elementView;
                }
                default:
                {
                    var component = child.GetComponent(fieldInject.ElementType);
                    // The explicit comparison turns a component that Unity reports as null into a
                    // real null, which the caller checks.
                    return null == component ? null : component;
                }
            }
        }

        /// <summary>
        /// 类型上要注入的字段（含基类的字段），按类型缓存
        /// </summary>
        private FieldInject[] GetFieldInjects(Type type)
        {
            FieldInject[] fieldInjects;
            if (_fieldInjects.TryGetValue(type, out fieldInjects))
            {
                return fieldInjects;
            }

            var types = new List<Type>();
            // Collects the type and its ancestors up to, but not including, MonoBehaviour or
            // object. Each is inserted at the front so base-class fields are injected before
            // derived ones.
            for (var t = type; null != t && typeof(object) != t && typeof(MonoBehaviour) != t; t = t.BaseType)
            {
                types.Insert(0, t);
            }

            var list = new List<FieldInject>();
            foreach (var t in types)
            {
                // Using DeclaredOnly on each level is what reaches private fields of base classes,
                // which a single GetFields on the derived type would not return.
                foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var attribute = field.GetCustomAttribute<AutoUIInjectAttribute>(true);
                    if (null == attribute)
                    {
                        continue;
                    }

                    FieldInject fieldInject = CreateFieldInject(field, attribute);
                    if (null != fieldInject)
                    {
                        list.Add(fieldInject);
                    }
                }
            }

            // Fields whose type cannot be injected are dropped here, so their error is logged only
            // the first time the type is seen.
            fieldInjects = list.ToArray();
            _fieldInjects.Add(type, fieldInjects);
            return fieldInjects;
        }

        private static FieldInject CreateFieldInject(FieldInfo field, AutoUIInjectAttribute attribute)
        {
            var fieldInject = new FieldInject
            {
                Field = field,
                Attribute = attribute,
                IsArray = field.FieldType.IsArray,
                ElementType = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType,
            };

            // The checks run from most to least specific: EventTriggerListener and AutoInjectUI
            // are also Components, so they must be matched before the general Component case.
            Type elementType = fieldInject.ElementType;
            if (typeof(GameObject) == elementType)
            {
                fieldInject.Kind = InjectKind.GameObject;
            }
            else if (typeof(RectTransform) == elementType)
            {
                fieldInject.Kind = InjectKind.RectTransform;
            }
            else if (typeof(Transform) == elementType)
            {
                fieldInject.Kind = InjectKind.Transform;
            }
            else if (typeof(EventTriggerListener).IsAssignableFrom(elementType))
            {
                fieldInject.Kind = InjectKind.EventTriggerListener;
            }
            else if (typeof(AutoInjectUI).IsAssignableFrom(elementType))
            {
                fieldInject.Kind = InjectKind.AutoInjectUI;
            }
            else if (typeof(UIElementView).IsAssignableFrom(elementType))
            {
                fieldInject.Kind = InjectKind.UIElementView;
                // Abstract types cannot be constructed, so they are rejected through the same
                // missing-constructor error.
                fieldInject.ElementViewConstructor = elementType.IsAbstract
                    ? null
                    : elementType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, s_ElementViewConstructorTypes, null);
                if (null == fieldInject.ElementViewConstructor)
                {
                    LogManager.LogError(field.DeclaringType.Name, ".", field.Name, " 的类型 ", elementType.Name, " 没有构造函数 (Transform, EventTriggerListener.PointerDelegate)");
                    return null;
                }
            }
            else if (typeof(Component).IsAssignableFrom(elementType) || elementType.IsInterface)
            {
                // Interface element types also reach here and are resolved with GetComponent on
                // the interface type.
                fieldInject.Kind = InjectKind.Component;
            }
            else
            {
                LogManager.LogError(field.DeclaringType.Name, ".", field.Name, " 的类型 ", elementType.Name, " 不能自动注入");
                return null;
            }

            return fieldInject;
        }
    }
}
