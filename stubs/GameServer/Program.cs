// Stand-in for the game's REST server. It listens on 127.0.0.1 at the game's API port under /v1/
// and keeps users and scores in memory: login by userID answers that user's token (none for an
// unknown id); register makes the user and answers a token; updateScore keeps the user's best
// score (Authorization is the token); getScores answers the best ten as playerRanks; getScore
// answers the user's score and rank.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Newtonsoft.Json;

namespace GameServer
{
    class User
    {
        public string Id, NickName, Token;
        public int Score;
    }

    public static class Program
    {
        static readonly List<User> users = new List<User>();

        public static void Main()
        {
            const string port = "4000";
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/v1/");
            listener.Start();
            Console.WriteLine("game server stand-in listening on 127.0.0.1:" + port);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                object answer = Answer(context.Request, out int status);
                Console.WriteLine(context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " " + status);
                byte[] body = System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer));
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        static object Answer(HttpListenerRequest request, out int status)
        {
            status = 200;
            Dictionary<string, string> form = Form(request);
            User user = users.FirstOrDefault(u => u.Token == request.Headers["Authorization"]);
            string call = request.Url.AbsolutePath.Substring("/v1/".Length);
            if (call == "login")
            {
                User known = users.FirstOrDefault(u => u.Id == form.GetValueOrDefault("userID"));
                return known == null ? new { } : new { token = known.Token, userNickName = known.NickName };
            }
            if (call == "register" && !string.IsNullOrEmpty(form.GetValueOrDefault("userID")))
            {
                users.RemoveAll(u => u.Id == form["userID"]);
                var made = new User { Id = form["userID"], NickName = form.GetValueOrDefault("userNickName"), Token = Guid.NewGuid().ToString("N") };
                users.Add(made);
                return new { token = made.Token, nickName = made.NickName };
            }
            if (call == "getScores/:limit=10")
                return new { playerRanks = Ranked().Take(10).Select(u => new { _id = u.Id, userNickName = u.NickName, score = u.Score.ToString() }) };
            if (user != null && call == "getScore")
                return new { success = "true", score = user.Score.ToString(), rank = (Ranked().IndexOf(user) + 1).ToString() };
            if (user != null && call == "updateScore" && int.TryParse(form.GetValueOrDefault("score"), out int score))
            {
                user.Score = Math.Max(user.Score, score);
                return new { success = "true", score = user.Score.ToString() };
            }
            status = user == null && (call == "getScore" || call == "updateScore") ? 401 : 400;
            return new { success = "false" };
        }

        static List<User> Ranked()
        {
            return users.OrderByDescending(u => u.Score).ToList();
        }

        static Dictionary<string, string> Form(HttpListenerRequest request)
        {
            string body = new StreamReader(request.InputStream).ReadToEnd();
            return body.Split('&', StringSplitOptions.RemoveEmptyEntries)
                .Select(pair => pair.Split('=', 2))
                .ToDictionary(pair => WebUtility.UrlDecode(pair[0]), pair => WebUtility.UrlDecode(pair.Length > 1 ? pair[1] : string.Empty));
        }
    }
}
