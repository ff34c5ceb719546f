/*
 * Builds the level-select grid. RefreshValues destroys the old cells, then clones the inactive
 * template LevelOneItem once per level reported by GameData. It sets each clone's stars, number,
 * lock state (levels after the last unlocked one are locked) and last-unlocked marker, adds it to
 * the UIGrid, and centers level index 7. The navigation buttons play a click sound and then switch
 * windows through WndCtrl.
 */
using UnityEngine;

    public class LevelSelectWnd : MonoBehaviour
    {
        public static LevelSelectWnd Instance;

        public UIGrid GridLevelsRoot;
        /// <summary>
        /// The template is kept inactive, and each clone is activated individually.
        /// </summary>
        public GameObject LevelOneItem;

        public void RefreshValues()
        {
            if (GamePlayLineMessagesCtrl.Instance)
            {
                GamePlayLineMessagesCtrl.Instance.HideAllForce();
            }

            // Index 7 is the eighth cell, so with fewer than eight levels nothing is centered.
            // isNeedCenter is never changed here.
            int levelToCenter = 7;
            bool isNeedCenter = true;

            // Old cells are deactivated and destroyed, so the grid holds only this refresh's set.
            CleanUpChilds();
            LevelOneItem.SetActive(false);

            int levelsCount = 0;
            int lastUnlockedLevel = 0;

            // Without GameData no cells are created, so the grid stays empty after the cleanup.
            if (GameData.Instance)
            {
                levelsCount = GameData.Instance.GetLevelAllCount();
                lastUnlockedLevel = GameData.Instance.GetLastUnlockedLevel();

                for (int levelIndex = 0; levelIndex < levelsCount; levelIndex++)
                {
                    int stars = GameData.Instance.GetStarsOnLevel(levelIndex);

                    GameObject itemObj = Instantiate(LevelOneItem, Vector3.zero, Quaternion.identity);
                    itemObj.SetActive(true);

                    LevelSelectGridOneItem item = itemObj.transform.GetComponent<LevelSelectGridOneItem>();

                    if (item)
                    {
                        item.SetStars(stars);
                    }

                    if (item)
                    {
                        item.SetLevelNum(levelIndex);
                    }

                    // For example, with lastUnlockedLevel 3, cells 0 to 3 are unlocked, cells 4
                    // and up are locked, and cell 3 gets the marker.
                    if (levelIndex > lastUnlockedLevel)
                    {
                        if (item)
                        {
                            item.SetLock(true);
                        }
                    }
                    else
                    {
                        if (item)
                        {
                            item.SetLock(false);
                        }
                    }

                    if (levelIndex == lastUnlockedLevel)
                    {
                        if (item)
                        {
                            item.SetlastUnlockedSprite(true);
                        }
                    }
                    else
                    {
                        if (item)
                        {
                            item.SetlastUnlockedSprite(false);
                        }
                    }

                    // The scale is reset to one after the cell is placed under the grid.
                    GridLevelsRoot.AddChild(itemObj.transform);
                    itemObj.transform.localScale = Vector3.one;

                    if (isNeedCenter && levelIndex == levelToCenter && item)
                    {
                        item.SetCentered();
                    }
                }
            }

            LevelOneItem.SetActive(false);
        }

        /// <summary>
        /// Destroy takes effect at the end of the frame, so each child is also deactivated to hide
        /// it and drop it from the layout at once.
        /// </summary>
        private void CleanUpChilds()
        {
            foreach (Transform child in GridLevelsRoot.transform)
            {
                child.gameObject.SetActive(false);
                Destroy(child.gameObject);
            }
        }

        void Awake()
        {
            Instance = this;
        }

        public void OnClickSelectPlane()
        {
            PlaySndOnClick();
            if (WndCtrl.Instance)
            {
                WndCtrl.Instance.ShowPlanesSelectWnd();
            }
        }
        public void OnClickMainMenu()
        {
            PlaySndOnClick();
            if (WndCtrl.Instance)
            {
                WndCtrl.Instance.ShowStartAppWnd();
            }
        }

        private void PlaySndOnClick()
        {
            if (CtrlSnd.Instance)
            {
                CtrlSnd.Instance.PlayButtonMenuClick();
            }
        }
    }
