// Stand-in for the game engine (UnityEngine): built-in components holding plain values (camera, renderers, colliders, animation), Physics, Java bridge.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float orthographicSize { get; set; } = 5f;
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
		public float aspect { get { return Screen.width * rect.width / (Screen.height * rect.height); } }

		public static Camera[] allCameras { get { return System.Array.FindAll((Camera[])FindObjectsOfType(typeof(Camera)), c => c._enabled); } }
		// The first enabled camera tagged "MainCamera".
		public static Camera main {
			get {
				foreach (Camera c in allCameras) if (c._go.tag == "MainCamera") return c;
				return null;
			}
		}

		// Half the view height at distance z.
		float Half(float z) { return z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); }
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = Half(p.z);
			return new Vector3(h == 0 ? 0.5f : p.x / (h * aspect) / 2 + 0.5f, h == 0 ? 0.5f : p.y / h / 2 + 0.5f, p.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float h = Half(position.z);
			var p = new Vector3((position.x - 0.5f) * 2 * h * aspect, (position.y - 0.5f) * 2 * h, position.z);
			return transform.position + transform.rotation * p;
		}
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3((rect.x + v.x * rect.width) * Screen.width, (rect.y + v.y * rect.height) * Screen.height, v.z);
		}
		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 near = ViewportToWorldPoint(new Vector3((p.x / Screen.width - rect.x) / rect.width, (p.y / Screen.height - rect.y) / rect.height, nearClipPlane));
			return new Ray(transform.position, near - transform.position);
		}
	}

	public class Light : Behaviour { }

	public class Renderer : Component
	{
		Material[] _materials = { new Material() };
		/// <summary>
		/// Getter and setter work on the one shared array, unlike Unity, where reading material
		/// gives this renderer its own copy; here a change made through material also shows in
		/// sharedMaterials.
		/// </summary>
		public Material material { get { return _materials[0]; } set { _materials[0] = value; } }
		public Material[] materials { get { return _materials; } set { _materials = value; } }
		public Material[] sharedMaterials { get { return _materials; } set { _materials = value; } }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer
	{
		public Transform[] bones { get; set; } = new Transform[0];
		public Mesh sharedMesh { get; set; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}
	public class BoxCollider : Collider { }
	public class MeshCollider : Collider { }
	public class Rigidbody : Component { }

	public class ParticleSystem : Component
	{
		public Color startColor { get; set; } = Color.white;
		public float startSize { get; set; } = 1f;
		float _since;
		internal override void Activate() { base.Activate(); _since = Time.time; }
		// Emits for EngineHost.ClipLength game seconds after it wakes.
		public bool IsAlive(bool withChildren) { return Time.time < _since + EngineHost.ClipLength; }
	}

	public static class Physics
	{
		// No colliders take part in the stand-in: a ray hits nothing.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { hitInfo = default(RaycastHit); return false; }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo); }
	}

	public struct AnimatorStateInfo
	{
		internal string _name;
		public float normalizedTime { get; internal set; }
		public bool IsName(string name) { return _name == name; }
	}

	// Records the state and the integer parameters (each set is logged); a state plays for EngineHost.ClipLength game seconds from its last change.
	public class Animator : Behaviour
	{
		string _state = "";
		float _since;
		readonly Dictionary<string, int> _ints = new Dictionary<string, int>();
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public float speed { get; set; } = 1f;
		public void Play(string stateName, int layer = -1, float normalizedTime = 0f)
		{
			_state = stateName;
			_since = Time.time - normalizedTime * EngineHost.ClipLength;
		}
		public void SetInteger(string name, int value) { _ints[name] = value; _since = Time.time; Debug.Log("Animator " + gameObject.name + ": " + name + " = " + value); }
		public int GetInteger(string name) { return _ints.TryGetValue(name, out int v) ? v : 0; }
		/// <summary>
		/// The value is dropped and only the state clock restarts, unlike Unity, which stores the
		/// bool parameter for the controller to read.
		/// </summary>
		public void SetBool(string name, bool value) { _since = Time.time; }
		public void StartPlayback() { }
		public void StopPlayback() { }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { _name = _state, normalizedTime = (Time.time - _since) / EngineHost.ClipLength };
		}
	}

	public class Animation : Behaviour
	{
		string _clip;
		float _until = -1;
		public bool isPlaying { get { return Time.time < _until; } }
		public bool IsPlaying(string name) { return _clip == name && isPlaying; }
		/// <summary>
		/// Always true, unlike Unity, which gives false when no clip of that name can be played.
		/// </summary>
		public bool Play(string animation)
		{
			_clip = animation;
			_until = Time.time + EngineHost.ClipLength;
			return true;
		}
	}

	// Plays nothing: a clip counts as playing for EngineHost.ClipLength game seconds (a looping one until Stop).
	public class AudioSource : Behaviour
	{
		float _until = -1;
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float volume { get; set; } = 1f;
		public bool playOnAwake { get; set; } = true;
		public bool isPlaying { get { return loop ? _until >= 0 : Time.time < _until; } }
		public void Play() { _until = Time.time + EngineHost.ClipLength; }
		public void Stop() { _until = -1; }
	}

	// The Java bridge of the device: calls do nothing and return defaults (an inert object where one is asked for).
	public class AndroidJavaObject
	{
		public void Call(string methodName, params object[] args) { }
		public T GetStatic<T>(string fieldName) { return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject() : default(T); }
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { }
	}
}
