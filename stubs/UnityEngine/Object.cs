// Stand-in for the Unity engine's UnityEngine.Object: names, Destroy after the frame or a delay,
// Instantiate as a "(Clone)" copy and DontDestroyOnLoad. Written from the game's calls; not Unity's code.
namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// As in Unity, a destroyed object tests false.
		public static implicit operator bool(Object o)
		{
			return (object)o != null && !o.destroyed;
		}

		public static void Destroy(Object obj, float t = 0f)
		{
			if (obj)
				Host.destroys.Add((obj, Time.time + t));
		}

		public static void DontDestroyOnLoad(GameObject target)
		{
			target.kept = true;
		}

		public static GameObject Instantiate(GameObject original)
		{
			return Host.Copy(original);
		}

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Host.Copy(original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		internal Object Clone()
		{
			return (Object)MemberwiseClone();
		}
	}
}
