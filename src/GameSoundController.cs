/*
 * Plays the game's sound effects through one shared AudioSource. Each public method picks its
 * clip, by index for the jump, finding and cheer sets, and hands it to Play. Play checks
 * GlobalData's sound setting at every call, so switching sound off silences the next effect at
 * once. Other code reaches the controller through the static share that Awake sets.
 */
using UnityEngine;

/// <summary>
/// Sound effects, on the global object. Each one plays its own clip through _audioSource, and only
/// while sound is switched on.
/// </summary>
public class GameSoundController : MonoBehaviour {
    public static GameSoundController share;

    public AudioSource _audioSource;

    public AudioClip _buttonClip;
    public AudioClip _startClip;
    public AudioClip[] _jumpClips;
    public AudioClip[] _findingClips;
    public AudioClip _getCoinsClip;
    public AudioClip _victoryClip;
    public AudioClip _defeatClip;
    public AudioClip _shootBallClip;
    // Cheers by streak, 0..3.
    public AudioClip[] _cheersClips;
    public AudioClip _timeAlertClip;
    public AudioClip _endClip;
    public AudioClip _beginClip;
    public AudioClip _countDownClip;
    public AudioClip _comboFireClip;
    public AudioClip _hoopBonusClip;

    void Awake()
    {
        share = this;
    }

    public void PlayButton() { Play( _buttonClip ); }
    public void PlayStart() { Play( _startClip ); }
    /// <summary>
    /// The index must lie within _jumpClips, as PlayFinding's and PlayCheers' must within their
    /// arrays; an out-of-range index throws IndexOutOfRangeException even while sound is off.
    /// </summary>
    public void PlayJump( int index ) { Play( _jumpClips[index] ); }
    public void PlayFinding( int index ) { Play( _findingClips[index] ); }
    public void PlayGetCoins() { Play( _getCoinsClip ); }
    public void PlayVictory() { Play( _victoryClip ); }
    public void PlayDefeat() { Play( _defeatClip ); }
    public void PlayShootBall() { Play( _shootBallClip ); }
    public void PlayCheers( int index ) { Play( _cheersClips[index] ); }
    public void PlayTimeAlert() { Play( _timeAlertClip ); }
    public void PlayEnd() { Play( _endClip ); }
    public void PlayBegin() { Play( _beginClip ); }
    public void PlayCountDown() { Play( _countDownClip ); }
    public void PlayComboFire() { Play( _comboFireClip ); }
    public void HoopBonusShow() { Play( _hoopBonusClip ); }

    void Play( AudioClip clip )
    {
        // PlayOneShot layers the clip over any sound already playing instead of replacing it, so
        // quick effects overlap.
        if( GlobalData.share.IsAudioOn() )
            _audioSource.PlayOneShot( clip );
    }
}
