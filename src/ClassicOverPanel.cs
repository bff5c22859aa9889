/*
 * Shows the end screen of a classic match: both scores, the victory or defeat art, and highlight
 * effects for whichever side ClassicModelController.IsPlayerWin names as the winner. A coroutine
 * then counts the scene's prize out of the prize label and into the winner's fee label. Each fee
 * and prize setter updates both the field and its label together, so the coroutines only need to
 * assign the properties. Two button handlers leave for the main menu or for the classic scene
 * selection.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ClassicOverPanel : MonoBehaviour
{
    public Image _titleImage;
    public Sprite _victorySprite;
    public Sprite _defeatSprite;
    public Sprite _winCupSprite;
    public Sprite _defeatCupSprite;
    public Text _prizeText;
    public OverInfo _player;
    public OverInfo _competitor;
    public Color _winColor;

    public ParticleSystem _prizeEffect;

    private int _playerFee;
    private int _competitorFee;
    private int _prizeCount;
    public int PlayerFee
    {
        get
        {
            return _playerFee;
        }

        set
        {
            _playerFee = value;
            // The "N0" format adds group separators and drops decimals; for example, 12000 becomes
            // "12,000" in an English culture.
            _player._feeText.text = _playerFee.ToString("N0"); 
        }
    }
    public int CompetitorFee
    {
        get
        {
            return _competitorFee;
        }

        set
        {
            _competitorFee = value;
            _competitor._feeText.text = _competitorFee.ToString("N0");
        }
    }
    public int PrizeCount
    {
        get
        {
            return _prizeCount;
        }

        set
        {
            _prizeCount = value;
            // The clamp to zero matters because the countdown's last step can subtract past zero,
            // and the label should show 0 instead.
            if (_prizeCount < 0)
                _prizeCount = 0;
            _prizeText.text = _prizeCount.ToString("N0");            
        }
    }

    void OnEnable()
    {
        // This cast expects the active controller to be a ClassicModelController.
        var controller = GameController.share as ClassicModelController;

        _player._scoreText.text = controller._player.Score.ToString();
        _competitor._scoreText.text = controller._competitor.Score.ToString();

        _prizeText.gameObject.SetActive(true);

        var sceneID = GameManager.share.sceneID;
        // The prize table is indexed from zero, while sceneID starts at one.
        var count = GlobalData.share.GetClassicPrize(sceneID - 1);

        PlayerFee = 0;
        CompetitorFee = 0;
        PrizeCount = count;

        if (controller.IsPlayerWin)
        {
            GameSoundController.share.PlayVictory();

            _titleImage.sprite = _victorySprite;
            _player._cupImage.sprite = _winCupSprite;
            _competitor._cupImage.sprite = _defeatCupSprite;

            _player._scoreText.color = _winColor;
            _competitor._scoreText.color = Color.white;

            _player._winTag.gameObject.SetActive(true);
            _player._winRect.gameObject.SetActive(true);
            _player._particle.Play();

            _competitor._winTag.gameObject.SetActive(false);
            _competitor._winRect.gameObject.SetActive(false);
            _competitor._particle.Stop();

            // Each enable starts only one of the two counting coroutines, depending on who won.
            StartCoroutine(RefreshPlayerGold());
        }
        else
        {
            GameSoundController.share.PlayDefeat();

            _titleImage.sprite = _defeatSprite;
            _player._cupImage.sprite = _defeatCupSprite;
            _competitor._cupImage.sprite = _winCupSprite;

            _player._scoreText.color = Color.white;
            _competitor._scoreText.color = _winColor;

            _player._winTag.gameObject.SetActive(false);
            _player._winRect.gameObject.SetActive(false);
            _player._particle.Stop();

            _competitor._winTag.gameObject.SetActive(true);
            _competitor._winRect.gameObject.SetActive(true);
            _competitor._particle.Play();

            StartCoroutine(RefreshCompetitorGold());
        }

        _titleImage.SetNativeSize();
    }

    IEnumerator RefreshPlayerGold()
    {
        yield return new WaitForSeconds(1);

        _prizeEffect.Play();
        _player._goldEffect.Play();

        var sceneID = GameManager.share.sceneID;
        var count = GlobalData.share.GetClassicPrize(sceneID - 1);
        // The prize moves in steps of count/44, one every 0.05 seconds. For example, with count
        // 1000 the step is 22: after 45 steps the fee is 990 and the prize is 10, and on the 46th
        // step both clamp, to 1000 and 0, which ends the loop.
        var perVal = count / 44;

        while (PlayerFee != count || PrizeCount != 0)
        {
            PlayerFee = Mathf.Clamp(PlayerFee + perVal, 0, count);
            PrizeCount -= perVal;
            yield return new WaitForSeconds(0.05f);
        }

        // The prize label is hidden once its value has been fully moved.
        _prizeText.gameObject.SetActive(false);
    }

    IEnumerator RefreshCompetitorGold()
    {
        yield return new WaitForSeconds(1);

        _prizeEffect.Play();
        _competitor._goldEffect.Play();

        var sceneID = GameManager.share.sceneID;
        var count = GlobalData.share.GetClassicPrize(sceneID - 1);
        var perVal = count / 44;

        while (CompetitorFee != count || PrizeCount != 0)
        {
            CompetitorFee = Mathf.Clamp(CompetitorFee + perVal, 0, count);
            PrizeCount -= perVal;
            yield return new WaitForSeconds(0.05f);
        }

        _prizeText.gameObject.SetActive(false);
    }

    public void BackToMainMenu()
    {
        GameSceneManager.share.GotoMainMenuScene(MenuType.Main);
    }

    public void Replay()
    {
        GameSceneManager.share.GotoMainMenuScene(MenuType.ClassicSelect);
    }
}
