// Stand-in for Unity's built-in components and assets (renderers, audio, camera, colliders,
// TextMesh, sprites, textures). No renderer or sound: they keep the state that scripts set.
namespace UnityEngine
{
    public class Material
    {
        public Color color = Color.white;

        public Material()
        {
        }

        public Material(Material source)
        {
            color = source.color;
        }
    }

    public class Renderer : Component
    {
        public Material material = new Material();

        public Material sharedMaterial
        {
            get => material;
            set => material = value;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[0];

        public int positionCount
        {
            get => positions.Length;
            set => System.Array.Resize(ref positions, value);
        }

        public void SetVertexCount(int count)
        {
            positionCount = count;
        }

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }

        public Vector3 GetPosition(int index)
        {
            return positions[index];
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake = true;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip oneShot)
        {
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>The first camera in the open scene.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject root in Engine.Roots)
                    if (root.activeInHierarchy && root.GetComponent<Camera>() is Camera camera)
                        return camera;
                return null;
            }
        }

        /// <summary>No screen here: the pointer's position is given in world units, so a screen
        /// point lies on the world point of the same x and y, z in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) =>
            new Vector3(position.x, position.y, transform.position.z + position.z);
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public enum TextAnchor
    {
        MiddleCenter = 4,
    }

    public class Font : Object
    {
        public Material material = new Material();
    }

    public class TextMesh : Component
    {
        public string text = string.Empty;
        public Font font;
        public TextAnchor anchor;
        public int fontSize;
        public Color color = Color.white;
    }

    public class Texture2D : Object
    {
    }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite();
        }
    }
}
