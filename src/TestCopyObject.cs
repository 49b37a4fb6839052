/*
 * Clones Container/Item_1 as Item_3, gives each child Image named Icon a sprite from Resources,
 * and places the clone first under Container.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestCopyObject : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    GameObject item = Instantiate(GameObject.Find("Container/Item_1"));
		item.name = "Item_3";
		Image[] realImage = item.GetComponentsInChildren<Image>();

		for(int i = 0; i < realImage.Length; i++) {
			if(realImage[i].name == "Icon")
			{
				realImage[i].sprite = Resources.Load<Sprite>( "Resources/ShopUI/shop_images_2" );
			}
		}

		// Passing false keeps the clone's local layout; SetAsFirstSibling then moves it to the
		// front of the sibling order.
		item.transform.SetParent(GameObject.Find("Container").transform, false);
		item.transform.SetAsFirstSibling ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
