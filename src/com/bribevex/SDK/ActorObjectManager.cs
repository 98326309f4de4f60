/*
 * Creates UI3D actors, keeps the list of actors still alive and tears them down. Every actor is
 * parented under one root object that is created on first use and survives scene loads; Destroy
 * destroys all listed actors and then every child still under that root, leaving the root itself
 * in place.
 */
using System.Collections.Generic;
using com.bribevex.Common;
using UnityEngine;
using Object = UnityEngine.Object;

namespace com.bribevex.SDK
{
    /// <summary>
    /// 演员管理器：创建并登记场景和UI里的演员，模型实例挂在常驻的演员根节点下，统一销毁
    /// </summary>
    public class ActorObjectManager
    {
        private readonly List<IActorController> _aliveObjects = new List<IActorController>();

        private Transform _rootTransform;

        /// <summary>
        /// 演员根节点
        /// </summary>
        public Transform RootTransform
        {
            get
            {
                // Unity's null check is also true after the root was destroyed, so a new root is
                // created in that case.
                if (null == _rootTransform)
                {
                    var rootGameObject = new GameObject("ActorRoot");
                    Object.DontDestroyOnLoad(rootGameObject);
                    _rootTransform = rootGameObject.transform;
                }

                return _rootTransform;
            }
        }

        /// <summary>
        /// 按模型表的模型创建UI3D演员（还需 InstantiateAsync 才有实例）
        /// </summary>
        public IUI3DActorController CreateUI3DActor(int modelId, Camera camera, TransformHelper.TransformData transformData)
        {
            TableTemplateModel modelTemplate = ManagerMediator.DataManager.GetTableData<TableTemplateModel>(modelId);
            if (null == modelTemplate)
            {
                LogManager.LogError("模型表里没有模型 ", modelId);
            }

            // A missing model id is logged, but an actor with a null prefab path is still created
            // and registered.
            return CreateUI3DActor(null == modelTemplate ? null : modelTemplate.ModelResourcePath, camera, transformData);
        }

        /// <summary>
        /// 按预设路径创建UI3D演员（还需 InstantiateAsync 才有实例）
        /// </summary>
        public IUI3DActorController CreateUI3DActor(string prefabResourcePath, Camera camera, TransformHelper.TransformData transformData)
        {
            var actor = new UI3DActorController(prefabResourcePath, camera, transformData, RootTransform);
            _aliveObjects.Add(actor);
            return actor;
        }

        public List<IActorController> GetAllAliveObjects()
        {
            // Returns a copy, so callers can iterate while actors are destroyed or removed.
            return new List<IActorController>(_aliveObjects);
        }

        /// <summary>
        /// 立即销毁一个演员
        /// </summary>
        public void DestroyObjectImmediately(IActorController actor)
        {
            if (null == actor)
            {
                return;
            }

            // The actor is destroyed even if it was not in the list.
            _aliveObjects.Remove(actor);
            actor.Destroy();
        }

        /// <summary>
        /// 销毁全部演员，清空演员根节点
        /// </summary>
        public void Destroy()
        {
            // Cleared before the actors are destroyed, so the manager lists none of them while
            // their Destroy calls run.
            List<IActorController> actors = GetAllAliveObjects();
            _aliveObjects.Clear();
            foreach (IActorController actor in actors)
            {
                actor.Destroy();
            }

            if (null == _rootTransform)
            {
                return;
            }

            // Also removes any child not owned by a listed actor; Object.Destroy takes effect at
            // the end of the frame.
            for (int i = _rootTransform.childCount - 1; i >= 0; --i)
            {
                Object.Destroy(_rootTransform.GetChild(i).gameObject);
            }
        }
    }
}
