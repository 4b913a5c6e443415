// Stands in for the standard assets' bloom image effect on the camera; only switched on and off.
namespace UnityStandardAssets.ImageEffects
{
	public class BloomOptimized : UnityEngine.Behaviour {}
}
