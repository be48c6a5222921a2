using UnityEngine;
using lanbevo.GameLogic;

namespace lanbevo.Windows
{
	/// <summary>
	/// The 31-day map and the two endless entries; levels holds one level per map index 0..32.
	/// </summary>
	public class GlobalMapWindow : BaseWindow
	{
		public static GlobalMapWindow instance;
		public static readonly string prefab = "GlobalMapWindow";

		[SerializeField] private LevelParams[] levels;

		protected override void Awake()
		{
			instance = this;
		}

		public void SelectItem(int index)
		{
			ProfileSystem.profile.currentStage = index;
			AudioSystem.instance.PlayAmbient(AudioSystem.instance.gamePlayMusic);
			WindowsSystem.ShowWindow(HUDWindow.prefab);
			WindowsSystem.ShowWindow(PrepareWindow.prefab);
			GameController.instance.SetLevel(levels[index]);
			Close();
		}
	}
}
