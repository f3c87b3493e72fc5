/*
 * Keeps this object active only when the saved Knife value is 1, and deactivates it otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class GiftKnife : MonoBehaviour
{
    private vCollectableMelee knife;
    
    private void Awake()
    {
        if (PlayerPrefs.GetInt("Knife") == 1)
        {
            gameObject.SetActive(true);

        }
        else
        {
            gameObject.SetActive(false);

        }
    }

    void Update()
    {
        
    }
    
    
}
