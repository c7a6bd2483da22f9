// Stand-in for the game's level server (the *.php endpoints under urlAWS, Game1.Online.cs
// and Game1.EditorAndLevelList.cs) and its S3 storage (path-style /{bucket}/{key} for AWSSDK.S3).
// One HttpListener on 127.0.0.1. Published levels, votes, plays and S3 objects live in memory
// while it runs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace LevelServerStub
{
    /// <summary>A published level as newlevel.php recorded it, with its plays and votes.</summary>
    public class LevelRecord
    {
        public string Guid { get; set; }
        public string Name { get; set; }
        public int Version { get; set; }
        /// <summary>Order of the first publication (a running number; larger is newer).</summary>
        public long FirstPublished { get; set; }
        /// <summary>Order of the last publication or re-publication.</summary>
        public long LastPublished { get; set; }
        public int Plays { get; set; }
        /// <summary>Star value (1..5) per user id; a repeat vote replaces the user's previous one.</summary>
        public Dictionary<string, int> Votes { get; } = new Dictionary<string, int>();

        public int VoteSum
        {
            get { return Votes.Values.Sum(); }
        }

        public int VoteCount
        {
            get { return Votes.Count; }
        }

        public double Average
        {
            get { return Votes.Count == 0 ? 0 : (double)VoteSum / Votes.Count; }
        }
    }

    public class LevelServerState
    {
        public long Sequence { get; set; }
        public List<LevelRecord> Levels { get; } = new List<LevelRecord>();
        /// <summary>S3 objects by "{bucket}/{key}".</summary>
        public Dictionary<string, byte[]> Objects { get; } = new Dictionary<string, byte[]>();
    }

    public class LevelServer : IDisposable
    {
        public const int PageSize = 10;

        private readonly HttpListener listener;
        private readonly object sync = new object();
        private readonly LevelServerState state = new LevelServerState();

        /// <summary>Base URL without a trailing slash, e.g. "http://127.0.0.1:8642".</summary>
        public string Url { get; private set; }
        /// <summary>When set, one line per request is written here.</summary>
        public TextWriter Log { get; set; }

        /// <summary>Listens on http://127.0.0.1:{port}/; port 0 picks a free loopback port.</summary>
        public LevelServer(int port = 0)
        {
            for (int attempt = 0; ; attempt++)
            {
                int tryPort = port != 0 ? port : FreePort();
                listener = new HttpListener();
                listener.Prefixes.Add("http://127.0.0.1:" + tryPort + "/");
                try
                {
                    listener.Start();
                    Url = "http://127.0.0.1:" + tryPort;
                    break;
                }
                catch (HttpListenerException) when (port == 0 && attempt < 10)
                {
                    listener.Close();
                }
            }
            Task.Run(Serve);
        }

        public static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public void Dispose()
        {
            try
            {
                listener.Close();
            }
            catch (Exception)
            {
            }
        }

        #region HTTP
        private class Reply
        {
            public int Status = 200;
            public string ContentType = "text/plain; charset=utf-8";
            public byte[] Body = new byte[0];
        }

        private async Task Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                _ = Task.Run(() => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            Reply reply;
            try
            {
                reply = Route(request);
            }
            catch (Exception e)
            {
                reply = Text(e.GetType().Name + ": " + e.Message);
                reply.Status = 500;
            }
            try
            {
                HttpListenerResponse response = context.Response;
                response.StatusCode = reply.Status;
                response.ContentType = reply.ContentType;
                response.ContentLength64 = reply.Body.Length;
                response.OutputStream.Write(reply.Body, 0, reply.Body.Length);
                response.Close();
            }
            catch (Exception)
            {
                // The client went away.
            }
            TextWriter log = Log;
            if (log != null)
            {
                lock (log)
                    log.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + request.HttpMethod + " " + request.RawUrl + " -> " + reply.Status + " (" + reply.Body.Length + " bytes)");
            }
        }

        private Reply Route(HttpListenerRequest request)
        {
            string raw = request.RawUrl ?? "/";
            if (!raw.StartsWith("/"))
                raw = new Uri(raw).PathAndQuery;
            int q = raw.IndexOf('?');
            string path = q < 0 ? raw : raw.Substring(0, q);
            Dictionary<string, string> query = ParseQuery(q < 0 ? "" : raw.Substring(q + 1));
            string[] parts = path.Substring(1).Split('/', 2);
            // A single path segment ending in .php is a server script; anything else is S3.
            if (parts.Length == 1 && parts[0].EndsWith(".php", StringComparison.OrdinalIgnoreCase))
                return Php(parts[0].ToLowerInvariant(), query);
            return S3(request, Uri.UnescapeDataString(parts[0]), parts.Length > 1 ? Uri.UnescapeDataString(parts[1]) : "");
        }

        private static Dictionary<string, string> ParseQuery(string query)
        {
            Dictionary<string, string> result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string pair in query.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                string key = eq < 0 ? pair : pair.Substring(0, eq);
                string value = eq < 0 ? "" : pair.Substring(eq + 1);
                result[Uri.UnescapeDataString(key.Replace('+', ' '))] = Uri.UnescapeDataString(value.Replace('+', ' '));
            }
            return result;
        }

        private static string Arg(Dictionary<string, string> query, string name)
        {
            string value;
            return query.TryGetValue(name, out value) ? value.Trim() : null;
        }

        private static Reply Text(string text)
        {
            Reply reply = new Reply();
            reply.Body = Encoding.UTF8.GetBytes(text);
            return reply;
        }
        #endregion

        #region Level server (*.php)
        private Reply Php(string script, Dictionary<string, string> query)
        {
            int index;
            if (!int.TryParse(Arg(query, "i"), NumberStyles.Integer, CultureInfo.InvariantCulture, out index) || index < 0)
                index = 0;
            lock (sync)
            {
                IEnumerable<LevelRecord> levels = state.Levels;
                switch (script)
                {
                    case "getlevelsspotlight.php":
                        // Featured: best rated, then most played; the client features the first.
                        return List(levels.OrderByDescending(l => l.Average).ThenByDescending(l => l.Plays).ThenByDescending(l => l.VoteCount).ThenByDescending(l => l.LastPublished), 0);
                    case "getlevels.php":
                        // Most played.
                        return List(levels.OrderByDescending(l => l.Plays).ThenByDescending(l => l.LastPublished), index);
                    case "getlevels2.php":
                        // Best rated: average stars, then number of votes.
                        return List(levels.OrderByDescending(l => l.Average).ThenByDescending(l => l.VoteCount).ThenByDescending(l => l.Plays).ThenByDescending(l => l.LastPublished), index);
                    case "getlevels3.php":
                        // Random map: the request has no index, so every call draws a new sample.
                        return List(levels.OrderBy(l => Random.Shared.Next()), 0);
                    case "getlevels4.php":
                        // Latest: most recently published or re-published first.
                        return List(levels.OrderByDescending(l => l.LastPublished), index);
                    case "getlevels5.php":
                        // Recently added: first publication, newest first.
                        return List(levels.OrderByDescending(l => l.FirstPublished), index);
                    case "searchlevels.php":
                        return List(Search(levels, Arg(query, "mapid"), Arg(query, "name")).OrderByDescending(l => l.LastPublished), index);
                    case "newlevel.php":
                        return NewLevel(query);
                    case "analytics.php":
                        return Analytics(query);
                    case "ratelevel.php":
                        return RateLevel(query);
                }
            }
            Reply notFound = Text("unknown script " + script);
            notFound.Status = 404;
            return notFound;
        }

        /// <summary>guid;name;votesum;votecount;version; per level, up to one page from index.</summary>
        private static Reply List(IEnumerable<LevelRecord> levels, int index)
        {
            StringBuilder text = new StringBuilder();
            foreach (LevelRecord l in levels.Skip(index).Take(PageSize))
                text.Append(l.Guid).Append(';').Append(l.Name).Append(';').Append(l.VoteSum).Append(';').Append(l.VoteCount).Append(';').Append(l.Version).Append(';');
            return Text(text.ToString());
        }

        private static IEnumerable<LevelRecord> Search(IEnumerable<LevelRecord> levels, string mapid, string name)
        {
            if (!string.IsNullOrEmpty(mapid))
                levels = levels.Where(l => string.Equals(l.Guid, mapid, StringComparison.OrdinalIgnoreCase));
            if (!string.IsNullOrEmpty(name))
                levels = levels.Where(l => l.Name.Contains(CleanName(name), StringComparison.OrdinalIgnoreCase));
            return levels;
        }

        /// <summary>The list format is ';'-separated, so a ';' in a name becomes ','.</summary>
        private static string CleanName(string name)
        {
            return name.Replace(';', ',').Replace('\r', ' ').Replace('\n', ' ');
        }

        private LevelRecord FindLevel(string guid)
        {
            if (string.IsNullOrEmpty(guid))
                return null;
            return state.Levels.FirstOrDefault(l => string.Equals(l.Guid, guid, StringComparison.OrdinalIgnoreCase));
        }

        private Reply NewLevel(Dictionary<string, string> query)
        {
            string mapid = Arg(query, "mapid");
            string userid = Arg(query, "userid");
            string name = Arg(query, "name");
            int version;
            if (string.IsNullOrEmpty(mapid) || mapid.Contains(';'))
                return Text("error: missing or invalid mapid");
            if (!int.TryParse(Arg(query, "version"), NumberStyles.Integer, CultureInfo.InvariantCulture, out version))
                return Text("error: missing or invalid version");
            if (string.IsNullOrEmpty(userid))
                return Text("error: missing userid");
            if (name == null)
                return Text("error: missing name");

            LevelRecord level = FindLevel(mapid);
            if (level == null)
            {
                level = new LevelRecord();
                level.Guid = mapid;
                level.FirstPublished = ++state.Sequence;
                state.Levels.Add(level);
            }
            level.Name = CleanName(name);
            level.Version = version;
            level.LastPublished = ++state.Sequence;
            return Text("");
        }

        private Reply Analytics(Dictionary<string, string> query)
        {
            LevelRecord level = FindLevel(Arg(query, "id"));
            if (level == null)
                return Text("unknown level");
            // 1: the level was started; 2: it was left to the list, which no reply counts.
            string value = Arg(query, "value");
            if (value == "1")
                level.Plays++;
            else if (value != "2")
                return Text("error: value must be 1 or 2");
            return Text("");
        }

        private Reply RateLevel(Dictionary<string, string> query)
        {
            LevelRecord level = FindLevel(Arg(query, "id"));
            if (level == null)
                return Text("unknown level");
            int value;
            if (!int.TryParse(Arg(query, "value"), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) || value < 1 || value > 5)
                return Text("error: value must be 1..5");
            string user = Arg(query, "user");
            if (string.IsNullOrEmpty(user))
                return Text("error: missing user");
            level.Votes[user] = value;
            return Text("");
        }
        #endregion

        #region S3
        private Reply S3(HttpListenerRequest request, string bucket, string key)
        {
            if (request.HttpMethod == "PUT")
            {
                // The Authorization header is never checked and any bucket name is accepted, where
                // S3 answers a bad signature with 403 and an unknown bucket with NoSuchBucket.
                byte[] data = ReadBody(request);
                lock (sync)
                    state.Objects[bucket + "/" + key] = data;
                // The reply carries no ETag header, which S3 sends for every stored object.
                return new Reply();
            }
            // Every method other than PUT is answered as a read, so a DELETE removes nothing,
            // where S3 deletes the object.
            Reply reply = new Reply();
            lock (sync)
            {
                byte[] data;
                if (state.Objects.TryGetValue(bucket + "/" + key, out data))
                {
                    reply.ContentType = "application/octet-stream";
                    reply.Body = data;
                }
                else
                {
                    // The 404 has an empty body, where S3 sends an XML error document with the
                    // code NoSuchKey.
                    reply.Status = 404;
                }
            }
            return reply;
        }

        /// <summary>The body as sent: AWSSDK.S3 3.7.304.1 sends a plain body, not aws-chunked.</summary>
        private static byte[] ReadBody(HttpListenerRequest request)
        {
            MemoryStream body = new MemoryStream();
            request.InputStream.CopyTo(body);
            return body.ToArray();
        }
        #endregion
    }
}
