/*
 * Public ad facade that gets a platform client from SDKClientFactory, passing itself as the
 * listener, and forwards each load and show call to it. Native callbacks arrive through the
 * explicit IAdListener methods. These wrap the param string in AdListenerEventAgr and raise
 * AdLoaded, AdError or AdDismissed.
 */
using SDK.Common;

namespace SDK.Api
{
	public class InterstitialAdControl : IAdListener
	{
		private IntertitialAdClient client;

		/// <summary>
		/// Each event starts with an empty delegate, so raising it needs no null check even before
		/// anyone subscribes.
		/// </summary>
		public event System.EventHandler<AdListenerEventAgr> AdLoaded = delegate{};
		public event System.EventHandler<AdListenerEventAgr> AdError = delegate{};
		public event System.EventHandler<AdListenerEventAgr> AdDismissed = delegate{};  

		public InterstitialAdControl ()
		{
			this.client = SDKClientFactory.GetIAdClient (this);
		}

		// IAdListener interface

		void IAdListener.onLoaded(string param1) {
			AdListenerEventAgr adListenerEventAgr = new AdListenerEventAgr () {
				adsType = string.Empty,
				param = param1,
				error = string.Empty
			};
			AdLoaded(this, adListenerEventAgr);
		}

		void IAdListener.onError(string param1) {
			AdListenerEventAgr adListenerEventAgr = new AdListenerEventAgr () {
				adsType = string.Empty,
				param = param1,
				error = string.Empty
			};
			AdError(this, adListenerEventAgr);
		}

		void IAdListener.onDismissed(string param1) {
			AdListenerEventAgr adListenerEventAgr = new AdListenerEventAgr () {
				adsType = string.Empty,
				param = param1,
				error = string.Empty
			};
			AdDismissed(this, adListenerEventAgr);
		}

		public void setAdListener () 
		{
			client.setAdListener ();
		}

		public void loadAds (string param)
		{
			client.loadAds (param);
		}

		public void loadAndShowAds (string param)
		{
			client.loadAndShowAds (param);
		}

		public void showAds (string param)
		{
			client.showAds (param);
		}

		public void showTest (string str)
		{
			client.showTest (str);
		}
	}
}
