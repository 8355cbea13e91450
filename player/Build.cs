// Helpers for building level objects and their blank placeholder art (textures, clips, materials, skins).
using System;
using System.Linq;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// Object, component and placeholder-asset helpers. The two Add overloads are extension
	/// methods, so calls chain off a GameObject, as in Build.Obj("Skids").Add&lt;Skidmarks&gt;().
	/// </summary>
	public static class Build
	{
		public static GameObject Obj(string name, Transform parent = null, Vector3 position = default(Vector3))
		{
			GameObject go = new GameObject(name);
			// The parent is set before the position so that localPosition is taken relative to it.
			// With no parent, localPosition is the world position, and the default position is the
			// origin.
			if (parent != null) go.transform.parent = parent;
			go.transform.localPosition = position;
			return go;
		}

		/// <summary>
		/// A null literal would match both overloads, so callers with no parent pass
		/// (Transform)null. A null GameObject here gives a root object.
		/// </summary>
		public static GameObject Obj(string name, GameObject parent, Vector3 position = default(Vector3)) { return Obj(name, parent == null ? null : parent.transform, position); }

		public static T Add<T>(this GameObject go) where T : Component { return go.AddComponent<T>(); }

		public static T Add<T>(this GameObject go, Action<T> setup) where T : Component
		{
			T c = go.AddComponent<T>();
			// setup runs on the new component before it is returned, so the fields it sets are in
			// place for the next builder step.
			setup(c);
			return c;
		}

		/// <summary>A blank texture 256 px square, the size the HUDs draw their art at in the groups they size by it.</summary>
		public static Texture2D Tex(string name) { return new Texture2D { name = name, width = 256, height = 256 }; }
		/// <summary>
		/// Names are the prefix plus the index: Texs("tile", 3) gives tile0, tile1 and tile2. A
		/// count of 0 gives an empty array, and a negative count throws from Enumerable.Range.
		/// </summary>
		public static Texture2D[] Texs(string name, int count) { return Enumerable.Range(0, count).Select(i => Tex(name + i)).ToArray(); }
		public static AudioClip Clip(string name) { return new AudioClip { name = name }; }
		public static AudioClip[] Clips(string name, int count) { return Enumerable.Range(0, count).Select(i => Clip(name + i)).ToArray(); }
		public static Material Mat(string name) { return new Material { name = name }; }
		public static Material[] Mats(string name, int count) { return Enumerable.Range(0, count).Select(i => Mat(name + i)).ToArray(); }
		public static GUISkin Skin(string name) { return new GUISkin { name = name }; }

		public static GUIText Text(GameObject go, string text = "") { GUIText t = go.AddComponent<GUIText>(); t.text = text; return t; }

		/// <summary>
		/// Each call makes a new blank texture, so two pictures with the same name don't share one.
		/// </summary>
		public static GUITexture Picture(GameObject go, string texture) { GUITexture t = go.AddComponent<GUITexture>(); t.texture = Tex(texture); return t; }

		public static AudioSource Audio(GameObject go, string clip = null) { AudioSource a = go.AddComponent<AudioSource>(); if (clip != null) a.clip = Clip(clip); return a; }
	}
}

namespace Player
{
	public static class Fill
	{
		/// <summary>Gives every empty public art field of a component (skin, texture, clip, material, and arrays of
		/// them) a blank placeholder named after the field; arrays get `count` entries.</summary>
		public static T Art<T>(T component, int count = 12) where T : Component
		{
			foreach (var f in component.GetType().GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance))
			{
				// A field that is already set is kept, so Fill.Art can run after explicit
				// assignments. Value-type fields box to non-null and are skipped as well.
				if (f.GetValue(component) != null) continue;
				// Types are matched exactly: a plain Texture field gets a Texture2D, while any
				// other field type, subclass or array type is left null.
				System.Type t = f.FieldType;
				if (t == typeof(GUISkin)) f.SetValue(component, Build.Skin(f.Name));
				else if (t == typeof(Texture2D) || t == typeof(Texture)) f.SetValue(component, Build.Tex(f.Name));
				else if (t == typeof(AudioClip)) f.SetValue(component, Build.Clip(f.Name));
				else if (t == typeof(Material)) f.SetValue(component, Build.Mat(f.Name));
				else if (t == typeof(Texture2D[])) f.SetValue(component, Build.Texs(f.Name, count));
				else if (t == typeof(Texture[])) f.SetValue(component, System.Array.ConvertAll(Build.Texs(f.Name, count), x => (Texture)x));
				else if (t == typeof(AudioClip[])) f.SetValue(component, Build.Clips(f.Name, count));
				else if (t == typeof(Material[])) f.SetValue(component, Build.Mats(f.Name, count));
			}
			// The same component is returned so the call can wrap an Add, as in
			// Fill.Art(go.Add<T>()).
			return component;
		}
	}
}
