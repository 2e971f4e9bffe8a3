// Stand-in for the game's leaderboard server, on a free loopback port: records kept in memory.
// A POST of {Nick, Score, GameName} stores a record and answers the game's top three and the new
// record with its neighbours, ranked by score, highest first.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

public class ScoresServer
{
    class Record
    {
        public int Id;
        public string Nick;
        public int Score;
        public string GameName;
        public DateTime Date;
    }

    readonly HttpListener listener = new HttpListener();
    readonly List<Record> records = new List<Record>();

    public string Url { get; private set; }

    public ScoresServer()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
        probe.Stop();
        listener.Prefixes.Add(Url);
        listener.Start();
        Task.Run(Serve);
    }

    async Task Serve()
    {
        while (true)
        {
            var context = await listener.GetContextAsync();
            string answer;
            try
            {
                answer = Save(new StreamReader(context.Request.InputStream).ReadToEnd());
            }
            catch (Exception e)
            {
                context.Response.StatusCode = 400;
                answer = e.Message;
            }
            var body = Encoding.UTF8.GetBytes(answer);
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }

    string Save(string json)
    {
        var post = JsonDocument.Parse(json).RootElement;
        var record = new Record
        {
            Id = records.Count + 1,
            Nick = post.GetProperty("Nick").GetString(),
            Score = post.GetProperty("Score").GetInt32(),
            GameName = post.GetProperty("GameName").GetString(),
            Date = DateTime.Now
        };
        records.Add(record);
        var ranked = records.Where(r => r.GameName == record.GameName).OrderByDescending(r => r.Score).ThenBy(r => r.Id).ToList();
        int at = ranked.IndexOf(record);
        Func<int, object> row = i => i < 0 || i >= ranked.Count ? null
            : new { ranked[i].Id, ranked[i].Nick, ranked[i].Score, Ranking = i + 1, ranked[i].Date };
        return JsonSerializer.Serialize(new
        {
            FirstRecord = row(0),
            SecondRecord = row(1),
            ThirdRecord = row(2),
            BeforeRecord = row(at - 1),
            CurrentRecord = row(at),
            AfterRecord = row(at + 1)
        });
    }
}
