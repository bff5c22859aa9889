/*
 * Builds the classic-mode scene carousel: five pages made from a template, each given an entry
 * fee, a prize, a random number and a description, then handed to the PageView. When the visible
 * page changes, every other page is turned face up. Selecting a page compares the coin balance
 * with that scene's entry fee. If the player is short, the shop's gold panel opens; otherwise the
 * match panel opens with the selected index.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClassicScenePageManager : MonoBehaviour
{
    public PageView pageView;
    public GameObject defPage;
    public GameObject dialogPrefab;

    PanelManager _menuMgr;
    Animator _matchPage;
    PanelManager _shopPanelMgr;
    Animator _shopMenu;
    Animator _goldPanel;

    void OnEnable()
    {
        if (pageView)
        {
            // Subscribing here and unsubscribing in OnDisable means a disabled manager gets no
            // page-change events, and enabling it again does not add a second handler.
            pageView.OnPageChanged += OnPageChanged;
        }
    }

    void OnDisable()
    {
        if (pageView)
        {
            pageView.OnPageChanged -= OnPageChanged;
        }
    }

    void Awake()
    {
        // The canvas is found by tag here, whereas ClassicScenePage finds it by name.
        var canvas = GameObject.FindGameObjectWithTag("Canvas");

        _menuMgr = canvas.transform.Find("MenuManager").gameObject.GetComponent<PanelManager>();
        _matchPage = canvas.transform.Find("Classic_Match").gameObject.GetComponent<Animator>();

        _shopMenu = canvas.transform.Find("Shop").GetComponent<Animator>();
        _shopPanelMgr = _shopMenu.transform.Find("ShopPanelManager").GetComponent<PanelManager>();
        _goldPanel = _shopMenu.transform.Find("Panel_Gold").GetComponent<Animator>();
    }

    void Start()
    {
        var pageList = new List<GameObject>();

        for (var i = 0; i < 5; i++)
        {
            var page = Instantiate(defPage);
            pageList.Add(page);

            var entryFee = GlobalData.share.GetClassicEntryFee(i);
            var prize = GlobalData.share.GetClassicPrize(i);
            // A random value from 100 to 1999, passed as the fourth argument to InitPage.
            var oppoInt = UnityEngine.Random.Range(100, 2000);
            var pageDesc = GetDesc(i);

            var scenePage = page.GetComponent<ScenePage>();
            scenePage.InitPage(i, entryFee, prize, oppoInt, pageDesc);
            scenePage.AddClickListener(SelectScene);
        }

        pageView.InitPageWithList(pageList);
        pageView.SetPage(0, false);

    }

    void OnPageChanged(int index)
    {
        var views = pageView.GetPageList();
        for (var i = 0; i < views.Count; i++)
        {
            if (i != index)
            {
                var scenePage = views[i].GetComponent<ScenePage>();
                // Pages other than the new one are flipped face up, so only the current page can
                // stay turned over.
                scenePage.TurnToFront();
            }
        }
    }

    void SelectScene(int index)
    {
        if (_menuMgr == null || _matchPage == null)
            return;

        var cash = GlobalData.share.GetUserMoney(MoneyType.Coin);
        // The comparison is strict, so a balance equal to the fee is enough to enter.
        if (cash < GlobalData.share.GetClassicEntryFee(index))
        {
            // Logs that the player does not have enough coins, then sends them to the gold shop
            // instead of the match.
            Debug.Log("金币不足，无法入场");

            _shopMenu.gameObject.SetActive(true);
            _shopPanelMgr.OpenPanel(_goldPanel);

            return;
        }

        _menuMgr.OpenPanel(_matchPage);

        _matchPage.GetComponent<ClassicMatchPanel>().SetIndex(index);
    }

    string GetDesc(int index)
    {
        return "Player who scores the most points in " + GlobalData.share.GetClassicGameTime(index) + " seconds wins.";
    }
}
