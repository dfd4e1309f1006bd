// Stand-in for the engine's renderers (Renderer, SpriteRenderer, LineRenderer) and TextMesh: they hold their state; nothing is drawn.
namespace UnityEngine
{
    /// <summary>
    /// Renderers and text meshes only hold their settings and nothing is drawn, and reading
    /// material copies the shared material once, as the engine does.
    /// </summary>
    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] int m_SortingOrder;
        [SerializeField] Material m_Material;
        bool ownsMaterial;
        internal bool visible;

        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        public int sortingOrder { get => m_SortingOrder; set => m_SortingOrder = value; }
        public Material sharedMaterial { get => m_Material; set { m_Material = value; ownsMaterial = false; } }

        // Reading gives this renderer its own copy of the shared material, as the engine does.
        public Material material
        {
            get
            {
                if (!ownsMaterial)
                {
                    m_Material = m_Material == null ? new Material((Shader)null) : new Material(m_Material);
                    m_Material.name += " (Instance)";
                    ownsMaterial = true;
                }
                return m_Material;
            }
            set { m_Material = value; ownsMaterial = true; }
        }
    }

    public sealed class SpriteRenderer : Renderer
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] Color m_Color = Color.white;

        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public Color color { get => m_Color; set => m_Color = value; }
    }

    public sealed class LineRenderer : Renderer
    {
        [SerializeField] Vector3[] m_Positions = new Vector3[2];

        /// <summary>
        /// Only two positions exist and there is no positionCount to change that, unlike the
        /// engine's line renderer.
        /// </summary>
        public void SetPosition(int index, Vector3 position) => m_Positions[index] = position;
    }

    public sealed class TextMesh : Component
    {
        [SerializeField] string m_Text = "";

        public string text { get => m_Text; set => m_Text = value; }
    }
}
