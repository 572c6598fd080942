// Stand-in for the engine's built-in components: camera, physics bodies and box colliders, animator,
// audio, particles and canvas group. Nothing is drawn: an audio source prints what it plays.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}
	}

	public class Rigidbody : Component
	{
		public bool useGravity = true;
		private Vector3 previousPosition;
		private int movedStep = -1;

		public void MovePosition(Vector3 position)
		{
			previousPosition = transform.position;
			movedStep = SceneManager.fixedStep;
			transform.position = position;
		}

		/// <summary>
		/// Puts the body back where this step's move took it from.
		/// </summary>
		internal void Block()
		{
			if (movedStep == SceneManager.fixedStep)
			{
				transform.position = previousPosition;
			}
		}
	}

	public class Collider : Behaviour
	{
		public bool isTrigger;
	}

	/// <summary>
	/// A box around the position plus the centre; a turned box counts as the upright box around it.
	/// </summary>
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		internal bool Overlaps(BoxCollider other)
		{
			Vector3 distance = Centre() - other.Centre();
			Vector3 extents = Extents() + other.Extents();
			return Math.Abs(distance.x) < extents.x && Math.Abs(distance.y) < extents.y && Math.Abs(distance.z) < extents.z;
		}

		private Vector3 Centre()
		{
			return transform.position + transform.rotation * center;
		}

		private Vector3 Extents()
		{
			Quaternion turn = transform.rotation;
			return Vector3.Abs(turn * new Vector3(size.x / 2, 0, 0)) + Vector3.Abs(turn * new Vector3(0, size.y / 2, 0)) + Vector3.Abs(turn * new Vector3(0, 0, size.z / 2));
		}
	}

	public class Collision
	{
		public GameObject gameObject;

		internal Collision(Collider collider)
		{
			gameObject = collider.gameObject;
		}
	}

	public static class Physics
	{
		public static void IgnoreCollision(Collider collider1, Collider collider2)
		{
			SceneManager.ignored.Add(Tuple.Create(collider1, collider2));
			SceneManager.ignored.Add(Tuple.Create(collider2, collider1));
		}

		/// <summary>
		/// Sends the enter messages for the pairs that began to overlap in this step, then stops each
		/// body that moved into a solid collider.
		/// </summary>
		internal static void Step()
		{
			List<BoxCollider> boxes = new List<BoxCollider>(Object.FindObjectsOfType<BoxCollider>());
			boxes.RemoveAll(box => !box.enabled);
			HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < boxes.Count; i++)
			{
				for (int j = i + 1; j < boxes.Count; j++)
				{
					BoxCollider a = boxes[i], b = boxes[j];
					Tuple<Collider, Collider> pair = Tuple.Create<Collider, Collider>(a, b);
					if (!a.Overlaps(b) || SceneManager.ignored.Contains(pair))
					{
						continue;
					}
					touching.Add(pair);
					bool trigger = a.isTrigger || b.isTrigger;
					if (!SceneManager.touching.Contains(pair))
					{
						Enter(a, b, trigger);
						Enter(b, a, trigger);
					}
					if (!trigger && !SceneManager.ignored.Contains(pair))
					{
						foreach (Rigidbody body in new Rigidbody[] { a.GetComponent<Rigidbody>(), b.GetComponent<Rigidbody>() })
						{
							if (body != null)
							{
								body.Block();
							}
						}
					}
				}
			}
			SceneManager.touching = touching;
		}

		/// <summary>
		/// The message reaches every script of the object, disabled ones too.
		/// </summary>
		private static void Enter(Collider self, Collider other, bool trigger)
		{
			foreach (MonoBehaviour script in self.gameObject.GetComponents<MonoBehaviour>())
			{
				if (trigger)
				{
					SceneManager.Call(script, "OnTriggerEnter", other);
				}
				else
				{
					SceneManager.Call(script, "OnCollisionEnter", new Collision(other));
				}
			}
		}
	}

	/// <summary>
	/// Keeps the parameters set on it and the state that it last played.
	/// </summary>
	public class Animator : Behaviour
	{
		private Dictionary<string, object> parameters = new Dictionary<string, object>();
		private string state = "";

		public void SetBool(string name, bool value)
		{
			parameters[name] = value;
		}

		public bool GetBool(string name)
		{
			return parameters.ContainsKey(name) && (bool)parameters[name];
		}

		public void SetFloat(string name, float value)
		{
			parameters[name] = value;
		}

		public void SetTrigger(string name)
		{
			parameters[name] = true;
		}

		public void Play(string stateName)
		{
			state = stateName;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo(state);
		}
	}

	public struct AnimatorStateInfo
	{
		private string state;

		internal AnimatorStateInfo(string state)
		{
			this.state = state;
		}

		public bool IsName(string name)
		{
			return state == name;
		}
	}

	public class AudioClip : Object
	{
		/// <summary>
		/// A blank clip: it has a name and no samples are kept.
		/// </summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			AudioClip clip = new AudioClip();
			clip.name = name;
			return clip;
		}
	}

	/// <summary>
	/// No sound is made: what an unmuted source plays is printed.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public bool loop;
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
			PlayOneShot(clip);
		}

		public void Stop()
		{
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip clip)
		{
			if (!mute)
			{
				Console.WriteLine("sound " + clip.name);
			}
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class SkinnedMeshRenderer : Component
	{
	}

	public class CanvasGroup : Component
	{
		public float alpha = 1f;
		public bool interactable = true;
		public bool blocksRaycasts = true;
	}

	public class Sprite : Object
	{
	}
}
