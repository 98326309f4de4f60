/*
 * Mounts a 3D UI actor under its camera. It builds a node named by the controller's Guid under the
 * camera, then a Stand child that takes the stored transform data. The actor is then moved under
 * Stand, and the whole floor tree is set to layer 8.
 */
using com.bribevex.Common;
using com.bribevex.SDK;
using strange.extensions.command.impl;
using UnityEngine;

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// 显示UI3D演员视图组件
    /// </summary>
    public class ShowUI3DActorCommand : UIBaseCommand
    {
        [Inject]
        public IUI3DActorController IUI3DActorController { get; set; }

        public override void Execute()
        {
            // 在摄像机下面新建节点, 用于挂载UI模型
            if (null == IUI3DActorController.Camera)
            {
                LogManager.LogError("没有摄像机");
                return;
            }

            GameObject floorGameObject = new GameObject(IUI3DActorController.Guid.ToString());
            floorGameObject.transform.parent = IUI3DActorController.Camera.transform;
            TransformHelper.Reset(floorGameObject.transform);
            IUI3DActorController.UIFloor = floorGameObject.transform;

            GameObject standGameObject = new GameObject("Stand");
            standGameObject.transform.parent = floorGameObject.transform;
            TransformHelper.Reset(standGameObject.transform);
            // Load runs after Reset, so the stored transform data is what remains on Stand.
            IUI3DActorController.TransformData.Load(standGameObject.transform);
            
            IUI3DActorController.Transform.parent = standGameObject.transform;
            TransformHelper.Reset(IUI3DActorController.Transform);

            GameObjectHelper.SetLayer(floorGameObject, 8, true);
        }
    }
}
