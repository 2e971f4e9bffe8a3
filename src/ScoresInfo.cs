/// <summary>
/// The scores server's answer: the top three and the player's record with its neighbours; null
/// where there is none.
/// </summary>
public class ScoresInfo
{
    public ScoreRecord FirstRecord;
    public ScoreRecord SecondRecord;
    public ScoreRecord ThirdRecord;
    public ScoreRecord BeforeRecord;
    public ScoreRecord CurrentRecord;
    public ScoreRecord AfterRecord;
}
