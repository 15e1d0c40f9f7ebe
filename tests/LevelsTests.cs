/*
 * Drives the Levels scene as a player would. The location map marks the profile's GameLevel and
 * loads only that location. The level grid unlocks tiles by levels won, shows stars, follows the
 * screen size and loads the picked level. Game.Complete is checked for what it saves.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelsTests : Play
{
    [Fact]
    public void LocationMapMarksTheLocationReachedAndOnlyItsButtonLoadsIt()
    {
        profile.GameLevel = 3;
        Player.Start("Levels");
        Assert.NotNull(GameObject.Find("Arrow3"));
        Assert.Null(GameObject.Find("Arrow1"));
        // Location1 is not the location reached, GameLevel 3, so clicking it keeps Levels loaded,
        // while Location3 loads GameHell.
        Do("click Location1");
        Assert.Equal("Levels", Application.loadedLevelName);
        Do("click Location3");
        Assert.Equal("GameHell", Application.loadedLevelName);
    }

    [Fact]
    public void LevelGridLocksByLevelsWonShowsStarsLaysItselfOutAndLoadsALevel()
    {
        profile.levels = 1;
        profile.setStars(0, 2);
        Player.Start("Levels");
        GameObject[] tiles = Named("Tile(Clone)");
        Assert.Equal("16", tiles[15].GetComponentInChildren<tk2dTextMesh>().text);
        // With one level won, tiles 0 and 1 are clickable and tile 2 is not, so levels won plus
        // one tiles are open.
        Assert.Equal(new[] { true, true, false }, tiles.Take(3).Select(t => t.GetComponent<Collider2D>().enabled));
        Assert.Equal(2, tiles[0].GetComponent<MLevelButton>().stars.Count(s => s.activeSelf));

        Do("resize 1000 720");
        Rect view = MApplication.instance.worldViewArea;
        // After the resize, the first tile sits one eighth of the world view's width in from its
        // left edge, to three decimals.
        Assert.Equal(view.x + view.width / 8, tiles[0].transform.position.x, 3);
        Do("key Escape");
        Assert.Equal("Menu", Application.loadedLevelName);

        Player.Start("Levels");
        Do("click BackBtn");
        Assert.Equal("Menu", Application.loadedLevelName);
        Player.Start("Levels");
        Player.Click(Named("Tile(Clone)")[1]);
        Assert.Equal("Game", Application.loadedLevelName);
        Assert.Equal(1, MApplication.instance.currentLevel);
    }

    [Fact]
    public void OnlyAWinSavesTheNextLevelUnlocksItsTileNextGoesToItAndAnEarlierWinLocksNothing()
    {
        Player.Start("Game");
        Game game = Camera.main.GetComponent<Game>();
        game.Complete(false, 1);
        Assert.Equal(0, profile.levels);
        Assert.Equal(0, profile.getStars(0));
        game.Complete(true, 3);
        Assert.Equal(1, profile.levels);
        game.NextClick();
        Assert.Equal(1, MApplication.instance.currentLevel);
        Player.Start("Levels");
        Assert.Equal(new[] { true, true, false }, Named("Tile(Clone)").Take(3).Select(t => t.GetComponent<Collider2D>().enabled));

        // Winning level 0 when three levels are already won leaves the count at 3.
        profile.levels = 3;
        Player.Start("Game");
        Camera.main.GetComponent<Game>().Complete(true, 1);
        Assert.Equal(3, profile.levels);
    }
}
