// Stand-in for the game's level server (the *.php endpoints under urlAWS, Game1.16.cs and
// Game1.axml.cs) and its S3 storage (path-style /{bucket}/{key} for AWSSDK.S3). One HttpListener
// on 127.0.0.1. Published levels, votes, plays and S3 objects live in memory and, when a data
// folder is given, in that folder (state.json plus one file per object), so a restart keeps them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;

namespace LevelServerStub
{
    /// <summary>A published level as newlevel.php recorded it, with its plays and votes.</summary>
    public class LevelRecord
    {
        public string Guid { get; set; }
        public string Name { get; set; }
        public int Version { get; set; }
        public string UserId { get; set; }
        public string Sys { get; set; }
        public string Fv { get; set; }
        /// <summary>Order of the first publication (a running number; larger is newer).</summary>
        public long FirstPublished { get; set; }
        /// <summary>Order of the last publication or re-publication.</summary>
        public long LastPublished { get; set; }
        public int Plays { get; set; }
        public int Leaves { get; set; }
        /// <summary>Star value (1..5) per user id; a repeat vote replaces the user's previous one.</summary>
        public Dictionary<string, int> Votes { get; set; } = new Dictionary<string, int>();

        [JsonIgnore]
        public int VoteSum
        {
            get { return Votes.Values.Sum(); }
        }

        [JsonIgnore]
        public int VoteCount
        {
            get { return Votes.Count; }
        }

        [JsonIgnore]
        public double Average
        {
            get { return Votes.Count == 0 ? 0 : (double)VoteSum / Votes.Count; }
        }
    }

    public class StoredObject
    {
        public string Bucket { get; set; }
        public string Key { get; set; }
        public string ContentType { get; set; }
        public string ETag { get; set; }
        public DateTime LastModified { get; set; }
        public string File { get; set; }
        [JsonIgnore]
        public byte[] Data { get; set; }
    }

    public class LevelServerState
    {
        public long Sequence { get; set; }
        public List<LevelRecord> Levels { get; set; } = new List<LevelRecord>();
        public List<StoredObject> Objects { get; set; } = new List<StoredObject>();
    }

    public class LevelServer : IDisposable
    {
        public const int PageSize = 10;

        private readonly HttpListener listener;
        private readonly object sync = new object();
        private LevelServerState state = new LevelServerState();

        /// <summary>Base URL without a trailing slash, e.g. "http://127.0.0.1:8642".</summary>
        public string Url { get; private set; }
        public int Port { get; private set; }
        /// <summary>Folder the data is kept in, or null when it lives in memory only.</summary>
        public string DataFolder { get; private set; }
        /// <summary>When set, one line per request is written here.</summary>
        public TextWriter Log { get; set; }

        /// <summary>Listens on http://127.0.0.1:{port}/; port 0 picks a free loopback port.</summary>
        public LevelServer(int port = 0, string dataFolder = null)
        {
            DataFolder = dataFolder;
            Load();
            for (int attempt = 0; ; attempt++)
            {
                int tryPort = port != 0 ? port : FreePort();
                listener = new HttpListener();
                listener.Prefixes.Add("http://127.0.0.1:" + tryPort + "/");
                try
                {
                    listener.Start();
                    Port = tryPort;
                    break;
                }
                catch (HttpListenerException) when (port == 0 && attempt < 10)
                {
                    listener.Close();
                }
            }
            Url = "http://127.0.0.1:" + Port;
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
            public long? Length;
            public Dictionary<string, string> Headers = new Dictionary<string, string>();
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
                foreach (KeyValuePair<string, string> header in reply.Headers)
                    response.Headers[header.Key] = header.Value;
                response.ContentLength64 = reply.Length ?? reply.Body.Length;
                if (request.HttpMethod != "HEAD")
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
            level.UserId = userid;
            level.Sys = Arg(query, "sys");
            level.Fv = Arg(query, "fv");
            level.LastPublished = ++state.Sequence;
            Save();
            return Text("");
        }

        private Reply Analytics(Dictionary<string, string> query)
        {
            LevelRecord level = FindLevel(Arg(query, "id"));
            if (level == null)
                return Text("unknown level");
            string value = Arg(query, "value");
            if (value == "1")
                level.Plays++;
            else if (value == "2")
                level.Leaves++;
            else
                return Text("error: value must be 1 or 2");
            Save();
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
            Save();
            return Text("");
        }
        #endregion

        #region S3
        private Reply S3(HttpListenerRequest request, string bucket, string key)
        {
            string method = request.HttpMethod;
            if (bucket == "")
                return S3Error(400, "InvalidRequest", "Bucket listing is not supported by this stand-in.", bucket, key);
            if (key == "")
            {
                // Create bucket / head bucket: buckets exist as soon as they are named.
                if (method == "PUT" || method == "HEAD")
                    return new Reply();
                return S3Error(501, "NotImplemented", "Listing objects is not supported by this stand-in.", bucket, key);
            }
            if (method == "PUT")
            {
                byte[] data = ReadBody(request);
                string md5 = request.Headers["Content-MD5"];
                if (!string.IsNullOrEmpty(md5) && md5.Trim() != Convert.ToBase64String(MD5.HashData(data)))
                    return S3Error(400, "BadDigest", "The Content-MD5 you specified did not match what we received.", bucket, key);
                Reply stored = new Reply();
                lock (sync)
                    stored.Headers["ETag"] = StoreObject(bucket, key, data, request.ContentType ?? "binary/octet-stream").ETag;
                return stored;
            }
            if (method == "GET" || method == "HEAD")
            {
                StoredObject o;
                lock (sync)
                    o = FindObject(bucket, key);
                if (o == null)
                    return S3Error(404, "NoSuchKey", "The specified key does not exist.", bucket, key);
                Reply reply = new Reply();
                reply.ContentType = o.ContentType;
                reply.Headers["ETag"] = o.ETag;
                reply.Headers["Last-Modified"] = o.LastModified.ToString("R");
                if (method == "GET")
                    reply.Body = o.Data;
                else
                    reply.Length = o.Data.Length;
                return reply;
            }
            return S3Error(405, "MethodNotAllowed", "The specified method is not allowed against this resource.", bucket, key);
        }

        private static Reply S3Error(int status, string code, string message, string bucket, string key)
        {
            Reply reply = Text("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<Error><Code>" + code + "</Code><Message>" + message
                + "</Message><BucketName>" + Xml(bucket) + "</BucketName><Key>" + Xml(key) + "</Key><RequestId>stub</RequestId></Error>");
            reply.Status = status;
            reply.ContentType = "application/xml";
            return reply;
        }

        private static string Xml(string text)
        {
            return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
        }

        /// <summary>The body as sent: AWSSDK.S3 3.7.304.1 sends a plain body, not aws-chunked.</summary>
        private static byte[] ReadBody(HttpListenerRequest request)
        {
            MemoryStream body = new MemoryStream();
            request.InputStream.CopyTo(body);
            return body.ToArray();
        }

        private StoredObject FindObject(string bucket, string key)
        {
            return state.Objects.FirstOrDefault(o => o.Bucket == bucket && o.Key == key);
        }

        private StoredObject StoreObject(string bucket, string key, byte[] data, string contentType)
        {
            StoredObject o = FindObject(bucket, key);
            if (o == null)
            {
                o = new StoredObject();
                o.Bucket = bucket;
                o.Key = key;
                o.File = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(bucket + "\n" + key))).ToLowerInvariant();
                state.Objects.Add(o);
            }
            o.Data = data;
            o.ContentType = contentType;
            o.ETag = "\"" + Convert.ToHexString(MD5.HashData(data)).ToLowerInvariant() + "\"";
            o.LastModified = DateTime.UtcNow;
            if (DataFolder != null)
                File.WriteAllBytes(Path.Combine(DataFolder, "objects", o.File), data);
            Save();
            return o;
        }
        #endregion

        #region Data folder
        private void Load()
        {
            if (DataFolder == null)
                return;
            Directory.CreateDirectory(Path.Combine(DataFolder, "objects"));
            string file = Path.Combine(DataFolder, "state.json");
            if (!File.Exists(file))
                return;
            state = JsonSerializer.Deserialize<LevelServerState>(File.ReadAllText(file));
            foreach (StoredObject o in state.Objects.ToArray())
            {
                string objectFile = Path.Combine(DataFolder, "objects", o.File);
                if (File.Exists(objectFile))
                    o.Data = File.ReadAllBytes(objectFile);
                else
                    state.Objects.Remove(o);
            }
        }

        /// <summary>Called under the lock after every change.</summary>
        private void Save()
        {
            if (DataFolder == null)
                return;
            string file = Path.Combine(DataFolder, "state.json");
            File.WriteAllText(file + ".tmp", JsonSerializer.Serialize(state, new JsonSerializerOptions { WriteIndented = true }));
            File.Move(file + ".tmp", file, true);
        }
        #endregion
    }
}
