// Stands in for the Unity engine's cameras, renderers, UI and audio: plain values, nothing is drawn or heard.
namespace UnityEngine
{
    /// <summary>An orthographic camera; screen pixel (0,0) is the bottom-left of its view.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float aspect => (float)Screen.width / Screen.height;

        /// <summary>The enabled camera tagged MainCamera.</summary>
        public static Camera main => Engine.objects.Where(g => g.activeInHierarchy && g.CompareTag("MainCamera"))
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        /// <summary>
        /// Unlike Unity, which uses the camera's full transform, this stub ignores the camera's
        /// rotation: it only offsets from the camera's position, scaled by orthographicSize and
        /// aspect.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position + new Vector3(
            (p.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect, (p.y / Screen.height - 0.5f) * 2 * orthographicSize, p.z);

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var d = p - transform.position;
            return new Vector3((d.x / (2 * orthographicSize * aspect) + 0.5f) * Screen.width,
                (d.y / (2 * orthographicSize) + 0.5f) * Screen.height, d.z);
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Color color = Color.white;
        /// <summary>The sprite's size in world units at scale 1.</summary>
        public Vector2 size = Vector2.one;
        /// <summary>
        /// Unity gives world-space bounds centred on the sprite's position. This stub leaves the
        /// centre at zero and ignores rotation, so only the scaled size carries over.
        /// </summary>
        public Bounds bounds => new Bounds { size = new Vector3(size.x * transform.localScale.x, size.y * transform.localScale.y) };
    }

    public class LineRenderer : Behaviour
    {
        Vector3[] positions = new Vector3[2];
        Material[] shared = new Material[0];
        bool instanced;
        public float startWidth = 1, endWidth = 1;

        public int positionCount
        {
            get => positions.Length;
            set => Array.Resize(ref positions, value);
        }

        public void SetPositions(Vector3[] points) => Array.Copy(points, positions, Math.Min(points.Length, positions.Length));
        public Vector3 GetPosition(int index) => positions[index];

        /// <summary>As in Unity, reading gives this renderer its own copies of the materials.</summary>
        public Material[] materials
        {
            get
            {
                if (!instanced) shared = shared.Select(m => new Material(m)).ToArray();
                instanced = true;
                return shared;
            }
            set
            {
                shared = value;
                instanced = false;
            }
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();

        public Material() { }

        public Material(Material source)
        {
            name = source.name;
            floats = new Dictionary<string, float>(source.floats);
            scales = new Dictionary<string, Vector2>(source.scales);
        }

        public void SetFloat(string property, float value) => floats[property] = value;
        public float GetFloat(string property) => floats.GetValueOrDefault(property);
        public void SetTextureScale(string property, Vector2 scale) => scales[property] = scale;
        public Vector2 GetTextureScale(string property) => scales.GetValueOrDefault(property, Vector2.one);
    }

    public class RenderTexture : Object
    {
        public int width, height;
    }

    public static class Graphics
    {
        /// <summary>
        /// The body is empty, so nothing is copied into dest. Unity's Blit renders source into dest
        /// through the material.
        /// </summary>
        public static void Blit(RenderTexture source, RenderTexture dest, Material mat) { }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = clip != null;
        /// <summary>
        /// The delay is ignored and playback starts at once. Unity waits the given number of
        /// seconds before playing.
        /// </summary>
        public void PlayDelayed(float delay) => Play();
        public void Pause() => isPlaying = false;
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        float fill = 1;
        public float fillAmount
        {
            get => fill;
            set => fill = Mathf.Clamp(value, 0, 1);
        }
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}
