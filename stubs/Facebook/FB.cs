// Stand-in for Facebook's SDK (Facebook.Unity), sign-in only: it signs in the user named by the
// settings FB_USER_ID and FB_USER_NAME (full name) and cancels sign-in when they are unset. The
// graph call "me" answers that user's id and name; "me/picture" answers a data.url pointing at
// the blank placeholder image profile.png shipped beside this file.
using System;
using System.Collections.Generic;
using System.IO;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod
    {
        GET,
    }

    public interface IResult
    {
        string Error { get; }

        IDictionary<string, object> ResultDictionary { get; }

        string RawResult { get; }

        bool Cancelled { get; }
    }

    public interface IGraphResult : IResult
    {
    }

    public interface ILoginResult : IResult
    {
    }

    class Result : IGraphResult, ILoginResult
    {
        public string Error { get; set; }

        public IDictionary<string, object> ResultDictionary { get; set; } = new Dictionary<string, object>();

        public string RawResult => Newtonsoft.Json.JsonConvert.SerializeObject(ResultDictionary);

        public bool Cancelled { get; set; }
    }

    public static class FB
    {
        static string UserId => Environment.GetEnvironmentVariable("FB_USER_ID");

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn { get; private set; }

        public static void Init(InitDelegate onInitComplete)
        {
            IsInitialized = true;
            onInitComplete();
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            IsLoggedIn = IsInitialized && !string.IsNullOrEmpty(UserId);
            callback(new Result { Cancelled = !IsLoggedIn });
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
        {
            var result = new Result();
            if (!IsLoggedIn)
                result.Error = "not signed in";
            else if (query == "me")
            {
                result.ResultDictionary["id"] = UserId;
                result.ResultDictionary["name"] = Environment.GetEnvironmentVariable("FB_USER_NAME") ?? string.Empty;
            }
            else if (query.StartsWith("me/picture"))
                result.ResultDictionary["data"] = new Dictionary<string, object>
                {
                    ["url"] = new Uri(Path.Combine(AppContext.BaseDirectory, "profile.png")).AbsoluteUri,
                };
            else
                result.Error = "unknown graph query " + query;
            callback(result);
        }
    }
}
