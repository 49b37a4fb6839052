/*
 * Loads the Splash, Trivia, Puzzle and CopyObject scenes and checks their timed steps by advancing
 * the clock with Player.Wait, then reading image alphas, scales, PlayerPrefs, shown objects and
 * printed lines.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneTests : PlayerTest
{
    [Fact]
    public void The_splash_fades_swan_then_princess_and_loads_Main()
    {
        // Set to 5 before the splash so the reset to 0 can be seen.
        PlayerPrefs.SetInt("toShowMovie", 5);
        Player.Run("load Splash");
        var swan = GameObject.Find("Swan").GetComponent<Image>();
        var princess = GameObject.Find("Princess").GetComponent<Image>();

        // The stub's CrossFadeAlpha sets alpha at once, so each check sees the target of the
        // latest fade: swan shown at 2 s, swapped for princess by 9 s, princess faded by 15 s.
        Player.Wait(2);
        Assert.Equal((1f, 0f), (swan.alpha, princess.alpha));
        Player.Wait(7);
        Assert.Equal((0f, 1f), (swan.alpha, princess.alpha));
        // Main isn't loaded before 9 s.
        Assert.Equal(0, Lines("LoadScene: Main"));
        Player.Wait(6);

        Assert.Equal(0f, princess.alpha);
        Assert.Equal(0, PlayerPrefs.GetInt("toShowMovie"));
        // The analytics events wrap the load: Timer=0 before it and Timer=15 right after.
        Assert.Contains("Analytics: LoadingGameIn Timer=0\nLoadScene: Main\nAnalytics: LoadingGameOut Timer=15\n", Printed);
    }

    [Fact]
    public void The_trivia_screen_shows_one_canvas_the_crown_and_resets_the_score()
    {
        Player.Run("load Trivia");
        var triviaUI = GameObject.Find("TriviaUI").GetComponent<TriviaUI>();

        // BtnGameOver swaps the main game canvas for the game-over one; BtnPlay swaps them back.
        Player.Run("tap MainGameUI/BtnGameOver");
        Assert.Equal((false, true), (Shown("MainGameUI"), Shown("GameOverUI")));
        PlayerPrefs.SetInt("earned_score", 9);
        Player.Run("tap GameOverUI/BtnReset");
        Assert.Equal(0, PlayerPrefs.GetInt("earned_score"));
        Player.Run("tap GameOverUI/BtnPlay");
        Assert.Equal((true, false), (Shown("MainGameUI"), Shown("GameOverUI")));
        // After ShowScreen with GameOver and then Scores, the main game canvas is the one shown.
        triviaUI.ShowScreen("GameOver");
        triviaUI.ShowScreen("Scores");
        Assert.Equal((true, false), (Shown("MainGameUI"), Shown("GameOverUI")));

        triviaUI.ShowCrown(false);
        Assert.False(Shown("Crown"));
        triviaUI.ShowCrown(true);
        Assert.True(Shown("Crown"));
    }

    [Theory]
    [InlineData("Trivia", "TriviaUI/Logo/TriviaLogoStar")]
    [InlineData("Puzzle", "PuzzleGameUI/Logo/PuzzleLogoStar")]
    public void The_logo_stars_scale_every_15_s_the_second_20_s_later(string scene, string star)
    {
        Player.Run("load " + scene);
        var first = GameObject.Find(star).transform;
        var second = GameObject.Find(star + "2").transform;

        // The first star starts at 1 and shrinks back to 0.5 over 10 s, 0.05 a second, so 0.75 at
        // 5 s and 0.5 at 10 s; at 15 s it is set to 1 again, while the second star stays at 0.5
        // until 20 s.
        Assert.Equal((1f, 0.5f), (first.localScale.x, second.localScale.x));
        Player.Wait(5);
        Assert.Equal(0.75f, first.localScale.x);
        Player.Wait(5);
        Assert.Equal(0.5f, first.localScale.x);
        Player.Wait(5);
        Assert.Equal((1f, 0.5f), (first.localScale.x, second.localScale.x));
        Player.Wait(5);
        Assert.Equal(1f, second.localScale.x);
    }

    [Fact]
    public void The_puzzle_close_modal_asks_then_goes_back_to_Main()
    {
        Player.Run("load Puzzle");
        Assert.Equal((false, false, false), (Shown("ModalUI"), Shown("ModalLoading"), Shown("Confetti - Star PS")));

        Player.Run("tap Panel/btnClose");
        Assert.True(Shown("ModalUI"));
        // Opening the close modal plays one tap sound.
        Assert.Equal(1, Lines("PlayOneShot: tap_button"));
        Player.Run("tap ModalUI/Window/btnNo");
        Assert.False(Shown("ModalUI"));

        PlayerPrefs.SetInt("toShowScreen", 0);
        Player.Run("tap Panel/btnClose");
        Player.Run("tap ModalUI/Window/btnYes");
        Assert.True(Shown("ModalLoading"));
        // At 1.4 s after Yes nothing has happened yet; by 1.5 s toShowScreen is 2 and Main is
        // loaded.
        Player.Wait(1.4f);
        Assert.Equal((0, 0), (PlayerPrefs.GetInt("toShowScreen"), Lines("LoadScene: Main")));
        Player.Wait(0.1f);
        Assert.Equal((2, 1), (PlayerPrefs.GetInt("toShowScreen"), Lines("LoadScene: Main")));
    }

    [Fact]
    public void The_copied_item_comes_first_with_its_icon()
    {
        Player.Run("load CopyObject");

        var order = GameObject.Find("Container").GetComponentsInChildren<RectTransform>().Select(t => t.name);
        // The expected order lists each item before its Icon: the copied Item_3 comes first, and
        // Item_2 has no Icon.
        Assert.Equal(new[] { "Container", "Item_3", "Icon", "Item_1", "Icon", "Item_2" }, order);
        Assert.Equal("shop_images_2", GameObject.Find("Item_3/Icon").GetComponent<Image>().sprite.name);
        // Item_3's icon has the shop_images_2 sprite while Item_1's has none.
        Assert.Null(GameObject.Find("Item_1/Icon").GetComponent<Image>().sprite);
    }
}
