using UnityEngine;

// Facebook 친구의 HSP 회원 정보 (네이티브 객체 index)
public class HSPFacebookProfile
{
	protected int _index;
	private AndroidJavaObject jo;

	public HSPFacebookProfile(int index)
	{
		_index = index;
		jo = new AndroidJavaObject("com.evlerel.hsp.unity.HspFacebookProfile", _index);
	}

	public string GetFacebookId()
	{
		return jo.Call<string>("getFacebookId");
	}

	public long GetMemberNo()
	{
		return jo.Call<long>("getMemberNo");
	}
}
