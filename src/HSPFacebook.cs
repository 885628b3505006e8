using System.Collections.Generic;

// Facebook 연동 API 의 콜백 (HSPCallbackManager 의 onFB* 가 부른다)
public class HSPFacebook
{
	public interface HSPFacebookLoginCB
	{
		void OnLogin(HSPResult result);
	}

	public interface HSPFacebookLogoutCB
	{
		void OnLogout(HSPResult result);
	}

	public interface HSPFacebookVerifyAuthenticationCB
	{
		void OnAuthenticationVerify(HSPResult result);
	}

	public interface HSPFacebookFeedCB
	{
		void OnFeed(HSPResult result);
	}

	public interface HSPFacebookFeedByUICB
	{
		void OnFeed(HSPResult result);
	}

	public interface HSPFacebookUploadScreenShotCB
	{
		void OnImageUpload(HSPResult result);
	}

	public interface HSPFacebookUploadImageCB
	{
		void OnImageUpload(HSPResult result);
	}

	public interface HSPFacebookUploadScreenShotByUICB
	{
		void OnImageUpload(HSPResult result);
	}

	public interface HSPFacebookUploadImageByUICB
	{
		void OnImageUpload(HSPResult result);
	}

	public interface HSPFacebookRequestUserNameCB
	{
		void OnUserNameReceive(string userName, HSPResult result);
	}

	public interface HSPFacebookQueryHSPMemberNosCB
	{
		void OnHSPMemberNosReceive(List<HSPFacebookProfile> profiles, HSPResult result);
	}

	public interface HSPFacebookSendAppRequestCB
	{
		void OnAppRequestSend(HSPResult result);
	}
}
