/*
 * Spawns falling toy objects from a pool in one of two modes. In wheel mode, Update drops a toy
 * after each curve-derived delay at a random lane X taken from Setup. In swipe mode one toy falls
 * at a time: OnSwipe sends it toward a sock, and when it returns to the pool
 * OnCurrentFallObjectPushed spawns the next. Each toy comes from a random sock in
 * GameController.sockInstances, so socks must exist first. An explosion object marks the spawn
 * height and plays a scale pop on every spawn, and a rotating image shows briefly at wheel start.
 */
using System.Collections.Generic;
using UnityEngine;
using lanbevo.PoolSystem;
using System;

namespace lanbevo.GameLogic
{
    public class ObjectManager : MonoBehaviour
    {
        [SerializeField]
        private GameObject prefab;

        [SerializeField]
        private Vector2 _spawnDelay = new Vector2(1, 2);
        [SerializeField]
        private Sprite[] _sprites;

        [SerializeField]
        private AnimationCurve _spawnDelayCurve;
        private float _spawnDelayMultiplier;
        private float _spawnTimeStart;
        private float _spawnTimer;

        private List<float> _positionsX;

        private PoolManager<FallObject> _fallObjects = new PoolManager<FallObject>(true);

        private float _fallSpeedMultiplier = 1f;

        [SerializeField]
        private GameObject _wheelControllerInstance;

        private bool _isSpawning;
        [SerializeField]
        private SwipeController _swipeController;
        private bool _isSpawningSwipeGameMode;

        [SerializeField]
        private GameObject _explosionPrefab;

        private GameObject explosionInstance;
        private FallObject _currentFallObject;
        float explosionScaleTimer;
        [SerializeField]
        private AnimationCurve explosionAnimation;

        [SerializeField]
        private GameObject rotateImage;
        [SerializeField]
        private float rotateImageTime = 3;
        float rotateImageTimer;
        [SerializeField]
        private float rotateSpeed = 5;
        private void Awake()
        {
            explosionScaleTimer = 1;
            _swipeController.onSwipe += OnSwipe;
            _swipeController.onTap += OnTap;
            _positionsX = new List<float>();

            // The pool builds toys as children of this object; five are pre-made so early spawns
            // reuse them.
            _fallObjects.createObjectAction = () =>
            {
                var go = Instantiate(prefab, transform);
                return go.GetComponent<FallObject>();
            };
            _fallObjects.CreateDefaultInstances(5);

        }

        /// <summary>
        /// Computes three lane X values: the centre and ± sin(360/(3 × socks)) × radius. With 3
        /// socks and radius 3.667 the angle is 40°, giving 0 and about ±2.36; with 4 socks, 30°
        /// gives about ±1.83.
        /// </summary>
        public void Setup(float wheelRadius, int socksCount)
        {
            var angles = 360f / (socksCount * 3);

            _positionsX.Add(0);

            float newWidth = Mathf.Sin(Mathf.Deg2Rad * angles) * wheelRadius;
            _positionsX.Add(newWidth);
            newWidth = Mathf.Sin(Mathf.Deg2Rad * -angles) * wheelRadius;
            _positionsX.Add(newWidth);
        }

        public void SetLevelOptions(float speed, AnimationCurve curve)
        {
            _fallSpeedMultiplier = speed;
            _spawnDelayCurve = curve;

        }

        private void Update()
        {
            if (rotateImageTimer > 0)
            {
                rotateImageTimer -= Time.deltaTime;
                // Spins the image clockwise at rotateSpeed degrees per second and hides it once
                // the timer passes zero.
                rotateImage.transform.Rotate(new Vector3(0, 0, -rotateSpeed * Time.deltaTime));
                if (rotateImageTimer < 0)
                {
                    rotateImage.SetActive(false);
                }
            }

            // Evaluated every frame from the time since spawning began; wheel mode uses it as
            // seconds until the next spawn, and swipe mode uses it as a speed factor in endless
            // levels.
            _spawnDelayMultiplier = _spawnDelayCurve.Evaluate(Time.time - _spawnTimeStart);

            if (_isSpawning)
            {
                // _spawnTimer is 0 after a start, so the first toy drops on the next frame; later
                // toys wait the curve value, for example 1.5 seconds.
                if (_spawnTimer < Time.time)
                {
                    _spawnTimer = Time.time + _spawnDelayMultiplier;
                    SpawnFallObject();
                }
            }

            if (explosionInstance != null)
            {
                // Each spawn resets the timer to 0; advancing it by 3 × deltaTime plays the curve
                // over about a third of a second, and the animation stops once the timer reaches
                // 1.
                if (explosionScaleTimer < 1)
                {
                    explosionScaleTimer += Time.deltaTime * 3;
                    explosionInstance.transform.localScale = Vector3.one * explosionAnimation.Evaluate(explosionScaleTimer);
                }
            }
        }

        public void StopGame()
        {
            // The flags are cleared before PushAllObjects so that the swipe push handler, which
            // checks them, does not spawn a new toy.
            _isSpawning = false;
            _isSpawningSwipeGameMode = false;
            _fallObjects.PushAllObjects();
            Destroy(explosionInstance);
        }

        public void StartSpawnObjects()
        {
            // A new burst object is made each start, replacing any earlier one, and destroyed in
            // StopGame; spawn positions read its height.
            Destroy(explosionInstance);
            explosionInstance = Instantiate(_explosionPrefab, transform);
            explosionScaleTimer = 1;
            // Each mode's flag makes repeat calls skip setup while that mode is running. The wheel
            // branch needs sockInstances filled, because WheelController.Setup parents those socks
            // onto the wheel.
            switch (GameController.instance.gameMode)
            {
                case GameMode.Wheel:
                    if (!_isSpawning)
                    {
                        rotateImage.SetActive(true);
                        rotateImageTimer = rotateImageTime;
                        _wheelControllerInstance.SetActive(true);
                        _swipeController.gameObject.SetActive(false);
                        _wheelControllerInstance.GetComponent<WheelController>().Setup();

                        _spawnTimeStart = Time.time;
                        _isSpawning = true;
                        _spawnTimer = 0;
                    }
                    break;
                case GameMode.Swipe:
                    if (!_isSpawningSwipeGameMode)
                    {
                        _spawnTimeStart = Time.time;
                        _isSpawningSwipeGameMode = true;
                        _wheelControllerInstance.SetActive(false);
                        _swipeController.gameObject.SetActive(true);
                        // Swipe mode spawns its first toy at once; later toys come from the push
                        // handler.
                        SpawnFallObjectForSwipeGameMode(true);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Unlike StopGame, this also switches off the mode's input object and keeps the explosion
        /// object.
        /// </summary>
        public void ResetSpawner()
        {
            switch (GameController.instance.gameMode)
            {
                case GameMode.Wheel:

                    _wheelControllerInstance.SetActive(false);
                    _fallObjects.PushAllObjects();
                    _isSpawning = false;
                    _spawnTimer = 0;
                    break;
                case GameMode.Swipe:
                    _isSpawningSwipeGameMode = false;
                    _swipeController.gameObject.SetActive(false);
                    _fallObjects.PushAllObjects();
                    break;
                default:
                    break;
            }
        }
        private void SpawnFallObject()
        {
            explosionScaleTimer = 0;
            var obj = _fallObjects.PopOrCreate();
            obj.SetCurrentVelocity(_fallSpeedMultiplier);
            // Toys start at the explosion's height, which needs StartSpawnObjects to have created
            // it.
            obj.transform.position = new Vector3(0, explosionInstance.transform.position.y, 0);
            var colors = GameController.instance.sockInstances.Count;
            // Chooses a random sock, then a random toy from its toyData, then a random lane from
            // the Setup list.
            var sock = GameController.instance.sockInstances[UnityEngine.Random.Range(0, colors)].sock;
            var data = sock.toyData[UnityEngine.Random.Range(0, sock.toyData.Length)];
            obj.Setup(data, _positionsX[UnityEngine.Random.Range(0, _positionsX.Count)]);

        }

        private void OnSwipe(float offset)
        {
            if (_isSpawningSwipeGameMode)
            {
                // SwipeController reports previous minus current X, so a positive offset is a
                // leftward swipe.
                if (offset > 0)
                {

                    _currentFallObject.StartInterpolate(GameController.instance.sockInstances[0].transform.position);
                }
                else
                {
                    _currentFallObject.StartInterpolate(GameController.instance.sockInstances[1].transform.position);
                }
            }
        }

        public void SpawnFallObjectForSwipeGameMode(bool isFirst)
        {
            Debug.Log("SpawnFallObjectForSwipeGameMode");
            explosionScaleTimer = 0;
            _currentFallObject = _fallObjects.PopOrCreate();
            // The first toy always uses factor 1. Later endless toys fall at fallSpeed × curve
            // value (2 × 1.5 = 3), while normal levels keep fallSpeed.
            _spawnDelayMultiplier = isFirst ? 1 : _spawnDelayMultiplier;
            if (GameController.instance.isEndlessGame)
            {
                _currentFallObject.SetCurrentVelocity(_fallSpeedMultiplier * _spawnDelayMultiplier);
            }
            else
            {
                _currentFallObject.SetCurrentVelocity(_fallSpeedMultiplier);
            }
            // The handler is attached to this toy only and removed when it fires, so a pooled toy
            // reused later does not carry the old subscription.
            _currentFallObject.onPushEvent += OnCurrentFallObjectPushed;

            _currentFallObject.transform.position = new Vector3(0, explosionInstance.transform.position.y, 0);
            var colors = GameController.instance.sockInstances.Count;
            var sock = GameController.instance.sockInstances[UnityEngine.Random.Range(0, colors)].sock;
            var data = sock.toyData[UnityEngine.Random.Range(0, sock.toyData.Length)];
            _currentFallObject.Setup(data, 0);
        }

        public void OnCurrentFallObjectPushed()
        {
            _currentFallObject.onPushEvent -= OnCurrentFallObjectPushed;
            // Stops the chain once the match or swipe spawning has ended.
            if (GameController.instance.isGameStarted && _isSpawningSwipeGameMode)
            {
                SpawnFallObjectForSwipeGameMode(false);
            }
        }

        private void OnTap()
        {
        }
    }
}
