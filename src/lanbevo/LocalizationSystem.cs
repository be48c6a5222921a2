/*
 * Looks up text by id in a static dictionary and returns the id itself when there is no entry;
 * Init only logs.
 */
using UnityEngine;
using System.Collections.Generic;

namespace lanbevo
{
	public class LocalizationSystem 
	{
		static Dictionary<string,string> m_LocalizedStrings = new Dictionary<string, string>();

		public static void Init()
		{
			Debug.Log ("LocalizationSystem Init");
		}

		public static string GetLocalizedText(string id_text)
		{
			if(m_LocalizedStrings.ContainsKey(id_text))
			{
				return m_LocalizedStrings[id_text];
			}
			return id_text;
		}
	}
}
