/*
 * One page of the journey map. Awake hides every button. Init then shows as many as the page needs
 * and numbers them from the page's position, e.g. page 2 starts at level 30.
 */
using UnityEngine;

/// <summary>
/// 页面视图 关联玩家进度处理显示
/// </summary>
public class LevelPage : MonoBehaviour {
    // Prefabs.
    public LevelButton[]    _buttons;

    // Datas.
    private int _pageId;

    void Awake()
    {
        foreach( LevelButton lb in _buttons )
            lb.gameObject.SetActive( false );
    }

    /// <summary>
    /// 初始化页的信息
    /// </summary>
    /// <param name="id">Identifier.</param>
    /// <param name="levelCount">Level count.</param>
    public void Init( int id, int levelCount )
    {
        _pageId = id;
        // Clamped so a count larger than the button array only fills the buttons that exist.
        int count = Mathf.Clamp( levelCount, 0, _buttons.Length );
        for(int i = 0; i < count; i++)
        {
            int ind = (_pageId - 1) * 29 + (i + 1);
            _buttons[i].gameObject.SetActive( true );
            _buttons[i].SetLevel( ind );
            // Points each shown button at JourneyPanel.share, so the journey panel must already
            // exist.
            _buttons[i].AddClickListener( JourneyPanel.share.LevelClickCallback );
        }
    }
}
