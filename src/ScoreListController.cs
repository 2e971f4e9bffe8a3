using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sends the player's score to Database and fills the ranks window's rows from its answer, the
/// player's row marked.
/// </summary>
public class ScoreListController : MonoBehaviour
{
    public Database Database;
    public Text[] Rows;
    public Color RowColor = Color.white;
    public Color CurrentRowColor = Color.yellow;

    private void Awake()
    {
        Database.OnScoreSaved += ShowScores;
    }

    public void AddScore(ScoreRecord record)
    {
        Database.SaveRecord(record);
    }

    private void ShowScores(List<ScoreRecord> recordsList, int currentRecordIndex)
    {
        for (int i = 0; i < Rows.Length; i++)
        {
            var record = i < recordsList.Count ? recordsList[i] : null;
            Rows[i].text = record == null ? string.Empty : record.Ranking + ". " + record.Nick + "  " + record.Score;
            // -1 marks no row.
            Rows[i].color = i == currentRecordIndex ? CurrentRowColor : RowColor;
        }
    }
}
