/*
 * On enable, creates the match core, starts the searching sound and music, and after about three
 * real seconds waits until the core reports a match. It then opens the match panel, changes the
 * music and deducts the tournament entry fee for the current scene. Return removes the core.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CSMatchStart : MonoBehaviour
{
    public PanelManager _panelManager;
    public Animator _matchPanel;

    void OnEnable()
    {
        GlobalData.share.AddCSMatchCore();
        StartCoroutine(Timer());

        GameSoundController.share.PlayFinding(0);
        GameBMGController.share.PlaySearching();
    }

    IEnumerator Timer()
    {
        yield return new WaitForSeconds(3 * Time.timeScale);
        StartCoroutine(WaitMatch());
    }

    IEnumerator WaitMatch()
    {
        yield return new WaitUntil(() => { return CSMatchCore.share.MatchSuccess; });

        _panelManager.OpenPanel(_matchPanel);

        GameBMGController.share.PlayOutGame();

        // The fee table is indexed from zero, while sceneID starts at one.
        GlobalData.share.AddUserMoney(MoneyType.Coin, -GlobalData.share.GetTouramentEntryFee(GameManager.share.sceneID - 1));
    }

    public void Return()
    {
        GlobalData.share.RemoveCSMatchCore();
    }
}
