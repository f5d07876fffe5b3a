// Stand-in for the Unity engine (not Unity): GUI elements, art placeholders, cameras, animation and audio timing.
// Nothing is drawn or heard; what the scripts read back (texts, colours, rectangles, play times) is kept.
using System.Collections.Generic;

namespace UnityEngine
{
	// a named blank placeholder for art
	public class Texture : Object
	{
		public Texture() { }
		public Texture(string name) { this.name = name; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Material(string name) { this.name = name; }
		public void SetColor(string property, Color value) { colors[property] = value; if (property == "_Color") color = value; }
		public Color GetColor(string property) { Color c; return colors.TryGetValue(property, out c) ? c : color; }
	}

	public class Renderer : Component
	{
		bool isEnabled = true;
		public bool enabled { get { return isEnabled && !destroyed; } set { isEnabled = value; } }
		public Material material = new Material("Default");
		public Material sharedMaterial { get { return material; } set { material = value; } }
		internal override void AfterClone() { material = new Material(material.name) { color = material.color }; }
	}

	public class ParticleSystem : Component
	{
		public Color startColor = Color.white;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class GUIElement : Behaviour
	{
		// the screen rectangle: the transform's viewport position plus the pixel inset
		internal virtual Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			// A rectangle of zero width and height contains no point, so HitTest on a GUIText is
			// always false in this stub, unlike Unity, which tests against the text's screen area.
			return new Rect(p.x * Screen.width, p.y * Screen.height, 0, 0);
		}
		public bool HitTest(Vector3 screenPosition) { return GetScreenRect().Contains(screenPosition); }
	}

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;

		internal override Rect GetScreenRect()
		{
			Vector3 p = transform.position, s = transform.localScale;
			float w = s.x * Screen.width, h = s.y * Screen.height;
			return new Rect(p.x * Screen.width - w / 2 + pixelInset.x, p.y * Screen.height - h / 2 + pixelInset.y, w + pixelInset.width, h + pixelInset.height);
		}
	}

	public class GUIText : GUIElement
	{
		public string text = string.Empty;
		public Color color = Color.white;
		public Vector2 pixelOffset;
		public int fontSize;
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
		public Color color = Color.white;
	}

	public class Camera : Behaviour
	{
		public float farClipPlane = 1000f;
		public float fieldOfView = 60f;

		// a ray from the camera through a screen point, with the camera's vertical field of view
		public Ray ScreenPointToRay(Vector3 screenPoint)
		{
			float tan = Mathf.Sin(fieldOfView * Mathf.Deg2Rad / 2) / Mathf.Cos(fieldOfView * Mathf.Deg2Rad / 2);
			float x = (screenPoint.x / Screen.width * 2 - 1) * tan * Screen.width / Screen.height;
			float y = (screenPoint.y / Screen.height * 2 - 1) * tan;
			// Starts the ray at the camera's position, unlike Unity, which starts it on the near
			// clip plane.
			return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1));
		}
	}

	public class AnimationClip : Object
	{
		public float length;
		public AnimationClip() { }
		public AnimationClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AnimationState
	{
		public string name;
		public float time;
		public float speed = 1f;
		public float length;
		public bool enabled;
		public AnimationClip clip;
	}

	// a clip plays for its length divided by its speed
	public class Animation : Behaviour, System.Collections.IEnumerable
	{
		public AnimationClip clip;
		List<AnimationState> states = new List<AnimationState>();

		public void AddClip(AnimationClip newClip, string newName)
		{
			states.RemoveAll(s => s.name == newName);
			states.Add(new AnimationState { name = newName, clip = newClip, length = newClip.length });
			if (clip == null) clip = newClip;
		}

		public int GetClipCount() { return states.Count; }

		public AnimationState this[string stateName]
		{
			get { return states.Find(s => s.name == stateName); }
		}

		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string stateName)
		{
			AnimationState st = this[stateName];
			if (st == null)
			{
				Debug.LogWarning("The animation state " + stateName + " could not be played because it couldn't be found!");
				return false;
			}
			foreach (AnimationState s in states) if (s != st) s.enabled = false;
			if (!st.enabled) st.time = 0;
			st.enabled = true;
			return true;
		}
		public void CrossFade(string stateName) { Play(stateName); }
		/// <summary>
		/// Ignores fadeLength and switches at once through Play, unlike Unity, which blends the
		/// states over that time.
		/// </summary>
		public void CrossFade(string stateName, float fadeLength) { Play(stateName); }
		public void Stop() { foreach (AnimationState s in states) s.enabled = false; }

		public bool isPlaying { get { return states.Exists(s => s.enabled); } }
		public bool IsPlaying(string stateName)
		{
			AnimationState st = this[stateName];
			return st != null && st.enabled;
		}

		public System.Collections.IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }

		internal void Advance(float dt)
		{
			foreach (AnimationState s in states)
			{
				if (!s.enabled) continue;
				s.time += dt * s.speed;
				if (s.time >= s.length || s.time < 0) s.enabled = false;
			}
		}

		internal override void AfterClone()
		{
			List<AnimationState> copy = new List<AnimationState>();
			foreach (AnimationState s in states) copy.Add(new AnimationState { name = s.name, clip = s.clip, length = s.length, speed = s.speed });
			states = copy;
		}
	}

	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	// plays for the clip's length in game time
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		float playStart = -1;

		public void Play() { playStart = clip != null ? Time.time : -1; }
		public void Stop() { playStart = -1; }
		public bool isPlaying
		{
			// Ignores pitch, so the clip lasts its length in game time at any pitch, unlike Unity,
			// where pitch changes playback speed.
			get { return playStart >= 0 && clip != null && (loop || Time.time < playStart + clip.length); }
		}
	}

	public class Light : Behaviour
	{
	}
}
