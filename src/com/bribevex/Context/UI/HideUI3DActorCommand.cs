/*
 * Removes the floor that holds the 3D actor in the UI, if there is one. It detaches the actor's
 * transform, calls Reset on it, destroys the floor's GameObject and clears the reference, so
 * running again returns early. Unity's Object.Destroy takes effect at the end of the frame.
 */
using UnityEngine;
using com.bribevex.SDK;

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// 隐藏3D角色
    /// </summary>
    public class HideUI3DActorCommand : UIBaseCommand
    {
        [Inject]
        public SDK.IUI3DActorController IUI3DActorController
        {
            get;
            set;
        }

        public override void Execute()
        {
            if (null == IUI3DActorController.UIFloor)
            {
                return;
            }
            IUI3DActorController.Transform.parent = null;
            IUI3DActorController.Transform.Reset();
            UnityEngine.Object.Destroy(IUI3DActorController.UIFloor.gameObject);
            IUI3DActorController.UIFloor = null;
        }
    }
}
