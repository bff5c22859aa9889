using UnityEngine;

/// <summary>
/// Background music, on the global object: one looping clip at a time through _audioSource, only
/// while music is switched on.
/// </summary>
public class GameBMGController : MonoBehaviour {
    public static GameBMGController share;

    public AudioSource _audioSource;

    public AudioClip _outGameClip;
    public AudioClip _inGameClip;
    public AudioClip _searchingClip;

    void Awake()
    {
        share = this;
    }

    void Update()
    {
        // Music switched off while playing stops at once.
        if( _audioSource.isPlaying && !GlobalData.share.IsBMGOn() )
            _audioSource.Stop();
    }

    public void PlayOutGame() { Play( _outGameClip ); }
    public void PlayInGame() { Play( _inGameClip ); }
    public void PlaySearching() { Play( _searchingClip ); }

    /// <summary>
    /// Switches to clip; the music already playing goes on without a restart.
    /// </summary>
    void Play( AudioClip clip )
    {
        if( !GlobalData.share.IsBMGOn() || _audioSource.clip == clip && _audioSource.isPlaying )
            return;
        _audioSource.clip = clip;
        _audioSource.loop = true;
        _audioSource.Play();
    }
}
