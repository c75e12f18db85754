/*
 * Gives the current UTC time as whole seconds past a fixed tick offset, as a string.
 */
using System;
using UnityEngine;

namespace MartianTools
{
	public class Tools
	{
		public static string getNowTimeStamp()
		{
			System.DateTime d = System.DateTime.Now;
			d = d.ToUniversalTime();
			long result = (d.Ticks - 621355968000000000L) / 10000000L;
			return result.ToString();
		}

	}

}
