/*
 * Steps through the help pages. Next hides this page and shows NextObj, while Skip and Done both
 * store Help as 1 so that GameController.Start hides the help panel in later sessions.
 */
using UnityEngine;


public class HelpWindow : MonoBehaviour
{
    public  GameObject NextObj;
    private GameObject helpPanel;
    
    
    void Start()
    {
        helpPanel = GameObject.Find("HelpPanel");
    }

    public void Next()
    {
        gameObject.SetActive(false);
        NextObj.gameObject.SetActive(true);
    }

    public void Skip()
    {
        PlayerPrefs.SetInt("Help",1);
        ADManager.ShowBanner(2);
        helpPanel.gameObject.SetActive(false);
    }

    public void Done()
    {
        PlayerPrefs.SetInt("Help",1);
        ADManager.ShowBanner(2);
        helpPanel.gameObject.SetActive(false);
    }
}
