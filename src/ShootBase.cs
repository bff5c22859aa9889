using System;
using UnityEngine;

/// <summary>
/// Base of the shooters: holds the ball, shoots it at the ring and judges the shot.
/// </summary>
public class ShootBase : MonoBehaviour
{
    // No-op defaults let these be invoked with no subscribers.
    public static Action<ShootBase> EventShoot = (shootor) => { };
    public static Action<GoalType, ShootBase> EventOnGoal = (type, shootor) => { };
    public static Action<ShootBase> EventOnFail = (shootor) => { };

    // How fast the held ball follows the finger.
    public float damping;
    // Range of the shooting distance from the hoop.
    public float _distanceMinZ;
    public float _distanceMaxZ;
    // Seconds from the release to rim height.
    public float _flyTime;
    // Spin given to the ball.
    public float _yVelocity;

    protected ShootorType _shootorType;
    protected BallProfile _ballProfile;
    protected Material _ballMat;
    protected GameObject _currentBall;
    protected Rigidbody _ballRigidbody;
    protected Transform _ringTrans;
    protected Vector3 _shootPoint;
    protected GameController _controller;
    protected bool _gameStart;
    protected bool _onGoal;
    protected bool _isShooting;
    protected float _zVelocity;

    public bool BallIsShooting
    {
        get { return _isShooting; }
    }

    protected void Awake()
    {
    }

    protected void OnEnable()
    {
    }

    protected void OnDisable()
    {
    }

    protected void Start()
    {
    }

    protected void PoolBall()
    {
    }

    protected void ShootReset()
    {
    }

    protected void OnGameStart(bool isStart)
    {
        _gameStart = isStart;
    }

    public virtual void Init()
    {
    }

    public virtual void ResetPos()
    {
    }

    public virtual void ResetPos(ShootPoint pos)
    {
    }

    public virtual void ResetPos(ShootPoint pos, PositionDirection dir)
    {
    }

    public virtual void ClearBalls()
    {
    }

    public virtual void OnGoal(GoalType type)
    {
    }

    public virtual void OnFail()
    {
    }
}
