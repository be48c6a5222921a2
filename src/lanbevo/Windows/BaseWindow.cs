using UnityEngine;

namespace lanbevo.Windows
{
	/// <summary>
	/// Base of every window that WindowsSystem shows; the messages are virtual so windows override them.
	/// </summary>
	public class BaseWindow : MonoBehaviour
	{
		protected virtual void Awake()
		{
		}

		protected virtual void Start()
		{
		}

		protected virtual void Update()
		{
		}

		protected virtual void OnEnable()
		{
		}

		protected virtual void OnDisable()
		{
		}

		public virtual void Close()
		{
			Destroy(gameObject);
		}
	}
}
