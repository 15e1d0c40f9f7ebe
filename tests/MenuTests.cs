using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void OpeningComicTurnsItsPagesAndThenLoadsTheMap()
    {
        Player.Start("Menu");
        Do("click PlayButton");
        Assert.Equal("ComicPage1", SpriteOf("Comics"));
        Do("click Comics");
        Assert.Equal("ComicPage2", SpriteOf("Comics"));
        Do("click Comics", "click Comics");
        Assert.Equal("Levels", Application.loadedLevelName);
    }
}
