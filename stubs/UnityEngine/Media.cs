// Stand-in for the Unity engine's cameras, canvases, animations, textures and sounds. There is no
// renderer or sound device: each only holds the state the scripts set.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
    }

    public class Canvas : Behaviour
    {
    }

    public class Texture : Object
    {
        public Texture(string name) { this.name = name; }
    }

    /// <summary>Play without a clip plays the default one; the last clip asked for is kept.</summary>
    public class Animation : Behaviour
    {
        public string clip = "";
        public bool Play() { return true; }
        public bool Play(string animation) { clip = animation; return true; }
    }

    public class AudioSource : Behaviour
    {
        public float pitch = 1;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }
}
