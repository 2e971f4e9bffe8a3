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

        Assert.Equal(new[] { 1, 2, 3 }, list.Select(r => r.Id));
    }
}
