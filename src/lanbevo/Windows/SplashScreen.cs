/*
 * Splash screen driven by Update. It waits delay seconds, shows the intro window once and waits
 * delayAfterIntro more seconds. Then it fades its canvas group out and destroys itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace lanbevo.Windows
{
	public class SplashScreen : BaseWindow
	{
		[SerializeField] private CanvasGroup fadeImage;
		[SerializeField] private float splashDuration = 1;
		[SerializeField] private float fadeSpeed = 2;
		[SerializeField] private float delay = 2;
		[SerializeField] private float delayAfterIntro = 1;
		bool stop;
		bool startIntro;
		[SerializeField] private AudioClip intro;

			protected override void Update()
			{
				// Keeps EndSplash from being called again after the fade has finished.
				if (stop) return;
				delay -= Time.deltaTime;
				if (delay > 0) return;

				if (!startIntro)
				{
					WindowsSystem.ShowWindow(IntroWindow.prefab);
					// Moves the splash to the end of its parent's children so it draws over its
					// siblings.
					transform.SetAsLastSibling();
					startIntro = true;
				}

				// Only counts down once delay has run out, so with the defaults the fade starts
				// after 2 + 1 = 3 seconds.
				delayAfterIntro -= Time.deltaTime;


				if (delayAfterIntro > 0) return;

				splashDuration -= Time.deltaTime;
				// Starting from alpha 1 with fadeSpeed 2, the fade takes 0.5 seconds.
				fadeImage.alpha -= Time.deltaTime * fadeSpeed;
				if (fadeImage.alpha <= 0)
				{
					stop = true;
					EndSplash();
				}

			}

			private void EndSplash()
			{
				Destroy(gameObject);
			}
	}
}
