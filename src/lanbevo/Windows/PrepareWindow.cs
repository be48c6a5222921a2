/*
 * Window that removes itself startDelay seconds after Start by calling StartMatch through a
 * delayed Invoke, scheduled before PrepareSocks runs.
 */
using UnityEngine;

namespace lanbevo.Windows
{
	public class PrepareWindow : BaseWindow
	{
		public static readonly string prefab = "PrepareWindow";
		[SerializeField] private RectTransform socksHolder;

		[SerializeField] private float startDelay = 3;

			protected override void Start()
			{
				base.Start();
				Debug.Log("Simulate Prepare 3 sec");
				// Invoke looks the method up by its name string, so renaming StartMatch stops this
				// call from working.
				Invoke("StartMatch", startDelay);
				PrepareSocks();
			}

			private void StartMatch()
			{
				Destroy(gameObject);
			}
			private void PrepareSocks()
			{
			}
	}
}
