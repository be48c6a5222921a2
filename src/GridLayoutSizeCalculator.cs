/*
 * Computes the grid's cell size from its current width and sets this object's height, then lets a
 * parent read and move its anchored position. CalcSizes fetches both RectTransforms itself, so it
 * does not rely on Awake having run.
 */
using UnityEngine;
using UnityEngine.UI;

public class GridLayoutSizeCalculator : MonoBehaviour 
{
	[SerializeField] private GridLayoutGroup gridLayout;
	[SerializeField] private float bottomPadding;
	[SerializeField] private int columnCount = 3;
	[SerializeField] private float minVerticalSize = 100;

	RectTransform m_Transform;
	RectTransform m_TransformGrid;

	void Awake () 
	{
		m_Transform = GetComponent<RectTransform>();
		m_TransformGrid = gridLayout.GetComponent<RectTransform>();
	}

	void Start () 
	{
	}

	public void CalcSizes () 
	{
		m_Transform = GetComponent<RectTransform>();
		m_TransformGrid = gridLayout.GetComponent<RectTransform>();
		float width = m_TransformGrid.rect.width;
		float horizontalOffsets = gridLayout.padding.horizontal + gridLayout.spacing.x * (columnCount-1);
		float verticalOffsets = gridLayout.padding.vertical + gridLayout.spacing.y;
		float widthWithoutOffsets = width - horizontalOffsets;
		// Example: width 300, horizontal padding 20, spacing 10 and three columns give offsets 40,
		// then 260/3 - 3 ≈ 83.7 per cell, made 1.2 times as tall.
		float cellSize = (widthWithoutOffsets/columnCount) - 3;

		float height = width + bottomPadding;
		// The field itself is overwritten with the larger value, so the height only grows across
		// calls.
		if(height > minVerticalSize)
		{
			minVerticalSize = height;
		}
		m_Transform.sizeDelta = new Vector3(m_Transform.sizeDelta.x,minVerticalSize);
		gridLayout.cellSize = new Vector2(cellSize,cellSize*1.2f);
	}

	public float GetSizeY()
	{
		return m_Transform.sizeDelta.y;
	}

	public Vector2 GetVerticalPosition()
	{
		return m_Transform.anchoredPosition;
	}

	public void SetPositionY(float position)
	{
		m_Transform.anchoredPosition = new Vector2(m_Transform.anchoredPosition.x,position);
	}
	public void SetPosition(Vector2 position)
	{
		m_Transform.anchoredPosition = position;
	}
}
