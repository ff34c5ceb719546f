using UnityEngine;

/// <summary>
/// The line messages shown over the gameplay.
/// </summary>
public class GamePlayLineMessagesCtrl : MonoBehaviour {

    public static GamePlayLineMessagesCtrl Instance;

    public GameObject[] LineMessages;

    /// <summary>
    /// Hides every line message at once.
    /// </summary>
    public void HideAllForce()
    {
        foreach (GameObject message in LineMessages)
        {
            message.SetActive(false);
        }
    }

    void Awake()
    {
        Instance = this;
    }
}
