/*
 * Checks Database in two ways: that its score list keeps one record per Id and orders the records
 * by ranking, and, by calling the non-public JsonToScoreInfo through reflection, which JSON
 * records it reads.
 */
using System.Linq;
using System.Reflection;
using Xunit;

public class DatabaseTests
{
    [Fact]
    public void ScoreListDropsRepeatsByIdAndOrdersByRanking()
    {
        var list = new Database().BuildScoreList(new ScoresInfo
        {
            FirstRecord = new ScoreRecord { Id = 1, Ranking = 1 },
            SecondRecord = new ScoreRecord { Id = 2, Ranking = 2 },
            AfterRecord = new ScoreRecord { Id = 3, Ranking = 3 },
            CurrentRecord = new ScoreRecord { Id = 2, Ranking = 2 }
        });

        // Record 2 comes in as both SecondRecord and CurrentRecord but is expected only once.
        Assert.Equal(new[] { 1, 2, 3 }, list.Select(r => r.Id));
    }

    [Fact]
    public void OnlyRecordsWithFiveFieldsAreRead()
    {
        var read = typeof(Database).GetMethod("JsonToScoreInfo", BindingFlags.Instance | BindingFlags.NonPublic);
        var info = (ScoresInfo)read.Invoke(new Database(), new object[] {
            "{\"FirstRecord\":{\"Id\":1,\"Nick\":\"A\",\"Score\":9,\"Ranking\":1,\"Date\":\"2026-01-01T00:00:00\"}," +
            "\"CurrentRecord\":{\"Id\":2,\"Nick\":\"B\",\"Score\":3,\"Ranking\":2},\"AfterRecord\":null}" });

        Assert.Equal("A", info.FirstRecord.Nick);
        Assert.Equal(9, info.FirstRecord.Score);
        // CurrentRecord has no Date, and the test expects it to be read as null.
        Assert.Null(info.CurrentRecord);
        Assert.Null(info.AfterRecord);
        Assert.Null(info.SecondRecord);
    }
}
