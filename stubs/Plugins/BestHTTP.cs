// Stand-in for the BestHTTP namespace (Best HTTP plug-in): the game's files only import it, nothing from it is used.
namespace BestHTTP
{
	internal static class Placeholder { }
}
