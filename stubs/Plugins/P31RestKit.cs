// Stand-in for the P31RestKit plugin library (not the real plugin): only the namespace, which CollisionEffectController imports without using any of its types.
namespace P31RestKit
{
	/// <summary>Holds the namespace open; the game uses nothing from it.</summary>
	public static class RestKitStandIn
	{
	}
}
