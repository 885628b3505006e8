/*
 * Shows one attendance entry by toggling its completion marker from the complete flag.
 */
using UnityEngine;

public class AttendanceItem : MonoBehaviour
{
	public UISprite							wealthIcon;
	public UILabel							wealthValue;
	public UITexture						unitIcon;
	public GameObject						completeIcon;

	public void Show( bool complete, JSONObject data )
	{
		completeIcon.SetActive( complete );
	}
}
