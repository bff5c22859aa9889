/*
 * Drives the gameplay camera from three places. ShootTest events supply the start position and the
 * ball-ready state. UpdateCamera, called from outside each frame, turns mouse drags into rotation
 * around the start orientation, but only while both camera and ball are ready. FixedUpdate applies
 * whichever of three flags is set: smooth turning toward the hoop, following the shot toward a
 * point near the ring, or a pending reset. LookAtBall starts the follow and raises
 * EventCameraReady(false). reset returns the camera to the start position and raises
 * EventCameraReady(true).
 */
using UnityEngine;
using DG.Tweening;
using System;

public class MainCameraCore : MonoBehaviour
{
    public static MainCameraCore share;
    /// <summary>
    /// Rotation reached by a drag across the full screen: 45° of yaw horizontally, and
    /// `_verticalDeg` scaled by the clamped vertical fraction.
    /// </summary>
    public float _horizantalDeg = 45;
    public float _verticalDeg = 30;
    public float damping = 6.0f; // 用于控制移动的有效系数
    public Transform _ball;
    public Transform _lookAtTarget;
    public AnimationCurve _curve;
    public AnimationCurve _movePath;
    Vector3 _touchBeginPos;
    Vector3 _touchCurPos;
    bool _isLookAtHoop = true;
    bool _isLookAtBall = false;
    Vector3 _startPos;
    Quaternion _startRotation;
    bool _cameraIsReady = false;
    bool _ballIsReady = false;
    Transform _ringTrans;
    Vector3 _cameraEndPos;
    public float _moveSpeed = 0.0f;
    /// <summary>
    /// Seconds elapsed since LookAtBall, used as the input to the follow curves.
    /// </summary>
    float _dt = 0f;
    public Vector3 _deltaPos;
    /// <summary>
    /// Checked in FixedUpdate; when true, ResetPos runs on the next physics step and clears it.
    /// </summary>
    public bool _reset=false;
    
    private void Awake()
    {
        share = this;
    }

    void OnEnable()
    {
        ShootTest.EventCameraPosChange += OnCameraPosChange;
        ShootTest.EventBallIsReady += OnBallIsReady;
    }

    void OnDisable()
    {
        ShootTest.EventCameraPosChange -= OnCameraPosChange;
        ShootTest.EventBallIsReady -= OnBallIsReady;
    }
    public void UpdateCamera()
    {
        if (_cameraIsReady && _ballIsReady)
        {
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
                mouseEnd();
            }
        }
        else if (Input.GetMouseButton(0))
        {
            _touchCurPos = Input.mousePosition;
            _touchBeginPos = _touchCurPos;
        }
    }

    void FixedUpdate()
    {
        if (_isLookAtHoop)
        {
            SmoothLookAtHoop();
        }
        if (_isLookAtBall)
        {
            SmoothLookAtBall();
        }
        if (_reset)
        {
            ResetPos();
        }
    }

    public void mouseBegin(Vector3 pos)
    {
        _touchCurPos = pos;
        _touchBeginPos = pos;
    }

    public void mouseEnd()
    {
        _touchBeginPos = _touchCurPos;
        _isLookAtHoop = true;
    }

    public void mouseMove(Vector3 pos)
    {
        _isLookAtHoop = false;
        _touchCurPos = pos;
        // Dragging off-screen ends the drag as if released, handing control back to hoop tracking.
        if (pos.x > Screen.width || pos.x < 0 || pos.y > Screen.height || pos.y < 0)
        {
            mouseEnd();
            return;
        }
        var move = _touchCurPos - _touchBeginPos;
        // Worked example: a drag half the screen width to the right gives newH 0.5, so yaw is 0.5
        // × 45 = 22.5°. The clamp on newV limits pitch to between +6° and −12° with the default
        // 30°.
        float newH = move.x / Screen.width;
        float newV = move.y / Screen.height;
        newV = Mathf.Clamp(newV, -0.2f, 0.4f);
        var q = Quaternion.Euler((_startRotation.eulerAngles + new Vector3(-newV * _verticalDeg, newH * _horizantalDeg, 0)));
        transform.rotation = Quaternion.Slerp(transform.rotation, q, damping * Time.deltaTime);
    }

    /// <summary>
    /// Despite the name, this snaps straight to `_startPos` and marks the camera ready.
    /// </summary>
    public void SmoothMove()
    {
        _cameraIsReady = true;
        EventCameraReady(true);
        transform.position = _startPos;
    }

    public void SmoothLookAtHoop()
    {
        if (_lookAtTarget == null)
            return;
        
        Quaternion q = Quaternion.LookRotation(_lookAtTarget.position - transform.position);
        // Each physics step closes a fixed fraction of the gap. With damping 6 and the default
        // 0.02 s step, that fraction is 0.12.
        transform.rotation = Quaternion.Slerp(transform.rotation, q, Time.fixedDeltaTime * damping);
    }
    public void LookAtHoop()
    {
        _isLookAtHoop = false;
        if (_lookAtTarget == null)
            return;

        Quaternion q = Quaternion.LookRotation(_lookAtTarget.position - transform.position);
        transform.rotation = q;
    }
    /// <summary>
    /// Requires SetRing to have run. Rotation turns toward the ring, and position moves from
    /// `_startPos` toward a point near the ring. x and z follow `_curve` over elapsed time, while y
    /// passes that curve value through `_movePath`, giving the vertical its own arc shape.
    /// </summary>
    public void SmoothLookAtBall()
    {
        if (_ball == null)
            return;
        _dt += Time.fixedDeltaTime;
        Quaternion q = Quaternion.LookRotation(_ringTrans.position - transform.position);
        transform.rotation = Quaternion.Slerp(transform.rotation, q, Time.fixedDeltaTime * _moveSpeed);
        Vector3 cameraEndPos = _ringTrans.parent.TransformPoint(_cameraEndPos);
        var delta = cameraEndPos - _startPos;
        float x = Mathf.Lerp(0, delta.x, _curve.Evaluate(_dt));
        float y = Mathf.Lerp(0, delta.y, _movePath.Evaluate(_curve.Evaluate(_dt)));
        float z = Mathf.Lerp(0, delta.z, _curve.Evaluate(_dt));
        transform.position = _startPos + new Vector3(x, y, z);
    }
    /// <summary>
    /// Suspends ball following during a 0.15 s downward dip that plays there and back (two yoyo
    /// loops), then resumes following.
    /// </summary>
    public void Shake()
    {
        _isLookAtBall = false;
        transform.DOBlendableLocalMoveBy(new Vector3(0, -0.15f, 0), 0.15f).SetLoops(2, LoopType.Yoyo).SetEase(Ease.OutQuad).OnComplete(() => 
            {
                _isLookAtBall = true;
            }
        );
    }

    /// <summary>
    /// SmoothMove must come first so LookAtHoop aims from the new position. LookAtHoop then clears
    /// `_isLookAtHoop`, so smooth hoop tracking stays off until the next mouseEnd.
    /// </summary>
    public void reset()
    {
        _isLookAtHoop = true;
        _isLookAtBall = false;
        SmoothMove();
        LookAtHoop();
    }
    public bool IsReady()
    {
        return _cameraIsReady;
    }
    public void LookAtBall()
    {
        _dt = 0;
        _isLookAtHoop = false;
        _isLookAtBall = true;
        _cameraIsReady = false;
        EventCameraReady(false);
    }
    /// <summary>
    /// Defaults to an empty lambda so it can be invoked with no subscribers.
    /// </summary>
    public static Action<bool> EventCameraReady = (b) => { };

    /// <summary>
    /// Records the drag base orientation: facing the hoop from the new start position.
    /// `_lookAtTarget` must already be set.
    /// </summary>
    void OnCameraPosChange(Vector3 pos)
    {
        _startPos = pos;
        _startRotation = Quaternion.LookRotation(_lookAtTarget.position - _startPos);
    }

    void OnBallIsReady(bool isReady)
    {
        _ballIsReady = isReady;
    }
    public void SetLookBall(Transform ball)
    {
        _ball = ball;
    }
    public void SetLookDefault(Transform hoopTarget)
    {
        _lookAtTarget = hoopTarget;
    }
    public void SetRing(Transform ring)
    {
        _ringTrans = ring;
        // End point sits 0.8 above the ring's local height and 2.5 behind it, in the ring parent's
        // local space.
        _cameraEndPos = new Vector3(0, _ringTrans.localPosition.y + 0.8f, -2.5f);
    }
    /// <summary>
    /// Takes only the ball's local z, adds `_deltaPos`, converts the result to world space, and
    /// makes that the new start position.
    /// </summary>
    public void ResetPos()
    {
        _reset = false;
        var ballPos = new Vector3(0, 0, _ball.localPosition.z);
        var ballEndPos = ballPos + _deltaPos;
        var posWorld = _ball.parent.TransformPoint(ballEndPos);
        OnCameraPosChange(posWorld);
        share.reset();
    }
}
