// Stand-in for the Unity engine: Renderer and its kinds, which keep their materials and draw nothing.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public Material sharedMaterial;

        /// <summary>The renderer's own material: the shared one, copied on first use.</summary>
        public Material material
        {
            get
            {
                if (sharedMaterial != null && !mOwnMaterial) { sharedMaterial = new Material(sharedMaterial); mOwnMaterial = true; }
                return sharedMaterial;
            }
            set { sharedMaterial = value; mOwnMaterial = true; }
        }

        bool mOwnMaterial;

        /// <summary>The box in the world around the vertices of the object's mesh (a point at its position when it has none).</summary>
        public Bounds bounds
        {
            get
            {
                Mesh mesh = GetComponent<MeshFilter>()?.sharedMesh;
                if (mesh == null || mesh.vertices.Length == 0) return new Bounds(transform.position, Vector3.zero);
                Vector3 min = transform.TransformPoint(mesh.vertices[0]), max = min;
                foreach (Vector3 v in mesh.vertices)
                {
                    Vector3 w = transform.TransformPoint(v);
                    min = new Vector3(Mathf.Min(min.x, w.x), Mathf.Min(min.y, w.y), Mathf.Min(min.z, w.z));
                    max = new Vector3(Mathf.Max(max.x, w.x), Mathf.Max(max.y, w.y), Mathf.Max(max.z, w.z));
                }
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        Vector3[] mPositions = new Vector3[2];

        public void SetPosition(int index, Vector3 position)
        {
            if (index >= mPositions.Length) System.Array.Resize(ref mPositions, index + 1);
            mPositions[index] = position;
        }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        public int[] triangles = new int[0];
    }

    public class Material : Object
    {
        public Shader shader;
        public Texture mainTexture;
        public Color color = Color.white;
        readonly System.Collections.Generic.Dictionary<string, float> mFloats = new System.Collections.Generic.Dictionary<string, float>();

        Material() { }

        public Material(Material source)
        {
            name = source.name;
            CopyPropertiesFromMaterial(source);
        }

        public void CopyPropertiesFromMaterial(Material source)
        {
            shader = source.shader;
            mainTexture = source.mainTexture;
            color = source.color;
            foreach (var pair in source.mFloats) mFloats[pair.Key] = pair.Value;
        }

        public void SetFloat(string name, float value) { mFloats[name] = value; }
    }

    public class Shader : Object
    {
        /// <summary>A shader by name; any name is known here, since nothing is drawn.</summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }
}
