// Stand-in for Unity's art assets (Sprite, Texture, Texture2D, RenderTexture, Material, Shader, Mesh, Font, AudioClip, AnimationClip): blank placeholders that hold the values set on them.
namespace UnityEngine
{
    public partial class Texture : Object { }
    public partial class Texture2D : Texture { }
    public partial class RenderTexture : Texture { }
    public partial class Sprite : Object { }
    public partial class Material : Object { }
    public partial class Shader : Object { }
    public partial class Mesh : Object { }
    public partial class Font : Object { }
    public partial class AudioClip : Object { }
    public partial class AnimationClip : Object { }
}
