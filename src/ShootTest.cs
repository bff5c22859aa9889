/*
 * Drives the player's shot. While both the ball and the camera report ready, a left-button press,
 * drag and release in Update become mouseBegin, mouseMove and mouseEnd, which tilt and aim the
 * ball and then either launch it or tween it back. Shoot works out a velocity from the ball's yaw
 * and the ring height, hands the ball to physics and clears _ballIsReady. ResetPos picks a new
 * shoot point and moves the camera. It then polls until the camera is ready and no shot is flying,
 * and ResetBall raises the ball and sets _ballIsReady again.
 */
using UnityEngine;
using DG.Tweening;
using System;
using System.Collections;

public class ShootTest : ShootBase {
    //外部设置
    public Transform _cameraDefaultLook;
    /// <summary>
    /// Offset added to the camera's local position behind the shoot point in ResetCamera.
    /// </summary>
    public Vector3 _cameraDeltaPos;
    /// <summary>
    /// Scales the clamped vertical drag fraction (at most ±0.2 of screen height) into a height
    /// offset; with 0.5 the ball moves at most 0.1 up or down.
    /// </summary>
    public float _verticalMoveConstant = 0.5f;
    public float _rotateHorizontalDeg = 30.0f;
    /// <summary>
    /// Degrees of pitch per full screen height of drag: a drag of 0.1 screen heights with 30 gives
    /// -3 degrees.
    /// </summary>
    public float _rotateVerticalDeg = 30.0f;

    //开机时调整
    public float _forceFactor = 1;

    /// <summary>
    /// Raised from ResetCamera with the new world camera position; the empty default lambda lets it
    /// be invoked with no subscribers.
    /// </summary>
    public static Action<Vector3> EventCameraPosChange = (pos) => { };
    /// <summary>
    /// Raised with false when a shot leaves, and with true once ResetBall's rise tween finishes.
    /// </summary>
    public static Action<bool> EventBallIsReady = (isReady) => { };

    //本地数据
    private bool _ballIsReady = false;
    /// <summary>
    /// Mirrors MainCameraCore.EventCameraReady; both input handling and the ball reset wait on it.
    /// </summary>
    private bool _cameraIsReady = false;
    /// <summary>
    /// Screen point where the current drag started; every drag delta is measured from it.
    /// </summary>
    private Vector3 _beginPos;
    private Vector3 _curPos;
    private RaycastHit _hit;

    /// <summary>
    /// Goals in a row; OnFail sets it back to zero.
    /// </summary>
    private int comb = 0;


    // Game Object
    void Awake()
    {
        base.Awake();
    }

    void OnEnable()
    {
        base.OnEnable();

        // Each subscription is removed again in OnDisable, so a disabled shooter stops reacting to
        // camera and game-start events.
        MainCameraCore.EventCameraReady += OnCameraIsReady;
        
        GameController.EventGameStart += OnGameStart;

    }



    void OnDisable()
    {
        base.OnDisable();

        MainCameraCore.EventCameraReady -= OnCameraIsReady;
      
        GameController.EventGameStart -= OnGameStart;
    }

    void OnCameraIsReady(bool isReady)
    {
		_cameraIsReady = isReady;
    }

    // Use this for initialization
    void Start()
    {
        base.Start();
    }

    public override void Init()
    {
        base.Init();
        _shootorType = ShootorType.PLAYER;
        _ballProfile = Ball.GetProfile(GlobalData.share.UsingBall);
        _ballMat = _ballProfile.mat;

        PoolBall();
        MainCameraCore.share.SetLookDefault(_cameraDefaultLook);
        MainCameraCore.share.SetLookBall(_currentBall.transform);
        MainCameraCore.share.SetRing(_ringTrans);
    }

    // Update is called once per frame
    void Update()
    {
        //ball move on flat
        if (_ballIsReady && _cameraIsReady)
        {
            // The three mouse states are exclusive in a frame, so a press frame only records the
            // start point and a release frame only judges the shot.
            if (Input.GetMouseButtonDown(0))
            {
                mouseBegin(Input.mousePosition);
            }
            else if (Input.GetMouseButton(0))
            {
                mouseMove(Input.mousePosition);
            }
            else if (Input.GetMouseButtonUp(0))
            {
                mouseEnd(Input.mousePosition);
            }
        }
        else
        {
            // While not ready, holding the button keeps moving the start point along, so a drag
            // already held when the ball becomes ready is measured only from that moment.
            if (Input.GetMouseButton(0))
            {
                _beginPos = Input.mousePosition;
            }
        }

        //自己创建的摄像机逻辑
        MainCameraCore.share.UpdateCamera();
    }

    //移动事件
    public void mouseBegin(Vector3 pos)
    {
        _curPos = pos;
        _beginPos = pos;
    }

    /// <summary>
    /// Each drag frame eases the ball toward a raised or lowered shoot point and turns it toward
    /// the ground point under the cursor; leaving the screen cancels the drag.
    /// </summary>
    public void mouseMove(Vector3 pos)
    {
        _curPos = pos;

        //索引超出则小球复位
        if (pos.x > Screen.width || pos.x < 0
            || pos.y > Screen.height || pos.y < 0)
        {
            // BallResetPos also moves _beginPos to the current point, so a drag that comes back on
            // screen starts again from zero.
            BallResetPos();
            return;
        }

        // On a 1000 px tall screen a 150 px upward drag gives 0.15, which the clamp keeps; 300 px
        // gives 0.3, clamped to 0.2.
        float delta = (_curPos - _beginPos).y / Screen.height;
        float result = Mathf.Clamp(delta, -0.2f, 0.2f);

        //垂直移动
        float posY2 = result * _verticalMoveConstant;
        // Lerp by damping * deltaTime covers part of the gap each frame, so the ball trails the
        // cursor instead of snapping to it.
        _currentBall.transform.position = Vector3.Lerp(_currentBall.transform.position, _shootPoint + new Vector3(0, posY2, 0), damping * Time.deltaTime);

        //水平旋转
        Ray ray = Camera.main.ScreenPointToRay(pos);
        // Only layer mask 1 (the Default layer) within 100 units is tested; with no hit the ball
        // keeps its current rotation.
        if (Physics.Raycast(ray, out _hit, 100f, 1))
        {
            Debug.DrawLine(Camera.main.ScreenToWorldPoint(pos), _hit.point);
            Vector3 targetDir = _hit.point;
            // The hit point is taken into the ball's local space and flattened, so only its
            // horizontal direction from the ball counts.
            targetDir = _currentBall.transform.InverseTransformPoint(targetDir);
            targetDir.y = 0;
            Vector3 normalized = targetDir;
            normalized.Normalize();

            // Atan2(z, x) is measured from local +x, so 90 minus it is the yaw from local +z:
            // straight ahead (x 0, z 1) gives 0, and to the right (x 1, z 0) gives 90. The current
            // yaw is added because the point was measured in the ball's own rotated frame.
            float dir = 90f - Mathf.Atan2(normalized.z, normalized.x) * 180 / Mathf.PI;
            dir += _currentBall.transform.localRotation.eulerAngles.y;

            // Pitch uses the unclamped delta, so an upward drag gives a negative x angle.
            Quaternion newQuaternion = Quaternion.Euler(new Vector3(-delta * _rotateVerticalDeg, dir, 0));
            _currentBall.transform.localRotation = Quaternion.Slerp(_currentBall.transform.localRotation, newQuaternion, damping * Time.deltaTime);
        }
    }


    //鼠标事件
    public void mouseEnd(Vector3 pos)
    {
        _curPos = pos;

        //索引超出则小球复位
        if (pos.x > Screen.width || pos.x < 0
            || pos.y > Screen.height || pos.y < 0)
        {
            BallResetPos();
            return;
        }

        // Ball speed shifts the force around _forceFactor: speed 120 with factor 1 gives 1 + 0.2 =
        // 1.2, and speed 80 gives 0.8.
        float force = _forceFactor + ((float)_ballProfile.speed / 100f - 1f);  //调整过的球速影响力度
        //新手测试力度
		if (PlayerPrefs.GetInt("New_Guide",1) == 1)
		{
            // While New_Guide is 1, or unset since it defaults to 1, ball speed is ignored.
            force = _forceFactor;       //常量
		}

        float delta = (_curPos - _beginPos).y / Screen.height;
        // A shot needs an upward drag over 10% of screen height while the game has started, is not
        // timed out and is not paused; anything else returns the ball.
        if (delta > 0.1f  && _gameStart && !_controller.IsTimeOut() && !_controller.IsPause)
        {
            // Adds (delta - 0.2) * force to forward speed: a 0.3 drag with force 1.2 adds 0.12,
            // and a 0.15 drag takes away 0.06.
            _zVelocity += (delta - 0.2f) * force;
            Shoot();
        }
        else
        {
            BallResetPos();
        }
    }

    //球复位
    void BallResetPos()
    {
        // The ball is tweened back only while it rests ready at the shoot point, not while it
        // rises or flies.
        _beginPos = _curPos;
        if (_ballIsReady)
        {
            BallMoveBack();
        }
    }

    //射门
    void Shoot()
    {
        GameSoundController.share.PlayShootBall();
        ShootReset();
        ShootBase.EventShoot(this);
        // Clearing the flag stops Update from passing mouse input on until ResetBall completes.
        _ballIsReady = false;
        EventBallIsReady(false);  //更新状态
        float zAngle = 0;

        //测试指导
		if (PlayerPrefs.GetInt("New_Guide",1) == 1)
		{
            zAngle = 0;
		}

        float x = _currentBall.transform.localEulerAngles.y + zAngle;
        // Sideways speed is forward speed times the tangent of the yaw, so the velocity follows
        // the ball's facing: yaw 30 with forward speed 10 gives about 5.77.
        float xVelo = _zVelocity * Mathf.Tan(x * Mathf.Deg2Rad);
        // Solves y = v t + g t²/2 for v so the ball reaches ring height after _flyTime: with a
        // height gap of 1, gravity -9.81 and _flyTime 1, v = 1 + 4.905 = 5.905.
        float yVelo = (_ringTrans.localPosition.y - _currentBall.transform.localPosition.y - 0.5f * Physics.gravity.y * _flyTime * _flyTime) / _flyTime;
		
		// The ball must stop being kinematic before physics can move it; the velocity is built in
		// this shooter's local frame and turned into world space.
		_ballRigidbody.isKinematic = false;
		_ballRigidbody.velocity = transform.TransformDirection(new Vector3(xVelo, yVelo, _zVelocity));

        _ballRigidbody.angularVelocity = _currentBall.transform.TransformDirection(new Vector3(_yVelocity, 0, 0));
        MainCameraCore.share.LookAtBall();
    }

    //球运动到预定位置
    public void BallMoveBack()
    {
        // Returns the ball to the shoot point in 0.4 s and levels its rotation in 0.8 s, both
        // easing out.
        _currentBall.transform.DOMove(_shootPoint, 0.4f).SetEase(Ease.OutCubic);
        _currentBall.transform.DOLocalRotate(Vector3.zero, 0.8f).SetEase(Ease.OutCubic);
    }

    //重置球和镜头
    public override void ResetPos()
    {
        ShootPoint pos = new ShootPoint();
        // The int overload of Random.Range excludes its max, so the angle is a whole number from
        // -70 to 69.
        pos.angle = UnityEngine.Random.Range(-70, 70);
        pos.z = UnityEngine.Random.Range(_distanceMinZ, _distanceMaxZ);
        // Distance stays within 2 to 6.8 whatever the configured min and max are.
        pos.z = Mathf.Clamp(pos.z, 2f, 6.8f);
        ResetPos(pos);//射门点距离篮筐范围    
    }

    public override void ResetPos(ShootPoint pos)
    {
        ResetPos(pos, PositionDirection.CENTER);
    }

    public override void ResetPos(ShootPoint pos, PositionDirection dir)
    {
        // While a goal is being handled, WaitGoal delays the camera reset.
        if (_onGoal)
        {
            StartCoroutine(WaitGoal(pos, dir));
        }
        else
        {
            ResetCamera(pos, dir);
        }
    }

    //复位摄像机
    void ResetCamera(ShootPoint pos, PositionDirection dir)
    {
        base.ResetPos(pos, dir);
        //相机位置
        Vector3 localPos = new Vector3(0, 0, -pos.z);
        // The camera sits pos.z behind this object's origin, shifted by _cameraDeltaPos, and is
        // then converted to world space.
        Vector3 cameraLocalPos = localPos + _cameraDeltaPos;

        Vector3 cameraPos = transform.TransformPoint(cameraLocalPos);
        EventCameraPosChange(cameraPos);

        MainCameraCore.share.reset();

		// The ball comes back only once the camera reports ready and no shot is still flying.
		StartCoroutine(CheckCameraResetStatus());
    }

    //判断镜头复位状态
	IEnumerator CheckCameraResetStatus()
	{
		do
		{
			// Polled once per physics step; the body runs at least once, so the ball never comes
			// back in the same frame as the reset.
			yield return new WaitForFixedUpdate();
		}
		while(!_cameraIsReady || _isShooting);
		
		ResetBall();

	}


    //等待回放完成
    IEnumerator WaitGoal(ShootPoint pos, PositionDirection dir)
    {
        yield return new WaitForSeconds(0.5f * Time.timeScale);
        ResetCamera(pos, dir);
    }

    //复位篮球
    void ResetBall()
    {
		// The ball starts at the shoot point's local x and z but at local height -0.5, with
		// physics off and all motion cleared, and then rises to the shoot point over 0.5 s.
		Vector3 localPos = transform.InverseTransformPoint(_shootPoint);
		
		//初始化
		_ballRigidbody.isKinematic = true;
		_ballRigidbody.velocity = Vector3.zero;
		_ballRigidbody.angularVelocity = Vector3.zero;
		_currentBall.transform.localEulerAngles = Vector3.zero;
		_currentBall.transform.localPosition = new Vector3(localPos.x, -0.5f, localPos.z);
		_currentBall.gameObject.SetActive(true);
		
		_currentBall.transform.DOMove(_shootPoint, 0.5f).SetEase(Ease.OutCubic).OnComplete(() => {
			// Only the end of the tween marks the ball ready, so input stays blocked while it
			// rises.
			_ballIsReady = true;
			EventBallIsReady(true);
		});
    }


    //重置所有球
    public override void ClearBalls()
    {
        base.ClearBalls();
        PoolBall();
        MainCameraCore.share.SetLookBall(_currentBall.transform);
    }

    //设置摄像机看点
    public override void OnGoal(GoalType type)
    {
        base.OnGoal(type);
        MainCameraCore.share.SetLookBall(_currentBall.transform);
        ShootBase.EventOnGoal(type, this);

        //欢呼声
        comb++;
        // The first goal plays cheer 1, and the third and later goals play 3; index 0 is never
        // reached here because comb is at least 1.
        int index = Mathf.Clamp(comb, 0, 3);
        GameSoundController.share.PlayCheers(index);

        // Only a CLEAR goal shakes the camera.
        if (type == GoalType.CLEAR)
        {
            MainCameraCore.share.Shake();
        }
    }

    //设置摄像机看点
    public override void OnFail()
    {
        base.OnFail();
        MainCameraCore.share.SetLookBall(_currentBall.transform);
        ShootBase.EventOnFail(this);
        // A miss ends the streak, so the next goal cheers at index 1 again.
        comb = 0;
    }
}
