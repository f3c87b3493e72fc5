/*
 * Drives the level-select screen. Start looks up the loading overlay and the buttons named 2 to
 * 10, and LoadLevel records the chosen index in the static levelSelected before loading the next
 * scene by build index. Update rereads the saved CurrentLevel every frame and makes interactable
 * the buttons up to the one after it. Back returns to the previous scene in build order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelController : MonoBehaviour
{
    private AsyncOperation asyn;
    private                 GameObject loading;
    /// <summary>
    /// Static so it outlives this scene; GameController reads it in Awake of the loaded scene as
    /// the index into its per-level arrays.
    /// </summary>
    public static           int levelSelected ;

    private Button Level2, Level3, Level4, Level5, Level6, Level7, Level8, Level9, Level10;


    public void LoadLevel(int levelToLoad)
    {
        loading.gameObject.SetActive(true);
        ADManager.showInterstitial = true;
        ADManager.ShowNativeBanner_Large(7) ;
        ADManager.ShowNativeBanner_Medium(6) ;
        ADManager.ShowBanner(1) ;
        ADManager.ShowNativeBanner_Small(3) ;
        StartCoroutine(Load());
        // Set after the coroutine starts, but LoadSceneAsync completes on a later frame, so the
        // value is in place before the next scene's Awake runs.
        levelSelected = levelToLoad;
    }

    IEnumerator Load()
    {
        // Loads the scene one build index after this one; Back goes one before.
        asyn = SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex + 1);
        yield return asyn;
    }

    private void Awake()
    {
        AudioListener.volume = PlayerPrefs.GetFloat("SoundVol");

    }

    void Start()
    {
        ADManager.HideNativeBanner("Small");
        ADManager.HideNativeBanner("Large");
        // Found before it is hidden, since GameObject.Find skips inactive objects; LoadLevel shows
        // it again.
        loading = GameObject.Find("Loading");
        ADManager.HideNativeBanner("Medium");
        loading.gameObject.SetActive(false);
        AudioListener.volume = PlayerPrefs.GetFloat("SoundVol");
        Time.timeScale = 1f;

        // Only buttons 2 to 10 are looked up, so the first level's button keeps the state it has
        // in the scene.
        Level2 = GameObject.Find("2").GetComponent<Button>();
        Level3 = GameObject.Find("3").GetComponent<Button>();
        Level4 = GameObject.Find("4").GetComponent<Button>();
        Level5 = GameObject.Find("5").GetComponent<Button>();
        Level6 = GameObject.Find("6").GetComponent<Button>();
        Level7 = GameObject.Find("7").GetComponent<Button>();
        Level8 = GameObject.Find("8").GetComponent<Button>();
        Level9 = GameObject.Find("9").GetComponent<Button>();
        Level10 = GameObject.Find("10").GetComponent<Button>();

    }

    public void Back()
    {
        ADManager.BackPress();
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
    }

    void Update()
    {
        // Reset every frame, so a timeScale of 0 carried in from a paused or cleared level is
        // undone.
        Time.timeScale = 1f;

        // Each branch enables Level2 up to the button one past CurrentLevel, so a value of 3
        // enables 2, 3 and 4, and both 9 and 10 enable all nine. A missing key reads 0, and any
        // value outside 1 to 10 enables none. Buttons are never turned back off here.
        if (PlayerPrefs.GetInt("CurrentLevel") == 1)
        {
            Level2.interactable = true;
        }

        if (PlayerPrefs.GetInt("CurrentLevel") == 2)
        {
            Level2.interactable = true;
            Level3.interactable = true;

        }

        if (PlayerPrefs.GetInt("CurrentLevel") == 3)
        {
            Level2.interactable = true;
            Level3.interactable = true;
            Level4.interactable = true;

        }

        if (PlayerPrefs.GetInt("CurrentLevel") == 4)
        {
            Level2.interactable = true;
            Level3.interactable = true;
            Level4.interactable = true;
            Level5.interactable = true;

        }

        if (PlayerPrefs.GetInt("CurrentLevel") == 5)
        {
            Level2.interactable = true;

            Level3.interactable = true;
            Level4.interactable = true;
            Level5.interactable = true;
            Level6.interactable = true;
        }

        if (PlayerPrefs.GetInt("CurrentLevel") == 6)
        {
            Level2.interactable = true;
            Level3.interactable = true;
            Level4.interactable = true;
            Level5.interactable = true;
            Level6.interactable = true;
            Level7.interactable = true;


        }

        if (PlayerPrefs.GetInt("CurrentLevel") == 7)
        {
            Level2.interactable = true;
            Level3.interactable = true;
            Level4.interactable = true;
            Level5.interactable = true;
            Level6.interactable = true;
            Level7.interactable = true;
            Level8.interactable = true;


        }

        if (PlayerPrefs.GetInt("CurrentLevel") == 8)
        {
            Level2.interactable = true;
            Level3.interactable = true;
            Level4.interactable = true;
            Level5.interactable = true;
            Level6.interactable = true;
            Level7.interactable = true;
            Level8.interactable = true;
            Level9.interactable = true;


        }

        if (PlayerPrefs.GetInt("CurrentLevel") == 9)
        {
            Level2.interactable = true;
            Level3.interactable = true;
            Level4.interactable = true;
            Level5.interactable = true;
            Level6.interactable = true;
            Level7.interactable = true;
            Level8.interactable = true;
            Level9.interactable = true;
            Level10.interactable = true;

        }

        if (PlayerPrefs.GetInt("CurrentLevel") == 10)
        {
            Level2.interactable = true;
            Level3.interactable = true;
            Level4.interactable = true;
            Level5.interactable = true;
            Level6.interactable = true;
            Level7.interactable = true;
            Level8.interactable = true;
            Level9.interactable = true;
            Level10.interactable = true;

        }


    }
}
