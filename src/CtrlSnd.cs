/*
 * Plays the menu click sound from its AudioSource; Awake sets the shared Instance.
 */
using UnityEngine;

public class CtrlSnd : MonoBehaviour {

    public static CtrlSnd Instance;

    public AudioSource ButtonMenuClick;

    public void PlayButtonMenuClick()
    {
        ButtonMenuClick.Play();
    }

    void Awake()
    {
        Instance = this;
    }
}
