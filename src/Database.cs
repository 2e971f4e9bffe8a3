/*
 * Posts a player's score to ApiUrl as JSON and reports the server's reply through the OnScoreSaved
 * event rather than a return value. SaveRecord starts a coroutine that builds the body, sends it,
 * waits for the reply and parses it into a ScoresInfo of up to six records. BuildScoreList then
 * flattens those records into one list with duplicates removed, ordered by ranking, and finds the
 * position of the player's own record in it. Listeners receive that list and position.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class Database : MonoBehaviour
{
    public string ApiUrl;
    public delegate void ScoreSavedDelegate(List<ScoreRecord> recordsList, int currentRecordIndex);

    public event ScoreSavedDelegate OnScoreSaved;

    /// <summary>
    /// The coroutine runs after this returns, so the result is always null; callers must subscribe
    /// to OnScoreSaved to get the outcome.
    /// </summary>
    public ScoresInfo SaveRecord(ScoreRecord record)
    {
        StartCoroutine(SaveAndDowload(record));
        return null;
    }

    string BuildJsonBody(ScoreRecord record)
    {
        var gameName = "HorrorForest";
        StringBuilder bodyBuiler = new StringBuilder();

        bodyBuiler.Append("{\"Nick\":\"");
        // Backslashes are escaped before quotes; in the other order, the backslash added before a
        // quote would itself be doubled. For example, a"b becomes a\"b.
        bodyBuiler.Append(record.Nick.Replace("\\", "\\\\").Replace("\"", "\\\""));
        bodyBuiler.Append("\",\"Score\":");
        bodyBuiler.Append(record.Score);
        bodyBuiler.Append(",\"GameName\":\"");
        bodyBuiler.Append(gameName);
        bodyBuiler.Append("\"}");

        return bodyBuiler.ToString();
    }

    WWW BuildWWWRequest(string jsonInput)
    {
        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers.Add("Content-Type", "application/json");

        // POST 
        var itemStringJson = Encoding.UTF8.GetBytes(jsonInput);
        // Passing a body makes this request a POST with the JSON content type.
        return new WWW(ApiUrl, itemStringJson, headers);
    }

    IEnumerator SaveAndDowload(ScoreRecord record)
    {

        string jsonInput = BuildJsonBody(record);

        Debug.Log(jsonInput);

        WWW apiRequest = BuildWWWRequest(jsonInput);

        // The first yield resumes once the request finishes; the code then waits three more
        // seconds before reading the reply text.
        yield return apiRequest;
        yield return new WaitForSeconds(3);

        print("Recored Saved : " + apiRequest.text);

        var jsonString = apiRequest.text;

        ScoresInfo scoreInfo = JsonToScoreInfo(jsonString);

        var scoreList = BuildScoreList(scoreInfo);
        // Index is -1 when CurrentRecord is null, since no record then matches; listeners must
        // handle -1.
        var currentRecordIndex = scoreList.FindIndex(x => scoreInfo.CurrentRecord != null && x.Id == scoreInfo.CurrentRecord.Id);

        // The null check avoids invoking the event when no listener is attached.
        if (OnScoreSaved != null)
        {
            OnScoreSaved(scoreList, currentRecordIndex);
        }

    }

    ScoresInfo JsonToScoreInfo(string json)
    {
        ScoresInfo scoreInfo = new ScoresInfo();
        var jsonObject = new JSONObject(json);

        scoreInfo.FirstRecord = GetScoreRecordFromJson(jsonObject.GetField("FirstRecord"));
        scoreInfo.SecondRecord = GetScoreRecordFromJson(jsonObject.GetField("SecondRecord"));
        scoreInfo.ThirdRecord = GetScoreRecordFromJson(jsonObject.GetField("ThirdRecord"));
        scoreInfo.BeforeRecord = GetScoreRecordFromJson(jsonObject.GetField("BeforeRecord"));
        scoreInfo.CurrentRecord = GetScoreRecordFromJson(jsonObject.GetField("CurrentRecord"));
        scoreInfo.AfterRecord = GetScoreRecordFromJson(jsonObject.GetField("AfterRecord"));

        return scoreInfo;
    }

    public List<ScoreRecord> BuildScoreList(ScoresInfo scoreInfo)
    {
        var list = new List<ScoreRecord>();

        if (scoreInfo.FirstRecord != null) list.Add(scoreInfo.FirstRecord);
        if (scoreInfo.SecondRecord != null) list.Add(scoreInfo.SecondRecord);
        if (scoreInfo.ThirdRecord != null) list.Add(scoreInfo.ThirdRecord);
        if (scoreInfo.BeforeRecord != null) list.Add(scoreInfo.BeforeRecord);
        if (scoreInfo.AfterRecord != null) list.Add(scoreInfo.AfterRecord);
        if (scoreInfo.CurrentRecord != null) list.Add(scoreInfo.CurrentRecord);

        LogList(list);

        // Grouping by Id keeps the first record added. CurrentRecord is added last, so if it
        // shares an Id with, say, FirstRecord, the FirstRecord copy is kept; its Id still matches
        // in the FindIndex search.
        var distinctList = list.GroupBy(record => record.Id)
                                  .Select(grp => grp.First());
        var sortedList = distinctList.OrderBy(record => record.Ranking);

        LogList(sortedList.ToList());

        return sortedList.ToList();
    }

    ScoreRecord GetScoreRecordFromJson(JSONObject jsonObject)
    {
        // Only an object with exactly five fields is converted. A missing field or a differently
        // shaped object yields null, which BuildScoreList then skips.
        if (jsonObject != null && jsonObject.Count == 5)
        {
            return new ScoreRecord()
            {
                Score = (int)(jsonObject["Score"].n),
                Nick = jsonObject["Nick"].str,
                Ranking = (int)(jsonObject["Ranking"].n),
                Date = DateTime.Parse(jsonObject["Date"].str),
                Id = (int)(jsonObject["Id"].n)
            };
        }

        return null;
    }

    void LogList(List<ScoreRecord> list)
    {
        foreach (var item in list)
        {
            Debug.Log(item.Nick);
        }
    }

}
