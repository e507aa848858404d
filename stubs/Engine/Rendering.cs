// Stand-in for Unity's engine (UnityEngine): renderers, materials, textures, lights, cameras, audio, animation, particles, GUI, Gizmos, WWW; state only, nothing drawn or played.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public enum TextureFormat
    {
        RGB24 = 3,
    }

    public class Texture2D : Texture
    {
        public Texture2D()
        {
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
        }
    }

    public class Sprite : Object
    {
        public Rect rect;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { rect = rect };
    }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public Texture mainTexture => GetTexture("_MainTex");

        public void SetTexture(string name, Texture value) => textures[name] = value;
        public Texture GetTexture(string name) => textures.TryGetValue(name, out Texture texture) ? texture : null;
    }

    public class Mesh : Object
    {
        Vector3[] points = new Vector3[0];

        public Vector3[] vertices
        {
            get => (Vector3[])points.Clone();
            set => points = (Vector3[])value.Clone();
        }

        public void RecalculateBounds()
        {
        }

        public void RecalculateNormals()
        {
        }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        [System.NonSerialized] bool ownsMesh;

        public Mesh mesh
        {
            get
            {
                if (!ownsMesh)
                {
                    sharedMesh = sharedMesh != null ? new Mesh { name = sharedMesh.name + " Instance", vertices = sharedMesh.vertices } : new Mesh();
                    ownsMesh = true;
                }
                return sharedMesh;
            }
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] sharedMaterials = new Material[0];
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public enum LightType
    {
        Directional = 1,
        Point = 2,
    }

    public class Light : Behaviour
    {
        public LightType type = LightType.Point;
        public float intensity = 1f;
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
    }

    public class Projector : Behaviour
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake = true;
        public float volume = 1f;

        /// <summary>
        /// Nothing is played and no playing state is kept in this stub, whereas Unity starts the
        /// clip.
        /// </summary>
        public void Play()
        {
        }
    }

    public enum AvatarIKGoal
    {
        RightFoot = 1,
        LeftHand = 2,
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// Every Animator call here is ignored and nothing is stored (no state, layer weight or IK
        /// goal), whereas Unity acts on them.
        /// </summary>
        public void Play(string stateName) { }
        public void CrossFade(string stateName, float transitionDuration) { }

        public void SetLayerWeight(int layerIndex, float weight) { }

        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { }
        public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) { }
        public void SetIKPositionWeight(AvatarIKGoal goal, float value) { }
        public void SetIKRotationWeight(AvatarIKGoal goal, float value) { }
    }

    public class ParticleSystem : Component
    {
        public float emissionRate = 10f;
        public bool enableEmission = true;

        public float duration = 5f;
        public bool loop = true;
        bool playing;
        float playedAt;

        // A system that does not loop stops by itself duration seconds after Play.
        public bool isPlaying => playing && (loop || Time.time < playedAt + duration);

        public void Play()
        {
            playing = true;
            playedAt = Time.time;
        }

        public void Stop() => playing = false;
    }

    public sealed class GUILayoutOption
    {
    }

    public static class GUILayout
    {
        public static void BeginArea(Rect screenRect)
        {
        }

        public static void EndArea()
        {
        }

        public static void Label(string text, params GUILayoutOption[] options)
        {
        }
    }

    public static class Gizmos
    {
        public static Color color = Color.white;

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }

        public static void DrawSphere(Vector3 center, float radius)
        {
        }

        public static void DrawCube(Vector3 center, Vector3 size)
        {
        }
    }

    public static class StaticBatchingUtility
    {
        public static void Combine(GameObject staticBatchRoot)
        {
        }
    }

    // No network here: every request is done at once, with empty text.
    public class WWW
    {
        public WWW(string url)
        {
        }

        public string text => "";
        public Texture2D texture => new Texture2D(8, 8, TextureFormat.RGB24, false);

        public void LoadImageIntoTexture(Texture2D texture)
        {
        }
    }
}
