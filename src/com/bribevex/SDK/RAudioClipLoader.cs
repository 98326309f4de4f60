using UnityEngine;

namespace com.bribevex.SDK
{
    /// <summary>
    /// 音频加载器
    /// </summary>
    public sealed class RAudioClipLoader : RSimpleResourceLoader<RAudioClipLoader, AudioClip>
    {
    }
}
