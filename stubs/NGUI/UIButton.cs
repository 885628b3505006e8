// Stand-in for NGUI's UIButton: a button that can be switched on and off (isEnabled, from UIButtonColor).
public class UIButton : UIButtonColor
{
}
