/*
 * Runs one level. SetLevel takes a LevelParams, picks distinct sock colours, instantiates the sock
 * objects at spawn points and starts the match, which tells the ObjectManager made in Awake to
 * begin dropping toys. AddPoint and Update drive the score and the time ratio or endless lives,
 * and end the match through EndGame or WinGame, each reporting to SessionManager events. StopGame
 * tears the round down and RestartGame replays the same level. ObjectManager and WheelController
 * read the static instance and the sockInstances list, so socks must exist before spawning starts.
 */
using lanbevo.PoolSystem;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace lanbevo.GameLogic
{
    public class GameController : MonoBehaviour
    {
        private static GameController _instance;

        public static GameController instance => _instance;

        public int socksCount = 3;

        public GameMode gameMode;

        private ObjectManager _objectManager;

        public ObjectManager objectManager => _objectManager;

        private float _countDownTime = 1;
        private float _countDownTimer;

        private int _countPoints;



        [SerializeField]
        private GameObject prefabSock;
        public float wheelRadius = 3.667f;
        [SerializeField]
        private Transform[] _sockSpawnPoints;

        public List<SockData> _socks = new List<SockData>();
        public List<Sock> sockInstances = new List<Sock>();

        private LevelParams _currentLevelParams;

        //Stars
        private float _matchTimer;
        private int _starsCount;
        public int livesForEndless;
        public int scoreForEndless;

        public int starsCount { get => _starsCount; set => _starsCount = value; }
        public int currentMaxScore => _currentLevelParams.maxScore;

        //Pause
        public bool isGameStarted { get; private set; }
        public bool isEndlessGame => _currentLevelParams.endless;
        public bool isGamePaused = false;


        private void Awake()
        {
            _instance = this;
            _countDownTimer = Time.time + _countDownTime;
            // The ObjectManager comes from a prefab loaded from Resources, so that path must
            // exist; it is made here, before SetLevel needs it.
            _objectManager = Instantiate(Resources.Load<GameObject>("Prefabs/GameScene/ObjectManager"), Vector3.zero, Quaternion.identity).GetComponent<ObjectManager>();

        }
        private void OnEnable()
        {
            // SessionManager.instance is set in the asset's OnEnable, so the asset must be loaded
            // before this component enables, or these calls hit null.
            SessionManager.instance.OnChangePause.AddListener(SetPause);
            SessionManager.instance.OnStartMatch.AddListener(StartGame);
        }

        private void OnDisable()
        {
            SessionManager.instance.OnChangePause.RemoveListener(SetPause);
            SessionManager.instance.OnStartMatch.RemoveListener(StartGame);
        }



        public void SetLevel(LevelParams levelParams)
        {
            _currentLevelParams = levelParams;

            _matchTimer = _currentLevelParams.sessionTime;
            if (_currentLevelParams.endless)
            {
                livesForEndless = _currentLevelParams.maxLivesEndless;
                scoreForEndless = 0;
            }
            // Each call builds a fresh data list; the old sock objects are removed by StopGame,
            // which RestartGame runs first.
            _socks = new List<SockData>();
            switch (_currentLevelParams.gameType)
            {
                case GameType.TwoSide:
                    // Swipe mode uses two socks placed at spawn points 1 and 2, and
                    // ObjectManager.OnSwipe sends left swipes to sockInstances[0] and right swipes
                    // to [1].
                    GenerateSocks(2);

                    CreateSockGO(_socks[0], _sockSpawnPoints[1], 1);
                    CreateSockGO(_socks[1], _sockSpawnPoints[2], 1);
                    break;
                // Wheel modes give ObjectManager the wheel radius and sock count so it can work
                // out lane X positions before spawning.
                case GameType.WheelThree:
                    _objectManager.Setup(wheelRadius, 3);
                    GenerateSocks(3);
                    CreateSockGO(_socks[0], _sockSpawnPoints[1], 0.8f);
                    CreateSockGO(_socks[1], _sockSpawnPoints[2], 0.8f);
                    CreateSockGO(_socks[2], _sockSpawnPoints[3], 0.8f);
                    break;
                // Uses spawn points 0 to 3, so the array needs at least four entries; the two- and
                // three-sock layouts start at index 1.
                case GameType.WheelFour:
                    _objectManager.Setup(wheelRadius, 4);
                    GenerateSocks(4);
                    for (int i = 0; i < _socks.Count; i++)
                    {
                        CreateSockGO(_socks[i], _sockSpawnPoints[i], 0.7f);
                    }
                    break;

                default:
                    break;
            }
            StartGame();
        }


        /// <summary>
        /// Picks count distinct colour types from the four values 0 to 3, removing each pick so no
        /// two socks share a colour; count must be at most 4. Each sock also gets a toy count drawn
        /// from the level.
        /// </summary>
        private void GenerateSocks(int count)
        {
            List<int> _types = new List<int>();
            _types.Add(0);
            _types.Add(1);
            _types.Add(2);
            _types.Add(3);


            for (int i = 0; i < count; i++)
            {
                int toysCount = _currentLevelParams.GetRandomToysCount();
                int randomIndex = UnityEngine.Random.Range(0, _types.Count);
                SockData data = new SockData(toysCount, (ColorType)_types[randomIndex]);
                _socks.Add(data);
                _types.RemoveAt(randomIndex);
            }
        }

        private void CreateSockGO(SockData data, Transform tran, float scale)
        {
            var go = Instantiate(prefabSock, tran.position, tran.rotation);
            go.transform.localScale = Vector3.one * scale;
            var sock = go.GetComponent<Sock>();
            sock.Setup(data);
            sockInstances.Add(sock);
        }

        /// <summary>
        /// Time.timeScale 0 halts everything driven by Time.deltaTime, including the match timer in
        /// Update; SwipeController reads isGamePaused to ignore presses.
        /// </summary>
        private void SetPause(bool state)
        {
            isGamePaused = state;
            if (state) Time.timeScale = 0;
            else Time.timeScale = 1;
        }
        private void StartGame()
        {
            isGameStarted = true;

            // Wheel modes keep speed 1; only swipe mode uses the level's fall speed.
            var fallSpeed = 1f;

            switch (_currentLevelParams.gameType)
            {
                case GameType.TwoSide:
                    gameMode = GameMode.Swipe;
                    fallSpeed = _currentLevelParams.fallSpeed;
                    break;
                default:
                    gameMode = GameMode.Wheel;

                    break;

            }
            // Resets the displayed score to 0 at every start.
            SessionManager.instance.OnChangeScore.Invoke(0);
            objectManager.SetLevelOptions(fallSpeed, _currentLevelParams.delayAnimationCurveForWheel);
            objectManager.StartSpawnObjects();
        }

        public void RestartGame()
        {
            StopGame();
            _starsCount = 0;
            SetLevel(_currentLevelParams);
        }
        /// <summary>
        /// Normal levels clamp the total at 0 (2 points plus -5 gives 0) and win only when it
        /// exactly equals maxScore. Endless levels treat positive amounts as score and zero or
        /// negative ones as lost lives, report lives through OnChangeTimeFloat and end at exactly 0
        /// lives.
        /// </summary>
        public void AddPoint(int amount)
        {
            if (!_currentLevelParams.endless)
            {
                _countPoints = (_countPoints + amount < 0) ? 0 : _countPoints + amount;
                SessionManager.instance.OnChangeScore.Invoke(_countPoints);
                if (_countPoints == _currentLevelParams.maxScore)
                {
                    WinGame();
                }
            }
            else
            {
                if (amount > 0)
                {
                    scoreForEndless += amount;
                    SessionManager.instance.OnChangeScore.Invoke(scoreForEndless);
                }
                else
                {
                    livesForEndless += amount;
                    SessionManager.instance.OnChangeTimeFloat.Invoke(livesForEndless);
                    if (livesForEndless == 0)
                    {
                        EndGame();
                    }
                }
            }

        }

        private void Update()
        {
            if (!isGameStarted) return;

            if (!_currentLevelParams.endless)
            {
                _matchTimer -= Time.deltaTime;
                // Sends the remaining fraction: 45 of 60 seconds left gives 0.75. Endless levels
                // send a constant 1.
                SessionManager.instance.OnChangeTimeFloat.Invoke(_matchTimer / _currentLevelParams.sessionTime);
                if (_matchTimer <= 0)
                {
                    EndGame();
                }
            }
            else
            {
                SessionManager.instance.OnChangeTimeFloat.Invoke(1);
            }
        }

        /// <summary>
        /// isGameStarted is cleared before ObjectManager.StopGame pushes falling objects back, so
        /// the swipe-mode push handler does not spawn a replacement.
        /// </summary>
        public void StopGame()
        {
            isGameStarted = false;
            _countPoints = 0;
            _objectManager.StopGame();
            foreach (var s in sockInstances)
            {
                Destroy(s.gameObject);
            }
            sockInstances.Clear();
        }
        private void EndGame()
        {
            // Stars are floor(points × 3 / maxScore), taken before StopGame zeroes _countPoints; 7
            // of 10 gives floor(2.1) = 2, and zero stars reports a loss.
            _starsCount = Mathf.FloorToInt(_countPoints * 3f / _currentLevelParams.maxScore);
            StopGame();
            if (_starsCount > 0)
                SessionManager.instance.OnEndMatch.Invoke(true);
            else
                SessionManager.instance.OnEndMatch.Invoke(false);
        }

        private void WinGame()
        {
            // This runs when points reach maxScore, so the same formula yields 3 stars; the win is
            // reported before the round is torn down.
            _starsCount = Mathf.FloorToInt(_countPoints * 3f / _currentLevelParams.maxScore);
            SessionManager.instance.OnEndMatch.Invoke(true);
            StopGame();
        }

    }
}
