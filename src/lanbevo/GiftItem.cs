/*
 * Asset holding a set of sprite variants, creatable from the editor's asset menu.
 */
using UnityEngine;

namespace lanbevo
{
	[CreateAssetMenu(fileName = "GiftItem", menuName = "GiftItem")]
	public class GiftItem : ScriptableObject {
		public Sprite[] variants;
	}
}
