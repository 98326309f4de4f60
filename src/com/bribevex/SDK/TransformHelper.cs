/*
 * Transform helpers: a breadth-first search for a named descendant carrying a component, a reset
 * of local position, rotation and scale, reparenting only when the parent changes, and
 * TransformData, which stores and restores a local position and Euler rotation. Each of them does
 * nothing when given a null transform.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.bribevex.SDK
{
    /// <summary>
    /// Transform 工具：按名字深度查找组件、复位、只在需要时换父节点，以及保存/还原位置朝向的 TransformData
    /// </summary>
    public static class TransformHelper
    {
        /// <summary>
        /// 一个 Transform 的本地位置和本地朝向（欧拉角）
        /// </summary>
        [Serializable]
        public struct TransformData
        {
            public Vector3 Position;

            public Vector3 Rotation;

            public TransformData(Transform transform)
            {
                // A struct constructor must assign every field before calling an instance method
                // such as Save. With a null transform the data stays zero.
                Position = Vector3.zero;
                Rotation = Vector3.zero;
                Save(transform);
            }

            /// <summary>
            /// 记下 transform 当前的本地位置和朝向
            /// </summary>
            public void Save(Transform transform)
            {
                if (null == transform)
                {
                    return;
                }

                Position = transform.localPosition;
                // Unity reports these angles in the 0–360 range, so a saved -30 comes back as 330,
                // which gives the same rotation.
                Rotation = transform.localEulerAngles;
            }

            /// <summary>
            /// 把记下的本地位置和朝向设置到 transform 上
            /// </summary>
            public void Load(Transform transform)
            {
                if (null == transform)
                {
                    return;
                }

                transform.localPosition = Position;
                transform.localEulerAngles = Rotation;
            }
        }

        /// <summary>
        /// 在 root 及其所有子孙（包括未激活的）中按层次先浅后深找第一个名字为 name 且带 T 组件的节点，返回该组件
        /// </summary>
        public static T GetComponentByName<T>(Transform root, string name) where T : Component
        {
            if (null == root || string.IsNullOrEmpty(name))
            {
                return null;
            }

            // Breadth-first: nodes nearer the root are checked before deeper ones, so with
            // matching nodes at depth 1 and depth 2 the depth-1 node wins. A node whose name
            // matches but that has no T is passed over, and the search continues, including into
            // its children.
            var queue = new Queue<Transform>();
            queue.Enqueue(root);
            while (queue.Count > 0)
            {
                Transform current = queue.Dequeue();
                // Names must match exactly, case included.
                if (string.Equals(current.name, name, StringComparison.Ordinal))
                {
                    T component = current.GetComponent<T>();
                    if (null != component)
                    {
                        return component;
                    }
                }

                for (int i = 0; i < current.childCount; ++i)
                {
                    queue.Enqueue(current.GetChild(i));
                }
            }

            return null;
        }

        /// <summary>
        /// 复位：本地位置、朝向归零，缩放为 1
        /// </summary>
        public static void Reset(this Transform transform)
        {
            if (null == transform)
            {
                return;
            }

            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.identity;
            transform.localScale = Vector3.one;
        }

        /// <summary>
        /// 父节点不同时才设置父节点
        /// </summary>
        public static void SetParentSilent(this Transform transform, Transform parent, bool worldPositionStays = true)
        {
            if (null == transform)
            {
                return;
            }

            // A null parent equals the parent of a root-level transform, so passing null for a
            // root leaves it untouched.
            if (transform.parent != parent)
            {
                transform.SetParent(parent, worldPositionStays);
            }
        }
    }
}
