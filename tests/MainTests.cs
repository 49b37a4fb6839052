/*
 * Drives the Main scene through the Player's Run, Wait and Drag calls and checks what it shows and
 * prints, online while a WebStandIn runs and offline otherwise. Each check reads one of three
 * things the base class gives: whether a path is found, how many printed lines start with a text,
 * and the whole printed output. The store panels, video buttons, buy links, drag gesture, settings
 * and scrollable list each have their own test.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainTests : PlayerTest
{
    /// <summary>
    /// The line printed when the 480p stream starts; later checks split off its URL at the space,
    /// or swap in 720p to get the other quality's line.
    /// </summary>
    const string Movie480 = "PlayFullScreenMovie: https://www.youtube.com/videoplayback?v=aqz-KE-bpKQ&quality=480p";

    /// <summary>
    /// Reads every Text below the panel in the order GetComponentsInChildren gives, so the
    /// comparisons also check the order of the store names.
    /// </summary>
    static string[] Texts(string panel)
    {
        return GameObject.Find(panel).GetComponentsInChildren<Text>().Select(t => t.text).ToArray();
    }

    /// <summary>
    /// Each tap is a separate command, so the page position can be checked after any number of
    /// taps.
    /// </summary>
    static void PageTo(string arrow, int taps)
    {
        for (int i = 0; i < taps; i++) Player.Run("tap ShopUI/ScrollRec/" + arrow);
    }

    [Fact]
    public void Online_the_stores_fill_two_panels_that_redirect_and_page()
    {
        using (new WebStandIn())
        {
            Player.Run("load Main");
            Player.Wait(0.1f);
        }

        Assert.False(Shown("ShopUI/Loading"));
        // Three stores fill two to a panel: the first two in Panel_3, the third alone in Panel_4.
        Assert.Equal(new[] { "TOY SHOP", "BOOK CORNER" }, Texts("Container/Panel_3"));
        Assert.Equal(new[] { "GAME HALL" }, Texts("Container/Panel_4"));
        Assert.False(Shown("Panel_4/Store"));
        var icon = GameObject.Find("Panel_3/Toy Shop/Icon");
        // The tuple checks both at once: the icon's sprite is 96 pixels wide and the icon carries
        // no Animator.
        Assert.Equal((96, false), (icon.GetComponent<Image>().sprite.texture.width, icon.GetComponent<Animator>() != null));

        // Book Corner goes through the modal and Yes, while Game Hall's name opens the same modal
        // and No closes it, so exactly one URL is opened, the books one.
        Player.Run("tap Panel_3/Book Corner/Icon");
        Player.Run("tap ModalRedirect/Window/btnYes");
        Player.Run("tap Panel_4/Game Hall/Name");
        Assert.True(Shown("ModalRedirect"));
        Player.Run("tap ModalRedirect/Window/btnNo");
        Assert.False(Shown("ModalRedirect"));
        Assert.Equal((1, 1), (Lines("OpenURL"), Lines("OpenURL: https://shop.example/books")));

        // Pages are 1024 wide and there are four, from 0 to -3072: of five right taps the last two
        // change nothing, one left tap gives -2048, and of three more left taps the third is
        // stopped at 0.
        var content = GameObject.Find("ShopUI/ScrollRec/Container").GetComponent<RectTransform>();
        PageTo("RightArrow", 5);
        Assert.Equal(-3 * 1024f, content.anchoredPosition.x);
        PageTo("LeftArrow", 1);
        Assert.Equal(-2 * 1024f, content.anchoredPosition.x);
        PageTo("LeftArrow", 3);
        Assert.Equal(0f, content.anchoredPosition.x);
    }

    /// <summary>
    /// A null body means no server at all; a body serves only api/stores with that text, so the
    /// store request gets an error object.
    /// </summary>
    [Theory]
    [InlineData(null)]
    [InlineData("{\"error\": \"down\"}")]
    public void Offline_or_on_an_error_body_the_store_list_adds_no_panel_and_still_pages(string body)
    {
        // using accepts null and then disposes nothing, which gives the offline case.
        using (body == null ? null : new WebStandIn("api/stores", body))
        {
            Player.Run("load Main");
            Player.Wait(0.1f);
        }

        Assert.False(Shown("ShopUI/Loading"));
        Assert.False(Shown("Container/Panel_3"));
        // With no store panel, three right taps stop at -1024, so only two pages are left.
        PageTo("RightArrow", 3);
        Assert.Equal(-1024f, GameObject.Find("ShopUI/ScrollRec/Container").GetComponent<RectTransform>().anchoredPosition.x);
    }

    [Fact]
    public void Online_videos_play_after_the_loading_modal_and_an_empty_id_ends_in_no_internet()
    {
        using (new WebStandIn())
        {
            Player.Run("load Main");
            // played counts the plays expected so far; each button must add exactly one.
            int played = 0;
            foreach (var button in new[] { "Btn480", "BtnYoutube", "Btn720" })
            {
                Player.Run("tap Videos/" + button);
                Assert.True(Shown("ModalLoading"));
                // At 1.9 s the play hasn't happened; the next 0.1 s brings it and hides the
                // loading modal, so the play comes between 1.9 and 2 s after the tap.
                Player.Wait(1.9f);
                Assert.Equal(played, Lines("PlayFullScreenMovie"));
                Player.Wait(0.1f);
                Assert.False(Shown("ModalLoading"));
                Assert.Equal(++played, Lines("PlayFullScreenMovie"));
            }
            // Btn480 and BtnYoutube both give the 480p stream, Btn720 the 720p one.
            Assert.Equal(2, Lines(Movie480));
            Assert.Equal(1, Lines(Movie480.Replace("480p", "720p")));
            // The media player receives only the URL part of that line.
            Assert.Contains("MediaPlayerCtrl.Load: " + Movie480.Split(' ')[1], Printed);

            // An empty id doesn't match the stub resolver's pattern, which then returns an empty
            // address; the scene is expected to end on the no-internet modal with no fourth play.
            GameObject.Find("Videos").GetComponent<GetVideo>().SetURL_480p("");
            Player.Wait(2);
        }
        Assert.Equal((false, true), (Shown("ModalLoading"), Shown("ModalNoInternet")));
        Assert.Equal((3, 1), (Lines("PlayFullScreenMovie"), Lines("PlayOneShot: tap_button")));
    }

    [Fact]
    public void Offline_videos_show_no_internet_with_the_tap_sound()
    {
        Player.Run("load Main");
        // Loading the scene gives the movie screen no URL yet.
        Assert.Equal("", GameObject.Find("MovieScreen").GetComponent<MediaPlayerCtrl>().url);

        foreach (var button in new[] { "Btn720", "BtnYoutube" })
        {
            Player.Run("tap Videos/" + button);
            // Offline the no-internet modal shows at once, with no loading modal, and is closed
            // before the next tap.
            Assert.Equal((false, true), (Shown("ModalLoading"), Shown("ModalNoInternet")));
            Player.Run("tap ModalNoInternet/btnClose");
        }
        Player.Wait(2);
        // Two seconds later still nothing plays, and each of the two taps printed one tap sound.
        Assert.Equal((0, 2), (Lines("PlayFullScreenMovie"), Lines("PlayOneShot: tap_button")));
    }

    [Fact]
    public void Online_the_buy_links_ask_for_an_adult_then_open_the_market()
    {
        using (new WebStandIn())
        {
            Player.Run("load Main");
            Player.Run("tap VideoUI/BtnBuy");
            // BtnBuy asks for an adult first; Yes swaps the check for the market.
            Assert.Equal((true, false), (Shown("ScrollPanel/AdultCheck"), Shown("ScrollPanel/Market")));
            Player.Run("tap AdultCheck/BtnYes");
            Assert.Equal((false, true), (Shown("ScrollPanel/AdultCheck"), Shown("ScrollPanel/Market")));
            Player.Run("tap Market/Amazon");
            // Choosing a market closes the confirm modal.
            Assert.False(Shown("ConfirmModal"));

            Player.Run("tap VideoUI/BtnBuy");
            // The check is asked again on each BtnBuy, not only the first time.
            Assert.True(Shown("ScrollPanel/AdultCheck"));
            Player.Run("tap AdultCheck/BtnYes");
            Player.Run("tap Market/iTunes");
            Player.Run("tap VideoUI/BtnWeb");

            Player.Run("tap VideoUI/BtnBuy");
            // SetURL after BtnBuy replaces the iTunes link, so the second iTunes choice opens
            // id000000002.
            GameObject.Find("VideoUI").GetComponent<VideoUI>().SetURL("https://itunes.apple.com/app/id000000002");
            Player.Run("tap AdultCheck/BtnYes");
            Player.Run("tap Market/iTunes");
        }
        // Each store choice prints its analytics event right before its OpenURL line, in this
        // exact order, while BtnWeb opens its page with no analytics line.
        Assert.Contains("Analytics: Buy Amazon Home Store=Amazon\nOpenURL: https://www.amazon.com/dp/B000000001\n"
            + "Analytics: Buy iTunes Home Store=iTunes\nOpenURL: https://itunes.apple.com/app/id000000001\n"
            + "OpenURL: https://www.example.com/\n"
            + "Analytics: Buy iTunes Home Store=iTunes\nOpenURL: https://itunes.apple.com/app/id000000002\n", Printed);
        Assert.False(Shown("ModalNoInternet"));
    }

    [Fact]
    public void Offline_the_buy_links_show_no_internet_and_close_the_modal()
    {
        Player.Run("load Main");
        Player.Run("tap VideoUI/BtnBuy");
        Player.Run("tap AdultCheck/BtnYes");
        Player.Run("tap Market/iTunes");
        // Offline the iTunes choice still closes the confirm modal and sends its analytics event,
        // but shows no-internet instead of opening the URL.
        Assert.Equal((false, true), (Shown("ConfirmModal"), Shown("ModalNoInternet")));
        Player.Run("tap ModalNoInternet/btnClose");
        Player.Run("tap VideoUI/BtnWeb");

        Assert.True(Shown("ModalNoInternet"));
        Assert.Equal(1, Lines("Analytics: Buy iTunes Home Store=iTunes"));
        // Neither the iTunes choice nor BtnWeb opens any URL offline.
        Assert.DoesNotContain("OpenURL", Printed);
    }

    /// <summary>
    /// An empty link shows both icons at their own places; iTunes - No link hides iTunes and moves
    /// Amazon up to iTunes's place at (-262, 186); Amazon - No link hides Amazon and leaves iTunes
    /// where it was.
    /// </summary>
    [Theory]
    [InlineData("", true, -262, 186, true, -268, -129)]
    [InlineData("iTunes - No link", false, 0, 0, true, -262, 186)]
    [InlineData("Amazon - No link", true, -262, 186, false, -268, -129)]
    public void The_market_icons_are_placed_by_the_links(string url, bool iTunes, float iTunesX, float iTunesY, bool amazon, float amazonX, float amazonY)
    {
        Player.Run("load Main");
        Player.Run("tap VideoUI/BtnBuy");
        GameObject.Find("VideoUI").GetComponent<VideoUI>().SetURL(url);
        // Market is still hidden until BtnYes, so the icons are reached through the parent
        // transform rather than by GameObject.Find.
        var market = GameObject.Find("ConfirmModal/Panel/ScrollPanel").transform.FindChild("Market");
        var iTunesIcon = market.FindChild("iTunes");
        var amazonIcon = market.FindChild("Amazon");
        Player.Run("tap AdultCheck/BtnYes");

        Assert.Equal((iTunes, amazon), (Shown("Market/iTunes"), Shown("Market/Amazon")));
        Assert.Equal(new Vector3(amazonX, amazonY, 0), amazonIcon.localPosition);
        // A hidden iTunes icon's place isn't checked.
        if (iTunes) Assert.Equal(new Vector3(iTunesX, iTunesY, 0), iTunesIcon.localPosition);
    }

    [Fact]
    public void Only_a_quick_two_finger_flick_up_hides_the_adult_check()
    {
        const string panel = "ConfirmModal/Panel/ScrollPanel";
        Player.Run("load Main");
        Player.Run("tap VideoUI/BtnBuy");
        var scrollRect = GameObject.Find(panel).GetComponent<ScrollRect>();

        // This one-finger drag only turns the scroll rect off and leaves the content at 0.
        Player.Drag(panel, 250, 1, 0.1f);
        Assert.Equal((false, 0f), (scrollRect.enabled, scrollRect.content.anchoredPosition.y));
        // Each of these three two-finger drags differs from the closing one in the first or last
        // value or the sign; none hides the modal, and afterwards the scroll rect is on again with
        // its content at y 50.
        Player.Drag(panel, 250, 2, 0.5f);
        Player.Drag(panel, 50, 2, 0.1f);
        Player.Drag(panel, -250, 2, 0.1f);
        Assert.Equal((true, 50f), (scrollRect.enabled, scrollRect.content.anchoredPosition.y));
        Assert.True(Shown("ConfirmModal"));

        // The text command with 250 and 2 closes the whole confirm modal.
        Player.Run("drag " + panel + " 250 2");
        Assert.False(Shown("ConfirmModal"));
    }

    [Fact]
    public void Settings_toggle_the_panel_and_keep_the_sound_choice()
    {
        // An empty mute value is set before loading; the scene then shows BtnMusicOff, as for
        // sound on.
        PlayerPrefs.SetString("mute", "");
        Player.Run("load Main");
        var panel = GameObject.Find("Panel_Content").GetComponent<Animator>();
        var gear = GameObject.Find("Img_Settings").GetComponent<Animator>();

        Player.Run("tap SettingsUI");
        // One tap on SettingsUI sets isHidden on both animators, a second clears it.
        Assert.Equal((true, true), (panel.GetBool("isHidden"), gear.GetBool("isHidden")));
        Player.Run("tap SettingsUI");
        Assert.Equal((false, false), (panel.GetBool("isHidden"), gear.GetBool("isHidden")));

        Assert.Equal((true, false), (Shown("BtnMusicOff"), Shown("BtnMusicOn")));
        Player.Run("tap Panel_Content/BtnMusicOff");
        // Muting stores the text True, sets the listener's volume to 0 and swaps the buttons;
        // unmuting stores False and volume 1.
        Assert.Equal(("True", 0f, false, true), (PlayerPrefs.GetString("mute"), AudioListener.volume, Shown("BtnMusicOff"), Shown("BtnMusicOn")));
        Player.Run("tap Panel_Content/BtnMusicOn");
        Assert.Equal(("False", 1f, true, false), (PlayerPrefs.GetString("mute"), AudioListener.volume, Shown("BtnMusicOff"), Shown("BtnMusicOn")));
    }

    [Fact]
    public void The_scrollable_list_lays_out_its_copies()
    {
        Player.Run("load Main");

        // Skip(1) drops the list's own RectTransform, which GetComponentsInChildren returns first.
        var items = GameObject.Find("ScrollableList").GetComponentsInChildren<RectTransform>().Skip(1).ToArray();
        Assert.Equal(new[] { "(0,1)", "(1,1)", "(2,2)", "(3,2)" }, items.Select(i => i.name.Replace("ScrollableList item at ", "")));
        // Each item is 290 by 100; item 3, the second in the second row, sits 300 right and 100
        // down from item 0, so items step 300 across and 100 down, two to a row.
        Assert.Equal((new Vector2(-1190, -50), new Vector2(-900, 50)), (items[0].offsetMin, items[0].offsetMax));
        Assert.Equal((new Vector2(-890, -150), new Vector2(-600, -50)), (items[3].offsetMin, items[3].offsetMax));
        // Laying out the copies leaves the list itself at the origin.
        Assert.Equal(new Vector3(0, 0, 0), GameObject.Find("ScrollableList").transform.localPosition);
    }
}
