/*
 * Proxy for the Java listener interface named in the base call. The native side calls onLoaded,
 * onError and onDismissed by name, and each forwards its param string to the wrapped IAdListener.
 */
using System;
using UnityEngine;

namespace SDK.Android
{
	internal class AdListener : AndroidJavaProxy
	{
		private SDK.Common.IAdListener listener;

		internal AdListener(SDK.Common.IAdListener listener) : base("com.chikad.m.OnAdsListener") { 
			this.listener = listener;
		}

		void onLoaded(String param)
		{
			listener.onLoaded (param);
		}
			
		void onError(String param)
		{
			listener.onError (param);
		}			

		void onDismissed(String param)
		{
			listener.onDismissed (param);
		}
	}
}
