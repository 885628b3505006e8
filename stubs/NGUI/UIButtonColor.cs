// Stand-in for NGUI's UIButtonColor: base of UIButton; isEnabled is the behaviour's enabled flag (no tinting).
public class UIButtonColor : UIWidgetContainer
{
	public virtual bool isEnabled
	{
		get { return enabled; }
		set { enabled = value; }
	}
}
