/*
 * Shows the end of a match: in endless play the score and a per-mode high score, otherwise stars
 * recorded per stage for a win or the lose panel for a loss. HUDWindow creates it and calls IsWin;
 * star reveals are staggered with Invoke and each plays its own clip. Its buttons go to the map,
 * retry or exit, destroying this window and the HUD as needed.
 */
using UnityEngine;
using UnityEngine.UI;
using lanbevo.Animation;


namespace lanbevo.Windows
{
	public class EndGameWindow : BaseWindow 
	{
		public static string prefab = "EndGameWindow";
		[SerializeField] private GameObject win;
		[SerializeField] private GameObject lose;
		[SerializeField] private GameObject score;

		[SerializeField] private GameObject star1;
		[SerializeField] private GameObject star2;
		[SerializeField] private GameObject star3;

		[SerializeField] private PigAnimationController pig;

		[SerializeField] private AudioClip clipStar1;
		[SerializeField] private AudioClip clipStar2;
		[SerializeField] private AudioClip clipStar3;

		[SerializeField] private Text scoreText;
		[SerializeField] private Text scoreTextHigh;

		protected override  void Start () 
		{
			base.Start();
			
		}

		protected override  void OnEnable () 
		{


		}

		protected override void OnDisable () 
		{

		}

		public void IsWin(bool state)
		{
			// Endless matches skip the win and lose branches and always end with the win music and
			// the pig's three-star pose.
			if (GameLogic.GameController.instance.isEndlessGame) 
			{
				this.score.SetActive(true);
				int score = GameLogic.GameController.instance.scoreForEndless;
				scoreText.text = "SCORE : "+score;
				if(GameLogic.GameController.instance.gameMode == GameLogic.GameMode.Swipe)
				{
					// Swipe and Wheel keep separate high scores; only a higher score replaces the
					// stored one.
					if(ProfileSystem.profile.highScoreSwipe < score)
					{
						ProfileSystem.profile.highScoreSwipe = score;
					}
					scoreTextHigh.text = "HIGH SCORE : "+ProfileSystem.profile.highScoreSwipe;
				}
				if(GameLogic.GameController.instance.gameMode == GameLogic.GameMode.Wheel)
				{
					if(ProfileSystem.profile.highScoreWheel < score)
					{
						ProfileSystem.profile.highScoreWheel = score;
					}
					scoreTextHigh.text = "HIGH SCORE : "+ProfileSystem.profile.highScoreWheel;
				}
				ProfileSystem.Save();
				AudioSystem.instance.PlayAmbient(AudioSystem.instance.winMusic, false);		
				pig.SetWinPose(3);
				return; 
			}
			if(state)
			{
				AudioSystem.instance.PlayAmbient(AudioSystem.instance.winMusic, false);
				win.SetActive(true);
				int stars = GameLogic.GameController.instance.starsCount;
				ShowScore(stars);
				Debug.Log("stage ="+ProfileSystem.profile.currentStage);
				// levels holds the best stars per stage, indexed by stage number, with the count
				// capped at 31.
				int levelscount = ProfileSystem.profile.levels.Count;
				if(levelscount > 31)
				{
					levelscount = 31;
				}
				// A result is appended only when the stage is the next unrecorded one, e.g. 5
				// entries and stage 5; otherwise the stored best is raised, e.g. stage 2 from 1
				// star to 3.
				if(levelscount < 31 && levelscount == ProfileSystem.profile.currentStage)
				{
					ProfileSystem.profile.levels.Add(stars); 
				}
				else if(ProfileSystem.profile.levels[ProfileSystem.profile.currentStage] < stars)
				{
					ProfileSystem.profile.levels[ProfileSystem.profile.currentStage] = stars;
				}
				ProfileSystem.Save();
				// Winning stage 30 replaces the result screen and HUD with the ending video.
				if(ProfileSystem.profile.currentStage == 30)
				{
					Destroy(this.gameObject);
					Destroy(HUDWindow.instance.gameObject);
					WindowsSystem.ShowWindow(EndingVideoWindow.prefab);
				}
			}
			else
			{
				AudioSystem.instance.PlayAmbient(AudioSystem.instance.loseMusic, false);
				lose.SetActive(true);
				pig.SetLosePose();	
			}
		}

		public void ShowScore(int value)
		{
			Debug.Log("stars = "+value);
			// Values above 3 still show three stars; 0 shows none but still sets the pig pose.
			if(value == 1)
			{
				Invoke("AnimStar1",0);
			}
			else if (value == 2)
			{
				Invoke("AnimStar1",0);
				// Stars appear 0.35 seconds apart.
				Invoke("AnimStar2",0.35f);
			}
			else if (value >= 3)
			{
				Invoke("AnimStar1",0);
				Invoke("AnimStar2",0.35f);
				Invoke("AnimStar3",0.70f);
			}
			pig.SetWinPose(value);
		}

		void AnimStar1()
		{
			star1.SetActive(true);
			AudioSystem.instance.PlaySound(clipStar1,0.7f);
		}

		void AnimStar2()
		{
			star2.SetActive(true);
			AudioSystem.instance.PlaySound(clipStar2,0.7f);
		}

		void AnimStar3()
		{
			star3.SetActive(true);
			AudioSystem.instance.PlaySound(clipStar3,0.7f);
		}

		public void OnClickPlayNExt()
		{
			// Destroy takes effect at the end of the frame, so the calls after it still run.
			Destroy(this.gameObject);
			AudioSystem.instance.PlayAmbient(AudioSystem.instance.mainMenuMusic);
			WindowsSystem.ShowWindow(GlobalMapWindow.prefab);
			Destroy(HUDWindow.instance.gameObject);
		}

		public void OnClickREtry()
		{
			GameLogic.GameController.instance.RestartGame();	
			Destroy(this.gameObject);
		}

		public void OnClickExit()
		{
			AudioSystem.instance.PlayAmbient(AudioSystem.instance.mainMenuMusic);
			WindowsSystem.ShowWindow(GlobalMapWindow.prefab);
			Destroy(this.gameObject);
			Destroy(HUDWindow.instance.gameObject);
		}
	}
}
