using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pages the ScrollRect's content one panel (this object's width) at a time with the arrow
/// buttons, from the first panel to the last.
/// </summary>
public class ScrollRectScript : MonoBehaviour
{
    public GameObject nextButton;
    public GameObject prevButton;

    private ScrollRect scrollRect;
    private int page;

    void Start()
    {
        scrollRect = GetComponent<ScrollRect>();
        nextButton.GetComponent<Button>().onClick.AddListener(() => ShowPage(page + 1));
        prevButton.GetComponent<Button>().onClick.AddListener(() => ShowPage(page - 1));
    }

    void ShowPage(int index)
    {
        page = Mathf.Clamp(index, 0, scrollRect.content.childCount - 1);
        float width = GetComponent<RectTransform>().rect.width;
        scrollRect.content.anchoredPosition = new Vector2(-page * width, scrollRect.content.anchoredPosition.y);
    }
}
