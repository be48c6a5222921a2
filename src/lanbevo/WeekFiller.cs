/*
 * Fills and locks a week on the map. Start sums the stars of the inspector-set items and hides the
 * lock at starsToOpen or more. FillWeek adds 7 random day prefabs, or 3 for the last week,
 * numbering them from startIndex. It hides the lock when their stars reach the threshold (7 days
 * at 3 stars give 21 against 18), and always for the last week.
 */
using UnityEngine;

namespace lanbevo
{
    public class WeekFiller : MonoBehaviour
    {
        [SerializeField]
        private GameObject[] prefabDays;
        [SerializeField]
        private GameObject buttonLocker;
        [SerializeField]
        private UnityEngine.UI.Text m_Text;

        [SerializeField]
        private MapItem[] items;
        [SerializeField]
        private int starsToOpen = 18;
        public void Start()
        {
            m_Text.text = starsToOpen.ToString();
            int sum = 0;
            for (int i = 0; i < items.Length; i++)
            {
                sum += items[i].stars;
            }
            Debug.Log("sum = " + sum);
            if (sum >= starsToOpen)
            {
                buttonLocker.SetActive(false);
            }
        }

        public void FillWeek(int startIndex, bool isLast)
        {
            int days = (isLast) ? 3 : 7;
            int starsSum = 0;
            for (int i = 0; i < days; i++)
            {
                int index = Random.Range(0, prefabDays.Length);
                var go = Instantiate(prefabDays[index], transform.GetChild(0));
                MapItem item = go.GetComponent<MapItem>();
                starsSum += item.SetData(startIndex + i);
            }
            if (starsSum >= starsToOpen || days == 3)
            {
                buttonLocker.SetActive(false);
            }
        }

        public void OnClickZamok()
        {
        }
    }

}
