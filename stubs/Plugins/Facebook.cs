// Plain stand-in for the Facebook SDK (a sign-in service, not rebuilt here). Init succeeds; log-in signs in
// as the local user named in its settings file (FacebookUser.json beside the program); the graph path
// me/invitable_friends pages over that file's friend list with before/after cursors; an app request is
// answered as sent (not cancelled).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace Facebook.Unity
{
    public interface IResult
    {
        string Error { get; }
        string RawResult { get; }
    }

    public interface ILoginResult : IResult { }
    public interface IGraphResult : IResult { }
    public interface IAppRequestResult : IResult { }

    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod { GET, POST, DELETE }

    public class AccessToken
    {
        public string UserId { get; private set; }

        public static AccessToken CurrentAccessToken { get; internal set; }

        internal AccessToken(string userId) { UserId = userId; }
    }

    class Result : ILoginResult, IGraphResult, IAppRequestResult
    {
        public string Error { get; set; }
        public string RawResult { get; set; }
    }

    public static class FB
    {
        /// <summary>Host: the settings file with the local user and friends.</summary>
        public static string SettingsFile = Path.Combine(AppContext.BaseDirectory, "FacebookUser.json");

        public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            if (onInitComplete != null) onInitComplete();
        }

        static JsonElement Settings()
        {
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(SettingsFile))) return doc.RootElement.Clone();
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            var result = new Result();
            try
            {
                string id = Settings().GetProperty("id").GetString();
                AccessToken.CurrentAccessToken = new AccessToken(id);
                result.RawResult = "{\"user_id\":\"" + id + "\"}";
            }
            catch (Exception e) when (e is IOException || e is JsonException || e is KeyNotFoundException)
            {
                result.Error = "log-in failed: " + e.Message;
            }
            if (callback != null) callback(result);
        }

        /// <summary>Test only: signs out (as a new start of the game is).</summary>
        public static void LogOut() { AccessToken.CurrentAccessToken = null; }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            var result = new Result();
            string[] parts = query.Split('?');
            if (!IsLoggedIn) result.Error = "not logged in";
            else if (parts[0] != "me/invitable_friends" || method != HttpMethod.GET) result.Error = "unsupported request: " + query;
            else result.RawResult = FriendsPage(parts.Length > 1 ? parts[1] : "");
            if (callback != null) callback(result);
        }

        static string Cursor(int index) { return Convert.ToBase64String(Encoding.UTF8.GetBytes(index.ToString())); }
        static int FromCursor(string cursor) { return int.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(cursor))); }

        static string FriendsPage(string queryString)
        {
            var args = queryString.Split('&').Select(a => a.Split('=', 2)).Where(a => a.Length == 2).ToDictionary(a => a[0], a => Uri.UnescapeDataString(a[1]));
            JsonElement[] friends = Settings().GetProperty("friends").EnumerateArray().ToArray();
            string v;
            int limit = args.TryGetValue("limit", out v) ? int.Parse(v) : 25;
            int start = 0;
            if (args.TryGetValue("after", out v)) start = FromCursor(v) + 1;
            else if (args.TryGetValue("before", out v)) start = Math.Max(0, FromCursor(v) - limit);
            int end = Math.Min(friends.Length, start + limit);

            var page = new Dictionary<string, object>();
            page["data"] = friends.Skip(start).Take(end - start).Select(f => new Dictionary<string, string>
            {
                { "id", f.GetProperty("id").GetString() },
                { "name", f.GetProperty("name").GetString() },
            }).ToList();
            var paging = new Dictionary<string, object>();
            paging["cursors"] = new Dictionary<string, string> { { "before", Cursor(start) }, { "after", Cursor(end - 1) } };
            if (end < friends.Length) paging["next"] = "me/invitable_friends?limit=" + limit + "&after=" + Cursor(end - 1);
            if (start > 0) paging["previous"] = "me/invitable_friends?limit=" + limit + "&before=" + Cursor(start);
            page["paging"] = paging;
            return JsonSerializer.Serialize(page);
        }

        public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
        {
            var result = new Result();
            if (!IsLoggedIn) result.Error = "not logged in";
            else result.RawResult = JsonSerializer.Serialize(new Dictionary<string, object> { { "request", Guid.NewGuid().ToString("N") }, { "to", (to ?? new string[0]).ToList() } });
            if (callback != null) callback(result);
        }
    }
}
