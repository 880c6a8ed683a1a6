/*
 * Event data for ad callbacks; InterstitialAdControl fills param and leaves adsType and error
 * empty.
 */
using System;
using UnityEngine;

namespace SDK.Api
{
	public class AdListenerEventAgr : EventArgs
	{
		public AdListenerEventAgr ()
		{
			
		}

		public String adsType { get; set; }
		public String param { get; set; }
		public String error { get; set; }
	}
}
