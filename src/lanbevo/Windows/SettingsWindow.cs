/*
 * Settings window that applies the stored music and sound volumes to the audio system and the fill
 * images each time it is enabled. Volume changes write to the in-memory profile and to the audio
 * at once. The profile is only saved when Close runs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace lanbevo.Windows
{
	public class SettingsWindow : BaseWindow
	{
		public static readonly string prefab = "SettingsWindow";

		[SerializeField] private Sprite rus, eng;
		[SerializeField] private Image imgLanguage;

		[SerializeField] private Slider soundSlider, musicSlider;
		[SerializeField] private Image fillImageSound, fillImageMusic;
		/// <summary>
		/// Held only in this component, so each new window starts out showing the rus sprite.
		/// </summary>
		bool language = true;

			protected override void OnEnable()
			{
				ReadSettings();
			}

			public override void Close()
			{
				SaveSettings();
				ReadSettings();
				Destroy(gameObject);
			}
			/// <summary>
			/// Volumes are used directly as fillAmount, so a volume of 0.5 fills half the image.
			/// </summary>
			private void ReadSettings()
			{
				SetLanguageImage();
				AudioSystem.instance.SetVolumeMusic(ProfileSystem.profile.musicVolume);
				AudioSystem.instance.SetVolumeSound(ProfileSystem.profile.soundVolume);

				fillImageSound.fillAmount = ProfileSystem.profile.soundVolume;
				fillImageMusic.fillAmount = ProfileSystem.profile.musicVolume;
			}
			private void SaveSettings()
			{
				ProfileSystem.Save();
			}
			public void ToggleSounds(bool state)
			{
			}
			public void ToggleMusic(bool state)
			{
			}
			public void ToggleLanguage()
			{
				language = !language;
				SetLanguageImage();
			}

			/// <summary>
			/// Changes the profile and the audio at once but not the fill image, and is only saved
			/// when Close runs.
			/// </summary>
			public void SetVolumeMusic(float value)
			{
				ProfileSystem.profile.musicVolume = value;
				AudioSystem.instance.SetVolumeMusic(value);
			}
			public void SetVolumeSound(float value)
			{
				ProfileSystem.profile.soundVolume = value;
				AudioSystem.instance.SetVolumeSound(value);
			}

			private void SetLanguageImage()
			{
				if (language)
				{
					imgLanguage.sprite = rus;
				}
				else
				{
					imgLanguage.sprite = eng;
				}
			}
	}
}
