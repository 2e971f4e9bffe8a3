using System;

/// <summary>
/// One row of the online leaderboard, as the scores server sends it.
/// </summary>
public class ScoreRecord
{
    public int Id;
    public string Nick;
    public int Score;
    public int Ranking;
    public DateTime Date;
}
