/*
 * In-match overlay that turns the SessionManager's score, time and end-of-match events into text,
 * a progress bar and the end screen. Listeners are added in OnEnable and removed in OnDisable, so
 * they fire only while it is active; instance is set in Start and read by EndGameWindow to destroy
 * it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace lanbevo.Windows
{
	public class HUDWindow : BaseWindow 
	{
		public static string prefab = "HUDWindow";
		public static HUDWindow instance;

		[SerializeField] private Text m_Score;
		[SerializeField] private Text m_Time;
		[SerializeField] private Text m_Lives;
		[SerializeField] private Image progress;

		protected override  void Start ()
		{
			base.Start();
			instance = this;
		}

		protected override  void OnEnable ()
		{
			SessionManager.instance.OnChangeScore.AddListener(SetScore);
			SessionManager.instance.OnChangeTimeFloat.AddListener(SetTimeFloat);
			SessionManager.instance.OnEndMatch.AddListener(ShowEndGame);
		}

		protected override  void OnDisable ()
		{
			SessionManager.instance.OnChangeScore.RemoveListener(SetScore);
			SessionManager.instance.OnChangeTimeFloat.RemoveListener(SetTimeFloat);
			SessionManager.instance.OnEndMatch.RemoveListener(ShowEndGame);
		}

		public void SetPause(bool state)
		{
			SessionManager.instance.OnChangePause.Invoke(state);
		}

		public void ShowSettings()
		{
			WindowsSystem.ShowWindow(SettingsWindow.prefab);
		}

		void SetScore(int value)
		{
			if(GameLogic.GameController.instance.isEndlessGame)
			{
				m_Score.text = "SCORE: "+GameLogic.GameController.instance.scoreForEndless;
				return;
			}
			// Example: 40 points against a maximum of 100 shows "SCORE: 40/100"; in endless play
			// the passed value is ignored.
			m_Score.text = "SCORE: "+value.ToString()+"/"+GameLogic.GameController.instance.currentMaxScore.ToString();
		}

		public void BackToMenu()
		{
			Debug.Log("BackToMenu clicked");
			AudioSystem.instance.PlayAmbient(AudioSystem.instance.mainMenuMusic);
			SessionManager.instance.OnChangePause.Invoke(false);
			GameLogic.GameController.instance.StopGame();
			Destroy(this.gameObject);
			WindowsSystem.ShowWindow(GlobalMapWindow.prefab);
		}

		public void OnClickRetry()
		{
			Debug.Log("Retry clicekd");
			GameLogic.GameController.instance.RestartGame();
		}

		void SetTime(int value)
		{
			m_Time.text = value.ToString();
		}

		void SetTimeFloat(float value)
		{
			// Endless play shows lives in place of the time bar; otherwise value drives the bar's
			// fill amount, which Unity clamps to 0..1.
			if(GameLogic.GameController.instance.isEndlessGame)
			{
				m_Lives.gameObject.SetActive(true);
				m_Lives.text = "LIVES: "+GameLogic.GameController.instance.livesForEndless;
				return;
			}
			m_Lives.gameObject.SetActive(false);
			progress.fillAmount = value;
		}

		void ShowEndGame(bool state)
		{
			// The cast relies on the EndGameWindow prefab carrying that component.
			EndGameWindow window = WindowsSystem.ShowWindow(EndGameWindow.prefab) as EndGameWindow;
			window.IsWin(state);
		}

		protected override  void Update ()
		{
			// The W key forces a three-star win and ends the match.
			if(Input.GetKeyDown(KeyCode.W) && GameLogic.GameController.instance.isGameStarted)
			{
				// Stars are set first because IsWin reads starsCount.
				GameLogic.GameController.instance.starsCount = 3;
				ShowEndGame(true);
				GameLogic.GameController.instance.StopGame();
			}
		}

		public void OnClickStartGame()
		{
			SessionManager.instance.OnStartMatch.Invoke();
		}
	}
}
