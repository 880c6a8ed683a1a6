/*
 * Declares callbacks for an ad being loaded, failing or dismissed, each given one string.
 */
using UnityEngine;
namespace SDK.Common
{
	internal interface IAdListener
	{
		void onLoaded (string param);
		void onError (string param);
		void onDismissed (string param);
	}
}
