using System.Collections;
using UnityEngine;

namespace com.bribevex.SDK
{
    /// <summary>
    /// 演员（场景或UI里由预设实例化出来的模型）的控制接口
    /// </summary>
    public interface IActorController
    {
        /// <summary>
        /// 唯一Id
        /// </summary>
        long Guid { get; }

        /// <summary>
        /// 模型实例的节点，实例化之前为 null
        /// </summary>
        Transform Transform { get; }

        /// <summary>
        /// 从对象池管理器里取出模型实例；isActive 决定实例是否激活
        /// </summary>
        IEnumerator InstantiateAsync(bool isActive, PrefabPoolManager prefabPoolManager, PrefabPoolManager.PrefabPriority priority);

        /// <summary>
        /// 开关模型受重力影响
        /// </summary>
        void EnableGravity(bool isEnable);

        /// <summary>
        /// 立即销毁：模型实例回收进对象池
        /// </summary>
        void Destroy();
    }
}
