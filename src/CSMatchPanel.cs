using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The championship's bracket, opened by CSMatchStart once the draw is made and by the menu when a
/// match returns to it. On opening it plays the other groups of the stage and shows each group's
/// players and rounds won. While the player is promoted Play starts their match; once the player
/// is out or the final is over it shows the outcome, and a won final is paid its prize.
/// </summary>
public class CSMatchPanel : MonoBehaviour
{
    public Text _stageText;
    // One text per group; a stage with fewer groups hides the rest.
    public Text[] _groupTexts;
    public GameObject _playButton;
    public Text _resultText;

    void OnEnable()
    {
        var core = CSMatchCore.share;
        core.DoAI();

        var stage = core.Status == CSStatus.END ? CSStatus.FINAL : core.Status;
        var groups = stage == CSStatus.QUARTERFINAL ? core.QuarterfinalGroups : stage == CSStatus.SEMIFINAL ? core.SemifinalGroups : core.FinalGroups;
        _stageText.text = stage.ToString();
        for (var i = 0; i < _groupTexts.Length; i++)
        {
            _groupTexts[i].gameObject.SetActive(i < groups.Count);
            if (i < groups.Count)
                _groupTexts[i].text = groups[i].player1.name + " " + groups[i].score1 + " - " + groups[i].score2 + " " + groups[i].player2.name;
        }

        _playButton.SetActive(core.Promoted);
        _resultText.gameObject.SetActive(!core.Promoted);
        if (core.Promoted)
            return;
        // The bracket reaches END once, after the final, and opens once there.
        if (core.ChallengeSuccess)
        {
            var prize = GlobalData.share.GetTouramentPrize(GameManager.share.sceneID - 1);
            GlobalData.share.AddUserMoney(MoneyType.Coin, prize);
            _resultText.text = "Champion! +" + prize.ToString("N0");
        }
        else
        {
            _resultText.text = "Eliminated";
        }
    }

    /// <summary>
    /// Plays the player's match of this stage on the tournament's court.
    /// </summary>
    public void Play()
    {
        GameManager.share.playMode = ControllerMode.Tourament;
        GameSceneManager.share.Loading("S" + GameManager.share.sceneID);
    }
}
