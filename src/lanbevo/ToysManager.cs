/*
 * Asset listing toy data that picks one at random, from all toys or from those of one color; the
 * last asset to be enabled becomes the static instance.
 */
using UnityEngine;
using System.Collections.Generic;

namespace lanbevo
{
	[CreateAssetMenu(fileName = "ToysManager", menuName = "Managers/ToysManager")]
	public class ToysManager : ScriptableObject 
	{
		public static ToysManager instance;

		[SerializeField]
		private List<ToyData> m_Toys;

		void OnEnable()
		{
			instance = this;
		}

		public ToyData GetRandomToy()
		{
			int i = Random.Range(0,m_Toys.Count);
			return m_Toys[i];
		}

		public ToyData GetRandomToyByColor(ColorType type)
		{
			List<ToyData> filtred = new List<ToyData>();
			foreach (ToyData data in m_Toys)
			{
				if(data.color == type)
				{
					filtred.Add(data);
				}
			}
			// With no toy of that color the list is empty and indexing at 0 throws.
			var i = Random.Range(0,filtred.Count);
			return filtred[i];
		}
	}
}
