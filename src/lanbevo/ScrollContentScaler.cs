/*
 * Fills a scroll content area with five week blocks, then stacks them downward and sizes the
 * content to their total height.
 */
using UnityEngine;

namespace lanbevo
{
	public class ScrollContentScaler : MonoBehaviour 
	{
		[SerializeField] private GameObject prefabWeek;
		[SerializeField] private float startPosition = 15;
		[SerializeField] private float verticalSpacing = 10;

		RectTransform m_Transform;
		// Use this for initialization
		void Start () 
		{
			m_Transform = GetComponent<RectTransform>();
			FillContent();
			CalculateSizes();
		}
		
		void FillContent()
		{
			int i = 0;
			// Blocks start at day index 0, 7, 14, 21 and 28; only the fifth gets true.
			for(int w = 0; w < 5; w++)
			{
				GameObject obj = Instantiate(prefabWeek,m_Transform);
				obj.GetComponent<WeekFiller>().FillWeek(i,w == 4);
				i+=7;
			}
		}

		void CalculateSizes()
		{
			float resultSize = 0;
			float itemY = 0;
			for(int i = 0; i < m_Transform.childCount; i++)
			{
				GridLayoutSizeCalculator child = m_Transform.GetChild(i).GetComponent<GridLayoutSizeCalculator>();
				child.CalcSizes();
				if(i == 0)
				{
					itemY = child.GetSizeY();
				}
				Vector2 pos = child.GetVerticalPosition();
				// Every row uses the first block's height: startPosition 15, height 300 and
				// spacing 10 place rows at 15, 325 and 635.
				float newY = startPosition + (itemY * i);
				if(i != 0)
				{
					newY += (verticalSpacing * i);
				}
				// After the loop this holds the last row's offset plus one height plus 35.
				resultSize = newY + itemY + 35;
				// Negated so rows go downward from the top.
				child.SetPosition(new Vector2(pos.x,-newY));
			}
			m_Transform.sizeDelta = new Vector2(m_Transform.sizeDelta.x,resultSize);
		}
	}
}
