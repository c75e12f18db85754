using System;
using UnityEngine.Events;

namespace Martian
{
	/// <summary>
	/// One gift of the exchange: the prop type the SDK names as id, and the reward fired once per
	/// unit.
	/// </summary>
	[Serializable]
	public class ChinaGiftItem
	{
		public string id;
		public UnityEvent reward = new UnityEvent();
	}
}
