using UnityEngine;

namespace lanbevo
{
	/// <summary>
	/// Holds no behaviour; attaching it has no effect.
	/// </summary>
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
