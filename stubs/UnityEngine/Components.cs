// Stand-in for the Unity engine's built-in components and assets. Plain: they keep the state the
// scripts set and read; nothing is drawn, heard or simulated.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class BoxCollider : Collider { }

	/// <summary>What OnCollisionEnter receives: the other object.</summary>
	public class Collision
	{
		public Collision(Collider other) { collider = other; }

		public Collider collider { get; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1f;
		public float drag;
		public bool isKinematic;
	}

	public class Joint : Component
	{
		public Rigidbody connectedBody;
	}

	public class ConfigurableJoint : Joint { }

	public class Material : Object { }

	public class Sprite : Object { }

	/// <summary>Setting material or sharedMaterial sets the one material the renderer has.</summary>
	public class Renderer : Component
	{
		Material shared;

		public Material material { get { return shared; } set { shared = value; } }
		public Material sharedMaterial { get { return shared; } set { shared = value; } }
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
		public Color startColor;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	/// <summary>Each clip plays for one second of game time.</summary>
	public class Animation : Behaviour
	{
		string clip;
		float until = -1f;

		public bool isPlaying { get { return Time.time < until; } }
		public bool IsPlaying(string name) { return isPlaying && clip == name; }

		public void Play(string animation)
		{
			clip = animation;
			until = Time.time + 1f;
		}
	}
}
