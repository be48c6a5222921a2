using UnityEngine;

namespace lanbevo
{
	public class ScrollController : MonoBehaviour 
	{

		// Use this for initialization
		void Start () 
		{
		}
		
		// Update is called once per frame
		void Update () 
		{
		
		}
	}
}
