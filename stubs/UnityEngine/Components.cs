// A stand-in for the Unity engine, not the engine itself: components that keep their state
// without rendering, sound or physics simulation, and the application and screen settings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		int forceFrame = -1;

		public Vector3 velocity;
		public bool isKinematic;

		/// <summary>Adds one physics step (0.02 seconds, mass 1) of the force to the velocity.</summary>
		public void AddForce(Vector3 force)
		{
			velocity += force * 0.02f;
			forceFrame = Time.frameCount;
		}

		/// <summary>True once a frame has passed with no force added.</summary>
		public bool IsSleeping() => Time.frameCount > forceFrame;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class SphereCollider : Collider
	{
	}

	public class CapsuleCollider : Collider
	{
		public float height = 2f;
	}

	/// <summary>What a collision hands to OnCollisionEnter: the other object.</summary>
	public class Collision
	{
		public Collision(GameObject other)
		{
			gameObject = other;
		}

		public GameObject gameObject { get; }
	}

	public struct RaycastHit
	{
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class MeshRenderer : Renderer
	{
	}

	/// <summary>Draws nothing, so there is nothing to stop.</summary>
	public class ParticleSystem : Component
	{
		public void Stop()
		{
		}
	}

	public class AudioClip : Object
	{
	}

	public class Sprite : Object
	{
	}

	/// <summary>Plays nothing: it only knows whether it was started and not stopped since.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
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

	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Loop = 2
	}

	public class AnimationClip : Object
	{
		public float length = 1f;
		public WrapMode wrapMode;
	}

	public class AnimationState
	{
		internal bool playing;

		public string name;
		public AnimationClip clip;
		public int layer;
		public float time;

		/// <summary>No poses are computed here, so there is nothing to mix.</summary>
		public void AddMixingTransform(Transform mix)
		{
		}
	}

	/// <summary>Clip timing and layers: Play stops the others on its layer, and a clip that does not loop stops after its length.</summary>
	public class Animation : Behaviour
	{
		readonly List<AnimationState> states = new List<AnimationState>();

		public AnimationState this[string name] => states.FirstOrDefault(s => s.name == name);

		public bool isPlaying => states.Any(s => s.playing);

		public void AddClip(AnimationClip clip, string newName)
		{
			states.Add(new AnimationState { name = newName, clip = clip });
		}

		public AnimationClip GetClip(string name) => this[name]?.clip;

		/// <summary>A clip already playing goes on from where it is, as in Unity.</summary>
		public bool Play(string animation)
		{
			AnimationState state = this[animation];
			if (state == null)
			{
				return false;
			}
			foreach (AnimationState other in states.Where(s => s != state && s.layer == state.layer))
			{
				Stop(other.name);
			}
			state.playing = true;
			return true;
		}

		public void Stop(string name)
		{
			AnimationState state = this[name];
			if (state != null)
			{
				state.playing = false;
				state.time = 0f;
			}
		}

		public bool IsPlaying(string name) => this[name]?.playing ?? false;

		internal override void Advance(float deltaTime)
		{
			foreach (AnimationState state in states.Where(s => s.playing))
			{
				state.time += deltaTime;
				if (state.clip.wrapMode != WrapMode.Loop && state.time >= state.clip.length)
				{
					Stop(state.name);
				}
			}
		}
	}

	public static class Application
	{
		public static int targetFrameRate = -1;

		/// <summary>The host ends.</summary>
		public static void Quit()
		{
			Engine.QuitRequested = true;
		}

		/// <summary>No browser here: the address is printed.</summary>
		public static void OpenURL(string url)
		{
			Console.WriteLine("open URL: " + url);
		}

		/// <summary>The folder named by GAME_DATA_PATH, else one under the user's local application data.</summary>
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
				if (string.IsNullOrEmpty(path))
				{
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game");
				}
				Directory.CreateDirectory(path);
				return path;
			}
		}
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1920;

		public static int height { get; internal set; } = 1080;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}
}
