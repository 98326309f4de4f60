/*
 * Builds a 9 by 9 vertex grid mesh from a hard-coded table of 81 positions and assigns it to this
 * object's MeshFilter in Start. Each table entry is also used as its vertex normal. The UVs spread
 * the grid evenly over 0 to 1, and each of the 64 cells becomes two triangles. setNumber replaces
 * the main texture on this object's renderer material.
 */
using UnityEngine;

public class BattleMeshGeneration: MonoBehaviour
{
	private Mesh mesh;

	private Vector3[] vertices;

	private Vector2[] uv;

	private int[] triangles;
	private Vector3[] normals;

	private void Awake()
	{
		
	}
	// Use this for initialization
	void Start()
	{
		mesh = new Mesh();

		// n rows and m columns of cells. The table must hold (n+1)*(m+1) entries, 81 here, in
		// row-major order.
		int n = 8;
		int m = 8;
		normals = new Vector3[(n + 1) * (m + 1)];
		Vector3[] temp = new Vector3[]
{
new Vector3(-0.289f,-0.289f,-0.289f),new Vector3(-0.241f,-0.31f,-0.31f),new Vector3(-0.171f,-0.333f,-0.333f),new Vector3(-0.089f,-0.349f,-0.349f),new Vector3(0,-0.354f,-0.354f),new Vector3(0.089f,-0.349f,-0.349f),new Vector3(0.171f,-0.333f,-0.333f),new Vector3(0.241f,-0.31f,-0.31f),new Vector3(0.289f,-0.289f,-0.289f),
new Vector3(-0.31f,-0.241f,-0.31f),new Vector3(-0.25f,-0.25f,-0.355f),new Vector3(-0.176f,-0.265f,-0.387f),new Vector3(-0.091f,-0.277f,-0.408f),new Vector3(0,-0.282f,-0.414f),new Vector3(0.091f,-0.277f,-0.408f),new Vector3(0.176f,-0.265f,-0.387f),new Vector3(0.25f,-0.25f,-0.355f),new Vector3(0.31f,-0.241f,-0.31f)
,
new Vector3(-0.333f,-0.171f,-0.333f),new Vector3(-0.265f,-0.176f,-0.387f),new Vector3(-0.185f,-0.185f,-0.427f),new Vector3(-0.095f,-0.193f,-0.453f),new Vector3(0,-0.197f,-0.461f),new Vector3(0.095f,-0.193f,-0.453f),new Vector3(0.185f,-0.185f,-0.427f),new Vector3(0.265f,-0.176f,-0.387f),new Vector3(0.333f,-0.171f,-0.333f)
,
new Vector3(-0.349f,-0.089f,-0.349f),new Vector3(-0.277f,-0.091f,-0.408f),new Vector3(-0.193f,-0.095f,-0.453f),new Vector3(-0.099f,-0.099f,-0.481f),new Vector3(0,-0.101f,-0.491f),new Vector3(0.099f,-0.099f,-0.481f),new Vector3(0.193f,-0.095f,-0.453f),new Vector3(0.277f,-0.091f,-0.408f),new Vector3(0.349f,-0.089f,-0.349f),
new Vector3(-0.355f,-0.001f,-0.355f ),new Vector3(-0.283f,-0.001f,-0.416f),new Vector3(-0.197f,-0.001f,-0.462f),new Vector3(-0.102f,-0.001f,-0.492f),new Vector3(0,0,-0.502f ),new Vector3(0.102f,-0.001f,-0.492f),new Vector3(0.197f,-0.001f,-0.462f),new Vector3(0.283f,-0.001f,-0.416f),new Vector3(0.355f,-0.001f,-0.355f ),
new Vector3(-0.35f,0.088f,-0.35f ),new Vector3(-0.278f,0.09f,-0.409f),new Vector3(-0.194f,0.094f,-0.454f),new Vector3(-0.1f,0.099f,-0.482f),new Vector3(0,0.101f,-0.492f ),new Vector3(0.1f,0.099f,-0.482f),new Vector3(0.194f,0.094f,-0.454f),new Vector3(0.278f,0.09f,-0.409f),new Vector3(0.35f,0.088f,-0.35f ),
new Vector3(-0.334f,0.171f,-0.334f),new Vector3(-0.266f,0.176f,-0.388f),new Vector3(-0.185f,0.185f,-0.429f),new Vector3(-0.095f,0.193f,-0.454f),new Vector3(0,0.196f,-0.462f ),new Vector3(0.095f,0.193f,-0.454f),new Vector3(0.185f,0.185f,-0.429f),new Vector3(0.266f,0.176f,-0.388f),new Vector3(0.334f,0.171f,-0.334f)
,
new Vector3(-0.312f,0.241f,-0.312f),new Vector3(-0.25f,0.25f,-0.357f ),new Vector3(-0.176f,0.265f,-0.388f),new Vector3(-0.091f,0.277f,-0.409f),new Vector3(0,0.282f,-0.416f ),new Vector3(0.091f,0.277f,-0.409f),new Vector3(0.176f,0.265f,-0.388f),new Vector3(0.25f,0.25f,-0.357f ),new Vector3(0.312f,0.241f,-0.312f),
new Vector3(-0.29f,0.289f,-0.29f ),new Vector3(-0.242f,0.311f,-0.312f),new Vector3(-0.172f,0.333f,-0.334f),new Vector3(-0.089f,0.349f,-0.35f ),new Vector3(0,0.355f,-0.355f ),new Vector3(0.089f,0.349f,-0.35f ),new Vector3(0.172f,0.333f,-0.334f),new Vector3(0.242f,0.311f,-0.312f),new Vector3(0.29f,0.289f,-0.29f )
};
		uv = new Vector2[(n + 1) * (m + 1)];
		triangles = new int[6 * n * m];

		for (int i = 0; i < temp.Length; i++)
		{
			// Integer division and modulo run before the float conversion. Entry 10 gives column
			// 1, row 1 and UV (0.125, 0.125); entry 80 gives (1, 1).
			float x = i % (m + 1);
			float y = i / (m + 1);
			normals[i] = temp[i];
			float ux = x / m;
			float uy = y / n;
			uv[i] = new Vector2(ux, uy);
		}
		// Cell i/2 is covered by one even and one odd triangle. The term i/(2*m) adds one for each
		// finished row, which skips the last vertex of every row: i=16 starts at vertex 9, not 8.
		for (int i = 0; i < 2 * n * m; i++)
		{
			int[] index = new int[3];
			if (i % 2 == 0)
			{
				// Even triangle: the cell's corner, its right neighbour, and the vertex in the
				// next row. For i=0 this is 0, 1, 9.
				index[0] = i / 2 + i / (2 * m);
				index[1] = index[0] + 1;
				index[2] = index[0] + m + 1;
			}
			else
			{
				// Odd triangle: the right corner, the vertex in the next row, and that vertex's
				// left neighbour. For i=1 this is 1, 10, 9, so triangles 0-1-9 and 1-10-9 together
				// cover cell 0.
				index[0] = (i + 1) / 2 + i / (2 * m);
				index[1] = index[0] + (m + 1);
				index[2] = index[1] - 1;
			}
			// Indices are written in the order 0, 2, 1, which reverses the order built above.
			// Unity uses this winding order to decide which side of each triangle is the front.
			triangles[i * 3] = index[0];
			triangles[i * 3 + 1] = index[2];
			triangles[i * 3 + 2] = index[1];
		}

		// The table itself becomes the vertex array, and the normals array holds the same values.
		mesh.vertices = temp;
		mesh.uv = uv;
		mesh.triangles = triangles;
		mesh.normals = normals;
		GetComponent<MeshFilter>().mesh = mesh;
	}

	/// <summary>
	/// Reading Renderer.material gives this renderer its own material instance. Because of that,
	/// the texture change does not reach other objects that share the original material.
	/// </summary>
	public void setNumber(Texture2D texture)
	{
		GetComponent<Renderer>().material.mainTexture = texture;
	}

}
