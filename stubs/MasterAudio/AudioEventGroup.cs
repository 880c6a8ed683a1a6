// Stand-in for MasterAudio's AudioEventGroup: an empty class; nothing in src/ implements or calls
// ICustomEventReceiver.
namespace DarkTonic.MasterAudio
{
	public class AudioEventGroup { }
}
