// Stand-in for UnityEngine's ParticleSystem: an effect that plays for `duration` seconds from its
// creation; nothing is drawn.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public float duration = 5f;
	}
}
