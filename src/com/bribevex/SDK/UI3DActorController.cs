/*
 * Describes an actor shown through a UI camera. The constructor keeps the camera and transform
 * data, instantiation announces the actor with a show signal, and Destroy sends a hide signal
 * before the base teardown. Listeners receive the controller itself and read Camera, TransformData
 * and UIFloor from it.
 */
using com.bribevex.Common;
using com.bribevex.Context.UI;
using UnityEngine;

namespace com.bribevex.SDK
{
    /// <summary>
    /// UI3D演员：实例化后发 ShowUI3DActorSignal 挂到UI3D摄像机下显示，销毁时先发 HideUI3DActorSignal 拆下地板
    /// </summary>
    public class UI3DActorController : ActorController, IUI3DActorController
    {
        public Camera Camera { get; private set; }

        public TransformHelper.TransformData TransformData { get; private set; }

        public Transform UIFloor { get; set; }

        public UI3DActorController(string prefabResourcePath, Camera camera, TransformHelper.TransformData transformData, Transform parent)
            : base(prefabResourcePath, parent)
        {
            Camera = camera;
            TransformData = transformData;
        }

        protected override void OnInstantiated()
        {
            Singleton<UISignalManager>.Instance.ShowUI3DActorSignal.Dispatch(this);
        }

        public override void Destroy()
        {
            // Hide is sent only when a floor was attached and the instance still exists.
            if (null != UIFloor && null != Transform)
            {
                Singleton<UISignalManager>.Instance.HideUI3DActorSignal.Dispatch(this);
            }

            base.Destroy();
        }
    }
}
