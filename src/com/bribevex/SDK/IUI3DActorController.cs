using UnityEngine;

namespace com.bribevex.SDK
{
    /// <summary>
    /// 显示在UI里的3D演员：挂在UI3D摄像机下的地板节点上，由摄像机渲染到界面的RawImage
    /// </summary>
    public interface IUI3DActorController : IActorController
    {
        /// <summary>
        /// 渲染这个演员的UI3D摄像机
        /// </summary>
        Camera Camera { get; }

        /// <summary>
        /// 演员站位相对地板的变换
        /// </summary>
        TransformHelper.TransformData TransformData { get; }

        /// <summary>
        /// 摄像机下挂载演员的地板节点，显示时建立，隐藏时销毁
        /// </summary>
        Transform UIFloor { get; set; }
    }
}
