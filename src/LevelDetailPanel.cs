/*
 * Popup describing one level. Init fills the stage text and description and picks the title and
 * scene art by game type. Play spends one energy and animates an energy icon before starting; with
 * no energy it opens the shop instead. StartGame either restarts inside the running game or stores
 * the level's settings on GameManager.share and loads that game type's scene. Turning the panel
 * off in any way destroys it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 关卡详细信息
/// </summary>
public class LevelDetailPanel : MonoBehaviour {
    // Sprites.
    public Image        titleImage;
    public Sprite[]     titleSprite;
    public Image        sceneImage;
    public Sprite[]     sceneSprite;

    // Texts.
    public Text         stageText;
    public Text         introText;

    public Button       playButton;
    public Button       closeButton;

    public Transform    energyTag;
    public Transform    energyBg;

    // Datas.
    private GameObject      _shop;

    private LevelProfile    _profile;
    private System.Action   _closeListener;

    void Awake()
    {
        // Needs an object tagged "Canvas" with a child named "Shop"; otherwise this lookup throws.
        _shop = GameObject.FindGameObjectWithTag( "Canvas" ).transform.Find( "Shop" ).gameObject;
    }

    void OnEnable()
    {
        transform.SetAsLastSibling();
    }

    void OnDisable()
    {
        // Every close path works by deactivating, and this turns each one into destruction, so the
        // panel is never reused.
        Destroy( gameObject );
    }

    void Start()
    {
        transform.localPosition = new Vector3( 1, 1, -20 );
        transform.localScale = Vector3.one;
        RectTransform rect = gameObject.GetComponent<RectTransform>();
        rect.sizeDelta = new Vector2( 4, 4 );
    }

    /// <summary>
    /// 初始化信息
    /// </summary>
    /// <param name="profile">Profile.</param>
    public void Init(LevelProfile profile) 
    {
        _profile = profile;

        stageText.text = "Stage " + _profile.id;
        introText.text = _profile.Describe();

        // 涉及不同关卡左侧展示信息分类
        int index = (int) profile.singleType - 1;
        index = Mathf.Clamp( index, 0, 4 );
        titleImage.sprite = titleSprite[index];
        sceneImage.sprite = sceneSprite[index];
        titleImage.SetNativeSize();
    }

    /// <summary>
    /// 注册面板关闭事件
    /// </summary>
    /// <param name="listener">回调</param>
    public void AddCloseListener(System.Action listener) 
    {
        _closeListener = listener;
    }

    /// <summary>
    /// 关闭对话框
    /// </summary>
    public void CloseDialog() 
    {
        GameSoundController.share.PlayButton();
        gameObject.SetActive( false );
        if( _closeListener != null )
            _closeListener();
    }

    /// <summary>
    /// 开始执行关卡
    /// </summary>
    public void Play() 
    {
        GameSoundController.share.PlayStart();

        // Only an energy count of exactly 0 sends the player to the shop, which opens on tab 4.
        if( EnergyAssistant.share.EnergyCount == 0 ) 
        {
            _shop.SetActive( true );
            ShopPanel.share.OpenPanel( 4 );
        } 
        else 
        {
            EnergyAssistant.share.AddEnergy( -1 );

            // Both buttons are turned off so a second tap cannot spend more energy during the
            // 1-second move.
            playButton.interactable = false;
            closeButton.interactable = false;
            energyTag.gameObject.SetActive( true );
            // Unscaled: a Replay from the pause panel plays it while time is stopped.
            energyTag.DOMove( energyBg.position, 1 ).SetEase(Ease.OutQuad).SetAutoKill().SetUpdate(true).OnComplete( () => {
                StartGame();
            });
        }
    }

    public void StartGame()
    {
        // When a game is already running, only that game is restarted; no scene is loaded.
        if( GameController.share != null ) 
        {
            gameObject.SetActive( false );
            GameController.share.StartGame();
        } 
        else 
        {
            GameManager.share.playMode = ControllerMode.Single;
            GameManager.share.singleModeType = _profile.singleType;
            // The scene number is the game type's enum value, e.g. value 3 loads "S3".
            GameManager.share.sceneID = ( int ) _profile.singleType;
            GameManager.share.singleTargetType = SingleTargetType.Level;
            GameManager.share.currentLevel = _profile;
            GameManager.share.currentTask = null;
            GameSceneManager.share.Loading ( "S" + GameManager.share.sceneID );
        }
    }
}
