public enum EasingType
{
	Cubic,
}
