/*
 * Runs one level of play. Awake reads the static LevelController.levelSelected to place the player
 * and companion and switch on the matching level object, then finds the UI by name and hides the
 * panels. Each frame, Update counts objects tagged Enemy and shows the count. Once health is empty
 * or no enemies are left, it starts a delayed coroutine that opens the fail or clear panel.
 * Clearing also freezes time, may raise the review prompt and advances the saved CurrentLevel. The
 * public methods are button handlers for pause, resume, the review choices and scene changes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    /// <summary>
    /// Static, so it keeps its value across scene loads; Awake sets it back to false.
    /// </summary>
    public static bool FailerFlag = false;
    private  Image playerHealth;
    public  PlayerTransform[] playerInstance;
    public  CompanionTransform[] companionInstance;
    private int enemiesLength;
    private int rescuerLength;
    public Transform Player;
    public  Transform Companion;
    private Text     txtEnemiesLeft;
    private Text     txtEnemiesTotal;
    private GameObject pausePanel;
    private GameObject clearPanel;
    private GameObject failPanel;
    private GameObject pauseBtn;
    private GameObject helpPanel;
    private GameObject reviewPanel;
    public GameObject[]  Levels;
    public GameObject[] enemies;
    private Material skybox;
    /// <summary>
    /// Guards the one-time block in the fail and clear coroutines: only a pass that finds it at 0
    /// runs that block, then raises it.
    /// </summary>
    private int adCounter;
    
    
    [System.Serializable]
    public class PlayerTransform
    {
        public Vector3 playerPosition;
        public Quaternion playerRotation;
    }

    [System.Serializable]
    public class CompanionTransform
    {
        public Vector3 CompanionPosition;
    }    
    
    private void Awake()
    {
        // Every array indexed by levelSelected needs an entry at that index, or Awake throws here.
        Companion.position = companionInstance[LevelController.levelSelected].CompanionPosition;
        if (PlayerPrefs.GetInt("Companion") == 1)
        {
            Companion.gameObject.SetActive(true);
            Companion.transform.position = companionInstance[LevelController.levelSelected].CompanionPosition;
        }
        else
        {
            Companion.gameObject.SetActive(false);

        }

        Levels[LevelController.levelSelected].gameObject.SetActive(true);

        AudioListener.volume = PlayerPrefs.GetFloat("SoundVol");
        // GameObject.Find only returns active objects, so each panel is looked up before it is
        // hidden below; a lookup after SetActive(false) would return null.
        pausePanel = GameObject.Find("PausePanel");
        clearPanel = GameObject.Find("ClearPanel");
        failPanel = GameObject.Find("FailPanel");
        pauseBtn = GameObject.Find("PauseBtn");
        reviewPanel = GameObject.Find("Review");

        reviewPanel.gameObject.SetActive(false);
        pausePanel.gameObject.SetActive(false);
        clearPanel.gameObject.SetActive(false);
        failPanel.gameObject.SetActive(false);

        txtEnemiesLeft = GameObject.Find("Left").GetComponent<Text>();
        txtEnemiesTotal = GameObject.Find("Total").GetComponent<Text>();
        // Reset here because static fields and timeScale survive a Replay from a paused or cleared
        // state, where timeScale was 0.
        FailerFlag = false;
        Time.timeScale = 1f;

        adCounter = 0;
        playerHealth = GameObject.Find("Health").GetComponent<Image>();

        // HelpPanel is left active here; Start decides whether it stays shown.
        helpPanel = GameObject.Find("HelpPanel");

        print(companionInstance[LevelController.levelSelected].CompanionPosition);
        Player.transform.position = playerInstance[LevelController.levelSelected].playerPosition;
        Player.transform.rotation = playerInstance[LevelController.levelSelected].playerRotation;
    }
    
    
    void Start()
    {
        ADManager.showInterstitial = false;
        ADManager.HideNativeBanner("Small") ;
        ADManager.ShowBanner(2) ;
        ADManager.HideNativeBanner("Large");
        ADManager.HideNativeBanner("Medium");

        
        skybox = RenderSettings.skybox;
        // Counted in Start, after Awake has activated the chosen level, so the enemies inside that
        // level object are included.
        txtEnemiesTotal.text = GameObject.FindGameObjectsWithTag("Enemy").Length.ToString();
        AudioListener.volume = PlayerPrefs.GetFloat("SoundVol");

        // PlayerPrefs.GetInt returns 0 for a missing key, so on a first run the help panel is
        // shown; HelpWindow stores 1.
        if (PlayerPrefs.GetInt("Help") == 1)
        {
            ADManager.ShowBanner(2);
            helpPanel.gameObject.SetActive(false);
        }
        else
        {
            ADManager.HideBanner(); 
            helpPanel.gameObject.SetActive(true); 
        }
    }

 
    
    
    private void Update()
    {
        enemiesLength = GameObject.FindGameObjectsWithTag("Enemy").Length;
        txtEnemiesLeft.text = enemiesLength.ToString();

        // Update starts this coroutine again on every frame the condition holds; adCounter lets
        // only the first pass run the ad calls.
        if (playerHealth.fillAmount <= 0f)
        {
            StartCoroutine(Delay2Fail(3f));
        }

        // Reaches zero once every Enemy-tagged object is destroyed or inactive, because
        // FindGameObjectsWithTag skips inactive objects.
        if (enemiesLength <= 0)
        {
            StartCoroutine(Delay2Clear(1.5f));
        }

     
        
        // Time.time is scaled time, so the rotation stops while timeScale is 0; after 20 seconds
        // of play it is 10.
        skybox.SetFloat("_Rotation",Time.time * 0.5f ) ;
   


    }

    IEnumerator Delay2Fail(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        if (adCounter < 1)
        {
            ADManager.ShowBanner(1) ;
            ADManager.ShowNativeBanner_Small(3) ;
            ADManager.ShowNativeBanner_Large(7) ;
            ADManager.Failed();
            adCounter++;
        }

        // Shown on every finished pass, outside the guarded block.
        failPanel.gameObject.SetActive(true);
    }

    public void PostReview()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.games.angry.furious.mom.attack.girl.fighter");
        PlayerPrefs.SetInt("Review",1);
        reviewPanel.gameObject.SetActive(false);
        
    }
    
    public void NoPost()
    {
        reviewPanel.gameObject.SetActive(false);
        ADManager.Cleared();
        ADManager.ShowBanner(1) ;
        ADManager.ShowNativeBanner_Small(3) ;
        ADManager.ShowNativeBanner_Large(7) ;
    
    }
    
    IEnumerator Delay2Clear(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        // With timeScale at 0, WaitForSeconds no longer advances, so clear coroutines started on
        // later frames stay suspended.
        Time.timeScale = 0f;
        clearPanel.gameObject.SetActive(true);


        if (adCounter < 1)
        {
            
            
            // Review stays unset until PostReview stores 1, so the prompt returns on later clears
            // after NoPost; once it is set, the ad calls that NoPost makes run here instead.
            if(PlayerPrefs.GetInt("Review") != 1){
                reviewPanel.gameObject.SetActive(true);
            }else{
                ADManager.Cleared();
                ADManager.ShowBanner(1) ;
                ADManager.ShowNativeBanner_Small(3) ;
                ADManager.ShowNativeBanner_Large(7) ;
            }

            clearPanel.gameObject.SetActive(true);
            // Advances progress only when the cleared level is the furthest reached. Clearing
            // level 3 with CurrentLevel 3 stores 4, while replaying level 1 leaves it at 3.
            if (LevelController.levelSelected == PlayerPrefs.GetInt("CurrentLevel"))
            {
                PlayerPrefs.SetInt("CurrentLevel", LevelController.levelSelected + 1);
            }

            adCounter++;
        }

        


    }


    public void GamePause()
    {
        // Stopping scaled time also halts the skybox rotation and any pending delayed coroutine
        // until Resume sets it back to 1.
        Time.timeScale = 0f;
        ADManager.Paused();
        ADManager.ShowBanner(1) ;
        ADManager.ShowNativeBanner_Small(3) ;
        ADManager.ShowNativeBanner_Large(7) ;
        pausePanel.gameObject.SetActive(true);
    }
    
    public void Resume()
    {
        Time.timeScale = 1f;
        ADManager.HideNativeBanner("Small");
        ADManager.ShowBanner(2) ;
        ADManager.HideNativeBanner("Large");
        pausePanel.gameObject.SetActive(false);
    }

    public void Replay()
    {
        // Reloads the current scene, so Awake runs again and resets time, the flag and the panels.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
    
    public void Level()
    {
        ADManager.ShowBanner(1) ;
        ADManager.ShowNativeBanner_Small(3) ;
        ADManager.HideNativeBanner("Large");
        SceneManager.LoadScene(2); //Level page
    }

    public void Next()
    {
        SceneManager.LoadScene(2); //Level page
    }
    
    
    public void Home()
    {
        SceneManager.LoadScene(0); //Start Page
    }
    
    
}
