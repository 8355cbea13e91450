using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Writes a MeshFilter's mesh as a Wavefront OBJ file: one group named after the object, its
/// vertices, normals and UVs, and its triangles as faces.
/// </summary>
[Serializable]
public class ObjExporter : MonoBehaviour
{
	public static string MeshToString(MeshFilter mf)
	{
		Mesh m = mf.sharedMesh;
		Vector3[] vertices = m.vertices;
		Vector3[] normals = m.normals;
		Vector2[] uv = m.uv;
		int[] triangles = m.triangles;
		// Normals and UVs go into the faces only when the mesh has one per vertex.
		bool hasNormals = normals.Length == vertices.Length && normals.Length > 0;
		bool hasUV = uv.Length == vertices.Length && uv.Length > 0;

		StringBuilder sb = new StringBuilder();
		sb.Append("g ").Append(mf.name).Append("\n");
		foreach (Vector3 v in vertices)
		{
			sb.Append("v ").Append(Num(v.x)).Append(" ").Append(Num(v.y)).Append(" ").Append(Num(v.z)).Append("\n");
		}
		if (hasNormals)
		{
			foreach (Vector3 n in normals)
			{
				sb.Append("vn ").Append(Num(n.x)).Append(" ").Append(Num(n.y)).Append(" ").Append(Num(n.z)).Append("\n");
			}
		}
		if (hasUV)
		{
			foreach (Vector2 t in uv)
			{
				sb.Append("vt ").Append(Num(t.x)).Append(" ").Append(Num(t.y)).Append("\n");
			}
		}
		// OBJ indices start at 1.
		for (int i = 0; i + 2 < triangles.Length; i += 3)
		{
			sb.Append("f ").Append(Corner(triangles[i] + 1, hasUV, hasNormals));
			sb.Append(" ").Append(Corner(triangles[i + 1] + 1, hasUV, hasNormals));
			sb.Append(" ").Append(Corner(triangles[i + 2] + 1, hasUV, hasNormals)).Append("\n");
		}
		return sb.ToString();
	}

	public static void MeshToFile(MeshFilter mf, string filename)
	{
		using (StreamWriter sw = new StreamWriter(filename))
		{
			sw.Write(MeshToString(mf));
		}
	}

	// Always a dot for decimals, whatever the machine's culture.
	private static string Num(float f)
	{
		return f.ToString(CultureInfo.InvariantCulture);
	}

	// One face corner: v, v/vt, v//vn or v/vt/vn, the same index for each.
	private static string Corner(int index, bool hasUV, bool hasNormals)
	{
		if (hasUV && hasNormals)
		{
			return index + "/" + index + "/" + index;
		}
		if (hasNormals)
		{
			return index + "//" + index;
		}
		if (hasUV)
		{
			return index + "/" + index;
		}
		return index.ToString();
	}

	public virtual void Main()
	{
	}
}
