using UnityEngine;
using System.Collections;

/// <summary>
/// Panel that starts the classic match of the chosen court: it searches for an opponent, then
/// takes the card's entry fee and loads the court through the loading screen.
/// </summary>
public class ClassicMatchPanel : MonoBehaviour
{
    // Seconds the search for an opponent takes.
    public float _searchTime = 3;

    // Court chosen, 0..4.
    private int _index;

    public void SetIndex(int index)
    {
        _index = index;
        StopAllCoroutines();
        StartCoroutine(Search());
    }

    IEnumerator Search()
    {
        GameSoundController.share.PlayFinding(0);
        GameBMGController.share.PlaySearching();
        yield return new WaitForSeconds(_searchTime);

        GlobalData.share.AddUserMoney(MoneyType.Coin, -GlobalData.share.GetClassicEntryFee(_index));
        GameManager.share.playMode = ControllerMode.Classic;
        GameManager.share.sceneID = _index + 1;
        GameSceneManager.share.Loading("S" + GameManager.share.sceneID.ToString());
    }
}
