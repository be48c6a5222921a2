/*
 * Persistent canvas that spawns windows: Init creates the prefab and keeps it across scenes, Awake
 * keeps only the first instance, and ShowWindow loads a named prefab from Prefabs/Windows and
 * parents it to the canvas.
 */
using UnityEngine;
using lanbevo.Windows;


namespace lanbevo
{
	public class WindowsSystem : MonoBehaviour 
	{
		public static WindowsSystem instance;
		public RectTransform MainCanvas;

		public static void Init()
		{
			GameObject sys = Instantiate(Resources.Load<GameObject>("Prefabs/WindowsSystem"));
			DontDestroyOnLoad(sys);
		}

		void Awake()
		{
			Debug.Log ("Awake window = "+this.name);
			if(instance != null)
			{
				Debug.Log("Destroy WindowsSystem ");
				Destroy(this.gameObject);
			} 
			else 
			{
				MainCanvas = GetComponent<RectTransform>();
				instance = this;
			}
		}

		// Use this for initialization
		void Start () 
		{
			Debug.Log ("Start window = "+this.name);
		}
		
		// Update is called once per frame
		void Update () 
		{
		}

		public static BaseWindow ShowWindow(string prefabName)
		{
			Debug.Log ("Show window = "+prefabName);
			GameObject tempObj = Instantiate(Resources.Load<GameObject>("Prefabs/Windows/"+prefabName),instance.MainCanvas);
			// Returns null if the prefab has no BaseWindow component.
			return tempObj.GetComponent<BaseWindow>();
		}
	}
}
