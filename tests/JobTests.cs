using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a job of the game's UI.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void LevelSelectBuildsACellPerLevelFromSavedProgress()
    {
        PlayerPrefs.SetInt("StarsOnLevel_0", 3);
        PlayerPrefs.SetInt("StarsOnLevel_1", 1);
        PlayerPrefs.SetInt("LastUnlockedLevel", 2);

        Ui.ShowLevelSelectWnd();

        Assert.Equal(new[] { Ui.LevelSelect.gameObject }, ActiveWindows());
        LevelSelectGridOneItem[] cells = Enumerable.Range(0, 10).Select(Scene.Cell).ToArray();
        Assert.Equal(Enumerable.Range(1, 10).Select(n => n.ToString()), cells.Select(c => c.LevelNum.text));
        Assert.Equal(new[] { "111", "100", "000" }, cells.Take(3).Select(c => Stars(c.Star_1_ON, c.Star_2_ON, c.Star_3_ON, c.Star_1_OFF, c.Star_2_OFF, c.Star_3_OFF)));
        Assert.Equal(Enumerable.Range(0, 10).Select(i => i > 2), cells.Select(c => c.LockSprite.enabled));
        Assert.False(cells[3].Star_1_OFF.gameObject.activeSelf);

        Ui.LevelSelect.OnClickSelectPlane();
        Assert.True(Ui.PlanesSelectWndObj.activeSelf);
        Ui.LevelSelect.OnClickMainMenu();
        Assert.Equal(new[] { Ui.StartAppWndObj }, ActiveWindows());
    }
}
