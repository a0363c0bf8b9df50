/*
 * Keeps the score, a highscore stored in PlayerPrefs, the menu animator flags and a random
 * palette. Start shows the stored highscore, caches Player, then calls CreatePalette before
 * UpdateColors, because UpdateColors reads gameColor and the cached player. Enemies call AddScore.
 * ClearScore saves the highscore before it resets the score.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    [Header("GUI_Menu")]
    [SerializeField] TMP_Text highscoreText;
    [SerializeField] TMP_Text infoText;

    [Header("GUI_Menu")]
    [SerializeField] TMP_Text scoreText;

    [Header("Game Color")]
    [SerializeField] float gameColorDarkener = 0.3f;

    [Header("Settings")]
    public bool isMuted;

    Color gameColor;
    int score;
    GameObject player;
    public Animator anim;

    // Start is called before the first frame update
    void Start()
    {
        //Load Highscore and Version
        UpdateHighscore();
        if (infoText != null)
        {
            infoText.text = "Sam Rivera - V" + Application.version;
        }
        player = GameObject.FindGameObjectWithTag("Player");

        //Create Pallete
        CreatePalette();
        UpdateColors();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    //Handle Score
    public void AddScore(int _value)
    {
        score += _value;
        UpdateScore();
    }

    public void ClearScore()
    {
        // Saving must come before zeroing, or the finished run's score is lost.
        SaveHighscore();
        score = 0;
    }

    void UpdateScore()
    {
        scoreText.text = score.ToString();
    }

    public void SaveHighscore()
    {
        //Save Highscore
        if (PlayerPrefs.GetInt("highscore") < score)
        {
            PlayerPrefs.SetInt("highscore", score);
        }
        UpdateHighscore();
    }

    public void UpdateHighscore()
    {
        // With no saved key, the text is blanked instead of showing a zero.
        if (highscoreText != null && PlayerPrefs.HasKey("highscore"))
        {
            highscoreText.text = "Highscore:" + PlayerPrefs.GetInt("highscore").ToString();
        }
        else if (highscoreText != null)
        {
            highscoreText.text = string.Empty;
        }
        
    }

    //Handle Sound
    public void ToggleMute()
    {
        isMuted = !isMuted;
    }

    //Handle Menu
    public void CreatePalette()
    {
        float hue = Random.Range(0.7f,1.1f);
        float sat = Random.Range(0.6f,1.1f);
        float val = Random.Range(0.5f,1.1f);

        // The int overload excludes 3, so the result is 0, 1 or 2, and default handles 0. For
        // example, hue 0.8 plus 0.3 gives 1.1, which the clamp cuts to 1.
        switch (Random.Range(0,3))
        {
            default:
                hue += Random.Range(0.1f, 0.5f);
                break;

            case 1:
                sat += Random.Range(0.1f, 0.5f);
                break;

            case 2:
                val += Random.Range(0.1f, 0.5f);
                break;
        }

        //Clamp all the colors
        hue = Mathf.Clamp(hue, 0f, 1f);
        sat = Mathf.Clamp(sat, 0f, 1f);
        val = Mathf.Clamp(val, 0f, 1f);

        // The Color constructor reads the three values as red, green and blue.
        gameColor = new Color(hue, sat, val, 100f);
    }

    public void UpdateColors()
    {
        //Change all the colors of the HUD
        GameObject[] colorChanges = GameObject.FindGameObjectsWithTag("GUI_Color");

        for (int i = 0; i < colorChanges.Length; i++)
        {
            if (colorChanges[i].GetComponent<Image>())
            {
                // Darkening scales every channel. For example, a channel of 1.0 with darkener 0.3
                // becomes 0.3.
                colorChanges[i].GetComponent<Image>().color = gameColor * gameColorDarkener;
            }

            if (colorChanges[i].GetComponent<TMP_Text>())
            {
                colorChanges[i].GetComponent<TMP_Text>().faceColor = gameColor * gameColorDarkener;
            }
        }

        //Change background Color
        float _H;
        float _S;
        float _V;

        Color.RGBToHSV(gameColor, out _H, out _S, out _V);

        // Hue and value are kept and saturation is halved, for example 0.8 to 0.4, so the
        // background is a paler form of gameColor.
        _S *= 0.5f;

        //Set Backgrounds
        Camera.main.backgroundColor = Color.HSVToRGB(_H, _S, _V);

        //Set Player color
        player.GetComponent<Player>().SetColor(gameColor * gameColorDarkener);
    }

    public Color GetGameColor()
    {
        return gameColor;
    }

    public void PlayGame()
    {
        // Each call flips the animator bool, so a second call undoes the first.
        bool _play = anim.GetBool("StartGame");
        anim.SetBool("StartGame", !_play);
    }

    public void ToggleAbout()
    {
        bool _about = anim.GetBool("OpenAbout");
        anim.SetBool("OpenAbout", !_about);
    }
}
