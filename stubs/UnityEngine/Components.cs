// Stand-in for the Unity engine's built-in components and physics: Collider (a sphere), Raycast,
// Animator, NavMeshAgent (walks straight to its destination), audio with blank clips. Written from
// the game's calls; not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Behaviour
	{
		public float radius = 0.5f;
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		// The nearest enabled collider on the ray, leaving out any that the ray starts inside.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Vector3 along = direction.normalized;
			float nearest = maxDistance;
			foreach (Collider collider in Host.Live<Collider>())
			{
				Vector3 toCentre = collider.transform.position - origin;
				float squaredRadius = collider.radius * collider.radius;
				float ahead = Vector3.Dot(toCentre, along);
				float squaredOffset = Vector3.Dot(toCentre, toCentre) - ahead * ahead;
				if (!collider.enabled || Vector3.Dot(toCentre, toCentre) <= squaredRadius || ahead < 0 || squaredOffset > squaredRadius)
					continue;
				float distance = ahead - (float)Math.Sqrt(squaredRadius - squaredOffset);
				if (distance <= nearest)
				{
					nearest = distance;
					hitInfo.collider = collider;
				}
			}
			return hitInfo.collider != null;
		}
	}

	public class Animator : Behaviour
	{
		public string lastTrigger;

		public void SetTrigger(string name)
		{
			lastTrigger = name;
		}
	}

	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public Vector3 destination;
		bool hasPath;
		bool stopped;

		public float remainingDistance { get { return Vector3.Distance(transform.position, destination); } }

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			hasPath = true;
			return true;
		}

		public void Stop()
		{
			stopped = true;
		}

		void Update()
		{
			if (hasPath && !stopped)
				transform.position = Vector3.MoveTowards(transform.position, destination, speed * Time.deltaTime);
		}
	}

	// A blank placeholder: the game's clips are not part of its scripts.
	public class AudioClip : Object
	{
	}

	public class AudioListener : Behaviour
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public readonly List<AudioClip> played = new List<AudioClip>();

		public void Play()
		{
			PlayOneShot(clip);
		}

		public void PlayOneShot(AudioClip shot)
		{
			played.Add(shot);
			Host.output("Sound " + shot.name);
		}
	}
}
