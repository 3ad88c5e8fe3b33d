/*
 * Generates fresh game data and checks the four main characters' names, ten distinct names among
 * the others, and an NPCVoice_ voice for each other.
 */
using System.Linq;
using Xunit;

public class BuildTests : GameTest
{
    [Fact]
    public void GeneratedDataHoldsTheFourMainNpcsAndTenDistinctVoicedOthers()
    {
        GameData data = new GameData().Generate();

        Assert.Equal(new[] { "Calvin", "Maya", "Penn", "Sao" }, data.mainNpcs.Select(n => n.name).OrderBy(n => n));
        Assert.Equal(10, data.npcs.Select(n => n.name).Distinct().Count());
        Assert.All(data.npcs, n => Assert.StartsWith("NPCVoice_", n.npcVoice.ToString()));
    }
}
