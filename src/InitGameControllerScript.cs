/*
 * Plays a sound when the logo renderer first becomes visible, then loads the Game scene one second
 * later; the logo animator starts disabled.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class InitGameControllerScript : MonoBehaviour {

    //Sounds
    public AudioSource sound;
    public Animator logo;

    void Awake()
    {
        Application.targetFrameRate = 600;
        logo.enabled = false;
    }

    void OnBecameVisible()
    {
        sound.Play();
        Invoke("Init", 1);
    }

    void Init()
    {
        SceneManager.LoadScene("Game");
    }

    void PlayInitSound()
    {
        sound.Play();
    }
}
