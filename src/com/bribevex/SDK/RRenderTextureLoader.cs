using UnityEngine;

namespace com.bribevex.SDK
{
    /// <summary>
    /// 渲染贴图加载器
    /// </summary>
    public sealed class RRenderTextureLoader : RSimpleResourceLoader<RRenderTextureLoader, RenderTexture>
    {
    }
}
