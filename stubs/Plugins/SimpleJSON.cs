// Stand-in for the SimpleJSON namespace (SimpleJSON library): the game's files only import it, nothing from it is used.
namespace SimpleJSON
{
	internal static class Placeholder { }
}
