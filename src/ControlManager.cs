using System;
using UnityEngine;

/// <summary>
/// The player's controls as the overlay sets them: throttle, gear and brake.
/// </summary>
public class ControlManager : MonoBehaviour {

    public static ControlManager Instance;

    // Throttle, 0 to 1.
    public float Thortle = 0.0f;

    public bool IsGearForward = true;

    public bool IsBrakeActive = false;

    public void SetThortle(float val)
    {
        Thortle = Math.Clamp(val, 0.0f, 1.0f);
    }

    public void ToggleGear()
    {
        IsGearForward = !IsGearForward;
    }

    void Awake()
    {
        Instance = this;
    }
}
