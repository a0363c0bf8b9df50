/*
 * Every test reloads the scene in its constructor, because the scene and Program's fields are
 * static and shared between tests. xUnit builds a new instance for each test and runs the tests of
 * one class one at a time, so each test drives its own fresh scene through Program.Run.
 */
using UnityEngine;
using Xunit;

// One class, so the tests take turns with the scene
public class GameTests
{
    GameController game => Program.game;
    GameObject player => Program.player;

    public GameTests() => Program.LoadScene();

    [Fact]
    public void PlayerGlidesToTouchThenMouseAtZeroZ()
    {
        // At the stub's 0.01 world units per pixel, 200 by 100 pixels is 2 by 1; 300 frames are
        // five simulated seconds at 1/60 each.
        Program.Run("touch 200 100", "frames 300");
        Assert.Equal("(2.00, 1.00, 0.00)", player.transform.position.ToString());
        // Release clears the static mouse state so the next test's frames see no input.
        Program.Run("mouse -300 0", "frames 300", "release");
        Assert.Equal("(-3.00, 0.00, 0.00)", player.transform.position.ToString());
    }

    [Fact]
    public void EnemiesChaseThePlayerThenThoseThatMeetScoreAndVanish()
    {
        Program.Run("enemy 3 3", "enemy -3 3", "frames 900", "enemy 0 0", "frames 1");
        Assert.Equal("2", Program.scoreText.text);
        Assert.Single(GameObject.FindGameObjectsWithTag("Enemy"));
    }

    [Fact]
    public void StartShowsTheVersionAndColoursTheGame()
    {
        Color.RGBToHSV(game.GetGameColor(), out float h, out float s, out float v);
        Assert.Equal(Color.HSVToRGB(h, s / 2, v), Camera.main.backgroundColor);
        Assert.All(new[] { GameObject.FindGameObjectWithTag("GUI_Color").GetComponent<UnityEngine.UI.Image>().color, Program.scoreText.faceColor,
            player.GetComponent<SpriteRenderer>().color, player.GetComponent<ParticleSystem>().main.startColor },
            c => Assert.Equal(game.GetGameColor() * 0.3f, c));
        Assert.Equal("Sam Rivera - V" + Application.version, Program.infoText.text);
    }

    [Fact]
    public void ClearScoreKeepsTheBestScoreAndStartsAgain()
    {
        // One above whatever the highscore file already holds, so this score beats it.
        int best = PlayerPrefs.GetInt("highscore") + 1;
        game.AddScore(best);
        Program.Run("clear");
        game.AddScore(1);
        Program.Run("clear");
        Assert.Equal("Highscore:" + best, Program.highscoreText.text);
    }

    [Fact]
    public void MenuButtonsFlipTheirState()
    {
        Program.Run("play", "about", "mute");
        Assert.True(game.anim.GetBool("StartGame") && game.anim.GetBool("OpenAbout") && game.isMuted);
        Program.Run("play", "about");
        Assert.False(game.anim.GetBool("StartGame") || game.anim.GetBool("OpenAbout"));
    }
}
