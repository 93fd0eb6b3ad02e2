// Stand-in for the Firebase Unity SDK (Firebase app and Realtime Database): the database is a JSON
// tree kept in memory. Stand-in only: DatabaseReference.HostGetRawJsonValue reads a path back.
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;

namespace Firebase
{
    public enum DependencyStatus { Available }

    public sealed class FirebaseApp
    {
        public static FirebaseApp DefaultInstance { get; } = new FirebaseApp();

        /// <summary>The in-memory database needs nothing more: it is available.</summary>
        public static Task<DependencyStatus> CheckAndFixDependenciesAsync() { return Task.Run(() => DependencyStatus.Available); }
    }
}

namespace Firebase.Database
{
    public sealed class FirebaseDatabase
    {
        internal JsonNode tree = new JsonObject();
        public static FirebaseDatabase DefaultInstance { get; } = new FirebaseDatabase();
        public DatabaseReference RootReference { get { return new DatabaseReference(this, new string[0]); } }
    }

    public sealed class DatabaseReference
    {
        static long pushes;
        readonly FirebaseDatabase database;
        readonly string[] path;

        internal DatabaseReference(FirebaseDatabase database, string[] path)
        {
            this.database = database;
            this.path = path;
        }

        public DatabaseReference Child(string pathString)
        {
            string[] more = pathString.Split('/', System.StringSplitOptions.RemoveEmptyEntries);
            string[] joined = new string[path.Length + more.Length];
            path.CopyTo(joined, 0);
            more.CopyTo(joined, path.Length);
            return new DatabaseReference(database, joined);
        }

        /// <summary>A new child with a unique key that sorts in the order of the pushes.</summary>
        public DatabaseReference Push() { return Child("-" + Interlocked.Increment(ref pushes).ToString("D19")); }

        public Task SetRawJsonValueAsync(string jsonValue)
        {
            lock (database)
            {
                JsonNode value = JsonNode.Parse(jsonValue);
                if (path.Length == 0)
                {
                    database.tree = value;
                    return Task.CompletedTask;
                }
                JsonObject node = database.tree as JsonObject ?? (JsonObject)(database.tree = new JsonObject());
                for (int i = 0; i < path.Length - 1; i++)
                {
                    if (!(node[path[i]] is JsonObject next)) node[path[i]] = next = new JsonObject();
                    node = next;
                }
                node[path[path.Length - 1]] = value;
            }
            return Task.CompletedTask;
        }

        /// <summary>Stand-in only: the value stored at this path as JSON, or null.</summary>
        public string HostGetRawJsonValue()
        {
            lock (database)
            {
                JsonNode node = database.tree;
                foreach (string key in path) node = (node as JsonObject)?[key];
                return node?.ToJsonString();
            }
        }
    }
}
