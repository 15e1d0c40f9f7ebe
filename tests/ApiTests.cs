/*
 * Checks three pieces of the game API without loading a scene: a timed label, the push
 * notification gate and the level document reader. Each test builds its objects by hand, advances
 * time through Do or Host.Step, and reads the result back.
 */
using System.IO;
using System.Xml;
using UnityEngine;
using Xunit;

public class ApiTests : Play
{
    [Fact]
    public void ShowLabelShowsATextAndHidesItAfterTheSeconds()
    {
        var label = new GameObject("Label");
        Renderer renderer = label.AddComponent<Renderer>();
        label.AddComponent<tk2dTextMesh>();
        // The text is checked right after Show, and the renderer is checked on either side of the
        // one-second mark: on at 0.9 s and off at 1.1 s.
        label.AddComponent<ShowLabel>().Show("Boo", 1);
        Assert.Equal("Boo", label.GetComponent<tk2dTextMesh>().text);
        Do("wait 0.9");
        Assert.True(renderer.enabled);
        Do("wait 0.2");
        Assert.False(renderer.enabled);
    }

    [Fact]
    public void PushNotificationsGoToThePluginOnlyOnAnAndroidDevice()
    {
        string[] messages = { "They are back.", "The night falls." };
        // A notification made before the platform is Android does not send, and one made on
        // Android sends only after its 60-second delay, here at 61 s.
        Assert.False(new PushNotification(messages, 0).getSend());
        Application.platform = RuntimePlatform.Android;
        var push = new PushNotification(messages, 60);
        Assert.False(push.getSend());
        Host.Step(61);
        Assert.True(push.getSend());
        Assert.Contains(push.currentMessage(), messages);
    }

    [Fact]
    public void LevelsDocumentGivesEachLevelsItemsFromADocumentOrATextResource()
    {
        var xml = new XmlDocument();
        xml.Load(Path.Combine(System.AppContext.BaseDirectory, "Resources", "TestLevels.xml"));
        // Both sources must give the same levels. The second item has no attributes and reads as
        // type 1 with row, col and score 0.
        foreach (LevelsInfo info in new[] { new LevelsInfo(xml), new LevelsInfo("TestLevels") })
        {
            Assert.Equal(2, info.levels.Count);
            Assert.Empty(info.levels[1].items);
            ItemInfo item = info.levels[0].items[0], bare = info.levels[0].items[1];
            Assert.Equal(new[] { 2, 1, 3, 50 }, new[] { item.type, item.row, item.col, item.score });
            Assert.Equal(new[] { 1, 0, 0, 0 }, new[] { bare.type, bare.row, bare.col, bare.score });
        }
    }
}
