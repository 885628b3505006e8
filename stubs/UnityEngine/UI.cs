// Stand-in for the namespace UnityEngine.UI (Unity UI): imported by two files, nothing of it is used.
namespace UnityEngine.UI
{
	internal static class Placeholder
	{
	}
}
