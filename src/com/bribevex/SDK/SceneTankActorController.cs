/*
 * A scene tank actor whose model is created from the prefab path under the given parent;
 * ActorController does all the work.
 */
using UnityEngine;

namespace com.bribevex.SDK
{
    /// <summary>
    /// 场景里的坦克演员：模型实例挂在场景的演员节点下（不进UI3D摄像机）
    /// </summary>
    public class SceneTankActorController : ActorController
    {
        public SceneTankActorController(string prefabResourcePath, Transform parent)
            : base(prefabResourcePath, parent)
        {
        }
    }
}
