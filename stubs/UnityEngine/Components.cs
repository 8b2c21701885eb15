// Stand-in for the Unity 4 engine (not the engine itself): navigation, animation, sound, lights,
// renderers, materials and cameras, each kept to what the scripts use. Nothing is drawn or heard;
// textures, clips and sounds are blank placeholders with sizes and lengths.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Moves straight toward its destination at speed, facing the way it moves, and stops there.</summary>
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f, angularSpeed = 120, acceleration = 8;
		public bool updatePosition = true, updateRotation = true, autoTraverseOffMeshLink = true;
		[NonSerialized] Vector3 target, moving;
		[NonSerialized] bool hasPath, stopped;

		public Vector3 velocity { get { return moving; } }
		public Vector3 destination { get { return hasPath ? target : transform.position; } set { SetDestination(value); } }

		/// <summary>As in Unity 4, a new destination also ends a Stop.</summary>
		public bool SetDestination(Vector3 target)
		{
			if (!enabled)
				return false;
			this.target = target;
			hasPath = true;
			stopped = false;
			return true;
		}

		public void Stop()
		{
			stopped = true;
			moving = Vector3.zero;
		}

		public void Resume() { stopped = false; }

		public void Move(Vector3 offset)
		{
			if (enabled && updatePosition)
				transform.position += offset;
		}

		internal void Step(float dt)
		{
			moving = Vector3.zero;
			if (!enabled || stopped || !hasPath || dt <= 0)
				return;
			Vector3 to = target - transform.position;
			float distance = to.magnitude;
			if (distance <= speed * dt)
			{
				if (updatePosition)
					transform.position = target;
				hasPath = false;
				return;
			}
			moving = to / distance * speed;
			if (updatePosition)
				transform.position += moving * dt;
			Vector3 flat = new Vector3(to.x, 0, to.z);
			if (updateRotation && flat != Vector3.zero)
				transform.rotation = Quaternion.LookRotation(flat);
		}
	}

	public class AnimationState
	{
		public string name;
		public float length, speed = 1, time;
		public int layer;
		public bool enabled;
		internal readonly List<Transform> mixing = new List<Transform>();

		public void AddMixingTransform(Transform mix) { mixing.Add(mix); }
	}

	/// <summary>Plays clips by name; a clip plays for its length at its state's speed, then stops.</summary>
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		readonly List<string> queued = new List<string>();

		/// <summary>Adds a clip of the given length under a name (the host's part: Unity reads clips from assets).</summary>
		public void AddClip(string name, float length)
		{
			states[name] = new AnimationState { name = name, length = length };
		}

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				return states.TryGetValue(name, out state) ? state : null;
			}
		}

		public bool isPlaying { get { foreach (AnimationState s in states.Values) if (s.enabled) return true; return false; } }

		public bool IsPlaying(string name)
		{
			AnimationState state = this[name];
			return state != null && state.enabled;
		}

		/// <summary>Starts the clip from its beginning and stops the others on its layer.</summary>
		public bool Play(string name)
		{
			AnimationState state = this[name];
			if (state == null)
				return false;
			foreach (AnimationState other in states.Values)
				if (other.layer == state.layer)
					other.enabled = false;
			state.enabled = true;
			state.time = 0;
			return true;
		}

		/// <summary>Fades to the clip; one already playing goes on.</summary>
		public void CrossFade(string name, float fadeLength = 0.3f)
		{
			if (!IsPlaying(name))
				Play(name);
		}

		/// <summary>Plays the clip once what plays now has ended.</summary>
		public AnimationState CrossFadeQueued(string name, float fadeLength = 0.3f)
		{
			if (this[name] == null)
				return null;
			if (isPlaying)
				queued.Add(name);
			else
				Play(name);
			return this[name];
		}

		public void Stop()
		{
			foreach (AnimationState s in states.Values)
				s.enabled = false;
			queued.Clear();
		}

		internal void Step(float dt)
		{
			if (!enabled)
				return;
			foreach (AnimationState s in states.Values)
				if (s.enabled)
				{
					s.time += dt * s.speed;
					if (s.time >= s.length)
						s.enabled = false;
				}
			if (!isPlaying && queued.Count > 0)
			{
				Play(queued[0]);
				queued.RemoveAt(0);
			}
		}
	}

	public class Animator : Behaviour { }

	public class AudioClip : Object
	{
		public readonly float length;

		/// <summary>A silent clip of the given length (the host's part: Unity reads clips from assets).</summary>
		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	/// <summary>Plays clips for their length in real time; played lists every clip started, for the host.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		[NonSerialized] public readonly List<AudioClip> played = new List<AudioClip>();
		[NonSerialized] float until;

		public bool isPlaying { get { return Time.realtimeSinceStartup < until; } }

		public void Play()
		{
			if (!clip)
				return;
			played.Add(clip);
			until = Time.realtimeSinceStartup + clip.length;
		}

		public void PlayOneShot(AudioClip clip, float volumeScale = 1)
		{
			if (!clip)
				return;
			played.Add(clip);
			until = Math.Max(until, Time.realtimeSinceStartup + clip.length);
		}

		public void Stop() { until = 0; }
	}

	public class Light : Behaviour { }

	public class Texture : Object
	{
		public int width, height;
	}

	/// <summary>A blank placeholder image of a size.</summary>
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Material : Object
	{
		public Texture mainTexture;
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public Material(string name) { this.name = name; }

		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }

		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
		public float GetFloat(string propertyName)
		{
			float value;
			return floats.TryGetValue(propertyName, out value) ? value : 0;
		}

		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
		public Vector2 GetTextureOffset(string propertyName)
		{
			Vector2 offset;
			return offsets.TryGetValue(propertyName, out offset) ? offset : new Vector2(0, 0);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials = new Material[0];

		/// <summary>The first material; setting it replaces the first.</summary>
		public Material material
		{
			get { return materials.Length > 0 ? materials[0] : null; }
			set
			{
				if (materials.Length == 0)
					materials = new Material[1];
				materials[0] = value;
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer { }

	public class Mesh : Object
	{
		public void RecalculateBounds() { }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh = new Mesh();
	}

	/// <summary>The legacy particle emitter: emit switches steady emission; Emit adds particles at once.</summary>
	public class ParticleEmitter : Component
	{
		public bool emit = true;
		[NonSerialized] public int particleCount;

		public void Emit(int count) { particleCount += count; }
	}

	/// <summary>Alive for its duration from the moment it wakes.</summary>
	public class ParticleSystem : Component
	{
		public float duration = 5;
		[NonSerialized] float startTime;

		internal override void Awoken() { startTime = Time.time; }

		public bool IsAlive(bool withChildren = true) { return Time.time - startTime < duration; }
	}

	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public float fieldOfView = 60, farClipPlane = 1000;

		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (Component c in Scene.Components())
					if (c is Camera && ((Camera)c).enabled && c.gameObject.tag == "MainCamera")
						return (Camera)c;
				return null;
			}
		}

		/// <summary>A ray from the camera through a point of its view, (0, 0) bottom left to (1, 1) top right.</summary>
		public Ray ViewportPointToRay(Vector3 position)
		{
			float tan = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float aspect = Screen.width * rect.width / (Screen.height * rect.height);
			Vector3 local = new Vector3((position.x * 2 - 1) * tan * aspect, (position.y * 2 - 1) * tan, 1);
			return new Ray(transform.position, transform.TransformDirection(local));
		}

		/// <summary>A ray through a screen pixel, (0, 0) at the bottom left of the camera's rect.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			return ViewportPointToRay(new Vector3((position.x - rect.x * Screen.width) / (rect.width * Screen.width),
				(position.y - rect.y * Screen.height) / (rect.height * Screen.height), 0));
		}
	}
}
