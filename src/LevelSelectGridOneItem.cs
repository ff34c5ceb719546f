/*
 * Holds one level cell in the level-select grid. LevelSelectWnd sets up each clone with stars,
 * number, lock state, last-unlocked marker and optional centering. Locking deactivates all star
 * objects, while SetStars only changes which sprite of each ON/OFF pair is drawn, so the two calls
 * work independently. A click plays a sound and loads the level unless the cell is locked.
 */
using UnityEngine;
using System.Collections;

public class LevelSelectGridOneItem : MonoBehaviour {

    public UISprite Star_1_ON;
    public UISprite Star_2_ON;
    public UISprite Star_3_ON;

    public UISprite Star_1_OFF;
    public UISprite Star_2_OFF;
    public UISprite Star_3_OFF;

    public UISprite LastUnlockedSprite;

    public UICenterOnChild CenterOnChildComponent;

    public UILabel LevelNum;
    public UISprite LockSprite;

    
    /// <summary>
    /// This flag is the only thing that blocks OnItemClick from loading the level.
    /// </summary>
    public bool isLocked = false;
    /// <summary>
    /// Zero-based level index passed to LoadLevel; the label shows it plus one, so 0 displays "1".
    /// </summary>
    public int levelNumInt = 0;
    
    /// <summary>
    /// Locking hides the padlock's opposite: it shows the lock sprite and deactivates every star
    /// object, and unlocking reactivates them.
    /// </summary>
    public void SetLock (bool isLock)
    {
        isLocked = isLock;

        if (LockSprite)
        {
            LockSprite.enabled = isLocked;
        }

        DeleteStars(isLock);
    }

    public void SetlastUnlockedSprite(bool isSet)
    {
        if (!LastUnlockedSprite)
        {
            return;
        }
        LastUnlockedSprite.gameObject.SetActive(isSet);
    }

    IEnumerator CenterOnChildDisable(float time)
    {
        yield return new WaitForSeconds(time);

        if (CenterOnChildComponent)
        {
            CenterOnChildComponent.enabled = false;
        }
    }

    /// <summary>
    /// Centering stays enabled for one second before the coroutine turns it off. Unity stops
    /// coroutines when the object is deactivated, and in that case the component stays enabled.
    /// </summary>
    public void SetCentered()
    {
        if (CenterOnChildComponent)
        {
            CenterOnChildComponent.enabled = true;
        }

        StartCoroutine( CenterOnChildDisable(1.0f));
    }

    public void SetLevelNum(int val)
    {
        levelNumInt = val;

        if (LevelNum)
        {
            LevelNum.text = (levelNumInt + 1).ToString();
        }
    }

    /// <summary>
    /// Values 0 to 3 light stars from the left; any other value changes nothing.
    /// </summary>
    public void SetStars(int val)
    {
        if(val == 0)
        {
            SetEnable(false, false, false);
        }

        if (val == 1)
        {
            SetEnable(true, false, false);
        }

        if (val == 2)
        {
            SetEnable(true, true, false);
        }

        if (val == 3)
        {
            SetEnable(true, true, true);
        }

    }
    
    public void DeleteStars(bool isDelete)
    {
        if (Star_1_ON)
        {
            Star_1_ON.gameObject.SetActive(!isDelete);
        }
        if (Star_2_ON)
        {
            Star_2_ON.gameObject.SetActive(!isDelete);
        }
        if (Star_3_ON)
        {
            Star_3_ON.gameObject.SetActive(!isDelete);
        }


        if (Star_1_OFF)
        {
            Star_1_OFF.gameObject.SetActive(!isDelete);
        }
        if (Star_2_OFF)
        {
            Star_2_OFF.gameObject.SetActive(!isDelete);
        }
        if (Star_3_OFF)
        {
            Star_3_OFF.gameObject.SetActive(!isDelete);
        }
    }
    private void SetEnable(bool val1, bool val2, bool val3)
    {
        if (Star_1_ON)
        {
            Star_1_ON.enabled = val1;
        }
        if (Star_1_OFF)
        {
            Star_1_OFF.enabled = !val1;
        }

        if (Star_2_ON)
        {
            Star_2_ON.enabled = val2;
        }
        if (Star_2_OFF)
        {
            Star_2_OFF.enabled = !val2;
        }

        if (Star_3_ON)
        {
            Star_3_ON.enabled = val3;
        }
        if (Star_3_OFF)
        {
            Star_3_OFF.enabled = !val3;
        }
    }

    /// <summary>
    /// The click sound plays even on a locked cell. Only unlocked cells reach LoadLevel.
    /// </summary>
    public void OnItemClick()
    {
        PlaySndOnClick();
        if (isLocked)
        {
            return;
        }

        GamemodeManager.Instance.LoadLevel(levelNumInt);
    }

    private void PlaySndOnClick()
    {
        if (CtrlSnd.Instance)
        {
            CtrlSnd.Instance.PlayButtonMenuClick();
        }
    }
}
