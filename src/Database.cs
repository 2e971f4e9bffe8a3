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

    public ScoresInfo SaveRecord(ScoreRecord record)
    {
        StartCoroutine(SaveAndDowload(record));
        // Always returns null; results arrive only through OnScoreSaved once the coroutine
        // finishes.
        return null;
    }

    string BuildJsonBody(ScoreRecord record)
    {
        var gameName = "HorrorForest";
        StringBuilder bodyBuiler = new StringBuilder();

        bodyBuiler.Append("{\"Nick\":\"");
        bodyBuiler.Append(record.Nick.Replace("\\", "\\\\").Replace("\"", "\\\""));
        bodyBuiler.Append("\",\"Score\":");
        bodyBuiler.Append(record.Score);
        bodyBuiler.Append(",\"GameName\":\"");
        bodyBuiler.Append(gameName);
        bodyBuiler.Append("\"}");

        string body = bodyBuiler.ToString();
        return body;
    }

    WWW BuildWWWRequest(string jsonInput)
    {
        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers.Add("Content-Type", "application/json");

        // POST 
        var itemStringJson = Encoding.UTF8.GetBytes(jsonInput);
        // Passing a body makes WWW send a POST with the JSON content type.
        WWW apiRequest = new WWW(ApiUrl, itemStringJson, headers);
        return apiRequest;
    }

    IEnumerator SaveAndDowload(ScoreRecord record)
    {

        string jsonInput = BuildJsonBody(record);

        Debug.Log(jsonInput);

        WWW apiRequest = BuildWWWRequest(jsonInput);

        yield return apiRequest;
        // The fixed three-second wait runs after the response arrives, so listeners always hear
        // back at least three seconds after the request completes.
        yield return new WaitForSeconds(3);

        print("Recored Saved : " + apiRequest.text);

        var jsonString = apiRequest.text;
        var jo = new JSONObject(jsonString);

        ScoresInfo scoreInfo = JsonToScoreInfo(jsonString);

        var scoreList = BuildScoreList(scoreInfo);
        // Index is -1 when CurrentRecord is null, since no record then matches; listeners must
        // handle -1.
        var currentRecordIndex = scoreList.FindIndex(x => scoreInfo.CurrentRecord != null && x.Id == scoreInfo.CurrentRecord.Id);

        if (OnScoreSaved != null)
        {
            OnScoreSaved(scoreList, currentRecordIndex);
        }

    }

    ScoresInfo JsonToScoreInfo(string json)
    {
        ScoresInfo scoreInfo = new ScoresInfo();
        var jsonObject = new JSONObject(json);

        JSONObject firstRecord = jsonObject.GetField("FirstRecord");
        JSONObject secondRecord = jsonObject.GetField("SecondRecord");
        JSONObject thirdRecord = jsonObject.GetField("ThirdRecord");
        JSONObject beforeRecord = jsonObject.GetField("BeforeRecord");
        JSONObject currentRecord = jsonObject.GetField("CurrentRecord");
        JSONObject afterRecord = jsonObject.GetField("AfterRecord");

        ScoreRecord firstRecordObject = GetScoreRecordFromJson(firstRecord);
        ScoreRecord secondRecordObject = GetScoreRecordFromJson(secondRecord);
        ScoreRecord thirdRecordObject = GetScoreRecordFromJson(thirdRecord);
        ScoreRecord beforeRecordObject = GetScoreRecordFromJson(beforeRecord);
        ScoreRecord currentRecordObject = GetScoreRecordFromJson(currentRecord);
        ScoreRecord afterRecordObject = GetScoreRecordFromJson(afterRecord);

        scoreInfo.FirstRecord = firstRecordObject;
        scoreInfo.SecondRecord = secondRecordObject;
        scoreInfo.ThirdRecord = thirdRecordObject;
        scoreInfo.BeforeRecord = beforeRecordObject;
        scoreInfo.CurrentRecord = currentRecordObject;
        scoreInfo.AfterRecord = afterRecordObject;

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

        // The top three and the player's neighbours can be the same rows, so records are grouped
        // by Id and the first of each kept; e.g. a player ranked 2 appears as SecondRecord and
        // CurrentRecord, leaving one entry.
        var distinctList = list.GroupBy(record => record.Id)
                                  .Select(grp => grp.First());
        // Sorting by Ranking restores display order after the out-of-order adds above and the
        // grouping.
        var sortedList = distinctList.OrderBy(record => record.Ranking);

        LogList(sortedList.ToList());

        return sortedList.ToList();
    }

    ScoreRecord GetScoreRecordFromJson(JSONObject jsonObject)
    {
        // Only objects with exactly five fields are read; a missing, partial or extended entry
        // yields null and is left out of the list.
        if (jsonObject != null && jsonObject.Count == 5)
        {
            var score = new ScoreRecord()
            {
                Score = (int)(jsonObject["Score"].n),
                Nick = jsonObject["Nick"].str,
                Ranking = (int)(jsonObject["Ranking"].n),
                Date = DateTime.Parse(jsonObject["Date"].str),
                Id = (int)(jsonObject["Id"].n)
            };

            return score;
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
