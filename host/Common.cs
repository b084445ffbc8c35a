// Small helpers the scene builders share: objects, components, clickable objects, labels, clips, and the
// objects every scene holds.
using UnityEngine;

namespace Host
{
	public static class Common
	{
		public static GameObject Obj(string name, Transform parent = null, string tag = null)
		{
			GameObject go = new GameObject(name);
			if(parent != null) go.transform.parent = parent;
			if(tag != null) go.tag = tag;
			return go;
		}

		public static T Add<T>(string name, Transform parent = null, string tag = null) where T : Component
		{
			return Obj(name, parent, tag).AddComponent<T>();
		}

		// A clickable object: NGUI clicks need an enabled collider.
		public static GameObject Button(string name, Transform parent = null)
		{
			GameObject go = Obj(name, parent);
			go.AddComponent<BoxCollider>();
			return go;
		}

		public static UILabel Label(string name, Transform parent, string text)
		{
			UILabel label = Add<UILabel>(name, parent);
			label.text = text;
			return label;
		}

		public static AudioClip Clip(string name, float length = 1f) { return new AudioClip(name, length); }

		public static Animation Clips(GameObject go, float length, params string[] names)
		{
			Animation a = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
			foreach(string n in names) a.AddClip(new AnimationClip(n, length), n);
			return a;
		}

		// The start levels the boost button offers; the Encryption Manager checks the same list.
		public static BoostLevel[] SkipLevels()
		{
			return new BoostLevel[]
			{
				new BoostLevel { level = 1, cost = 0 },
				new BoostLevel { level = 5, cost = 100 },
				new BoostLevel { level = 10, cost = 250 },
			};
		}

		// The object named "Encryption Manager" that every scene holds.
		public static EncryptionManager EncryptionManager()
		{
			EncryptionManager em = Add<EncryptionManager>("Encryption Manager");
			em.SkipLevels = SkipLevels();
			return em;
		}
	}
}
