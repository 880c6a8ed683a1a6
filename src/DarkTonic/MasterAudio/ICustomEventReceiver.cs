/*
 * Declares what a custom event receiver must do: take named events with an origin point, report
 * which events it subscribes to, register and unregister itself, and list its event groups.
 */
using UnityEngine;
using System.Collections.Generic;
namespace DarkTonic.MasterAudio
{
	public interface ICustomEventReceiver
	{
		void CheckForIllegalCustomEvents ();
		void ReceiveEvent (string customEventName, Vector3 originPoint);
		bool SubscribesToEvent (string customEventName);
		void RegisterReceiver ();
		void UnregisterReceiver ();
		IList<AudioEventGroup> GetAllEvents ();
	}
}
