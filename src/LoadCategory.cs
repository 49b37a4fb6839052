/*
 * Fetches a list of stores from a web API and builds the shop's scrolling pages from it. When the
 * object is enabled and no fetch has finished yet, GetFromApi shows the STORE_LOADING panel,
 * parses each entry of the response's "results" array into a Store, hides the panel and calls
 * GetCategory. GetCategory clones the Panel_1 template once per two stores and fills its left and
 * right slots with each store's name, an animated loading icon and click handlers. Each icon is
 * then swapped for a downloaded image as it arrives. ExecuteScrollRect runs last and attaches a
 * ScrollRectScript wired to the two arrow buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using Models;

public class LoadCategory : MonoBehaviour {
    /// <summary>
    /// Set only when GetFromApi finishes, so enabling the object again after that does not fetch
    /// again.
    /// </summary>
    private bool isLoad = false;
    private float time = 0;
    private int totalCategory = 5;
    /// <summary>
    /// Stores in response order; GetCategory uses them two per page, left slot then right slot.
    /// </summary>
    private List<Store> listStores = new List<Store>();

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
    }

    void Awake()
    {
    }

    void OnEnable()
    {
        if (!isLoad)
        {
            StartCoroutine(GetFromApi());
        }
    }

    void GetCategory()
    {
        if(listStores.Count > 0)
        {
            // Page count as a float so that x < total rounds up: 5 stores give 2.5, x takes 0, 1
            // and 2, and the third page gets only a left store.
            float total = listStores.Count / 2.0f;
            // Index into listStores across all pages; it goes up once per filled slot, in the
            // order the tagged slots appear among the clone's children.
            int n = 0;
            for (float x = 0; x < total; x++)
            {
                GameObject panel = Instantiate(GameObject.Find("ShopUI/ScrollRec/Container/Panel_1"));
                // x is a float, so the names run Panel_3, Panel_4 and so on.
                panel.name = "Panel_" + (x + 3);
                RectTransform[] rts = panel.GetComponentsInChildren<RectTransform>();
                for (int i = 0; i < rts.Length; i++)
                {
                    // The n check stops the read past the end of the list when the store count is
                    // odd.
                    if (rts[i].CompareTag("STORE_ITEM_LEFT") && n != listStores.Count)
                    {
                        rts[i].name = listStores[n].GetName();

                        /* TEXT */
                        Text text = rts[i].GetComponentInChildren<Text>();
                        text.text = listStores[n].GetName().ToUpper();

                        /* ICON IMAGE */
                        Image[] images = rts[i].GetComponentsInChildren<Image>();
                        for (int j = 0; j < images.Length; j++)
                        {
                            if (images[j].CompareTag("STORE_ITEM_ICON"))
                            {
                                // Placeholder shown until the download finishes: the first sprite
                                // of the loading sheet, animated by an Animator that
                                // GetImageFromUrl removes on success.
                                images[j].sprite = Resources.LoadAll<Sprite>("SplashScreen/loading")[0];
                                Animator ani = images[j].gameObject.AddComponent<Animator>();
                                ani.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("AnimatorController/Loading");
                                // Copied into a local so the lambda keeps this store's URL rather
                                // than reading n, which changes later.
                                string storeUrl = listStores[n].GetStoreUrl();
                                Button btnimg = images[j].gameObject.GetComponent<Button>();
                                btnimg.onClick.RemoveAllListeners();
                                btnimg.onClick.AddListener(() => UIHandler.Instance.ShowModalRedirect(WWW.UnEscapeURL(storeUrl)));
                                // The page is built without waiting; the coroutine keeps the Image
                                // and sets its sprite when the download completes.
                                StartCoroutine(GetImageFromUrl(listStores[n].GetIconUrl(), images[j]));
                            }
                        }

                        // Read now so the text button's handler keeps this store's URL even after
                        // n moves on.
                        string urlBtn = WWW.UnEscapeURL(listStores[n].GetStoreUrl());
                        Button btntxt = rts[i].GetComponentInChildren<Button>();

                        btntxt.onClick.RemoveAllListeners();
                        btntxt.onClick.AddListener(() => UIHandler.Instance.ShowModalRedirect(urlBtn));

                         n++;
                    }
                    else if (rts[i].CompareTag("STORE_ITEM_RIGHT") && n != listStores.Count)
                    {
                        rts[i].name = listStores[n].GetName();

                        /* TEXT */
                        Text text = rts[i].GetComponentInChildren<Text>();
                        text.text = listStores[n].GetName().ToUpper();

                        /* ICON IMAGE */
                        Image[] images = rts[i].GetComponentsInChildren<Image>();
                        for (int j = 0; j < images.Length; j++)
                        {
                            if (images[j].CompareTag("STORE_ITEM_ICON"))
                            {
                                images[j].sprite = Resources.LoadAll<Sprite>("SplashScreen/loading")[0];
                                Animator ani = images[j].gameObject.AddComponent<Animator>();
                                ani.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("AnimatorController/Loading");
                                string storeUrl = listStores[n].GetStoreUrl();
                                Button btnimg = images[j].gameObject.GetComponent<Button>();
                                btnimg.onClick.RemoveAllListeners();
                                btnimg.onClick.AddListener(() => UIHandler.Instance.ShowModalRedirect(WWW.UnEscapeURL(storeUrl)));
                                StartCoroutine(GetImageFromUrl(listStores[n].GetIconUrl(), images[j]));
                            }
                        }

                        string urlBtn = WWW.UnEscapeURL(listStores[n].GetStoreUrl());
                        Button btntxt = rts[i].GetComponentInChildren<Button>();

                        btntxt.onClick.RemoveAllListeners();
                        btntxt.onClick.AddListener(() => UIHandler.Instance.ShowModalRedirect(urlBtn));

                        n++;
                    } else if(rts[i].CompareTag("STORE_ITEM_RIGHT") && n == listStores.Count)
                    {
                        // With an odd count, the last page's right slot has no store and is
                        // hidden.
                        rts[i].gameObject.SetActive(false);
                    }
                }
                // Passing false keeps the clone's local layout when it moves under Container.
                panel.transform.SetParent(GameObject.Find("ShopUI/ScrollRec/Container").transform, false);
            }
        }
        // Runs even when no stores loaded, so the scroll script is still attached.
        ExecuteScrollRect();
    }

    /// <summary>
    /// If no texture comes back, the loading sprite and its animation stay in place.
    /// </summary>
    IEnumerator GetImageFromUrl(string url, Image image)
    {
        WWW www = new WWW(WWW.UnEscapeURL(url));
        yield return www;
        if (www.texture)
        {
            /*If texture is found*/
            // Covers the whole texture, with the pivot at the centre and 100 pixels per unit.
            image.sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0.5f, 0.5f), 100.0f);

            /* Destroy Loading */
            Destroy(image.gameObject.GetComponent<Animator>());

            /* Rotate Image */
            image.transform.rotation = Quaternion.Euler(0, 30, 0);
        }
    }

    void ExecuteScrollRect()
    {
        GameObject container = GameObject.Find("ShopUI/ScrollRec");
        // Adds a new ScrollRectScript each time it is called.
        ScrollRectScript script = container.AddComponent<ScrollRectScript>();
        script.nextButton = GameObject.Find("ShopUI/ScrollRec/RightArrow");
        script.prevButton = GameObject.Find("ShopUI/ScrollRec/LeftArrow");
    }

    IEnumerator GetFromApi()
    {
        string url = "https://stores.example/api/stores";
        RectTransform loadingPanel = GameObject.FindGameObjectWithTag("STORE_LOADING").GetComponent<RectTransform>();
        loadingPanel.gameObject.SetActive(true);
        WWW www = new WWW(url);
        yield return www;
        // If the response is null or has no "results" entries, listStores stays empty and
        // GetCategory builds no pages.
        JSONObject fetch = new JSONObject(www.text);

        if(!fetch.IsNull)
        {
            if(fetch.HasField("results") && fetch.GetField("results").Count > 0)
            {
                for (int i = 0; i < fetch.GetField("results").Count; i++ )
                {
                    listStores.Add(new Store(fetch.GetField("results")[i]));
                }
            }
        }

        isLoad = true;
        loadingPanel.gameObject.SetActive(false);
        GetCategory();
    }
}
