// The player's scenes: just the objects, tags, components and button wiring that the scripts look
// up or that a scene would set.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds each scene from code when Host.Frame loads it. Scripts added here are not woken until the
/// whole build ends, so every object exists for their Awake lookups, and fields set here are in
/// place before Awake runs.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// One id feeds the two quality buttons, the external player button and the movie screen's
    /// watch address, so changing it here changes all four.
    /// </summary>
    public const string VideoId = "aqz-KE-bpKQ";

    /// <summary>
    /// Host.Frame calls this with the pending scene name after it has emptied the object list. An
    /// unknown name prints a line and leaves the scene empty.
    /// </summary>
    public static void Build(string name)
    {
        switch (name)
        {
            case "Splash": BuildSplash(); break;
            case "Main": BuildMain(); break;
            case "Trivia": BuildTrivia(); break;
            case "Puzzle": BuildPuzzle(); break;
            case "CopyObject": BuildCopyObject(); break;
            default: Console.WriteLine("no scene " + name); break;
        }
    }

    /// <summary>
    /// Parents with worldPositionStays false, then adds each component type in order. A null parent
    /// makes a root, and Host wakes scripts root by root in creation order.
    /// </summary>
    static GameObject Add(string name, GameObject parent, params Type[] components)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent.transform, false);
        foreach (var type in components) g.AddComponent(type);
        return g;
    }

    /// <summary>
    /// Player.Tap reaches this action by invoking the Button's onClick directly.
    /// </summary>
    static GameObject Wire(string name, GameObject parent, UnityAction onClick)
    {
        var button = Add(name, parent, typeof(Button));
        button.GetComponent<Button>().onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// Sets the size around the current centre: 1024 by 600 at the origin gives offsets (-512,
    /// -300) and (512, 300), so rect.width reads 1024. The object's transform must be a
    /// RectTransform.
    /// </summary>
    static RectTransform Size(GameObject g, float width, float height)
    {
        var rect = g.GetComponent<RectTransform>();
        rect.sizeDelta = new Vector2(width, height);
        return rect;
    }

    static void BuildSplash()
    {
        Add("Swan", null, typeof(Image));
        Add("Princess", null, typeof(Image));
        Add("SplashScreenUI", null, typeof(SplashScreenUI));
    }

    static void BuildMain()
    {
        // Created before the modals, but its Awake runs only after the build, when the three
        // modals below exist and are still active.
        Add("UIHandler", null, typeof(UIHandler));
        Add("ModalLoading", null);
        // UIHandler.Instance is read at click time, after UIHandler's Awake has set it.
        Wire("btnClose", Add("ModalNoInternet", null), () => UIHandler.Instance.ShowModalNoInternet(false));
        // UIHandler wires btnYes and btnNo by the path ModalRedirect/Window/..., so these names
        // and this nesting must stay.
        var redirectWindow = Add("Window", Add("ModalRedirect", null));
        Add("btnYes", redirectWindow, typeof(Button));
        Add("btnNo", redirectWindow, typeof(Button));

        // Store list: Panel_1 is the template that LoadCategory clones, a left and a right slot.
        var shop = Add("ShopUI", null, typeof(LoadCategory));
        Add("Loading", shop).tag = "STORE_LOADING";
        var scrollRec = Add("ScrollRec", shop, typeof(ScrollRect));
        Size(scrollRec, 1024, 600);
        var container = Add("Container", scrollRec);
        // Player.Drag moves this content's anchoredPosition, and only while the ScrollRect is
        // enabled.
        scrollRec.GetComponent<ScrollRect>().content = container.GetComponent<RectTransform>();
        var template = Add("Panel_1", container);
        // The two slots differ only in tag; each gets a Name and a tagged Icon, both with a
        // Button.
        foreach (var side in new[] { "STORE_ITEM_LEFT", "STORE_ITEM_RIGHT" })
        {
            var slot = Add("Store", template);
            slot.tag = side;
            Add("Name", slot, typeof(Text), typeof(Button));
            Add("Icon", slot, typeof(Image), typeof(Button)).tag = "STORE_ITEM_ICON";
        }
        Add("Panel_2", container);
        Add("RightArrow", scrollRec, typeof(Button));
        Add("LeftArrow", scrollRec, typeof(Button));

        // Videos.
        var videos = Add("Videos", null, typeof(GetVideo), typeof(OpenYoutube));
        var openYoutube = videos.GetComponent<OpenYoutube>();
        openYoutube.videoQuality = 480;
        Wire("Btn480", videos, () => videos.GetComponent<GetVideo>().SetURL_480p(VideoId));
        Wire("Btn720", videos, () => videos.GetComponent<GetVideo>().SetURL_720p(VideoId));
        Wire("BtnYoutube", videos, () => openYoutube.ClickEvent(VideoId));
        Add("MovieScreen", null, typeof(MediaPlayerCtrl), typeof(YoutubeEasyMovieTexture))
            .GetComponent<YoutubeEasyMovieTexture>().youtubeVideoIdOrUrl = "https://www.youtube.com/watch?v=" + VideoId;

        // Buy links: the adult check first, then the market.
        var confirmModal = Add("ConfirmModal", null, typeof(ModalManager));
        var scrollPanel = Add("ScrollPanel", Add("Panel", confirmModal), typeof(ScrollRect), typeof(SlideUpScript));
        Size(scrollPanel, 900, 800);
        var adultCheck = Add("AdultCheck", scrollPanel);
        scrollPanel.GetComponent<ScrollRect>().content = adultCheck.GetComponent<RectTransform>();
        var market = Add("Market", scrollPanel);
        Add("iTunes", market, typeof(Image), typeof(Button));
        Add("Amazon", market, typeof(Image), typeof(Button));
        // Hidden so that only AdultCheck shows at first. The screens array puts AdultCheck at
        // index 0, where ModalManager starts, and Market at 1.
        market.SetActive(false);
        confirmModal.GetComponent<ModalManager>().screens = new[] { adultCheck, market };
        // Deactivated during the build, so ModalManager and SlideUpScript are not woken with the
        // scene; they get Awake first when BtnBuy activates the modal.
        confirmModal.SetActive(false);
        var videoUI = Add("VideoUI", null, typeof(VideoUI)).GetComponent<VideoUI>();
        videoUI._modal = confirmModal.GetComponent<ModalManager>();
        // One tap passes both store addresses to SetURL, first one then the other, before showing
        // the modal.
        Wire("BtnBuy", videoUI.gameObject, () =>
        {
            videoUI.SetURL("itunes.apple.com/app/id000000001");
            videoUI.SetURL("https://www.amazon.com/dp/B000000001");
            confirmModal.SetActive(true);
        });
        Wire("BtnWeb", videoUI.gameObject, () => videoUI.ShowWeb("https://www.example.com/"));
        // One tap runs these three VideoUI calls, always in this order.
        Wire("BtnYes", adultCheck, () =>
        {
            videoUI.OnClickYes();
            videoUI.CheckURL();
            videoUI.OnOpenURL();
        });

        // Settings.
        Add("AudioHandler", null, typeof(AudioHandler));
        var settings = Add("SettingsUI", null, typeof(Button), typeof(Settings));
        var content = Add("Panel_Content", settings, typeof(Animator));
        Add("BtnMusicOff", content, typeof(Button));
        Add("BtnMusicOn", content, typeof(Button));
        Add("Img_Settings", settings, typeof(Animator));

        // Scrollable list.
        var item = Add("ListItem", null);
        Size(item, 150, 50);
        var list = Add("ScrollableList", null, typeof(ScrollableList));
        Size(list, 600, 400);
        var scrollableList = list.GetComponent<ScrollableList>();
        // These four fields are set during the build, before ScrollableList's Awake and Start. The
        // prefab is the ListItem root above, which also stays in the scene.
        scrollableList.itemPrefab = item;
        scrollableList.itemCount = 4;
        scrollableList.columnCount = 2;
        scrollableList.cellDistance = 10;
    }

    /// <summary>
    /// Puts a Logo child under the screen with two half-scale stars, named by star and by star
    /// followed by 2.
    /// </summary>
    static void Logo(GameObject screen, string star)
    {
        var logo = Add("Logo", screen);
        Add(star, logo).transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        Add(star + "2", logo).transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
    }

    static void BuildTrivia()
    {
        var trivia = Add("TriviaUI", null, typeof(TriviaUI), typeof(TriviaAnimationLogo));
        Logo(trivia, "TriviaLogoStar");
        var triviaUI = trivia.GetComponent<TriviaUI>();
        // Its Awake finds MainGameUI and GameOverUI by name; both exist and are active by then,
        // because scripts wake only after the build.
        Add("TriviaUIHandler", null, typeof(TriviaUIHandler));
        var mainGame = Add("MainGameUI", null, typeof(Canvas));
        Add("Crown", mainGame);
        Wire("BtnGameOver", mainGame, () => triviaUI.ShowScreen("GameOver"));
        var gameOver = Add("GameOverUI", null, typeof(Canvas));
        Wire("BtnPlay", gameOver, () => triviaUI.ShowScreen("Play"));
        Wire("BtnReset", gameOver, () => triviaUI.ResetScore());
    }

    static void BuildPuzzle()
    {
        var puzzle = Add("PuzzleGameUI", null, typeof(PuzzleController), typeof(PuzzleAnimationLogo));
        Logo(puzzle, "PuzzleLogoStar");
        var mainGame = Add("MainGameUI", null, typeof(Canvas));
        Add("btnClose", Add("Panel", mainGame), typeof(Button));
        var window = Add("Window", Add("ModalUI", null, typeof(Canvas)));
        Add("btnNo", window, typeof(Button));
        Add("btnYes", window, typeof(Button));
        Add("ModalLoading", null, typeof(Canvas));
        Add("Confetti - Star PS", null);
    }

    static void BuildCopyObject()
    {
        var container = Add("Container", null);
        // Two items under Container, only the first with an Icon child.
        Add("Icon", Add("Item_1", container), typeof(Image));
        Add("Item_2", container);
        Add("CopyObject", null, typeof(TestCopyObject));
    }
}
