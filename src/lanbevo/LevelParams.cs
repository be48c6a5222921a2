/*
 * Per-level settings asset: game type, gift count range, session length, fall speed, score target
 * and endless lives.
 */
using UnityEngine;

namespace lanbevo
{
	[CreateAssetMenu(fileName = "Level", menuName = "Data/LevelParams")]
	public class LevelParams : ScriptableObject
	{
		public bool endless;
		public GameType gameType = GameType.TwoSide;
		//global
		public int giftsCountMax = 2;
		public int giftsCountMin = 2;
		public int sessionTime = 30;
		public float fallSpeed = 1f;
		public int maxScore = 100;

		//swipe
		public AnimationCurve delayAnimationCurveForWheel = AnimationCurve.Linear(0f, 3f, 120f, 1f);
		//endless
		public int maxLivesEndless = 3;


		public int GetRandomToysCount()
		{
			// Integer Random.Range excludes its upper bound, hence the +1: min 2 and max 4 yield
			// 2, 3 or 4.
			return Random.Range(giftsCountMin, giftsCountMax+1);
		}
	}
}
