/*
 * One journey-map level button. SetLevel shows the number, picks locked, open or passed by
 * comparing it with the saved journey level, and registers the button with JourneyPanel.share.
 * Click passes the level number to the one registered listener.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour {
    // Datas.
    public int          level;

    // Elements.
    public Text         _levelText;
    public Sprite       _openSprite;
    public Sprite       _passSprite;
    public Sprite       _lockSprite;

    private Button      _button;
    private System.Action<int>  _clickListener;

    void Awake()
    {
        _button = gameObject.GetComponent<Button>();
    }

    /// <summary>
    /// 设置关卡状态
    /// </summary>
    public void SetStatus( LevelStatus status )
    {
        switch( status )
        {
            case LevelStatus.LOCK:
                _button.image.sprite = _lockSprite;
                // Locked buttons cannot be clicked and hide their number.
                _button.interactable = false;
                _levelText.gameObject.SetActive( false );
                break;

            case LevelStatus.UNLOCK:
                _button.image.sprite = _openSprite;
                _button.interactable = true;
                _levelText.gameObject.SetActive( true );
                break;

            case LevelStatus.PASSED:
                _button.image.sprite = _passSprite;
                _button.interactable = true;
                _levelText.gameObject.SetActive( true );
                break;
        }
    }

    /// <summary>
    /// 设置关卡数
    /// </summary>
    public void SetLevel( int l )
    {
        level = l;
        _levelText.text = level.ToString();

        int cur = GlobalData.share.GetCurrentJourneyLevel();
        // With a saved journey level of 5, level 3 shows passed, 5 shows open and 7 shows locked.
        if( cur > level )
            SetStatus( LevelStatus.PASSED );
        else if( cur == level )
            SetStatus( LevelStatus.UNLOCK );
        else
            SetStatus( LevelStatus.LOCK );

        // Needs JourneyPanel.share to exist before this runs, as it does when the page is built in
        // JourneyPanel.Start.
        JourneyPanel.share.AddLevelButton( level, this );
    }

    /// <summary>
    /// 注册按钮点击事件
    /// </summary>
    /// <param name="listener">点击事件</param>
    public void AddClickListener( System.Action<int> listener )
    {
        // Replaces any earlier listener rather than adding to it.
        _clickListener = listener;
    }

    public void Click()
    {
        if( _clickListener != null )
            _clickListener( level );
    }
}
