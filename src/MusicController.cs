/*
 * Keeps one persistent object tagged SM: each copy survives scene loads, but destroys itself when
 * another one already exists.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MusicController : MonoBehaviour
{
    public AudioClip mainScenes;
    public AudioClip gamePlay;
    private GameObject[] music;

    private void Awake()
    {
        music = GameObject.FindGameObjectsWithTag("SM");
        DontDestroyOnLoad(gameObject);
        // The found array includes this object, so a count above one means a copy was already
        // present.
        if (music.Length > 1)
        {
            Destroy(gameObject);
        }
    }
}
