/*
 * Main menu window that registers itself as the static instance on Awake and handles the menu's
 * buttons. Play replaces the menu with the global map window, settings opens on top of it, and two
 * profile actions overwrite the saved level list.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace lanbevo.Windows
{
	public class MainMenuWindow : BaseWindow
	{
		/// <summary>
		/// Set in Awake, so the most recently awakened menu window overwrites it.
		/// </summary>
		public static MainMenuWindow instance;
		public static readonly string prefab = "MainMenuWindow";


			protected override void Awake()
			{
				Debug.Log("Awake name =" + name);
				instance = this;
			}


			protected override void Start()
			{
				base.Start();
				Debug.Log("Start name =" + name);
			}

			public void StartPlay()
			{
				Destroy(gameObject);
				WindowsSystem.ShowWindow(GlobalMapWindow.prefab);
			}

			public void ShowSettings()
			{
				WindowsSystem.ShowWindow(SettingsWindow.prefab);
			}

			/// <summary>
			/// Replaces any existing progress with 31 entries, each set to 3, and then saves the
			/// profile.
			/// </summary>
			public void UnlockAll()
			{
				ProfileSystem.profile.levels.Clear();
				for (int i = 0; i < 31; i++)
				{
					ProfileSystem.profile.levels.Add(3);
				}
				ProfileSystem.Save();
			}
			/// <summary>
			/// Leaves the level list empty and saves it.
			/// </summary>
			public void LockAll()
			{
				ProfileSystem.profile.levels.Clear();
				ProfileSystem.Save();
			}
	}
}
