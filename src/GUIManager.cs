/*
 * Drives menus and the in-game HUD. A ring of panels is stepped forward or back with only the
 * current one active, and the score label mirrors GameManager.Score each frame. End-of-game labels
 * fold the score into a stored best. The static isGameRestarted flag outlives the scene reload
 * that RestartGameButton and ShowHomeButton trigger, so Start either shows panel 0 or skips to the
 * next panel and calls Game.StartGame. Other buttons open a leaderboard, a rating link or a share
 * dialog URL, or toggle global audio pause.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class GUIManager : MonoBehaviour
{
    public GameManager Game;
   
    public Sprite SoundButtonOnSprite;
    public Sprite SoundButtonOffSprite;

    public GameObject[] panels;
    int currentPanel;
    public Image rightArrow;
    public Image leftArrow;

    public Text LblScoreIngame;
    public Text LblScoreEndGame;
    public Text LblBestScoreEndGame;
    /// <summary>
    /// Static, so it survives Application.LoadLevel while instance fields are rebuilt with the
    /// reloaded scene.
    /// </summary>
    public static bool isGameRestarted;

    void Start(){
        Application.targetFrameRate = 60;
        if(!isGameRestarted){
            currentPanel = 0;
            showCurrentPanel();
        }else{
            // Cleared at once, so a later reload not made through RestartGameButton shows the
            // first panel again.
            isGameRestarted = false;
            // currentPanel is 0 on a fresh load, so this hides panel 0 and shows panel 1.
            ShowNextPanel();
            Game.StartGame();
        }
    }

    public void UpdateEndLabels()
    {    
        int score = Game.Score;
        // GetInt returns 0 when no best is stored, so any positive first score becomes the best,
        // while a score of 0 stores nothing.
        if(PlayerPrefs.GetInt("BestScore") < score){
            PlayerPrefs.SetInt("BestScore",score);
        }
        LblBestScoreEndGame.text = PlayerPrefs.GetInt("BestScore")+"";
        LblScoreEndGame.text = score + "";
    }

    void Update()
    {    
        if(Input.GetKeyDown(KeyCode.Escape)) { 
            Application.Quit();
        }
        LblScoreIngame.text = Game.Score.ToString();
    }

    public void ShowNextPanel()
    {
        panels[currentPanel].SetActive(false);
        currentPanel++;
        // Wraps past the end: with 3 panels, index 2 steps to 0.
        if(currentPanel > panels.Length - 1){
            currentPanel = 0;
        }
        showCurrentPanel();
    }

    void showCurrentPanel(){
            panels[currentPanel].SetActive(true);
    }

    public void ShowPreviousPanel()
    {
        panels[currentPanel].SetActive(false);
        currentPanel--;
        // Wraps below zero: with 3 panels, index 0 steps back to 2.
        if(currentPanel < 0){
            currentPanel = panels.Length-1;
        }
        showCurrentPanel();
    }

    public void ShowLeaderboardUI()
    {
        print("asdfasdfasdfa");
        string leaderboard = GameObject.Find("GameSettings").GetComponent<GoogleMobileAdsDemoScript>().AndroidLeaderboard;
        PlayGameServices.showLeaderboard(leaderboard, GPGLeaderboardTimeScope.AllTime);       
    }

    public void ShowRateButton()
    {
        Application.OpenURL(GameObject.Find("GameSettings").GetComponent<GoogleMobileAdsDemoScript>().rateButtonLink);   
    }

    public void RestartGameButton()
    {
        isGameRestarted = true;
        Application.LoadLevel(Application.loadedLevel);
    }

    public void ShowHomeButton()
    {
        isGameRestarted = false;
        Application.LoadLevel(Application.loadedLevel);
    }

	private void LogCallback(FBResult response)
	{
		Debug.Log(response.Text);
	}

	public void FacebookShareButton()
	{
		string appIdFB = "YOUR_FACEBOOK_APP_ID";
		string LinkFB = "https://play.google.com/store/apps/details?id=com.example.minionrocket";
		string ImageFB = String.Empty;
		string NameFB = "Minion Rocket";
		string CaptionFB = "I scored "+PlayerPrefs.GetInt("BestScore") + " in Minion Rocket!";
		string DescriptionFB = "I scored "+PlayerPrefs.GetInt("BestScore") + " in Minion Rocket!";

		// Name, caption and description pass through ReplaceSpace, turning each space into %20;
		// the link and picture values are inserted as they are.
		Application.OpenURL("https://www.facebook.com/dialog/feed?app_id="+appIdFB+"&link="+LinkFB+"&picture="+ImageFB+"&name="+ReplaceSpace(NameFB)+"&caption="+ReplaceSpace(CaptionFB)+"&description="+ReplaceSpace(DescriptionFB)+"&redirect_uri=https://facebook.com/");
	}

	string ReplaceSpace(string val){
		return val.Replace(" ", "%20");
	}

    /// <summary>
    /// AudioListener.pause is global, so this mutes or resumes all audio at once; the sprite is
    /// chosen from the state before the flip, so paused audio gets the on sprite as it resumes.
    /// </summary>
    public void ToggleSoundButton(Image soundButtonImage)
    {
        //change Sprite
        if (AudioListener.pause){
            soundButtonImage.sprite = SoundButtonOnSprite;
            AudioListener.pause = false;
        }else{
            soundButtonImage.sprite = SoundButtonOffSprite;
            AudioListener.pause = true;
        }
        
    }    
}
