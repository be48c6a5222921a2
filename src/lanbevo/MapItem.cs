/*
 * Shows one day on the level map from the saved profile: its number, the stars earned and whether
 * it can be opened. Clicking passes the index to GlobalMapWindow.
 */
using UnityEngine;
using UnityEngine.UI;
using lanbevo.Windows;

namespace lanbevo
{
    public class MapItem : MonoBehaviour
    {
        public int indexItem;
        public int stars;

        [SerializeField]
        private Text m_Text;
        [SerializeField]
        private Image m_CurrentDay;

        [SerializeField]
        private Button button;

        [SerializeField]
        private Image[] Stars;

        [SerializeField]
        private Text m_Score;
        private void Awake()
        {
            // Fills from the serialized index on creation; WeekFiller then calls SetData again
            // with the real index.
            SetData(indexItem);
        }

        void Start()
        {

        }

        public void OnClick()
        {
            GlobalMapWindow.instance.SelectItem(indexItem);
        }

        public int SetData(int index)
        {
            // Indices above 30 are special items: 31 shows the swipe high score and 32 the wheel
            // one. Once more than 30 levels are recorded, the first child is shown. These items
            // give 0 stars.
            if (index > 30)
            {
                if (index == 31)
                {
                    m_Score.text = "score: " + ProfileSystem.profile.highScoreSwipe;
                }
                if (index == 32)
                {
                    m_Score.text = "score: " + ProfileSystem.profile.highScoreWheel;
                }
                if (ProfileSystem.profile.levels.Count > 30)
                {
                    transform.GetChild(0).gameObject.SetActive(true);

                }
                return 0;
            }

            indexItem = index;
            m_Text.text = (index + 1).ToString();

            int value = 0;
            if (ProfileSystem.profile.levels.Count > index)
            {
                value = ProfileSystem.profile.levels[index];
                button.interactable = true;

            }
            else
            {
                button.interactable = false;
            }

            // With 5 recorded levels, days 0 to 4 are open with their stars, day 5 is highlighted
            // as the current playable one, and days 6 onward stay locked.
            if (ProfileSystem.profile.levels.Count == index)
            {
                m_CurrentDay.gameObject.SetActive(true);
                button.interactable = true;
            }
            for (int i = 0; i < value; i++)
            {
                Stars[i].enabled = true;
            }
            stars = value;
            return value;
        }

    }

}
