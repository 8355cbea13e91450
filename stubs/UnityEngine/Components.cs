// Stand-in for the Unity engine: audio, display, particle, mesh and quality types. They hold plain state;
// nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool isPlaying { get; private set; }

		/// <summary>
		/// isPlaying stays true until Stop is called, unlike Unity, where it turns false once a
		/// non-looping clip finishes.
		/// </summary>
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, depth;
		/// <summary>
		/// Set once from the screen size when the camera is made, unlike Unity, where it follows
		/// later changes of resolution.
		/// </summary>
		public Rect pixelRect = new Rect(0f, 0f, Screen.width, Screen.height);

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.SceneObjects())
					if (go.active && go.tag == "MainCamera" && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
				return null;
			}
		}

		/// <summary>Projects a world point to the viewport (0..1 across the screen, z the distance ahead).</summary>
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 p = transform.InverseTransformPoint(position);
			float half = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float aspect = (float)Screen.width / Screen.height;
			if (Mathf.Abs(p.z) < 1e-5f) return new Vector3(0.5f, 0.5f, p.z);
			return new Vector3(0.5f + p.x / (p.z * half * aspect) * 0.5f, 0.5f + p.y / (p.z * half) * 0.5f, p.z);
		}
	}

	public class Light : Behaviour
	{
		public float shadowStrength = 1f, intensity = 1f;
	}

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new Shader here, unlike Unity, which returns null for a shader it
		/// cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Shader shader;

		public Material() { }
		public Material(Material source) { name = source.name; color = source.color; shader = source.shader; }
	}

	public class PhysicMaterial : Object { }

	public class Texture : Object
	{
		public int width = 64, height = 64;
	}

	public class Texture2D : Texture { }

	public class Renderer : Component
	{
		bool rendererEnabled = true;
		Material ownMaterial;
		public Material sharedMaterial;

		public bool enabled { get { return rendererEnabled; } set { rendererEnabled = value; } }

		/// <summary>As in Unity, reading material gives this renderer its own copy of the shared material.</summary>
		public Material material
		{
			get { if (ownMaterial == null && sharedMaterial != null) ownMaterial = new Material(sharedMaterial); return ownMaterial; }
			set { ownMaterial = value; sharedMaterial = value; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class ParticleRenderer : Renderer { }

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0], normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];

		/// <summary>Joins the meshes, each moved by its matrix, into this one.</summary>
		public void CombineMeshes(CombineInstance[] combine)
		{
			List<Vector3> v = new List<Vector3>(), n = new List<Vector3>();
			List<Vector2> u = new List<Vector2>();
			List<int> t = new List<int>();
			foreach (CombineInstance ci in combine)
			{
				if (ci.mesh == null) continue;
				int start = v.Count;
				foreach (Vector3 p in ci.mesh.vertices) v.Add(ci.transform.MultiplyPoint3x4(p));
				foreach (Vector3 d in ci.mesh.normals) n.Add(ci.transform.MultiplyVector(d).normalized);
				u.AddRange(ci.mesh.uv);
				foreach (int i in ci.mesh.triangles) t.Add(start + i);
			}
			vertices = v.ToArray(); normals = n.ToArray(); uv = u.ToArray(); triangles = t.ToArray();
		}
	}

	public struct CombineInstance
	{
		public Mesh mesh { get; set; }
		public Matrix4x4 transform { get; set; }
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		/// <summary>
		/// Reading mesh gives the shared mesh itself, unlike Unity, which gives this filter its own
		/// copy of it.
		/// </summary>
		public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
		public bool enabled = true;
		public Vector3 localVelocity, worldVelocity;
		public int emitted;

		/// <summary>
		/// Only counts the calls, unlike Unity, whose Emit spawns particles.
		/// </summary>
		public void Emit() { emitted++; }
	}

	public class GUIElement : Behaviour { }

	public class GUIText : GUIElement
	{
		public string text = "";
		public Material material = new Material();
	}

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
	}

	public class Terrain : Behaviour
	{
		public float basemapDistance, heightmapPixelError, treeBillboardDistance, treeDistance;
		public int treeMaximumFullLODCount;

		public static Terrain activeTerrain
		{
			get
			{
				foreach (GameObject go in Engine.SceneObjects()) if (go.active && go.GetComponent<Terrain>() is Terrain t) return t;
				return null;
			}
		}
	}

	public enum QualityLevel { Fastest = 0, Fast = 1, Simple = 2, Good = 3, Beautiful = 4, Fantastic = 5 }

	public static class QualitySettings
	{
		public static QualityLevel currentLevel { get; set; } = QualityLevel.Good;
		public static int antiAliasing { get; set; }
	}

	public static class Screen
	{
		/// <summary>The window size when not fullscreen, and the display size when fullscreen.</summary>
		public static int windowedWidth = 900, windowedHeight = 600, displayWidth = 1280, displayHeight = 800;
		public static int width { get; private set; } = 900;
		public static int height { get; private set; } = 600;
		public static bool fullScreen
		{
			get { return isFull; }
			set { SetResolution(value ? displayWidth : windowedWidth, value ? displayHeight : windowedHeight, value); }
		}
		static bool isFull;

		/// <summary>Fullscreen cannot be larger than the display: a larger request gets the display's size.</summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = fullscreen ? Math.Min(width, displayWidth) : width;
			Screen.height = fullscreen ? Math.Min(height, displayHeight) : height;
			isFull = fullscreen;
		}
	}

	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawIcon(Vector3 center, string name) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent) { }
	}
}
