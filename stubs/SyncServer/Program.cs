// Stand-in for the app's remote server (see shared/notes/server.md): password login and company
// lookup, token-checked synchronization (paged downloads, uploads with server ids, deletes,
// forms, reservations, collisions, sessions, offline order numbers), the client lookups, the
// app-update page and a plain single sign-on service that signs in one configured user.
// Start: dotnet run --project stubs/SyncServer -- --urls http://127.0.0.1:5080 --data <folder>
//        [--seed <folder>] [--sso-user <user name>] [--throttling <ms>] [--app-version <a.b.c.d>]
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using SyncServer;
using static SyncServer.Store;

var builder = WebApplication.CreateBuilder(args);
var cfg = builder.Configuration;
if (string.IsNullOrEmpty(cfg["urls"])) builder.WebHost.UseUrls("http://127.0.0.1:5080");
builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNamingPolicy = null);
builder.Logging.SetMinimumLevel(LogLevel.Warning);
var store = new Store(cfg["data"] ?? Path.Combine(Path.GetTempPath(), "sydabex-syncserver"),
                      cfg["seed"] ?? Path.Combine(AppContext.BaseDirectory, "seed"));
var ssoUser = cfg["sso-user"];
var throttling = int.TryParse(cfg["throttling"], out var th) ? th : 0;
var app = builder.Build();
var ci = StringComparer.OrdinalIgnoreCase;

// Failures become 4xx with a Message: the app retries 5xx for about 30 s.
app.Use(async (c, next) =>
{
    try { await next(); }
    catch (Exception e) when (!c.Response.HasStarted)
    {
        c.Response.StatusCode = 400;
        await c.Response.WriteAsJsonAsync(new JsonObject { ["Message"] = "The server could not process the request: " + e.Message });
    }
    Console.WriteLine($"{c.Request.Method} {c.Request.Path}{c.Request.QueryString} -> {c.Response.StatusCode}");
});

static IResult Err(int code, string message) => Results.Json(new JsonObject { ["Message"] = message }, statusCode: code);
static IResult Json(JsonNode node) => Results.Json(node);
static JsonArray Arr(IEnumerable<JsonNode> items) => new(items.ToArray());
static async Task<JsonObject> Body(HttpRequest r)
{
    var text = await new StreamReader(r.Body).ReadToEndAsync();
    return string.IsNullOrWhiteSpace(text) ? new JsonObject(Opt) : JsonNode.Parse(text, Opt) as JsonObject ?? new JsonObject(Opt);
}

JsonObject ById(string table, int id) => store.Rows(table).FirstOrDefault(r => Int(r["Id"]) == id);
bool Eq(string a, string b) => ci.Equals(a ?? "", b ?? "");
JsonObject Add(string table, JsonObject row, bool versioned = false)
{
    row["Id"] = store.NextId(table);
    store.Rows(table).Add(Touch(row, versioned));
    store.Save(table);
    return row;
}

// ---- callers and tokens -------------------------------------------------------------------
Caller Auth(HttpRequest r)
{
    var header = r.Headers.Authorization.ToString();
    var token = header.Contains(' ') ? header[(header.IndexOf(' ') + 1)..].Trim() : null;
    var row = token == null ? null : store.Rows("tokens").FirstOrDefault(t => Eq(Str(t["Token"]), token));
    if (row == null || Date(row["ExpiresOnUtc"]) < DateTime.UtcNow) return null;
    return new Caller(Int(row["EmployeeId"]), Int(row["CompanyId"]), Str(row["Username"]));
}

async Task<IResult> Api(HttpRequest r, Func<Caller, JsonObject, IResult> handle)
{
    var body = await Body(r);
    lock (store)
    {
        var who = Auth(r);
        return who == null ? Err(401, "The sign-in has expired or is not valid. Please sign in again.") : handle(who, body);
    }
}

IEnumerable<JsonObject> Accounts(string user, string password) => store.Rows("users")
    .Where(u => Eq(Str(u["Username"]), user) && (password == null || Str(u["Password"]) == password));

JsonObject View(JsonObject account, bool sso)
{
    var emp = ById("employees", Int(account["EmployeeId"])) ?? new JsonObject(Opt);
    var co = ById("companies", Int(emp["CompanyId"])) ?? new JsonObject(Opt);
    return new JsonObject
    {
        ["CompanyName"] = Str(co["CompanyName"]), ["Domain"] = Str(co["DomainName"]),
        ["CompanyId"] = Int(co["Id"]), ["EmployeeId"] = Int(emp["Id"]),
        ["IsLocked"] = Bool(emp["IsLocked"]) || Bool(emp["IsDeleted"]) || Bool(account["IsLocked"]),
        ["IncludeSydabexSpecifications"] = Bool(co["IncludeSydabexSpecifications"]),
        ["UseNewToolSelectionRule"] = Bool(co["UseNewToolSelectionRule"]), ["LimitToolBySite"] = Bool(co["LimitToolBySite"]),
        ["IsSingleSignOnAvailable"] = sso, ["IsServiceProvider"] = Bool(co["IsServiceProvider"]),
    };
}

JsonObject IssueToken(JsonObject account, string token, DateTime? expires = null, string refresh = null)
{
    var emp = ById("employees", Int(account["EmployeeId"]));
    return Add("tokens", new JsonObject
    {
        ["Token"] = token, ["Refresh"] = refresh, ["Username"] = Str(account["Username"]),
        ["EmployeeId"] = Int(account["EmployeeId"]), ["CompanyId"] = Int(emp?["CompanyId"]),
        ["CreatedOnUtc"] = Iso(DateTime.UtcNow), ["ExpiresOnUtc"] = expires == null ? null : Iso(expires.Value),
    });
}

// ---- login ---------------------------------------------------------------------------------
app.MapPost("api/user/authorizationtype", async (HttpRequest r) =>
{
    var user = Str((await Body(r))["Email"]);
    lock (store)
        return !Accounts(user, null).Any() ? Err(404, "No account is registered for this user name.")
            : Json(new JsonObject { ["AuthorizationType"] = Eq(user, ssoUser) ? 1 : 2, ["IsError"] = false });
});

app.MapPost("api/user/companies", async (HttpRequest r) =>
{
    var b = await Body(r);
    lock (store)
    {
        var accounts = Accounts(Str(b["Username"]), Str(b["Password"] ?? "")).ToList();
        if (accounts.Count == 0) return Err(400, "The user name or password is incorrect.");
        if (Eq(Str(b["Username"]), ssoUser)) return Err(400, "This account signs in with single sign-on.");
        return Json(Arr(accounts.Select(a => View(a, false))));
    }
});

app.MapPost("api/login", async (HttpRequest r) =>
{
    var b = await Body(r);
    lock (store)
    {
        var accounts = Accounts(Str(b["Username"]), Str(b["Password"] ?? "")).ToList();
        if (accounts.Count == 0 || Eq(Str(b["Username"]), ssoUser)) return Err(400, "The user name or password is incorrect.");
        // The company is the one whose domain the app called; otherwise the first.
        var account = accounts.FirstOrDefault(a => Eq(Str(View(a, false)["Domain"]), r.Host.Host)) ?? accounts[0];
        if (Bool(View(account, false)["IsLocked"])) return Err(403, "This employee is locked.");
        var token = Guid.NewGuid().ToString();
        IssueToken(account, token);
        return Json(new JsonObject { ["Token"] = token });
    }
});

app.MapPost("api/user/domains", (HttpRequest r) => Api(r, (who, b) =>
    Json(Arr(Accounts(who.Username, null).Select(a => View(a, true))))));

app.MapGet("api/common/utcnow", () => Results.Json(Iso(DateTime.UtcNow)));

// App-update page (the app asks a fixed download host; route it here to use this one).
app.MapGet("apps/mobile/index.html", () => Results.Content(
    $"<html><body>Latest version: {cfg["app-version"] ?? "2.9.5.21294"}</body></html>", "text/html"));

// ---- sessions ------------------------------------------------------------------------------
bool Live(JsonObject s) => s["Status"] == null && Date(s["LastActiveUtc"]) > DateTime.UtcNow.AddMinutes(-10);
JsonObject Session(Caller who, JsonObject b) => store.Rows("sessions").FirstOrDefault(s =>
    Int(s["EmployeeId"]) == who.EmployeeId && Str(s["SessionId"]) == Str(b["sessionId"]));

app.MapGet("api/sync/Sessions", (HttpRequest r) => Api(r, (who, b) =>
{
    // Sessions of other employees; each makes this one wait (Throttling ms × module weight).
    var me = int.TryParse(r.Query["employeeid"], out var id) ? id : who.EmployeeId;
    var active = store.Rows("sessions").Count(s => Live(s) && Int(s["EmployeeId"]) != me);
    return Json(new JsonObject { ["NumberOfActiveSessions"] = active, ["Throttling"] = throttling });
}));

app.MapPost("api/sync/Sessions/{op}", (HttpRequest r, string op) => Api(r, (who, b) =>
{
    var s = Session(who, b);
    if (s == null)
        s = Add("sessions", new JsonObject { ["SessionId"] = Str(b["sessionId"]), ["EmployeeId"] = who.EmployeeId, ["StartedOnUtc"] = Iso(DateTime.UtcNow) });
    s["LastActiveUtc"] = Iso(DateTime.UtcNow);
    if (Eq(op, "Stop")) { s["Status"] = Int(b["status"]); s["StoppedOnUtc"] = Iso(DateTime.UtcNow); }
    else if (!Eq(op, "Start") && !Eq(op, "Active")) return Err(404, "Unknown session action.");
    store.Save("sessions");
    return Results.NoContent();
}));

// ---- downloads, uploads, deletes -----------------------------------------------------------
HashSet<int> Allowed(Caller who, JsonNode clientIds, JsonNode vendorData)
{
    var set = Ints(clientIds).ToHashSet();
    if (vendorData == null || Bool(vendorData)) set.Add(who.CompanyId);
    return set;
}

string[] scopeKeys = { "CompanyId", "VendorCompanyId", "ClientCompanyId" };
// A row with no company of its own belongs to the row it points at: an order or agreement to the client
// of its client vendor, an item to its order, a record to its asset, an asset to its site.
var owners = new[] { ("VendorId", "clientvendors"), ("ClientVendorId", "clientvendors"), ("ServiceOrderId", "serviceorders"),
    ("AssetId", "assets"), ("SiteId", "sites") };
bool InScope(string table, JsonObject row, HashSet<int> allowed)
{
    if (Eq(table, "companies"))
    {
        var id = Int(row["Id"]);
        return allowed.Contains(id) || store.Rows("clientvendors").Any(cv =>
            (Int(cv["ClientCompanyId"]) == id && allowed.Contains(Int(cv["VendorCompanyId"]))) ||
            (Int(cv["VendorCompanyId"]) == id && allowed.Contains(Int(cv["ClientCompanyId"]))));
    }
    var keys = scopeKeys.Where(k => row[k] != null).ToList();
    if (keys.Count > 0) return keys.Any(k => allowed.Contains(Int(row[k])));
    var (key, owner) = owners.FirstOrDefault(o => row[o.Item1] != null);
    var parent = key == null ? null : ById(owner, Int(row[key]));
    if (parent == null) return true;
    return owner == "clientvendors" ? allowed.Contains(Int(parent["ClientCompanyId"])) : InScope(owner, parent, allowed);
}

// The app keeps rows of these routes in one table, so they share one id range.
var idGroups = new[] { new[] { "addresses", "companyaddresses", "clientvendoraddresses", "siteaddresses", "orderaddresses" } };
string[] IdGroup(string table) => idGroups.FirstOrDefault(g => g.Contains(table, ci)) ?? new[] { table };

app.MapPost("api/sync/{table}", (HttpRequest r, string table) => Api(r, (who, q) =>
{
    if (IsServerTable(table)) return Err(404, "This server has no such route.");
    var after = Int(q["LastSyncId"]);
    var take = q["Take"] == null ? 250 : Math.Clamp(Int(q["Take"]), 1, 1000);
    var since = Date(q["LastSyncOnUtc"]) ?? DateTime.MinValue;
    var allowed = Allowed(who, q["ClientCompanyIds"], q["GetVendorCompanyData"]);
    var page = store.Rows(table)
        .Where(row => Int(row["Id"]) > after && (Date(row[Stamp]) ?? DateTime.MaxValue) > since && InScope(table, row, allowed))
        .OrderBy(row => Int(row["Id"])).Take(take).Select(Public);
    return Json(Arr(page));
}));

app.MapPut("api/sync/{table}", (HttpRequest r, string table) => Api(r, (who, b) =>
{
    if (IsServerTable(table)) return Err(404, "This server has no such route.");
    var rows = store.Rows(table);
    var result = new JsonArray();
    foreach (var item in (b["Items"] as JsonArray ?? new JsonArray()).OfType<JsonObject>())
    {
        var uid = Str(item["UniqueId"]);
        var known = uid == null || uid == Guid.Empty.ToString() ? null : rows.FirstOrDefault(x => Eq(Str(x["UniqueId"]), uid));
        var row = known;
        if (row == null)
        {
            row = item.DeepClone().AsObject();
            row["Id"] = store.NextId(IdGroup(table));
            rows.Add(Touch(row));
        }
        result.Add(new JsonObject { ["ServerId"] = Int(row["Id"]), ["OriginalId"] = Int(item["Id"]), ["OperationType"] = known == null ? 1 : 2 });
    }
    store.Save(table);
    return Json(result);
}));

// DeletedItemLookup values of the tables the app deletes from.
var lookup = new Dictionary<string, int>(ci)
{
    ["serviceordertasks"] = 127, ["serviceorderitemtasks"] = 126, ["serviceorderitemparts"] = 121, ["serviceorderitems"] = 119,
    ["measurementbatches"] = 55, ["measurementsets"] = 62, ["measurementpoints"] = 59, ["measurementpointtolerances"] = 60,
    ["serviceorderitemfields"] = 120, ["employeetoolselections"] = 43,
};

app.MapDelete("api/sync/{table}", (HttpRequest r, string table) => Api(r, (who, b) =>
{
    if (!lookup.TryGetValue(table, out var tableId)) return Err(404, $"Rows of '{table}' cannot be deleted.");
    var ids = Ints(b["Ids"]).ToHashSet();
    foreach (var row in store.Rows(table).Where(x => ids.Contains(Int(x["Id"]))).ToList())
    {
        store.Rows(table).Remove(row);
        Add("deleteditems", new JsonObject { ["ItemId"] = Int(row["Id"]), ["TableId"] = tableId, ["CompanyId"] = who.CompanyId, ["EmployeeId"] = who.EmployeeId });
    }
    store.Save(table);
    return Results.NoContent();
}));

app.MapPost("api/sync/deleteditems", (HttpRequest r) => Api(r, (who, q) =>
{
    var since = Date(q["lastSyncOnUtc"]) ?? DateTime.MinValue;
    var allowed = Allowed(who, q["clientCompanyIds"], null);
    var page = store.Rows("deleteditems")
        .Where(d => Int(d["Id"]) > Int(q["lastDeletedItemId"]) && Date(d[Stamp]) > since && allowed.Contains(Int(d["CompanyId"])))
        .OrderBy(d => Int(d["Id"])).Take(q["pageSize"] == null ? 500 : Math.Max(1, Int(q["pageSize"])))
        .Select(d => (JsonNode)new JsonObject { ["Id"] = Int(d["Id"]), ["ItemId"] = Int(d["ItemId"]), ["TableId"] = Int(d["TableId"]) });
    return Json(Arr(page));
}));

// ---- modified rows ("forms"), reservations, collisions --------------------------------------
var forms = new Dictionary<string, string>(ci)
{
    ["ServiceOrderForms"] = null, ["measurementforms"] = null, // each list names its table
    ["UpdateAgreementItems"] = "agreementitems", ["EmployeeForms"] = "employees", ["AssetVendorForms"] = "assetvendors",
};
var listTables = new Dictionary<string, string>(ci) { ["assetServiceSchedules"] = "assetschedules" };
var keep = new HashSet<string>(ci) { "Id", "Conflicted", "DataVersion" };

foreach (var (form, fixedTable) in forms)
    app.MapPost("api/sync/" + form, (HttpRequest r) => Api(r, (who, b) =>
    {
        var missing = 0;
        foreach (var (name, value) in b)
        {
            if (value is not JsonArray list) continue;
            var table = fixedTable ?? (listTables.TryGetValue(name, out var t) ? t : name.ToLowerInvariant());
            foreach (var item in list.OfType<JsonObject>())
            {
                var row = ById(table, Int(item["Id"]));
                if (row == null) { missing++; continue; }
                var sent = Str(item["DataVersion"]);
                var held = Str(row["DataVersion"]);
                if (sent != null && held != null && sent != held)
                    // Changed here since the app got it: the upload wins, the stored row is the victim.
                    Add("collisions", new JsonObject
                    {
                        ["EmployeeId"] = who.EmployeeId, ["TableName"] = table, ["CreatedOnUtc"] = Iso(DateTime.UtcNow),
                        ["WinnerRecord"] = item.ToJsonString(), ["VictimRecord"] = Public(row).ToJsonString(),
                    });
                foreach (var (key, v) in item)
                    if (!keep.Contains(key)) row[key] = v?.DeepClone();
                Touch(row);
            }
            store.Save(table);
        }
        return missing == 0 ? Results.NoContent() : Err(404, $"{missing} changed row(s) do not exist on the server.");
    }));

foreach (var route in new[] { "ServiceOrderFormDataReservation", "MeasurementFormDataReservation" })
    app.MapPost("api/sync/" + route, (HttpRequest r) => Api(r, (who, b) =>
    {
        var rows = store.Rows("reservations");
        foreach (var item in b.Select(p => p.Value).OfType<JsonArray>().SelectMany(a => a.OfType<JsonObject>()))
        {
            rows.RemoveAll(x => Int(x["EmployeeId"]) == who.EmployeeId && Eq(Str(x["TableName"]), Str(item["TableName"])) && Int(x["RowId"]) == Int(item["RowId"]));
            var row = item.DeepClone().AsObject();
            row["EmployeeId"] = who.EmployeeId;
            Add("reservations", row);
        }
        return Results.NoContent();
    }));

app.MapDelete("api/sync/DeleteDataReservation", (HttpRequest r) => Api(r, (who, b) =>
{
    var employee = b["employeeId"] == null ? who.EmployeeId : Int(b["employeeId"]);
    store.Rows("reservations").RemoveAll(x => Int(x["EmployeeId"]) == employee);
    store.Save("reservations");
    return Results.NoContent();
}));

app.MapPost("api/sync/DataCollisions", (HttpRequest r) => Api(r, (who, b) =>
{
    var since = Date(b["startSyncDate"]) ?? DateTime.MinValue;
    var employee = b["employeeId"] == null ? who.EmployeeId : Int(b["employeeId"]);
    return Json(Arr(store.Rows("collisions")
        .Where(c => Int(c["EmployeeId"]) == employee && Date(c["CreatedOnUtc"]) >= since)
        .Select(c => (JsonNode)new JsonObject
        {
            ["Id"] = Int(c["Id"]), ["WinnerRecord"] = Str(c["WinnerRecord"]), ["VictimRecord"] = Str(c["VictimRecord"]),
            ["TableName"] = Str(c["TableName"]), ["CreatedOnUtc"] = Str(c["CreatedOnUtc"]),
        })));
}));

// ---- orders --------------------------------------------------------------------------------
app.MapPost("api/orders/readyorders", (HttpRequest r) => Api(r, (who, b) =>
{
    foreach (var id in Ints(b["ServiceOrderIds"]))
        if (ById("serviceorders", id) is { } order) { order["OrderStatus"] = 18; Touch(order); } // ServiceOrderStatus.Ready
    store.Save("serviceorders");
    return Results.NoContent();
}));

app.MapPost("api/orders/requestofflinenumbers", (HttpRequest r) => Api(r, (who, b) =>
{
    // Tops the employee's pool of unused order numbers up to 20.
    var issued = new JsonArray();
    for (var left = Int(b["OrderNumbersLeft"]); left < 20; left++)
    {
        var next = store.Rows("serviceorders").Select(o => Int(o["ServiceOrderNumber"]))
            .Concat(store.Rows("offlinenumbers").Select(n => Int(n["Number"]))).DefaultIfEmpty(1000).Max() + 1;
        Add("offlinenumbers", new JsonObject { ["Number"] = next, ["EmployeeId"] = who.EmployeeId });
        issued.Add(next);
    }
    return Json(issued);
}));

// ---- client and company lookups ------------------------------------------------------------
IEnumerable<JsonObject> Orders(Func<JsonObject, bool> vendor) => store.Rows("serviceorders")
    .Where(o => ById("clientvendors", Int(o["VendorId"])) is { } cv && vendor(cv));
int Assets(int company) => store.Rows("assets").Count(a => Int(ById("sites", Int(a["SiteId"]))?["CompanyId"]) == company);
bool Assigned(JsonObject order, int employee) => store.Rows("orderassignments")
    .Any(x => Int(x["ServiceOrderId"]) == Int(order["Id"]) && Int(x["EmployeeId"]) == employee);
JsonObject Dates(IEnumerable<JsonObject> orders, JsonObject into)
{
    var dates = orders.Select(o => Date(o["CreatedOnUtc"])).Where(d => d != null).ToList();
    into["FirstServiceOrderCreatedOnUtc"] = dates.Count == 0 ? null : Iso(dates.Min().Value);
    into["LastServiceOrderCreatedOnUtc"] = dates.Count == 0 ? null : Iso(dates.Max().Value);
    return into;
}
IEnumerable<JsonObject> Clients(Caller who) => store.Rows("clientvendors")
    .Where(cv => Int(cv["VendorCompanyId"]) == who.CompanyId && Int(cv["ClientCompanyId"]) != who.CompanyId);
Func<JsonObject, bool> Of(int client, int vendor) => cv => Int(cv["ClientCompanyId"]) == client && Int(cv["VendorCompanyId"]) == vendor;

app.MapGet("api/sync/GetCompanyOrdersAndAssetsCount", (HttpRequest r) => Api(r, (who, b) =>
{
    var mine = Orders(cv => Int(cv["VendorCompanyId"]) == who.CompanyId || Int(cv["ClientCompanyId"]) == who.CompanyId);
    return Json(new JsonArray(new JsonObject { ["Id"] = who.CompanyId, ["AssetsCount"] = Assets(who.CompanyId), ["OrdersCount"] = mine.Count() }));
}));

app.MapGet("api/sync/GetCompanyFirstAndLastOrderDates", (HttpRequest r) => Api(r, (who, b) =>
    Json(new JsonArray(Dates(Orders(cv => Int(cv["VendorCompanyId"]) == who.CompanyId || Int(cv["ClientCompanyId"]) == who.CompanyId),
        new JsonObject { ["Id"] = who.CompanyId })))));

foreach (var (route, onlyAssigned) in new[] { ("clientCompanyNames", false), ("clientCompanyWithAssignedOrders", true) })
    app.MapGet("api/sync/" + route, (HttpRequest r) => Api(r, (who, b) => Json(Arr(Clients(who)
        .Select(cv => (cv, assigned: Orders(Of(Int(cv["ClientCompanyId"]), who.CompanyId)).Any(o => Assigned(o, who.EmployeeId))))
        .Where(x => x.assigned || !onlyAssigned)
        .Select(x => (JsonNode)new JsonObject
        {
            ["Id"] = Int(x.cv["Id"]), ["ClientCompanyId"] = Int(x.cv["ClientCompanyId"]),
            ["ClientCompanyName"] = Str(x.cv["CustomClientName"]) ?? Str(ById("companies", Int(x.cv["ClientCompanyId"]))?["CompanyName"]),
            ["IsCurrentEmployeeHaveOrdersAssignment"] = x.assigned,
        })))));

var perClient = new Dictionary<string, Func<Caller, int, JsonObject>>(ci)
{
    ["employeeAssignedClientOrdersCount"] = (who, c) => new JsonObject
        { ["OrdersCount"] = Orders(Of(c, who.CompanyId)).Count(o => Assigned(o, who.EmployeeId)) },
    ["clientOrdersAssetsCount"] = (who, c) => new JsonObject
        { ["OrdersCount"] = Orders(Of(c, who.CompanyId)).Count(), ["AssetsCount"] = Assets(c) },
    ["firstAndLastClientOrderDates"] = (who, c) => Dates(Orders(Of(c, who.CompanyId)), new JsonObject()),
};
foreach (var (route, make) in perClient)
    app.MapPost("api/sync/" + route, (HttpRequest r) => Api(r, (who, b) =>
    {
        var ids = Clients(who).Select(cv => Int(cv["ClientCompanyId"])).Distinct().OrderBy(c => c)
            .Where(c => c >= Int(b["StartFromClientId"]) && (b["EndWithClientId"] == null || c <= Int(b["EndWithClientId"])));
        if (Int(b["Take"]) > 0) ids = ids.Take(Int(b["Take"]));
        return Json(Arr(ids.Select(c =>
        {
            var row = make(who, c);
            row["Id"] = c;
            row["ClientCompanyId"] = c;
            return (JsonNode)row;
        })));
    }));

// ---- single sign-on: a plain OpenID Connect service that signs in the one configured user ----
var rsa = RSA.Create(2048);
var codes = new Dictionary<string, JsonObject>();
static string B64(byte[] b) => Convert.ToBase64String(b).TrimEnd('=').Replace('+', '-').Replace('/', '_');
string Jwt(JsonObject claims)
{
    var head = B64(Encoding.UTF8.GetBytes(new JsonObject { ["alg"] = "RS256", ["kid"] = "k1", ["typ"] = "JWT" }.ToJsonString()));
    var body = B64(Encoding.UTF8.GetBytes(claims.ToJsonString()));
    return $"{head}.{body}.{B64(rsa.SignData(Encoding.UTF8.GetBytes(head + "." + body), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1))}";
}
string Issuer(HttpRequest r) => $"{r.Scheme}://{r.Host}";

app.MapGet(".well-known/openid-configuration", (HttpRequest r) =>
{
    var i = Issuer(r);
    return Json(new JsonObject
    {
        ["issuer"] = i, ["authorization_endpoint"] = i + "/connect/authorize", ["token_endpoint"] = i + "/connect/token",
        ["userinfo_endpoint"] = i + "/connect/userinfo", ["end_session_endpoint"] = i + "/connect/endsession",
        ["jwks_uri"] = i + "/.well-known/jwks", ["response_types_supported"] = new JsonArray("code"),
        ["subject_types_supported"] = new JsonArray("public"), ["id_token_signing_alg_values_supported"] = new JsonArray("RS256"),
        ["code_challenge_methods_supported"] = new JsonArray("S256", "plain"),
        ["grant_types_supported"] = new JsonArray("authorization_code", "refresh_token"),
        ["scopes_supported"] = new JsonArray("openid", "profile", "email", "app_domains", "sync_api", "offline_access"),
    });
});

app.MapGet(".well-known/jwks", () =>
{
    var p = rsa.ExportParameters(false);
    return Json(new JsonObject { ["keys"] = new JsonArray(new JsonObject
        { ["kty"] = "RSA", ["use"] = "sig", ["kid"] = "k1", ["alg"] = "RS256", ["n"] = B64(p.Modulus), ["e"] = B64(p.Exponent) }) });
});

// A standard OpenID Connect provider checks client_id and redirect_uri against registered values
// and shows a sign-in page. This one does neither: every request gets a fresh code for the
// --sso-user account and is redirected straight back.
app.MapGet("connect/authorize", (HttpRequest r) =>
{
    lock (store)
    {
        var account = ssoUser == null ? null : Accounts(ssoUser, null).FirstOrDefault();
        if (account == null) return Err(400, "Single sign-on is not configured on this server (start it with --sso-user).");
        var code = Guid.NewGuid().ToString("N");
        var q = r.Query;
        codes[code] = new JsonObject
        {
            ["Username"] = ssoUser, ["nonce"] = q["nonce"].ToString(), ["client_id"] = q["client_id"].ToString(),
            ["challenge"] = q["code_challenge"].ToString(), ["method"] = q["code_challenge_method"].ToString(),
        };
        var redirect = q["redirect_uri"].ToString();
        return Results.Redirect($"{redirect}{(redirect.Contains('?') ? '&' : '?')}code={code}&state={Uri.EscapeDataString(q["state"].ToString())}");
    }
});

app.MapPost("connect/token", async (HttpRequest r) =>
{
    var f = await r.ReadFormAsync();
    lock (store)
    {
        JsonObject account, grant = null;
        if (f["grant_type"] == "authorization_code" && codes.Remove(f["code"].ToString(), out grant))
        {
            var challenge = Str(grant["challenge"]);
            var verifier = f["code_verifier"].ToString();
            var proof = Str(grant["method"]) == "S256" ? B64(SHA256.HashData(Encoding.ASCII.GetBytes(verifier))) : verifier;
            if (!string.IsNullOrEmpty(challenge) && proof != challenge) return Results.Json(new JsonObject { ["error"] = "invalid_grant" }, statusCode: 400);
            account = Accounts(Str(grant["Username"]), null).FirstOrDefault();
        }
        else if (f["grant_type"] == "refresh_token" && store.Rows("tokens").FirstOrDefault(t => Str(t["Refresh"]) == f["refresh_token"]) is { } old)
            account = Accounts(Str(old["Username"]), null).FirstOrDefault();
        else
            return Results.Json(new JsonObject { ["error"] = "invalid_grant" }, statusCode: 400);
        if (account == null) return Results.Json(new JsonObject { ["error"] = "invalid_grant" }, statusCode: 400);

        var view = View(account, true);
        var now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        JsonObject Claims(string aud) => new()
        {
            ["iss"] = Issuer(r), ["aud"] = aud, ["sub"] = Int(view["EmployeeId"]).ToString(), ["email"] = Str(account["Username"]),
            ["name"] = Str(account["Username"]), ["iat"] = now, ["nbf"] = now, ["exp"] = now + 3600,
        };
        var access = Claims("sync_api");
        access["app_domains"] = Str(view["Domain"]);
        access["client_id"] = f["client_id"].ToString();
        access["jti"] = Guid.NewGuid().ToString("N");
        var result = new JsonObject
        {
            ["access_token"] = Jwt(access), ["refresh_token"] = Guid.NewGuid().ToString("N"), ["token_type"] = "Bearer",
            ["expires_in"] = 3600, ["scope"] = "app_domains openid profile email sync_api offline_access",
        };
        if (grant != null)
        {
            var id = Claims(Str(grant["client_id"]));
            if (!string.IsNullOrEmpty(Str(grant["nonce"]))) id["nonce"] = Str(grant["nonce"]);
            result["id_token"] = Jwt(id);
        }
        IssueToken(account, Str(result["access_token"]), DateTime.UtcNow.AddHours(1), Str(result["refresh_token"]));
        return Json(result);
    }
});

app.MapGet("connect/userinfo", (HttpRequest r) =>
{
    lock (store)
        return Auth(r) is { } who
            ? Json(new JsonObject { ["sub"] = who.EmployeeId.ToString(), ["email"] = who.Username, ["name"] = who.Username })
            : Results.Unauthorized();
});

app.MapGet("connect/endsession", (HttpRequest r) =>
{
    // A standard provider accepts only registered post_logout_redirect_uri values. Here any value
    // is followed, and no stored token or session is ended.
    var back = r.Query["post_logout_redirect_uri"].ToString();
    return string.IsNullOrEmpty(back) ? Results.Text("Signed out.") : Results.Redirect(back);
});

app.MapFallback(() => Err(404, "This server has no such route."));
app.Run();

record Caller(int EmployeeId, int CompanyId, string Username);
