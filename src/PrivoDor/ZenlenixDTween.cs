using UnityEngine;
using DG.Tweening;

namespace PrivoDor
{
	/// <summary>
	/// Plays the DOTween punch scale on the transform it is given.
	/// </summary>
	public class ZenlenixDTween : MonoBehaviour
	{
		public void DOPunchScale(Transform target, Vector3 punch, float duration, int vibrato, float elasticity)
		{
			target.DOPunchScale(punch, duration, vibrato, elasticity);
		}
	}
}
