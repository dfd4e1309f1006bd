// Stand-in for the engine's Material and Shader: a material holds its shader and main texture offset.
namespace UnityEngine
{
    public sealed class Shader : Object
    {
        Shader() { }

        // Any name gives a shader of that name; there are no real shaders.
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        [SerializeField] Shader m_Shader;
        [SerializeField] Vector2 m_MainTextureOffset;

        public Material(Shader shader)
        {
            m_Shader = shader;
            name = shader != null ? shader.name : "";
        }

        public Material(Material source)
        {
            m_Shader = source.m_Shader;
            m_MainTextureOffset = source.m_MainTextureOffset;
            name = source.name;
        }

        public Shader shader { get => m_Shader; set => m_Shader = value; }
        public Vector2 mainTextureOffset { get => m_MainTextureOffset; set => m_MainTextureOffset = value; }
    }
}
