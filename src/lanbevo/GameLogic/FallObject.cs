/*
 * A pooled toy that falls down the screen while its sprite spins. Setup assigns the toy and an x
 * target, and the object slides to that x in half a second as it falls. StartInterpolate instead
 * moves it straight toward a point at its falling speed, and then the fall resumes. Dropping below
 * the threshold costs a point through GameController. FlushAnimation plays an animator state for
 * about a third of a second. Both paths end in OnPush, which hides the object and raises
 * onPushEvent.
 */
using System;
using UnityEngine;

namespace lanbevo.GameLogic {
    public class FallObject : MonoBehaviour, PoolSystem.IPoolObject {
        [SerializeField] float rotationSpeed = 1f;
        /// <summary>
        /// Base fall speed of 3 units per second downward, restored on every pop.
        /// </summary>
        protected Vector3 _velocity = new Vector3(0f, -3f, 0f);
        protected Vector3 _currentVelocity;
        [SerializeField] SpriteRenderer _spriteRend;
        protected BoxCollider2D _boxCollider;

        /// <summary>
        /// Y position below which the toy counts as missed.
        /// </summary>
        protected float _treshold = -6f;
        protected float _deltaTime;
        protected bool _isDraging = false;
        protected Vector3 _startPosition;
        protected Vector3 _offsetToMouse;
        protected Vector3 _endPosition;
        protected Vector3 _interpolationDirection;
        protected bool _isPoped;
        protected ToyData _toyData;
        protected float _timerInterpolate;
        protected bool _isInterpolateMotion;
        /// <summary>
        /// Starts at 1, so no x slide happens until Setup resets it to 0.
        /// </summary>
        float _interpolationXPosTimer = 1f;
        Animator _animator;
        bool _FlushAnimation;
        float _flushTimer;

        public event System.Action onPushEvent;
        public ToyData toyData { get { return _toyData; } }
        public bool isPoped { get { return _isPoped; } }

        float _trueXPos, _buffXPos;


        protected virtual void Awake() {
            _spriteRend = GetComponentInChildren<SpriteRenderer>();
            _boxCollider = GetComponent<BoxCollider2D>();
            _animator = GetComponent<Animator>();
        }
        protected virtual void Start() {
            // Runs once per instance, so each object gets a random spin between minus and plus the
            // serialized speed, in degrees per frame, and keeps it across pool reuse.
            rotationSpeed = UnityEngine.Random.Range(-rotationSpeed, rotationSpeed);
        }
        public virtual void Setup(ToyData toyData, float xPos) {
            // Restarts the x slide from the current x toward xPos.
            _interpolationXPosTimer = 0f;
            _trueXPos = xPos;
            _buffXPos = transform.position.x;
            _spriteRend.sprite = toyData.sprite;
            _toyData = toyData;
        }
        /// <summary>
        /// For mul 2 the object falls at 6 units per second until OnPop resets it to the base
        /// speed.
        /// </summary>
        public void SetCurrentVelocity(float mul) {
            _currentVelocity = _velocity * mul;
        }

        protected virtual void Update() {
            _deltaTime = Time.deltaTime;
            if (_FlushAnimation) {
                // The timer grows by three per second, so the push comes after about a third of a
                // second.
                if (_flushTimer < 1f) {
                    _flushTimer += Time.deltaTime * 3f;
                } else {
                    _flushTimer = 0;
                    OnPush();
                }
            } else {

                _spriteRend.transform.Rotate(0f, 0f, rotationSpeed);

                if (!_isInterpolateMotion) {
                    transform.position += _currentVelocity * _deltaTime;
                    if (_interpolationXPosTimer < 1f) {
                        // A rate of 2 makes the slide from _buffXPos to _trueXPos take half a
                        // second, and it overrides x after the velocity step.
                        _interpolationXPosTimer += _deltaTime * 2f;
                        float xValue = Mathf.Lerp(_buffXPos, _trueXPos, _interpolationXPosTimer);
                        transform.position = new Vector3(xValue, transform.position.y, transform.position.z);
                    }

                    // Below y = -6 the toy is missed, so one point is taken away and the object
                    // goes back to the pool.
                    if (transform.position.y < _treshold) {
                        GameController.instance.AddPoint(-1);
                        OnPush();
                    }

                } else {

                    if (_timerInterpolate < 1f) {
                        // The direction points from the end toward the start, and velocity.y is
                        // negative, so the toy moves toward _endPosition at its falling speed; the
                        // timer reaches 1 there, and the toy falls on from it.
                        transform.position += _currentVelocity.y * _interpolationDirection * _deltaTime;
                        // The timer adds this frame's distance over the total distance; at speed 3
                        // over 1.5 units it reaches 1 after half a second.
                        _timerInterpolate += Mathf.Abs(_currentVelocity.y) * _deltaTime / (_startPosition - _endPosition).magnitude;
                    } else {
                        _isInterpolateMotion = false;
                    }
                }
            }
        }

        public void FlushAnimation() {
            // A second call while the flush is running is ignored, so the timer is not restarted.
            if (!_FlushAnimation) {
                // Side 2 is the left half (x below 0) and side 1 is the rest; the value goes to
                // the animator as "state".
                int currentSide = (transform.position.x < 0) ? 2 : 1;
                _FlushAnimation = true;
                _flushTimer = 0;
                _animator.SetInteger("state", currentSide);
            }
        }
        public void StartInterpolate(Vector3 pos) {
            // A call made while already moving to a point is ignored.
            if (_isInterpolateMotion)
                return;
            _timerInterpolate = 0f;
            _isInterpolateMotion = true;
            _startPosition = this.transform.position;
            _endPosition = pos;
            _interpolationDirection = (_startPosition - _endPosition).normalized;
        }



        public void OnPop() {
            _isPoped = true;
            gameObject.SetActive(true);
            // Each pop restores the base fall speed, undoing any SetCurrentVelocity multiplier.
            _currentVelocity = _velocity;
        }
        public void OnPush() {
            _isPoped = false;
            // Clearing both motion flags makes a reused object start in the normal falling state.
            _FlushAnimation = false;
            _isInterpolateMotion = false;
            gameObject.SetActive(false);
            if (onPushEvent != null) {
                onPushEvent();
            }
        }

        public void OnRemove() {
            // Destroys the object outright instead of returning it to the pool.
            Destroy(gameObject);
        }
    }
}
