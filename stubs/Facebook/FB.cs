// Stand-in for the Facebook SDK for Unity: login succeeds as a local user and is kept on the device (the data folder); nothing leaves this machine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod { GET, POST }

    public interface IResult
    {
        string Error { get; }
        IDictionary<string, object> ResultDictionary { get; }
        string RawResult { get; }
        bool Cancelled { get; }
    }

    public interface IGraphResult : IResult
    {
        Texture2D Texture { get; }
    }

    public interface ILoginResult : IResult { }

    public interface IShareResult : IResult { }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }

        public string TokenString { get; }
        public IEnumerable<string> Permissions { get; }

        internal AccessToken(string tokenString, IEnumerable<string> permissions)
        {
            TokenString = tokenString;
            Permissions = permissions.ToList();
        }
    }

    public static class FB
    {
        const string LocalUserId = "local-user";
        static readonly string LocalUserName = Environment.UserName;

        // A new run of the game is a new process: nobody is logged in until Init reads the login kept on the device.
        static FB() => Host.Resetting += () => { AccessToken.CurrentAccessToken = null; IsInitialized = false; };

        static string LoginPath => Path.Combine(Application.persistentDataPath, "facebook-login.json");

        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn => AccessToken.CurrentAccessToken != null;

        /// <summary>
        /// Init finishes and calls back before it returns here, unlike the SDK, whose
        /// initialization completes asynchronously.
        /// </summary>
        public static void Init(InitDelegate onInitComplete = null)
        {
            IsInitialized = true;
            if (File.Exists(LoginPath))
            {
                var kept = JsonConvert.DeserializeObject<string[]>(File.ReadAllText(LoginPath));
                AccessToken.CurrentAccessToken = new AccessToken(kept[0], kept.Skip(1));
            }
            onInitComplete?.Invoke();
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            LogIn(permissions ?? new[] { "public_profile" }, callback);
        }

        public static void LogInWithPublishPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            LogIn(permissions ?? new[] { "publish_actions" }, callback);
        }

        static void LogIn(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            var old = AccessToken.CurrentAccessToken;
            var granted = (old != null ? old.Permissions : Enumerable.Empty<string>()).Union(permissions);
            AccessToken.CurrentAccessToken = new AccessToken(old?.TokenString ?? Guid.NewGuid().ToString("N"), granted);
            // The token and its permissions, kept for the next launch.
            File.WriteAllText(LoginPath, JsonConvert.SerializeObject(new[] { AccessToken.CurrentAccessToken.TokenString }.Concat(AccessToken.CurrentAccessToken.Permissions)));
            Debug.Log("FB: logged in as local user with " + string.Join(",", AccessToken.CurrentAccessToken.Permissions));
            callback?.Invoke(Result.Ok(new Dictionary<string, object> {
                { "user_id", LocalUserId },
                { "access_token", AccessToken.CurrentAccessToken.TokenString },
            }));
        }

        /// <summary>
        /// The callback runs before API returns here, unlike the SDK, which answers later, once the
        /// Graph request comes back over the network.
        /// </summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            callback?.Invoke(Answer(query, method));
        }

        static Result Answer(string query, HttpMethod method)
        {
            int q = query.IndexOf('?');
            string[] path = (q < 0 ? query : query.Substring(0, q)).Trim('/').Split('/');
            var args = new Dictionary<string, string>();
            if (q >= 0)
            {
                foreach (var pair in query.Substring(q + 1).Split('&'))
                {
                    int eq = pair.IndexOf('=');
                    args[eq < 0 ? pair : pair.Substring(0, eq)] = eq < 0 ? "" : Uri.UnescapeDataString(pair.Substring(eq + 1));
                }
            }

            if (!IsLoggedIn)
                return Result.Fail("Not logged in");
            if (path[0] != "me" && path[0] != LocalUserId)
                return Result.Fail("Unknown user " + path[0]);

            if (path.Length == 1 && method == HttpMethod.GET)
            {
                var fields = args.TryGetValue("fields", out var f) ? f.Split(',') : new[] { "id", "name" };
                var user = new Dictionary<string, object> { { "id", LocalUserId }, { "name", LocalUserName } };
                return Result.Ok(user.Where(kv => fields.Contains(kv.Key)).ToDictionary(kv => kv.Key, kv => kv.Value));
            }
            if (path.Length == 2 && path[1] == "picture" && method == HttpMethod.GET)
            {
                int size = args.TryGetValue("type", out var type) && type == "large" ? 200 : 50;
                int width = args.TryGetValue("width", out var w) ? int.Parse(w) : size;
                int height = args.TryGetValue("height", out var h) ? int.Parse(h) : size;
                if (args.TryGetValue("redirect", out var r) && r == "0")
                {
                    // No picture is hosted anywhere, so the answer carries no URL.
                    return Result.Ok(new Dictionary<string, object> { { "data", new Dictionary<string, object> {
                        { "url", "" }, { "width", width }, { "height", height }, { "is_silhouette", true } } } });
                }
                var result = Result.Ok(new Dictionary<string, object>());
                // Nothing is drawn into this texture, unlike the SDK, whose Texture holds the
                // downloaded picture.
                result.Texture = new Texture2D(width, height);
                return result;
            }
            // No score is kept here, while the Graph API stores it for the user.
            if (path.Length == 2 && path[1] == "scores" && method == HttpMethod.POST)
                return Result.Ok(new Dictionary<string, object> { { "success", true } });

            return Result.Fail("Unsupported query " + method + " " + query);
        }

        /// <summary>
        /// No share dialog opens here and success with a new postId comes back at once, unlike the
        /// SDK, which shows a dialog that the player may cancel.
        /// </summary>
        public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            Debug.Log("FB: shared link " + contentURL + " " + contentTitle);
            callback?.Invoke(Result.Ok(new Dictionary<string, object> { { "postId", Guid.NewGuid().ToString("N") } }));
        }

        public static void FeedShare(string toId = "", Uri link = null, string linkName = "", string linkCaption = "", string linkDescription = "", Uri picture = null, string mediaSource = "", FacebookDelegate<IShareResult> callback = null)
        {
            Debug.Log("FB: feed share " + link + " " + linkName);
            callback?.Invoke(Result.Ok(new Dictionary<string, object> { { "postId", Guid.NewGuid().ToString("N") } }));
        }

        class Result : IGraphResult, ILoginResult, IShareResult
        {
            public string Error { get; private set; }
            public IDictionary<string, object> ResultDictionary { get; private set; }
            public string RawResult { get; private set; }
            /// <summary>
            /// Always false here, unlike the SDK, where a login or share that the player backs out
            /// of reports Cancelled.
            /// </summary>
            public bool Cancelled => false;
            public Texture2D Texture { get; set; }

            public static Result Ok(Dictionary<string, object> data) =>
                new Result { ResultDictionary = data, RawResult = JsonConvert.SerializeObject(data) };

            public static Result Fail(string error) => new Result { Error = error };
        }
    }
}
