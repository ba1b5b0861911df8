// Stand-in for the Unity engine (not Unity itself): Light and LightType; a light keeps its settings.
namespace UnityEngine
{
	public enum LightType
	{
		Spot = 0,
		Directional = 1,
		Point = 2,
		Area = 3
	}

	public class Light : Behaviour
	{
		public LightType type = LightType.Point;
	}
}
