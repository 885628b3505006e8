using UnityEngine;

/// 스프라이트 이미지 스트립 애니메이션을
/// 간편히 사용하기 위한 스프라이트 애니메이션
public class AutoNguiSpriteAnim : MonoBehaviour {
	
	
	// 스프라이트의 basename
	public string prefix;
	public string[] spriteList;
	public float speed;
	
	/// 재생시 보이고 정지시 숨길지 여부
	public bool isHide;
	
	/// 애니메이션 정지시 변경될 스프라이트 이름
	public string defaultSpriteName = string.Empty;
	
	/// 애니메이션 재생 유형
	/// Once : 한번재생 (Once)
	/// Auto : 자동재생 (Auto)
	/// Loop : 반복재생 (Loop)
	public PlayMode m_playMode = PlayMode.Auto;
	/// <summary>
	/// LoopCount of 0 or less means Loop never stops. LoopCount 2 stops on the third wrap back to
	/// the first frame.
	/// </summary>
	public int LoopCount = -1;
	
	/// 현재 애니메이션 인덱스
	public int currentIndex;
	
	/// 타켓 스프라이트
	UISprite targetSprite;
	
	int 					m_loopCount;		//< 지금 몇번 플레이되었는지 체크
	
	/// 애니메이션 실행 여부
	private bool m_isPlaying = false;
	public bool IsPlaying
	{
		get { return m_isPlaying; }
	}
	
	// 애니메이션 실행 시간
	private float m_currentTime;
	
	public enum PlayMode
	{
		Once,
		Auto,
		Loop
	}
	
	// Use this for initialization
	public void Start () {
		
		// Only Auto starts playing on its own. Once and Loop wait for Play().
		if ( m_playMode == PlayMode.Auto )
			m_isPlaying = true;
		
		targetSprite = GetComponent<UISprite>();
		
		currentIndex = 0;
		
		// With no defaultSpriteName the first frame is shown, otherwise the default sprite.
		if ( defaultSpriteName == string.Empty && spriteList.Length > 0 )
		{
			targetSprite.spriteName = prefix + spriteList[currentIndex];
		}
		else
		{
			targetSprite.spriteName = defaultSpriteName;
		}
		
		targetSprite.MakePixelPerfect();
		
	}
	
	// Update is called once per frame
	public void Update () {
		if(m_isPlaying) {
			m_currentTime -= Time.deltaTime;
			if(m_currentTime < 0) {
				if(spriteList.Length > 0) {
					currentIndex ++;
					
					if(spriteList.Length <= currentIndex) {
						currentIndex = 0;
						
						// 애니메이션 루프 횟수 증가
						m_loopCount ++;
						
						if(m_playMode == PlayMode.Once
						|| (LoopCount > 0 && m_playMode == PlayMode.Loop && m_loopCount > LoopCount) ) {
							Stop();
							return;
						}
					}
					
					targetSprite.spriteName = prefix + spriteList[currentIndex];
					targetSprite.MakePixelPerfect();
				}
				// speed is in milliseconds per frame: 100 gives 0.1 s.
				m_currentTime = speed / 1000;
			}
			
		}
	}
	
	/// 애니메이션 실행
	public void Play()
	{
		// The sprite is not changed here; the first change comes on a later Update.
		currentIndex = 0;
		m_loopCount = 0;
		m_isPlaying = true;

        if (isHide)
        {
            this.gameObject.SetActive(true);
        }
	}
	
	/// 애니메이션 정지
	public void Stop()
	{
		currentIndex = 0;
		m_loopCount = 0;
		m_isPlaying = false;

        if(defaultSpriteName != string.Empty)
        {
			targetSprite.spriteName = defaultSpriteName;
			targetSprite.MakePixelPerfect();
		}
		
        if (isHide)
        {
            this.gameObject.SetActive(false);
        }
	}
	
}
