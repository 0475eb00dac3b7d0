using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Loads a Wavefront OBJ file at run time into the MeshFilter of its object. Only the "v" and "f"
/// lines are read; faces take 1-based indices in the forms "a", "a/b", "a//c" and "a/b/c", and a
/// polygon is fanned into triangles.
/// </summary>
public class OBJ : MonoBehaviour
{
    public void loadOBJfromOtherClass(string url)
    {
        StartCoroutine(loadOBJ(url));
    }

    IEnumerator loadOBJ(string url)
    {
        WWW www = new WWW(url);
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            GetComponent<MeshFilter>().mesh = buildMesh(www.text);
        }
        else { print("error: " + www.error + " " + url); }
    }

    Mesh buildMesh(string data)
    {
        List<Vector3> vertices = new List<Vector3>();
        List<int> triangles = new List<int>();

        foreach (string line in data.Split('\n'))
        {
            string[] parts = line.Trim().Split(new char[] { ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) continue;

            if (parts[0] == "v")
            {
                vertices.Add(new Vector3(
                    float.Parse(parts[1], CultureInfo.InvariantCulture),
                    float.Parse(parts[2], CultureInfo.InvariantCulture),
                    float.Parse(parts[3], CultureInfo.InvariantCulture)));
            }
            else if (parts[0] == "f")
            {
                for (int i = 2; i + 1 < parts.Length; i++)
                {
                    triangles.Add(vertex(parts[1]));
                    triangles.Add(vertex(parts[i]));
                    triangles.Add(vertex(parts[i + 1]));
                }
            }
        }

        Mesh mesh = new Mesh();
        mesh.vertices = vertices.ToArray();
        mesh.triangles = triangles.ToArray();
        return mesh;
    }

    // "a/b/c" -> the 0-based index of vertex a
    int vertex(string corner)
    {
        return int.Parse(corner.Split('/')[0]) - 1;
    }
}
