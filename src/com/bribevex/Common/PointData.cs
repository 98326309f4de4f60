/*
 * Serializable position and Euler rotation for one configured point.
 */
using System;
using UnityEngine;

namespace com.bribevex.Common
{
    /// <summary>
    /// 配置里的一个点：位置和朝向（欧拉角）
    /// </summary>
    [Serializable]
    public class PointData
    {
        public Vector3 Position;
        public Vector3 Rotation;
    }
}
