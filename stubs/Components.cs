// Stand-in for the Unity engine's components: camera, audio, text mesh, renderer, and a
// physics-lite of box colliders and the character controller. The controller's Move stops on the
// top of a solid box below it, and entering a trigger box sends OnTriggerEnter to the box's object.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public Color backgroundColor;

		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.Live())
				{
					Camera camera = go.GetComponent<Camera>();
					if (camera != null && camera.enabled && go.tag == "MainCamera" && go.activeInHierarchy) return camera;
				}
				return null;
			}
		}
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
	}

	public class AudioListener : Behaviour { }

	public class TextMesh : Component
	{
		public string text = string.Empty;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class MeshRenderer : Renderer { }

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal Vector3 Min { get { return transform.position + center - size / 2f; } }
		internal Vector3 Max { get { return transform.position + center + size / 2f; } }
	}

	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public class CharacterController : Collider
	{
		public float height = 2f;
		public float radius = 0.5f;
		public Vector3 center;
		readonly HashSet<BoxCollider> inside = new HashSet<BoxCollider>();

		public bool isGrounded { get; private set; }
		/// <summary>The velocity of the last move.</summary>
		public Vector3 velocity { get; private set; }

		public CollisionFlags Move(Vector3 motion)
		{
			if (!enabled) return CollisionFlags.None;
			Vector3 start = transform.position;
			Vector3 target = start + motion;
			CollisionFlags flags = CollisionFlags.None;
			List<BoxCollider> boxes = new List<BoxCollider>();
			foreach (GameObject go in Engine.Live())
			{
				BoxCollider box = go.GetComponent<BoxCollider>();
				if (box != null && box.enabled && go.activeInHierarchy && go != gameObject) boxes.Add(box);
			}

			float bottom = center.y - height / 2f;
			// Only downward or level moves are checked, and only against box tops, so unlike
			// Unity's controller this stub passes through walls and ceilings and never returns
			// Sides or Above.
			if (motion.y <= 0f)
			{
				foreach (BoxCollider box in boxes)
				{
					Vector3 min = box.Min, max = box.Max;
					bool above = target.x >= min.x - radius && target.x <= max.x + radius && target.z >= min.z - radius && target.z <= max.z + radius;
					if (!box.isTrigger && above && start.y + bottom >= max.y - 0.05f && target.y + bottom <= max.y)
					{
						target.y = max.y - bottom;
						flags = CollisionFlags.Below;
					}
				}
			}
			transform.position = target;
			isGrounded = flags == CollisionFlags.Below;
			velocity = (target - start) / Time.deltaTime;

			foreach (BoxCollider box in boxes)
			{
				if (!box.isTrigger) continue;
				Vector3 min = box.Min, max = box.Max;
				bool overlaps = target.x + radius > min.x && target.x - radius < max.x && target.z + radius > min.z && target.z - radius < max.z
					&& target.y + bottom + height > min.y && target.y + bottom < max.y;
				if (overlaps && inside.Add(box)) box.gameObject.SendMessage("OnTriggerEnter", this);
				if (!overlaps) inside.Remove(box);
			}
			return flags;
		}
	}
}
