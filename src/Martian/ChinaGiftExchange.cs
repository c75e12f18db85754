/*
 * Redeems gift codes: a trimmed code goes to the MarReceive singleton, whose callback, subscribed
 * only while enabled, looks up a configured item by the returned type and invokes its reward.
 */
using MartianTools;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Martian
{
	//兑换礼包
	public class ChinaGiftExchange : MonoBehaviour
	{
		public List<ChinaGiftItem> mGiftList;
		/// <summary>
		/// Built in Start from mGiftList; empty ids are skipped and the first item wins for a
		/// duplicate id.
		/// </summary>
		Dictionary<string, ChinaGiftItem> mDict = new Dictionary<string, ChinaGiftItem>();
		// Use this for initialization
		void Start()
		{
			for (int i = 0; i < mGiftList.Count; i++)
			{
				ChinaGiftItem item = mGiftList[i];
				if (!string.IsNullOrEmpty(item.id) && !mDict.ContainsKey(item.id))
				{
					mDict.Add(item.id, item);
				}
			}
		}

		private void OnEnable()
		{
			MarReceive.GetInstance().onGiftExchangeEvent += new MarReceive.OnGiftExchangeCallback(responceGiftExchange);
		}

		private void OnDisable()
		{
			// Removing a delegate built from the same method matches the one added in OnEnable.
			MarReceive.GetInstance().onGiftExchangeEvent -= new MarReceive.OnGiftExchangeCallback(responceGiftExchange);
		}

		public void reqeustGiftExchange(string code)
		{
			code = code.Trim();
			MarReceive.GetInstance().Gift(code);
		}

		public void responceGiftExchange(int propNumber, string propType, string msg)
		{
			if (msg == "success")
			{
				Debug.Log("礼包兑换成功");
				//giveitem
				if (!string.IsNullOrEmpty(propType) && mDict.ContainsKey(propType))
				{
					ChinaGiftItem item = mDict[propType];
					// With propNumber 3 the reward fires three times; zero or negative fires none.
					for (int i = 0; i < propNumber; i++)
					{
						item.reward.Invoke();
					}
				}
			}
			else
			{
				Debug.Log("礼包兑换失败:" + msg);
			}

		}
	}


}
