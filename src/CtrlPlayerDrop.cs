using UnityEngine;

public class CtrlPlayerDrop : MonoBehaviour {

    public static CtrlPlayerDrop Ins;

    public GameObject DropObject;
    public Transform Player;

    /// <summary>
    /// Drops a copy of DropObject at the player's position.
    /// </summary>
    public void DropPressed()
    {
        Instantiate(DropObject, Player.position, Quaternion.identity);
    }

    void Awake()
    {
        Ins = this;
    }
}
