// Stand-in for Unity's art and sound assets (Texture, Sprite, AudioClip, Shader, Material): engine
// assets with no data here; a blank placeholder file under Resources/ stands for each.
namespace UnityEngine
{
    public class Texture : Object { }
    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class Shader : Object { }
    public class GUISkin : Object { }
}
