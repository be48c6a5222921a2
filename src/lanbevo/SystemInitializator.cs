/*
 * Boots the game's systems once before the first scene loads, in a fixed order, then spawns the
 * initializer and game controller prefabs.
 */
using UnityEngine;

namespace lanbevo
{
	public class SystemInitializator : MonoBehaviour 
	{
		[SerializeField] public ScriptableObject[] objectsToInitialize;

		[RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
		static void Init()
		{				
			// Profile comes first because AudioSystem.Start reads its volumes.
			ProfileSystem.Init();
			LocalizationSystem.Init();
			AudioSystem.Init();
			Instantiate(Resources.Load<GameObject>("Prefabs/SystemInitializator"));
			WindowsSystem.Init();
			Instantiate(Resources.Load<GameObject>("Prefabs/GameScene/GameController"));
		}
		
		void Awake () 
		{
			Application.targetFrameRate = 60;
			Debug.Log ("SystemInitializator Awake");
		}
		
		void Start () 
		{
		}
	}
}
