/*
 * Pauses the game by setting the global time scale to zero; Awake sets Instance.
 */
using UnityEngine;

public class PauseGame : MonoBehaviour {

    public static PauseGame Instance;

    /// <summary>
    /// Stops game time.
    /// </summary>
    public void PauseDo()
    {
        Time.timeScale = 0.0f;
    }

    void Awake()
    {
        Instance = this;
    }
}
