// Stand-in for the Facebook SDK (Facebook.Unity): Graph calls answered from the responses the host gave, and the signed-in token.
using System;
using System.Collections.Generic;
using Facebook.MiniJSON;
using UnityEngine;

namespace Facebook.Unity
{
    public enum HttpMethod { GET, POST, DELETE }

    public interface IGraphResult
    {
        string Error { get; }
        bool Cancelled { get; }
        string RawResult { get; }
        IDictionary<string, object> ResultDictionary { get; }
        Texture2D Texture { get; }
    }

    public static class FB
    {
        class Result : IGraphResult
        {
            public string Error { get; set; }
            public bool Cancelled { get; set; }
            public string RawResult { get; set; }
            public IDictionary<string, object> ResultDictionary { get { return Json.Deserialize(RawResult) as Dictionary<string, object>; } }
            public Texture2D Texture { get; set; }
        }

        static readonly Dictionary<string, Result> responses = new Dictionary<string, Result>();
        static FB() { Engine.Resetting += responses.Clear; }

        // Host: what the Graph service answers for a query, as raw JSON or as a picture.
        public static void SetResponse(string query, string rawResult) { responses[query] = new Result { RawResult = rawResult }; }
        public static void SetResponse(string query, Texture2D texture) { responses[query] = new Result { Texture = texture }; }

        public static void API(string query, HttpMethod method, Action<IGraphResult> callback)
        {
            Result r;
            if (!responses.TryGetValue(query, out r))
                r = new Result { Error = "Unknown query: " + query };
            callback(r);
        }
    }

    public class AccessToken
    {
        static AccessToken() { Engine.Resetting += () => CurrentAccessToken = null; }

        public AccessToken(string tokenString, string userId) { TokenString = tokenString; UserId = userId; }

        // Null until the host signs a player in.
        public static AccessToken CurrentAccessToken { get; set; }
        public string TokenString { get; private set; }
        public string UserId { get; private set; }
    }
}
