/*
 * Turns a mesh inside out when the object starts. It negates every normal, reverses the winding of
 * every triangle and then hands the flipped mesh to the MeshCollider.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]

public class ReverseNormals : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
		MeshFilter filter = GetComponent<MeshFilter>();
		if (filter != null)
		{
			// Reading filter.mesh gives this renderer its own mesh instance, so the flip does not
			// touch other objects that share the asset.
			Mesh mesh = filter.mesh;

			Vector3[] normals = mesh.normals;
			for (int i = 0; i < normals.Length; i++)
				normals[i] = -normals[i];
			mesh.normals = normals;

			for (int m = 0; m < mesh.subMeshCount; m++)
			{
				int[] triangles = mesh.GetTriangles(m);
				// Swapping the first two indices of each triangle reverses its winding. Faces then
				// render from the opposite side, matching the negated normals.
				for (int i = 0; i < triangles.Length; i += 3)
				{
					int temp = triangles[i + 0];
					triangles[i + 0] = triangles[i + 1];
					triangles[i + 1] = temp;
				}
				mesh.SetTriangles(triangles, m);
			}
		}
		// The collider needs the flipped geometry so hits register on the inward-facing surface.
		// The object therefore also needs a MeshCollider.
		GetComponent<MeshCollider>().sharedMesh = filter.mesh;
	}


}
