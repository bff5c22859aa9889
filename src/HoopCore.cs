/*
 * Drives the hoop's bonus display. SetPercent stores five weights. ShowBonus rolls 1 to 100
 * against those weights to choose a score, ball or time bonus, fades in the hoop edge and bonus
 * icon, and tints the hit effect. HideBonus clears the bonus and hides both images. Other scripts
 * read BonusType, BonusValue and IsBonusShow, and can subscribe to the static EventBonusShow,
 * which is raised with true on show and false on hide.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 篮筐
/// </summary>
public class HoopCore : MonoBehaviour {
    public static HoopCore      share;
    /// <summary>
    /// Starts as an empty handler, so it can be invoked without a null check. Subscribers add to it
    /// with +=.
    /// </summary>
    public static System.Action<bool> EventBonusShow = ( isShow ) => {
    };

    // 篮筐加成类型
    private HoopBonusType       _bonusType;
    // 加成的数值
    private int                 _value;
    // 是否显示了
    private bool                _isShowing;

    // 奖励的概率
    public int                  _scorePercent;
    public int                  _ballPercent;
    public int                  _timePercent;
    // 概率数组
    public int[] _probs;

    // 篮筐边缘
    public Image                _hoopEdge;
    public Color[]              _edgeColors;
    // 加成图片
    public Image                _bonusImage;
    public Sprite[]             _bonusSprites;

    // 玩家目标点
    public Transform            _playerTargetPos;

    // 特效
    public ParticleSystem[]     _goalEffects;
    public ParticleSystem       _hitEffect;

    void Awake()
    {
        share = this;
    }

    void Start()
    {
        HideBonus();
    }

    #region 接口

    /// <summary>
    /// 控制概率
    /// </summary>
    /// <param name="p1">加分概率</param>
    /// <param name="p2">球加分概率</param>
    /// <param name="p3">时间加分概率</param>
    public void SetPercent( int p1, int p2, int p3) {
        _scorePercent = p1;
        _ballPercent = p2;
        _timePercent = p3;
        // Score share is split across three score tiers, the last taking the remainder, e.g.
        // p1=50 gives 16,16,18, so the five still add up to p1+p2+p3.
        _probs = new int[] { p1 / 3, p1 / 3, p1 - p1 / 3 * 2, p2, p3 };
    }

    /// <summary>
    /// 控制概率
    /// </summary>
    /// <param name="probs">概率数组，注意这5个值相加应该是100</param>
    public void SetPercent( int[] probs ) {
        // Stores the array itself, not a copy, and does not check that the values add up to 100.
        _probs = probs;
    }

    public HoopBonusType BonusType {
        get{ return _bonusType; }
    }

    public int BonusValue {
        get{ return _value; }
    }

    public bool IsBonusShow {
        get{ return _isShowing; }
    }

    /// <summary>
    /// 获取玩家应去往的目标位置
    /// </summary>
    /// <value>目标位置</value>
    public Vector3 PlayerPosition {
        get{ return _playerTargetPos.position; }
    }

    /// <summary>
    /// 显示奖励
    /// </summary>
    public void ShowBonus()
    {
        // A second call while a bonus is showing keeps the current bonus instead of rolling again.
        if( _isShowing )
            return;

        _isShowing = true;
        EventBonusShow( true );

        int index = 0;
        // Cumulative-weight roll: with {16,16,18,25,25}, the running sums are 16, 32, 50, 75, 100.
        // A roll of 40 falls in (32, 50], so i = 2 gives a +6 score bonus. If the weights add up
        // to less than 100, a high roll matches no bucket, and the type stays NONE from the last
        // HideBonus.
        int ran = Random.Range( 1, 101 ); 
        int cur = 0;
        for( int i = 0; i < _probs.Length; i++ )
        {
            cur += _probs[i];
            if( ran > cur - _probs[i] && ran <= cur )
            {
                if( i == 0 )
                {
                    _bonusType = HoopBonusType.SCORE;
                    index = 0;
                    _value = 2;
                    // The sprite index is the bucket index, so _bonusSprites needs five entries.
                    // The edge color uses the separate index, which only reaches 0 to 2.
                    _bonusImage.sprite = _bonusSprites[i];
                }
                
                if( i == 1 )
                {
                    _bonusType = HoopBonusType.SCORE;
                    index = 1;
                    _value = 4;
                    _bonusImage.sprite = _bonusSprites[i];
                }

                if( i == 2 )
                {
                    _bonusType = HoopBonusType.SCORE;
                    index = 2;
                    _value = 6;
                    _bonusImage.sprite = _bonusSprites[i];
                }

                if( i == 3 )
                {
                    _bonusType = HoopBonusType.BALL;
                    index = 1;
                    _value = 1;
                    _bonusImage.sprite = _bonusSprites[i];
                }

                if( i == 4 )
                {
                    _bonusType = HoopBonusType.TIME;
                    index = 0;
                    _value = 5;
                    _bonusImage.sprite = _bonusSprites[i];
                }
            }
        }

        // Both images start fully transparent and fade to opaque over 0.2 s. The opaque edge color
        // then tints the hit particles.
        Color edgeColor = _edgeColors[index];
        edgeColor.a = 0;
        Color bonusColor = _bonusImage.color;
        bonusColor.a = 0;
        _hoopEdge.color = edgeColor;
        _bonusImage.color = bonusColor;

        _hoopEdge.DOFade( 1, 0.2f ).SetAutoKill();
        _bonusImage.DOFade( 1, 0.2f ).SetAutoKill();

        edgeColor.a = 1;
        _hitEffect.startColor = edgeColor;
    }

    IEnumerator TimeToHide( int t )
    {
        yield return new WaitForSeconds( t * Time.timeScale );
        if( _isShowing )
            HideBonus();
    }

    /// <summary>
    /// 隐藏奖励
    /// </summary>
    public void HideBonus()
    {
        // Also called from Start, so subscribers get a false event when the hoop starts. Only
        // alpha is cleared; the colors stay for the next ShowBonus.
        _isShowing = false;
        EventBonusShow( false );

        Color edgeColor = _hoopEdge.color;
        Color bonusColor = _bonusImage.color;
        _hoopEdge.color = new Color( edgeColor.r, edgeColor.g, edgeColor.b, 0f );
        _bonusImage.color = new Color( bonusColor.r, bonusColor.g, bonusColor.b, 0f );

        _bonusType = HoopBonusType.NONE;
        _value = 0;
    }

    public void PlayGoalEffect( int index )
    {
        _goalEffects[index].Play();
    }

    public void PlayHitEffect()
    {
        // Hit particles play only while a bonus is showing.
        if( !_isShowing )
            return;

        _hitEffect.Play();
    }

    #endregion
}
