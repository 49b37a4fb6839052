/*
 * Closes the adult confirmation modal on a quick upward slide of a scroll view's content.
 * OnBeginDrag enables scrolling only when exactly two touches are down. OnDrag records the start
 * time and content position on the first drag event. OnEndDrag compares the current position with
 * that start.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SlideUpScript : MonoBehaviour,IBeginDragHandler, IEndDragHandler,IDragHandler {
    private ScrollRect scrollRect;
    private RectTransform container;
    private bool isDragging;
    private Vector2 startPosition;

    private float timeStamp;

    private int pageCount = 0;
    private bool lerp = false;

    // Use this for initialization
    void Start () {
        scrollRect = GetComponent<ScrollRect>();
        container = scrollRect.content;
        isDragging = false;
        lerp = false;
    }
	
	// Update is called once per frame
	void Update () {
    }

    public void OnDrag(PointerEventData aEventData)
    {
        if (!isDragging)
        {
            isDragging = true;
            timeStamp = Time.unscaledTime;
            startPosition = container.anchoredPosition;
        }
    }
    public void OnEndDrag(PointerEventData aEventData)
    {
        // Negative when the content's anchored y has risen, that is, when it moved up.
        float difference = startPosition.y - container.anchoredPosition.y;

        int height = (int)(scrollRect.GetComponent<RectTransform>().rect.height);

        // Example: with a 600-high view, a move of 150 upward within 0.3 s closes the modal; 80 or
        // 700 does not.
        if (Time.unscaledTime - timeStamp < 0.3f && Mathf.Abs(difference) > 100 && Mathf.Abs(difference) < height && difference < 0)
        {
            UIHandler.Instance.HideConfirmAdultModal();
        }
    }

    public void OnBeginDrag(PointerEventData aEventData)
    {
        if (Input.touchCount != 2)
        {
            // With scrolling off, the content does not move, so the difference stays 0 and the
            // modal does not close.
            scrollRect.enabled = false;
            return;
        }
        scrollRect.enabled = true;
        // Reset so the next OnDrag records a fresh start time and position.
        isDragging = false;
    }
}
