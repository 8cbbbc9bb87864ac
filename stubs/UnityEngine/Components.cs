// Stand-in for the Unity engine (UnityEngine): the built-in components the game reads and drives.
// Nothing is drawn or heard: audio, particles, lights, renderers, materials, meshes and fonts keep
// the state the game sets; the Animator records its triggers and is in its entry transition from
// its second frame; cameras convert between viewport, screen and world points.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip() { }
        public AudioClip(string name) { objectName = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public bool loop;
        public float volume = 1f;
        public int priority = 128;
        public bool isPlaying { get; private set; }

        /// <summary>Every clip played, in order (one-shots and Play).</summary>
        public List<AudioClip> played = new List<AudioClip>();

        public void Play() { isPlaying = true; played.Add(clip); }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip c) { played.Add(c); }
        public void PlayOneShot(AudioClip c, float volumeScale) { played.Add(c); }
    }

    public class Light : Behaviour { }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public int renderQueue = 2000;

        public Material() { }
        public Material(Material source) { objectName = source.name; color = source.color; renderQueue = source.renderQueue; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] sharedMaterials = { new Material() };
        bool ownMaterials;

        /// <summary>This renderer's own copy of its material, made on first use, as Unity does.</summary>
        public Material material
        {
            get { return materials[0]; }
            set { sharedMaterials = new[] { value }; ownMaterials = true; }
        }

        public Material sharedMaterial { get { return sharedMaterials[0]; } }

        public Material[] materials
        {
            get
            {
                if (!ownMaterials)
                {
                    // The copies keep the source's name unchanged, while Unity appends "
                    // (Instance)" to the name of a material it instantiates for a renderer.
                    sharedMaterials = sharedMaterials.Select(m => new Material(m)).ToArray();
                    ownMaterials = true;
                }
                return sharedMaterials;
            }
            set { sharedMaterials = value; ownMaterials = true; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    public class Font : Object
    {
        public Font() { }
        public Font(string name) { objectName = name; }
    }

    public class Canvas : Behaviour { }

    public struct AnimatorStateInfo
    {
    }

    public class Animator : Behaviour
    {
        /// <summary>Every trigger set, in order.</summary>
        public List<string> triggers = new List<string>();
        int firstQuery = -1;

        public void SetTrigger(string name) { triggers.Add(name); }

        /// <summary>False in the first frame it is asked, then true: the entry transition.</summary>
        public bool IsInTransition(int layerIndex)
        {
            if (firstQuery < 0) firstQuery = Time.frameCount;
            return Time.frameCount > firstQuery;
        }
    }

    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    public class AnimationClip : Object
    {
        public AnimationClip() { }
        public AnimationClip(string name) { objectName = name; }
    }

    public class AnimationState
    {
        public string name;
        public float speed = 1f;
    }

    /// <summary>Legacy animation: records what was played.</summary>
    public class Animation : Behaviour
    {
        public List<AnimationState> states = new List<AnimationState>();
        public string lastPlayed;

        public AnimationState this[string name]
        {
            get
            {
                AnimationState s = states.FirstOrDefault(x => x.name == name);
                // An unknown name adds and returns a new state here, while Unity's Animation
                // indexer gives null for a clip the component doesn't hold.
                if (s == null) { s = new AnimationState { name = name }; states.Add(s); }
                return s;
            }
        }

        /// <summary>
        /// Always true, whatever the name, and nothing plays; Unity's Play returns false when the
        /// Animation has no clip of that name.
        /// </summary>
        public bool Play(string name) { lastPlayed = name; return true; }
        public bool Play(string name, PlayMode mode) { lastPlayed = name; return true; }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public bool orthographic;
        public float orthographicSize = 1f;

        /// <summary>
        /// Read-only here and always the screen's width over its height, while Unity's
        /// Camera.aspect can also be set.
        /// </summary>
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.SceneObjects())
                    if (go.activeInHierarchy && go.tag == "MainCamera")
                    {
                        Camera c = go.GetComponent<Camera>();
                        if (c != null && c.enabled) return c;
                    }
                return null;
            }
        }

        Vector2 HalfExtents(float depth)
        {
            float h = orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Vector2(h * aspect, h);
        }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector2 e = HalfExtents(v.z);
            Transform t = transform;
            return t.position + t.right * ((v.x - 0.5f) * 2f * e.x) + t.up * ((v.y - 0.5f) * 2f * e.y) + t.forward * v.z;
        }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Transform t = transform;
            Vector3 d = p - t.position;
            float z = Vector3.Dot(d, t.forward);
            Vector2 e = HalfExtents(z);
            return new Vector3(Vector3.Dot(d, t.right) / (2f * e.x) + 0.5f, Vector3.Dot(d, t.up) / (2f * e.y) + 0.5f, z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

    }

    /// <summary>
    /// A mesh's data. Unity's uv1 is the second UV set, the same as uv2; RecalculateNormals
    /// averages the normals of the faces around each vertex (clockwise faces, as Unity winds them).
    /// </summary>
    public class Mesh : Object
    {
        Vector3[] m_Vertices = new Vector3[0];
        Vector3[] m_Normals = new Vector3[0];
        Vector4[] m_Tangents = new Vector4[0];
        Vector2[] m_UV = new Vector2[0];
        Vector2[] m_UV2 = new Vector2[0];
        Color[] m_Colors = new Color[0];
        int[] m_Triangles = new int[0];

        public int vertexCount { get { return m_Vertices.Length; } }
        public Vector3[] vertices { get { return (Vector3[])m_Vertices.Clone(); } set { m_Vertices = (Vector3[])(value ?? new Vector3[0]).Clone(); } }
        public Vector3[] normals { get { return (Vector3[])m_Normals.Clone(); } set { m_Normals = (Vector3[])(value ?? new Vector3[0]).Clone(); } }
        public Vector4[] tangents { get { return (Vector4[])m_Tangents.Clone(); } set { m_Tangents = (Vector4[])(value ?? new Vector4[0]).Clone(); } }
        public Vector2[] uv { get { return (Vector2[])m_UV.Clone(); } set { m_UV = (Vector2[])(value ?? new Vector2[0]).Clone(); } }
        public Vector2[] uv2 { get { return (Vector2[])m_UV2.Clone(); } set { m_UV2 = (Vector2[])(value ?? new Vector2[0]).Clone(); } }
        public Vector2[] uv1 { get { return uv2; } set { uv2 = value; } }
        public Color[] colors { get { return (Color[])m_Colors.Clone(); } set { m_Colors = (Color[])(value ?? new Color[0]).Clone(); } }

        public int[] triangles
        {
            get { return (int[])m_Triangles.Clone(); }
            set
            {
                int[] t = value ?? new int[0];
                if (t.Length % 3 != 0 || t.Any(i => i < 0 || i >= m_Vertices.Length))
                {
                    Debug.LogError("Failed setting triangles. Some indices are referencing out of bounds vertices.");
                    return;
                }
                m_Triangles = (int[])t.Clone();
            }
        }

        public void RecalculateNormals()
        {
            Vector3[] n = new Vector3[m_Vertices.Length];
            for (int i = 0; i + 2 < m_Triangles.Length; i += 3)
            {
                int a = m_Triangles[i], b = m_Triangles[i + 1], c = m_Triangles[i + 2];
                Vector3 face = Vector3.Cross(m_Vertices[b] - m_Vertices[a], m_Vertices[c] - m_Vertices[a]).normalized;
                n[a] += face;
                n[b] += face;
                n[c] += face;
            }
            for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
            m_Normals = n;
        }
    }
}
