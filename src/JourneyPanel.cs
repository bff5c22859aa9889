/*
 * Builds the journey level map and handles its buttons. Start makes one page per 29 levels in
 * Level.all. Each LevelPage.Init creates its buttons, which register themselves through
 * AddLevelButton. Because of that, the dictionary is filled before Start looks up the current
 * level's button. Start then places the current-level tag over that button, moves it from the
 * previous button when the player has just cleared that level, and scrolls to the tag. Clicking a
 * level opens a LevelDetailPanel for its profile.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class JourneyPanel : MonoBehaviour {
    private MyAdsManager myAdsManager;
    public GameObject adsObject;
    public static JourneyPanel share;
    // Prefabs.
    public GameObject              pagePrefab1;
    public GameObject              pagePrefab2;
    public Transform               pageContent;
    public Image                   currentTag;

    public ScrollRect              scorllView;

    // 関卡 预制
    public GameObject              levelPagePrefab;

    // 商店
    public GameObject              shopPanel;
    public GameObject              maskPanel;

    // 关卡按钮列表
    private Dictionary<int, LevelButton>    _levelButtonList = new Dictionary<int, LevelButton>();

    void Awake()
    {
        share = this;
    }
    
    // Use this for initialization
    void Start () {
        myAdsManager = FindObjectOfType<MyAdsManager>();
        myAdsManager.LoadAdmobBanner("bottom");
        
        // 总页数
        int count = Level.all.Count;
        // Rounds up: 60 levels give 60/29 = 2 with remainder 2, so 3 pages.
        int pageSum = count / 29 + ( count % 29 == 0 ? 0 : 1 );

        // 设置层数
        for (int i = 1; i <= pageSum; ++i) {
            GameObject go;
            if( i % 2 == 1 )
                go = Instantiate( pagePrefab1 );
            else
                go = Instantiate( pagePrefab2 );

            go.transform.SetParent( pageContent );
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            // Each new page goes to sibling index 1, ahead of pages made earlier.
            go.transform.SetSiblingIndex( 1 );

            // 一层显示29个按钮
            int levelNum = ( i * 29 <= count ) ? 29 : count % 29;
            LevelPage lp = go.GetComponent<LevelPage>();
            lp.Init( i, levelNum );
        }

        // 指示游戏进度
        int cur = GlobalData.share.GetCurrentJourneyLevel();
        // Same rounding-up as the page count, e.g. level 30 is on page 2 (ind 1).
        int curPage = cur / 29 + ( cur % 29 == 0 ? 0 : 1 );
        int ind = curPage - 1;

        bool showAni = false;
        Vector3 fromPos = Vector3.zero;

        int last = GameManager.share.fromLevel;
        // fromLevel equal to the level just below the current one means that level was just
        // cleared, so the tag moves from that level's button.
        if( last > 0 && last == cur - 1 )
        {
            showAni = true;
            
            int lastPage = last / 29 + ( last % 29 == 0 ? 0 : 1 );
            int lastLevel = ( last != 0 ) ? ( cur - 1 ) : 1;

            int lastInd = lastPage - 1;

            LevelButton lastLb = _levelButtonList[lastLevel];
            fromPos = lastLb.transform.localPosition + new Vector3( 0f, 90f, 0f );
            // The button's position within its page, plus index × 1920 as the page height, plus a
            // 100 offset, gives content coordinates. The same sum is used for the target below.
            fromPos.y += lastInd * 1920 + 100;
        }

        LevelButton curLb = _levelButtonList[cur];
        if( curLb != null ) {
            Vector3 pos = curLb.transform.localPosition + new Vector3( 0f, 90f, 0f );
            pos.y += ind * 1920 + 100;

            float duration = 2;
            // With fromLevel 0, a zero-length tween from the target to itself places the tag. This
            // routes it through the same bob setup as the animated case.
            if( last == 0 )
            {
                showAni = true;
                fromPos = pos;
                duration = 0f;
            }
            
            if( showAni )
            {
                // The mask blocks input during the 2-second move. It is turned off when the tag
                // arrives and starts bobbing 10 units up and down.
                maskPanel.SetActive( true );
                currentTag.transform.localPosition = fromPos;
                currentTag.transform.DOLocalMove( pos, duration ).OnComplete( () => {
                    currentTag.transform.DOBlendableLocalMoveBy( new Vector3( 0f, 10f, 0f ), 0.5f ).SetLoops( -1, LoopType.Yoyo );
                    maskPanel.SetActive( false );
                });
            }
            else
            {
                currentTag.transform.localPosition = pos;
                currentTag.transform.DOBlendableLocalMoveBy( new Vector3( 0f, 10f, 0f ), 0.5f ).SetLoops( -1, LoopType.Yoyo );
            }

            float viewHeight = scorllView.GetComponent<RectTransform>().rect.height;
            // Scrolls so the tag sits near mid-view, e.g. pos.y 2500, view 1000 and 3 pages give
            // (2500−90−500)/(5760−1000) ≈ 0.40, clamped to 0–1.
            float normalHeight = ( pos.y - 90f - viewHeight / 2 ) / ( pageSum * 1920 - viewHeight );
            normalHeight = Mathf.Clamp( normalHeight, 0f, 1f );

            scorllView.verticalNormalizedPosition = normalHeight;
        }
    }

    public void AddLevelButton( int level, LevelButton lb ) {
        if( !_levelButtonList.ContainsKey( level ) )
            _levelButtonList.Add( level, lb );
    }

    public void LevelClickCallback( int level ) {
        myAdsManager.hideAdmobBanner();
        // Sends a custom Unity Analytics event that carries the clicked level number.
        UnityEngine.Analytics.AnalyticsEvent.Custom("level_clicked", new Dictionary<string, object>
                                        {
                              { "level", level }
                                        }
        );
        GameSoundController.share.PlayJump(0);

        // The detail panel is added as the last child of this panel, so it draws on top, and is
        // filled from Level.all.
        GameObject page = Instantiate (levelPagePrefab);
        page.transform.SetParent (transform);
        page.transform.SetAsLastSibling ();

        LevelDetailPanel ldp = page.GetComponent<LevelDetailPanel> ();
        ldp.Init( Level.all[level] );
    }

    public void ReturnStartScene()
    {
        myAdsManager.hideAdmobBanner();
        GameSoundController.share.PlayButton();
        GameSceneManager.share.GotoStartScene();
    }

    public void ShopBtnCallback() 
    {
        GameSoundController.share.PlayButton();
        shopPanel.SetActive( true );
        // Opens the shop on tab 0.
        ShopPanel.share.OpenPanel( 0 );
    }

    public void gPlusRank()
    {
        GameSoundController.share.PlayButton();
    }
}
