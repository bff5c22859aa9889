using System;
using UnityEngine;

/// <summary>
/// Base of the shooters: holds the ball, shoots it at the ring and judges the shot.
/// The shooter stands on the floor under the rim, turned by the spot's angle; its ball (a child with
/// a Rigidbody) is shot from the shoot point, in front of it at the spot's distance.
/// </summary>
public class ShootBase : MonoBehaviour
{
    // No-op defaults let these be invoked with no subscribers.
    public static Action<ShootBase> EventShoot = (shootor) => { };
    public static Action<GoalType, ShootBase> EventOnGoal = (type, shootor) => { };
    public static Action<ShootBase> EventOnFail = (shootor) => { };

    // How fast the held ball follows the finger.
    public float damping = 10;
    // Range of the shooting distance from the hoop.
    public float _distanceMinZ = 3;
    public float _distanceMaxZ = 6;
    // Seconds from the release to rim height.
    public float _flyTime = 1;
    // Spin given to the ball.
    public float _yVelocity;
    // Height of the shoot point above the floor.
    public float _shootHeight = 2;
    // Radius of the rim and of the ball, and how far behind the rim's centre the board stands.
    public float _ringRadius = 0.225f;
    public float _ballRadius = 0.12f;
    public float _boardDistance = 0.375f;

    /// <summary>
    /// The spot every shot is taken from (a free throw), or null for a new spot each time.
    /// </summary>
    [NonSerialized]
    public ShootPoint fixedPoint;

    protected ShootorType _shootorType;
    protected BallProfile _ballProfile;
    protected Material _ballMat;
    protected GameObject _currentBall;
    protected Rigidbody _ballRigidbody;
    protected Transform _ringTrans;
    // The ball's resting place before a shot, in world space.
    protected Vector3 _shootPoint;
    protected GameController _controller;
    protected bool _gameStart;
    protected bool _onGoal;
    protected bool _isShooting;
    // Forward speed of the next shot: the swipe's part, then ShootReset's.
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
        NextPos();
    }

    /// <summary>
    /// Judges a shot when the falling ball comes down through rim height.
    /// </summary>
    void FixedUpdate()
    {
        if (!_isShooting)
            return;
        Vector3 pos = _ringTrans.InverseTransformPoint(_currentBall.transform.position);
        Vector3 velocity = _ringTrans.InverseTransformDirection(_ballRigidbody.velocity);
        if (pos.y > 0 || velocity.y >= 0)
            return;
        // Back along the last step to where the ball crossed rim height.
        pos -= velocity * (pos.y / velocity.y);
        float distance = new Vector2(pos.x, pos.z).magnitude;

        _isShooting = false;
        if (distance <= _ringRadius - _ballRadius)
        {
            OnGoal(GoalType.CLEAR);
        }
        else if (distance <= _ringRadius)
        {
            OnGoal(GoalType.NORMAL);
        }
        else if (pos.z > 0 && pos.z <= _boardDistance && Mathf.Abs(pos.x) <= _ringRadius)
        {
            // Off the backboard and in.
            HoopCore.share.PlayHitEffect();
            OnGoal(GoalType.HOOP);
        }
        else
        {
            OnFail();
        }
        NextPos();
    }

    void NextPos()
    {
        if (fixedPoint != null)
            ResetPos(fixedPoint);
        else
            ResetPos();
    }

    /// <summary>
    /// Takes the ball under the shooter and holds it still.
    /// </summary>
    protected void PoolBall()
    {
        _ballRigidbody = GetComponentInChildren<Rigidbody>();
        _currentBall = _ballRigidbody.gameObject;
        _ballRigidbody.isKinematic = true;
        _currentBall.GetComponent<Renderer>().material = _ballMat;
    }

    /// <summary>
    /// A shot begins: to the swipe's part of the forward speed it adds the speed that brings an
    /// unchanged ball over the rim's centre after _flyTime.
    /// </summary>
    protected void ShootReset()
    {
        _isShooting = true;
        _zVelocity += (transform.InverseTransformPoint(_ringTrans.position).z - _currentBall.transform.localPosition.z) / _flyTime;
    }

    protected void OnGameStart(bool isStart)
    {
        _gameStart = isStart;
    }

    public virtual void Init()
    {
        _controller = GameController.share;
        _ringTrans = HoopCore.share.transform.Find("Ring");
    }

    public virtual void ResetPos()
    {
    }

    public virtual void ResetPos(ShootPoint pos)
    {
    }

    /// <summary>
    /// Stands at the hoop's player position turned by the spot's angle, the shoot point the spot's
    /// distance in front.
    /// </summary>
    public virtual void ResetPos(ShootPoint pos, PositionDirection dir)
    {
        transform.position = HoopCore.share.PlayerPosition;
        transform.rotation = Quaternion.Euler(0, pos.angle, 0);
        _shootPoint = transform.TransformPoint(new Vector3(0, _shootHeight, -pos.z));
        _zVelocity = 0;
    }

    /// <summary>
    /// Stops the ball in flight.
    /// </summary>
    public virtual void ClearBalls()
    {
        _isShooting = false;
        _ballRigidbody.isKinematic = true;
    }

    public virtual void OnGoal(GoalType type)
    {
        _onGoal = true;
    }

    public virtual void OnFail()
    {
        _onGoal = false;
    }
}
