// Stand-in for Unity's built-in components (Unity engine): Camera (orthographic maths), Animation, 2D physics parts, ParticleSystem (timed), AudioSource (timed); nothing is drawn or heard.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 1f;
		public float depth;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public Color backgroundColor;

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = transform.InverseTransformPoint(position);
			return new Vector3((p.x / (orthographicSize * aspect) + 1f) * 0.5f * Screen.width, (p.y / orthographicSize + 1f) * 0.5f * Screen.height, p.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 p = new Vector3((position.x / Screen.width * 2f - 1f) * orthographicSize * aspect, (position.y / Screen.height * 2f - 1f) * orthographicSize, position.z);
			return transform.TransformPoint(p);
		}
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		readonly Dictionary<string, AnimationClip> m_clips = new Dictionary<string, AnimationClip>();
		string m_playing;
		float m_endTime;

		// No clips are authored here: a clip asked for by name is a blank one of one second.
		public AnimationClip GetClip(string name)
		{
			AnimationClip clip;
			if (!m_clips.TryGetValue(name, out clip))
			{
				clip = new AnimationClip();
				clip.name = name;
				m_clips[name] = clip;
			}
			return clip;
		}

		public bool Play(string animation)
		{
			m_playing = animation;
			m_endTime = Time.time + GetClip(animation).length;
			return true;
		}

		public bool Play()
		{
			return m_playing != null && Play(m_playing);
		}

		public void Stop() { m_playing = null; }

		public bool isPlaying { get { return m_playing != null && Time.time < m_endTime; } }

		public IEnumerator GetEnumerator() { return m_clips.Values.GetEnumerator(); }
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
	}

	public sealed class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
	}

	public sealed class Rigidbody2D : Component
	{
		public bool isKinematic;
		public float gravityScale = 1f;
	}

	// Unity's defaults: plays on Awake, loops, 5 s duration and particle lifetime.
	public sealed class ParticleSystem : Component
	{
		public float duration = 5f;
		public bool loop = true;
		public float startLifetime = 5f;
		public bool playOnAwake = true;

		bool m_playing, m_played;
		float m_playTime, m_stopTime, m_clearTime = -1f;

		void Awake()
		{
			if (playOnAwake)
				Play();
		}

		public void Play()
		{
			m_playing = true;
			m_played = true;
			m_playTime = Time.time;
		}

		public void Stop()
		{
			if (!m_playing)
				return;
			m_playing = false;
			m_stopTime = loop ? Time.time : System.Math.Min(Time.time, m_playTime + duration);
		}

		public void Clear() { m_clearTime = Time.time; }

		public bool isPlaying { get { return m_playing && (loop || Time.time < m_playTime + duration); } }

		public bool IsAlive()
		{
			if (!m_played)
				return false;
			if (isPlaying)
				return true;
			float emitEnd = m_playing ? m_playTime + duration : m_stopTime;
			if (m_clearTime >= emitEnd)
				return false;
			return Time.time < emitEnd + startLifetime;
		}
	}

	public class AudioBehaviour : Behaviour
	{
	}

	// A clip "plays" for its length (AudioClip.length) at the given pitch, looping if asked.
	public sealed class AudioSource : AudioBehaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;

		bool m_playing;
		float m_startTime;

		void Awake()
		{
			if (playOnAwake && clip != null)
				Play();
		}

		public void Play()
		{
			m_playing = clip != null;
			m_startTime = Time.time;
		}

		public void Stop() { m_playing = false; }

		public bool isPlaying
		{
			get { return m_playing && (loop || Elapsed < clip.length); }
		}

		public float time
		{
			get
			{
				if (!m_playing || clip == null || clip.length <= 0f)
					return 0f;
				return loop ? Elapsed % clip.length : System.Math.Min(Elapsed, clip.length);
			}
		}

		float Elapsed { get { return (Time.time - m_startTime) * pitch; } }
	}
}
