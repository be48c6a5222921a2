/*
 * Shows an intro that ends itself after a delay, with a skip button only for players who have seen
 * it; with alwaysShow off it goes straight to the main menu.
 */
using UnityEngine;

namespace lanbevo.Windows
{
	public class IntroWindow : BaseWindow 
	{
		public static string prefab = "IntroWindow";
		[SerializeField] private bool alwaysShow;
		[SerializeField] private GameObject buttonSkip;
		[SerializeField] private float delay = 3;

		protected override void Start () 
		{
			base.Start();
			if(!alwaysShow)
			{
				SkipIntro();
				return;
			}
			if(ProfileSystem.profile.introShowed)
			{
				buttonSkip.SetActive(true);
			}
			AudioSystem.instance.StopAmbients();
			Debug.Log("Simulate intro 3 sec");
			Debug.LogWarning("Simulate intro 3 sec");
			Invoke("SkipIntro",delay);
		}

		protected override  void Update () 
		{
		}

		/// <summary>
		/// Every exit path ends here: it marks the intro seen, saves, starts menu music and swaps
		/// to the main menu.
		/// </summary>
		public void SkipIntro()
		{
			ProfileSystem.profile.introShowed = true;
			ProfileSystem.Save();
			AudioSystem.instance.PlayAmbient(AudioSystem.instance.mainMenuMusic);
			WindowsSystem.ShowWindow(MainMenuWindow.prefab);
			Destroy(this.gameObject);
		}
	}
}
