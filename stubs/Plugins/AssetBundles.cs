// Stand-in for the AssetBundles namespace (Unity's AssetBundleManager sample): the game's files only import it, nothing from it is used.
namespace AssetBundles
{
	internal static class Placeholder { }
}
