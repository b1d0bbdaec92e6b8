/*
 * Login response model built through IResult.Create. FromJSON reads token, coins and rating with
 * Newtonsoft, parsing the string once per field. A missing key throws instead of leaving a default
 * value.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using Assets.Script.API;


namespace Assets.Script.API

{
    public class LogInResult : IResult<LogInResult>
    {
        public string token;
        public int coins;
        public int rating;
        protected override void FromJSON(string json)
        {

            token = (JObject.Parse(json)["token"]).ToString();
            coins = (Int32)JObject.Parse(json)["coins"];
            rating = (Int32)JObject.Parse(json)["rating"];

        }
    }
}
