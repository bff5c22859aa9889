/*
 * On enable, shows how a championship match ended: the victory or defeat tag and win effects for
 * the winning side, each set's scores and cups, and each side's count of sets won as a sprite. The
 * set-win counts are then written into the player's current bracket group in CSMatchCore, in
 * whichever slot order the player holds. About three seconds later the bracket is advanced and the
 * menu is loaded. DoGroup has to run after these scores are written, because the next round takes
 * its winners from them.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class CSGameOverLayer : MonoBehaviour
{
    public ChampionshipsController _controller;
    public Sprite _victorSprite;
    public Sprite _defeatSprite;
    public Sprite _cupSprite;
    public Sprite _headSprite;
    public Sprite[] _scoreSprites;
    public Image _resultTag;
    public Image _playerWin;
    public Image _competitorWin;
    public CSOverInfo _player;
    public CSOverInfo _competitor;

    public ScoreBar[] _scoreBars;

    void OnEnable()
    {
        if (_controller.IsPlayerWin)
        {
            _resultTag.sprite = _victorSprite;
            _player._winTag.gameObject.SetActive(true);
            _player._winRect.gameObject.SetActive(true);
            _player._particle.Play();
        }
        else
        {
            _resultTag.sprite = _defeatSprite;
            _competitor._winTag.gameObject.SetActive(true);
            _competitor._winRect.gameObject.SetActive(true);
            _competitor._particle.Play();
        }

        _resultTag.SetNativeSize();

        var playerWin = 0;
        var competitorWin = 0;
        // Exactly three sets are read, so _scoreSets, _scoreBars and both _cupImage arrays need at
        // least three entries. A tied set gives neither side a cup or a win.
        for (var i = 0; i < 3; i++)
        {
            var sp = _controller._scoreSets[i]._playerScore;
            var sc = _controller._scoreSets[i]._competitorScore;
            _scoreBars[i].playerScoreText.text = sp.ToString();
            _scoreBars[i].competitorScoreText.text = sc.ToString();

            if (sp > sc)
            {
                _player._cupImage[i].sprite = _cupSprite;
                // Only the losing side's text is changed to white; the winning side keeps the
                // colour it already has.
                _scoreBars[i].competitorScoreText.color = Color.white;
                playerWin++;
            }
            else if (sp < sc)
            {
                _competitor._cupImage[i].sprite = _cupSprite;
                _scoreBars[i].playerScoreText.color = Color.white;
                competitorWin++;
            }
        }

        // _scoreSprites is indexed by the number of sets won, so it needs entries for 0 through 3.
        // For example, sets of 2-1, 0-2 and 3-1 give the player 2 and the competitor 1.
        _playerWin.sprite = _scoreSprites[playerWin];
        _competitorWin.sprite = _scoreSprites[competitorWin];
        _playerWin.SetNativeSize();
        _competitorWin.SetNativeSize();

        var group = CSMatchCore.share.MyselfGroup();
        // This is a reference comparison. It finds which slot is the player's so that score1
        // always belongs to player1.
        if (group.player1 == CSMatchCore.share.Player)
        {
            group.score1 = playerWin;
            group.score2 = competitorWin;
        }
        else
        {
            group.score1 = competitorWin;
            group.score2 = playerWin;
        }

        StartCoroutine(ReturnMenu());
    }

    IEnumerator ReturnMenu()
    {
        // WaitForSeconds counts scaled time, so while timeScale is above zero this wait lasts
        // about three real seconds.
        yield return new WaitForSeconds(3 * Time.timeScale);
        CSMatchCore.share.DoGroup();
        GameSceneManager.share.GotoMainMenuScene(MenuType.CSMath);
    }
}
