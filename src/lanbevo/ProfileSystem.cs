/*
 * Keeps one static profile of volumes, high scores, story flags and per-level stars as JSON in
 * profile.json under the persistent data path. Init must run first: it sets the path, then loads
 * the file or creates and saves defaults; Save writes the whole profile back after each change.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

namespace lanbevo
{
	public class ProfileSystem 
	{
		public class ProfileStructure
		{
			public float soundVolume;
			public float musicVolume;
			public int highScore;
			public bool introShowed;
			public bool endingShowed;
			public int currentStage;
			public bool language;

			public int highScoreSwipe;
			public int highScoreWheel;

			public List<int> levels;
		}

		[System.Serializable]
		public class Level
		{
			public int stars;
		}

		public static ProfileStructure profile = null;
		static string fullPath;
		static bool resetProfile = false;

		public static bool soundsEnabled
		{
			get{
				// Only an exact 1 counts as enabled; the setter writes 1 or 0, replacing any
				// in-between volume.
				return profile.soundVolume == 1;
			}
			set
			{
				profile.soundVolume = value ? 1 : 0;
			}
		}

		public static bool musicEnabled
		{
			get{
				return profile.musicVolume == 1;
			}
			set
			{
				profile.musicVolume = value ? 1 : 0;
			}
		}

		public static void Init()
		{	
			string path = Application.persistentDataPath;
			fullPath =  path + "/profile.json";
			LoadProfile();
			Debug.Log ("ProfileSystem Init");
		}

		static void LoadProfile()
		{
			// When set, the file is deleted so the existence check below falls through to
			// FirstLaunch.
			if(resetProfile)
				ResetProfile();

			if(File.Exists(fullPath))
			{
				StreamReader reader = new StreamReader(fullPath);
				string data = reader.ReadToEnd();
				reader.Close();
				profile = JsonUtility.FromJson<ProfileStructure>(data);
			}
			else
			{
				FirstLaunch();
			}
		}

		public static void ResetProfile()
		{
			if(File.Exists(fullPath))
			{
				File.Delete(fullPath);
			}
		}

		/// <summary>
		/// Fields not set here keep their type defaults, such as currentStage 0 and both story
		/// flags false.
		/// </summary>
		static void FirstLaunch()
		{
			profile = new ProfileStructure();
			profile.soundVolume=1;
			profile.musicVolume=1;
			profile.highScore =0;
			profile.levels = new List<int>();
			Save();
		}

		public static void Save()
		{
			StreamWriter writer = new StreamWriter(fullPath);
			// The second argument pretty-prints the JSON.
			var dump = JsonUtility.ToJson (profile, true);
			Debug.Log (dump);
			writer.WriteLine(dump);
			writer.Close();
		}
	}
}
