/*
 * Ending screen whose close button appears at once for returning players or after a delay
 * otherwise; closing records the ending as seen and opens the main menu.
 */
using UnityEngine;


namespace lanbevo.Windows
{
	public class EndingVideoWindow : BaseWindow 
	{
		public static string prefab = "EndingVideoWindow";
		[SerializeField] private GameObject Button;
		[SerializeField] private float delay = 4.0f;

		protected override  void Start () 
		{
			if(ProfileSystem.profile.endingShowed)
			{
				Button.SetActive(true);
			}
			Invoke("ShowButton",delay);
		}

		protected override void Update () 
		{
		}

		void ShowButton()
		{
			Button.SetActive(true);
		}

		public void CloseWindow()
		{
			Destroy(this.gameObject);
			WindowsSystem.ShowWindow(MainMenuWindow.prefab);
			ProfileSystem.profile.endingShowed = true;
			ProfileSystem.Save();
		}
	}
}
