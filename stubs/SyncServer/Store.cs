// Stand-in for the app's remote server: its data store. Every table is a JSON array in
// <data>/<name>.json (one per sync route, named by the route in lower case, plus server-side
// tables: users, tokens, sessions, reservations, collisions, deleteditems, offlinenumbers).
// A row's "_modified" stamp (UTC) drives incremental downloads and is never sent to the app.
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace SyncServer;

public sealed class Store
{
    public static readonly JsonNodeOptions Opt = new() { PropertyNameCaseInsensitive = true };
    public const string Stamp = "_modified";
    static readonly JsonSerializerOptions Indented = new() { WriteIndented = true };
    static long _version = DateTime.UtcNow.Ticks;

    readonly string _dir;
    readonly Dictionary<string, List<JsonObject>> _tables = new(StringComparer.OrdinalIgnoreCase);

    public Store(string dir, string seedDir)
    {
        _dir = dir;
        Directory.CreateDirectory(dir);
        if (Directory.GetFiles(dir, "*.json").Length == 0 && Directory.Exists(seedDir))
        {
            // First start: copy the seed set, stamping every row so the first sync gets it.
            foreach (var file in Directory.GetFiles(seedDir, "*.json"))
            {
                var name = Path.GetFileNameWithoutExtension(file);
                var rows = Rows(name);
                foreach (var node in JsonNode.Parse(File.ReadAllText(file), Opt)!.AsArray())
                    rows.Add(Touch(node!.DeepClone().AsObject(), versioned: !IsServerTable(name)));
                Save(name);
            }
        }
    }

    public static bool IsServerTable(string name) => name.ToLowerInvariant() is "users" or "tokens" or "sessions" or "reservations"
        or "collisions" or "deleteditems" or "offlinenumbers";

    public List<JsonObject> Rows(string name)
    {
        if (_tables.TryGetValue(name, out var rows)) return rows;
        var path = PathOf(name);
        rows = File.Exists(path)
            ? JsonNode.Parse(File.ReadAllText(path), Opt)!.AsArray().Select(n => n!.DeepClone().AsObject()).ToList()
            : new List<JsonObject>();
        return _tables[name] = rows;
    }

    public void Save(string name) =>
        File.WriteAllText(PathOf(name), JsonSerializer.Serialize(Rows(name), Indented));

    string PathOf(string name) => Path.Combine(_dir, name.ToLowerInvariant() + ".json");

    /// <summary>Next free id of a table; tables sharing one app table share one id range.</summary>
    public int NextId(params string[] names) =>
        names.SelectMany(Rows).Select(r => Int(r["Id"])).DefaultIfEmpty(0).Max() + 1;

    /// <summary>Marks a row as changed now and, for app tables, gives it a new DataVersion.</summary>
    public static JsonObject Touch(JsonObject row, bool versioned = true)
    {
        row[Stamp] = Iso(DateTime.UtcNow);
        if (versioned)
            row["DataVersion"] = Convert.ToBase64String(BitConverter.GetBytes(Interlocked.Increment(ref _version)).Reverse().ToArray());
        return row;
    }

    /// <summary>The row as the app gets it: no server stamp, no nulls (a missing property is the default).</summary>
    public static JsonObject Public(JsonObject row)
    {
        var copy = new JsonObject(Opt);
        foreach (var (key, value) in row)
            if (key != Stamp && key != "Password" && value != null) copy[key] = value.DeepClone();
        return copy;
    }

    public static string Iso(DateTime utc) => utc.ToString("yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture);

    public static int Int(JsonNode n) => n switch
    {
        JsonValue v when v.TryGetValue(out int i) => i,
        JsonValue v when v.TryGetValue(out double d) => (int)d,
        JsonValue v when v.TryGetValue(out string s) && int.TryParse(s, out var i) => i,
        _ => 0
    };

    public static bool Bool(JsonNode n) => n is JsonValue v && v.TryGetValue(out bool b) && b;

    public static string Str(JsonNode n) => n is JsonValue v && v.TryGetValue(out string s) ? s : n?.ToString();

    /// <summary>Dates without a zone are taken as UTC.</summary>
    public static DateTime? Date(JsonNode n) =>
        DateTime.TryParse(Str(n), CultureInfo.InvariantCulture,
            DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out var d) ? d : null;

    public static int[] Ints(JsonNode n) => n is JsonArray a ? a.Select(Int).ToArray() : Array.Empty<int>();
}
