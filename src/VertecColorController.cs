/*
 * Each frame, paints every vertex of this object's mesh with m_Color; the mesh is cached in Awake.
 */
using System.Linq;
using UnityEngine;

public class VertecColorController : MonoBehaviour
{

	private Mesh m_Mesh;

	[SerializeField]
	private Color m_Color = Color.white;

    void Awake()
    {
        this.m_Mesh = this.gameObject.GetComponent<MeshFilter>().mesh;
    }


    void Update()
    {
        // 頂点色指定
        this.m_Mesh.colors = Enumerable.Repeat(m_Color, this.m_Mesh.vertexCount).ToArray();
    }

    /// <summary>
    /// Read-only; m_Color can only be set through serialization.
    /// </summary>
    public Color VertexColor { get { return this.m_Color; } }
}
