/*
 * Wraps the SkeletonAnimation on the same object so callers can play, cross-fade, queue, pause and
 * stop named Spine animations and get Spine event and end callbacks through two delegates. Awake
 * takes the component, and Start applies the configured animation's first frame, caches the
 * AnimationState, stops playback and subscribes to events. Playback calls clear the stop and pause
 * flags, re-enable the component after a stop and scale speed by currentTimeScale. m_currentTrack
 * holds the entry set or queued most recently, and IsPlaying and the end listener compare against
 * it.
 */
using System;
using Spine;
using Spine.Unity;
using UnityEngine;
using Animation = Spine.Animation;
using AnimationState = Spine.AnimationState;
using Event = Spine.Event;

[Serializable]
public class SpineAnimationManager : baseObject
{
	
	public delegate void AnimationEventListener(string eventName, int param);

	public delegate void AnimationEndListener();

	private int m_currentTrackIndex;

	/// <summary>
	/// 현재 재생중인 트랙정보
	/// </summary>
	private TrackEntry m_currentTrack;

	/// <summary>
	/// Starts true, so the first Play re-enables the SkeletonAnimation that Start disabled through
	/// Stop.
	/// </summary>
	private bool m_isStop = true;

	/// <summary>
	/// 본값 추출
	/// </summary>
	private SkeletonAnimation m_skeletonAnimation;

	/// <summary>
	/// SkeletonAnimation에 ani 목록 추출하기 위한 변수
	/// </summary>
	private AnimationState m_animationState;

	/// <summary>
	/// 애니매이션 이벤트 감시 중인지 여부
	/// </summary>
	private bool m_catchEvent;

	/// <summary>
	/// 애니매이션 이벤트 리스너
	/// </summary>
	private AnimationEventListener m_eventTrigger;

	private AnimationEndListener m_endEventTrigger;

	
	public TrackEntry currentTrack
	{
		get { return m_currentTrack; }
	}
	
	public SkeletonAnimation skeletonAnimation
	{
		get { return m_skeletonAnimation; }
	}
	
	public AnimationState spineAnimationState
	{
		get { return m_animationState; }
	}
		
	public AnimationEventListener EventTrigger
	{
		set { m_eventTrigger = value; }
	}
	public AnimationEndListener EndEventTrigger
	{
		set { m_endEventTrigger = value; }
	}

	#region MonoBehaviour

	void Awake()
	{
		m_skeletonAnimation = GetComponent<SkeletonAnimation>();
	}

	void Start()
	{
		if (m_skeletonAnimation != null)
		{
			if (m_animationState == null)
			{
				Animation _animation = null;
				if (m_skeletonAnimation.AnimationName != null)
					_animation = m_skeletonAnimation.skeleton.Data.FindAnimation(m_skeletonAnimation.AnimationName);

				// Applies the configured animation at time 0 and runs an update pass so the
				// skeleton takes that pose before Stop clears the tracks.
				if (_animation != null)
				{
					_animation.Apply(m_skeletonAnimation.skeleton, 0, 0, false, null);
					m_skeletonAnimation.Update();
					m_skeletonAnimation.LateUpdate();
				}
				// This branch is skipped when GetAnimation has already set the state before Start.
				m_animationState = m_skeletonAnimation.state;
				Stop();
			}

			// Subscribes only once the state is known; OnEnable skips while it is null because
			// SetCatchEvent dereferences it.
			SetCatchEvent(true);
		}
	}

	void OnEnable()
	{
		if (m_animationState != null)
			SetCatchEvent(true);
	}

	void OnDisable()
	{
		if (m_animationState != null)
			SetCatchEvent(false);
	}

	#endregion
	
	public void SetCatchEvent(bool isCatch)
	{
		// m_catchEvent keeps the handlers from being added twice; Start and a later OnEnable both
		// passing true subscribe once.
		if (m_catchEvent != isCatch)
		{
			if (isCatch)
			{
				m_animationState.Event += SpineAnimationEventListener;
				m_animationState.End += SpineAnimationEndListener;
			}
			else
			{
				m_animationState.Event -= SpineAnimationEventListener;
				m_animationState.End -= SpineAnimationEndListener;
			}
			
			m_catchEvent = isCatch;
		}
	}

	private bool AvailableAnimtion()
	{
		return m_animationState != null;
	}

	/// <summary>
	/// May initialize the animation state as a side effect through GetAnimation.
	/// </summary>
	public bool AvailableAnimtion(string animationName)
	{
		return m_skeletonAnimation != null && GetAnimation(animationName) != null;
	}

	public bool CrossFadeAuto(string animationName, bool loop = false, float speed = 1, int track = 0)
	{
		// With nothing current this is a plain Play; otherwise the new animation replaces the
		// track entry immediately.
		if( m_currentTrack == null )
		{
			return Play(animationName, loop, speed, track);
		}

		if (AvailableAnimtion(animationName) == false)
			return false;

		// Clears the stop and pause flags at speed 1; the timescale is overwritten just below.
		if (m_isStop || m_isPause)
			Play(1);

		m_currentTrack = m_animationState.SetAnimation(track, animationName, loop);
		m_skeletonAnimation.timeScale = speed * currentTimeScale;
		return true;
	}

	public bool CrossFade(string animationName, float alpha, bool loop = false, float speed = 1, int track = 0)
	{
		if( m_currentTrack == null )
		{
			return Play(animationName, loop, speed, track);
		}

		if (AvailableAnimtion(animationName) == false)
			return false;

		if (m_isStop || m_isPause)
			Play(1);

		m_currentTrack = m_animationState.SetAnimation(track, animationName, loop);
		m_currentTrack.mix = alpha;
		m_skeletonAnimation.timeScale = speed * currentTimeScale;
		return true;
	}

	/// <summary>
	/// Example: speed 2 with currentTimeScale 0.5 gives a skeleton timescale of 1. Returns false
	/// when no track has been set, though flags and timescale still change.
	/// </summary>
	public bool Play(float speed = 1)
	{
		if (m_isStop)
			m_skeletonAnimation.enabled = true;

		m_isPause = false;
		m_isStop = false;

		m_skeletonAnimation.timeScale = speed * currentTimeScale;

		if (m_currentTrack == null)
			return false;

		return true;
	}

	public bool Play(string animationName, bool loop = false, float speed = 1, int track = 0)
	{
		if (AvailableAnimtion(animationName) == false)
			return false;

		if (m_isStop || m_isPause)
			Play(speed);

		m_currentTrack = m_animationState.SetAnimation(track, animationName, loop);
		m_skeletonAnimation.timeScale = speed * currentTimeScale;
		return true;
	}

	public bool PlayQueued(string animationName, bool loop = false, float speed = 1, int track = 0, float delay = 0)
	{
		if (AvailableAnimtion(animationName) == false)
			return false;

		if (m_isStop || m_isPause)
			Play();

		// Delay counts from the current entry's remaining time; endTime 2, time 0.5 and delay 0.25
		// give 1.75.
		m_currentTrack = m_animationState.AddAnimation(track, animationName, loop, 
			delay + (m_currentTrack != null ? m_currentTrack.endTime - m_currentTrack.time : 0));
		// Speed scales only the queued entry, not the skeleton.
		m_currentTrack.timeScale = speed;
		return true;
	}

	public bool IsPlaying()
	{
		if (m_currentTrack == null)
			return false;

		// A looping entry counts as playing indefinitely; a non-looping one until its time reaches
		// endTime.
		return m_currentTrack.loop || m_currentTrack.time < m_currentTrack.endTime;
	}

	public bool IsPlaying(string aniamtionName)
	{
		if (m_currentTrack == null)
			return false;

		// Only the most recent entry is compared, so an animation still on another track returns
		// false.
		if( m_currentTrack.animation.name != aniamtionName )
			return false;
		
		return m_currentTrack.loop || m_currentTrack.time < m_currentTrack.endTime;
	}

	public void Pause()
	{
		// 일시정지
		if (m_animationState != null)
		{
			// Play or a play-by-name call restores a non-zero timescale.
			m_skeletonAnimation.timeScale = 0;
			m_isPause = true;
		}
	}

	public override void SetTimeScale(float timeScale)
	{
		base.SetTimeScale(timeScale);

		// While paused the skeleton timescale stays 0.
		if (m_animationState != null && m_isPause == false)
		{
			m_skeletonAnimation.timeScale = timeScale;
		}

	}

	public void SetSpeed(float speed)
	{
		if (m_animationState != null)
		{
			// Unlike the play methods, this does not multiply by currentTimeScale.
			m_skeletonAnimation.timeScale = speed;
		}
	}

	public void Stop()
	{
		if (m_animationState != null)
		{
			// Drops every track, queued entries included; SetStop keeps the tracks and only resets
			// flags and the component.
			m_animationState.ClearTracks();
		}

		m_currentTrack = null;
		m_isStop = true;
		m_skeletonAnimation.enabled = false;
	}

	public void SetStop()
	{
		if(m_isStop == true)
			return;

		m_currentTrack = null;
		m_isStop = true;
		m_skeletonAnimation.enabled = false;
	}

	public Spine.Animation GetAnimation(string animationName)
	{
		if (m_animationState == null)
		{
			// Initializes the skeleton when called before Start, for example from
			// AvailableAnimtion.
			m_skeletonAnimation.Initialize(true);
			m_animationState = m_skeletonAnimation.state;
		}

		if (m_animationState == null)
			return null;

		return m_animationState.Data.skeletonData.FindAnimation(animationName);
	}

	/// <summary>
	/// 애니매이션 이벤트 리스너
	/// </summary>
	public void SpineAnimationEventListener(AnimationState state, int trackIndex, Event e)
	{
		if(m_eventTrigger != null)
		{
			// Forwards the event name and its integer value.
			m_eventTrigger(e.Data.Name, e.Int);
		}
	}

	/// <summary>
	/// 애니매이션이 종료되었는지 알려주는 이벤트
	/// CrossFade일 경우에도 이벤트가 들어옴.
	/// </summary>
	public void SpineAnimationEndListener(AnimationState state, int trackIndex)
	{
		// 새 트랙 Play했을 경우 dummy 트랙이 들어와서 예외 처리
		if (m_currentTrack == null || state.GetCurrent(trackIndex).animation.name != m_currentTrack.animation.name)
		{
			// Only an end whose track's current animation matches m_currentTrack's name reaches
			// the end listener.
			return;
		}
		
		if (m_endEventTrigger != null)
		{
			m_endEventTrigger();
		}
	}


}
