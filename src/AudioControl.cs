using UnityEngine;

/// <summary>
/// The game's sounds, reached through Instance and kept across scene loads. Each sound is an
/// AudioSource set in _sounds by the scene and known by its object's name ("menu", a level's name
/// for its music, "uzi", ...). Nothing plays while enableSound is off.
/// </summary>
public class AudioControl : MonoBehaviour {
	public static AudioControl Instance;
	public static bool enableSound = true;
	public AudioSource[] _sounds;
	void Awake () {
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}
	/// <summary>
	/// Plays the sound of that name from the start; a name it does not hold does nothing.
	/// </summary>
	public void OpenSound (string _name) {
		AudioSource _sound = FindSound(_name);
		if(enableSound && _sound!=null){
			_sound.Stop();
			_sound.Play();
		}
	}
	public void StopSound (string _name) {
		AudioSource _sound = FindSound(_name);
		if(_sound!=null){
			_sound.Stop();
		}
	}
	public void StopAllSound () {
		for(int i=0;i<_sounds.Length;i++){
			_sounds[i].Stop();
		}
	}
	AudioSource FindSound (string _name) {
		for(int i=0;i<_sounds.Length;i++){
			if(_sounds[i].name==_name){
				return _sounds[i];
			}
		}
		return null;
	}
}
