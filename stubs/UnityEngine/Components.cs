// Stand-in for Unity's assets and built-in components: Sprite, Texture, Font, AudioClip, TextAsset,
// Material, Renderer, SpriteRenderer, Animator, AudioSource, ParticleSystem and Camera. They hold
// plain values; nothing is drawn or played.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class Texture : Object { }

    public class Font : Object { }

    public class AudioClip : Object { }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }

        public string text { get; private set; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }

        public Texture GetTexture(string propertyName)
        {
            Texture texture;
            return textures.TryGetValue(propertyName, out texture) ? texture : null;
        }
    }

    public class Renderer : Component
    {
        Material ownMaterial;
        public string sortingLayerName = "Default";
        public int sortingOrder;

        /// <summary>This renderer's own material.</summary>
        public Material material { get { return ownMaterial ?? (ownMaterial = new Material()); } }

        internal override void OnCloned() { ownMaterial = null; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) { bools[name] = value; }

        public bool GetBool(string name)
        {
            bool value;
            return bools.TryGetValue(name, out value) && value;
        }

        internal override void OnCloned() { bools = new Dictionary<string, bool>(bools); }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool ignoreListenerVolume;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true until Pause; in Unity it turns false when a clip that does not loop
        /// ends.
        /// </summary>
        public void Play() { isPlaying = true; }

        public void Pause() { isPlaying = false; }

        /// <summary>
        /// Empty; Unity plays the clip once.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }
    }

    /// <summary>Plays from the moment it is made; isStopped once its duration has passed.</summary>
    public class ParticleSystem : Component
    {
        double playedAt = Engine.now;
        public float duration = 1;
        public float startSize = 1;
        public float startRotation;

        public bool isStopped { get { return Engine.now - playedAt >= duration - 1e-6; } }

        public void Play() { playedAt = Engine.now; }

        internal override void OnCloned() { playedAt = Engine.now; }
    }

    /// <summary>The camera maps screen points to world points one to one.</summary>
    public class Camera : Behaviour
    {
        /// <summary>
        /// A fixed camera on no GameObject, so it is never null; Unity's Camera.main finds the
        /// first enabled camera tagged MainCamera and gives null when there is none.
        /// </summary>
        public static Camera main = new Camera();

        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }
}
