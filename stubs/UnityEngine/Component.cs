// Stand-in for the Unity engine: a component and its shortcuts to the other components of its object.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		GameObject owner;

		internal virtual void Attach(GameObject go) { owner = go; }

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public AudioSource audio { get { return owner.GetComponent<AudioSource>(); } }
		public Camera camera { get { return owner.GetComponent<Camera>(); } }
		public Collider collider { get { return owner.GetComponent<Collider>(); } }
		public GUIText guiText { get { return owner.GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return owner.GetComponent<GUITexture>(); } }
		public Light light { get { return owner.GetComponent<Light>(); } }
		public ParticleEmitter particleEmitter { get { return owner.GetComponent<ParticleEmitter>(); } }
		public Renderer renderer { get { return owner.GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return owner.GetComponent<Rigidbody>(); } }

		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public Component GetComponent(string type) { return owner.GetComponent(type); }
		public T GetComponent<T>() where T : class { return owner.GetComponent<T>(); }
		public Component[] GetComponents(Type type) { return owner.GetComponents(type); }
		public Component GetComponentInChildren(Type t) { return owner.GetComponentInChildren(t); }
		public Component[] GetComponentsInChildren(Type t) { return owner.GetComponentsInChildren(t); }

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<Component> found = new List<Component>();
			owner.CollectInChildren(typeof(T), found);
			return found.ConvertAll(c => (T)c).ToArray();
		}

		public void SendMessage(string methodName) { owner.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { owner.SendMessage(methodName, value, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { owner.SendMessage(methodName, options); }

		public void SendMessageUpwards(string methodName)
		{
			// Sends the message to each object up to the root with DontRequireReceiver, so nothing
			// is ever logged for a missing receiver, unlike Unity's SendMessageUpwards, which
			// defaults to RequireReceiver.
			for (Transform t = transform; t != null; t = t.parent) t.gameObject.SendMessage(methodName, SendMessageOptions.DontRequireReceiver);
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			// Only sets the flag, unlike Unity, which calls OnEnable or OnDisable when this
			// changes.
			set { isEnabled = value; }
		}

		internal bool enabledRaw { set { isEnabled = value; } }
	}

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
}
