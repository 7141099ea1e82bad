/*
 * When this component is re-enabled after its first Start, it restarts the SoundManager's playing
 * loop by its stream name at the target music volume. The first OnEnable runs before Start, so it
 * does nothing.
 */
using Lanroro;

using LitJson;

public class AutoBGM : UnityEngine.MonoBehaviour {
    private SoundManager _soundManager;
    private bool mStarted = false;

    void Start() {
        mStarted = true;
    }
    
    void Awake() {
        _soundManager = SoundManager.instance;
    }
    
    void OnEnable() {
        if (mStarted) {
            if (_soundManager._playingLoop) {
				    _soundManager._musicVolume = SoundManager.targetMusicVolume;
					_soundManager.StartMusic(_soundManager._playingLoop.stream.name);
			}
        }
    }
}
