/*
 * Builds the API base address from the GAME_API_HOST variable or a fallback host, with port 4000,
 * v1 and a trailing slash for endpoint names.
 */
using UnityEngine;

namespace Assets.Script.API
{
    class APIConstants
    {
        public static readonly string host = System.Environment.GetEnvironmentVariable("GAME_API_HOST") ?? "203.0.113.10";
        public const string port = "4000";
        public const string version = "v1";
        public static string URI
        {
            get { return "http://" + host + ":" + port + "/" +version +"/";}
        }
    }
}
