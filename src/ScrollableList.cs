using UnityEngine;

/// <summary>
/// Creates itemCount copies of itemPrefab as children and lays them out across this container's
/// width in columnCount columns; columnCount must not be zero.
/// </summary>
public class ScrollableList : MonoBehaviour {

	public GameObject itemPrefab;
	public int cellDistance;
	public int itemCount = 10;
	public int columnCount = 1;

	void Start() {
		RectTransform rowRectTransform = itemPrefab.GetComponent<RectTransform>();
		RectTransform containerRectTransform = gameObject.GetComponent<RectTransform>();

        //calculate the width and height of each child item.
        float width = containerRectTransform.rect.width / columnCount;
		// Scales the prefab to the column width and keeps its aspect: container 600 wide, 2
		// columns, prefab 150x50 gives width 300, ratio 2, height 100.
		float ratio = width / rowRectTransform.rect.width;
		float height = rowRectTransform.rect.height * ratio;
        Debug.Log("containerRectTransform.offsetMin.y " + containerRectTransform.offsetMin.y);
        Debug.Log("containerRectTransform.offsetMax.y " + containerRectTransform.offsetMax.y);

		float scrollWidth = itemCount * containerRectTransform.rect.width;
		containerRectTransform.sizeDelta = new Vector2 (scrollWidth, height);
        int j = 0;

		for(int i = 0; i < itemCount; i++) {
			// j starts at 0 and goes up before it is first used, so it counts rows from 1. It
			// names the items and sets each row's y.
			if(i % columnCount == 0)
				j++;
			

            //create a new item, name it, and set the parent
            GameObject newItem = Instantiate(itemPrefab);
			newItem.name = gameObject.name + " item at (" + i + "," + j + ")";
			newItem.transform.parent = gameObject.transform;

            RectTransform rectTransform = newItem.GetComponent<RectTransform>();
           rectTransform.localPosition = new Vector2 (i * containerRectTransform.rect.width, 0);
         
            //move and size the new item
            float x = -containerRectTransform.rect.width / 2 + width * (i % columnCount) + cellDistance;
			float y = containerRectTransform.rect.height / 2 - height * j;
			// The left edge is pushed right by cellDistance, and the right edge stays at the
			// column's edge. Each item is width minus cellDistance wide, with the gap on its left.
			rectTransform.offsetMin = new Vector2(x, y);

			// This reads the offsetMin just set, so it must come after that assignment.
			x = rectTransform.offsetMin.x + width - cellDistance;
			y = rectTransform.offsetMin.y + height ;
			rectTransform.offsetMax = new Vector2(x, y);
		}

        
    }
}
