// Stand-in for the maker's server, which can't be had here: a small working replacement on the seed
// data in seed.json (users, folders, signages, templates, formats, the gallery "main"), with a print
// list per user and print jobs whose progress goes to the app over SignalR 2 (spoken by SignalR.cs).
// Pictures are blank placeholder images; a print job's result document is a plain text.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using TELSALIA.Server;

var seed = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.json")));
var folders = seed["folders"].AsArray();
var signages = seed["signages"].AsArray();
var tokens = new ConcurrentDictionary<string, string>();
var printLists = new ConcurrentDictionary<string, List<JsonObject>>();
var jobs = new ConcurrentDictionary<string, PrintJob>();
var results = new ConcurrentDictionary<string, string>();
long nextItem = 0;

var builder = WebApplication.CreateBuilder(args);
var app = builder.Build();
var hub = new SignalR();

JsonNode byId(JsonArray items, long id) => items.FirstOrDefault(m => (long)m["id"] == id);
string name(JsonArray items, JsonNode id) => id == null ? null : (string)byId(items, (long)id)?["name"];
JsonObject reference(long id) => new JsonObject { ["ID"] = id };
long picture(JsonNode signage) => 1000 + (long)signage["id"];

// Every api request but the login carries a known token.
app.Use(async (context, next) =>
{
	var path = context.Request.Path.Value;
	if (path.StartsWith("/api/") && path != "/api/account/login" && !tokens.ContainsKey(context.Request.Headers["Token"].ToString()))
	{
		context.Response.StatusCode = 401;
		await context.Response.WriteAsync("Token invalid");
		return;
	}
	await next();
});
string user(HttpContext context) => tokens[context.Request.Headers["Token"].ToString()];

IResult page(IEnumerable<JsonObject> items, HttpRequest request)
{
	var list = items.ToList();
	var search = (string)request.Query["search"];
	if (!string.IsNullOrEmpty(search)) list = list.Where(m => ((string)m["Name"]).Contains(search, StringComparison.OrdinalIgnoreCase)).ToList();
	list = (string)request.Query["orderBy"] == "createdon desc" ? list.OrderByDescending(m => (string)m["CreatedOn"]).ToList() : list.OrderBy(m => (string)m["Name"], StringComparer.CurrentCulture).ToList();
	int.TryParse(request.Query["pageIndex"], out var index);
	if (!int.TryParse(request.Query["pageSize"], out var size) || size < 1) size = 10;
	var items2 = new JsonArray(list.Skip(index * size).Take(size).Select(m => (JsonNode)m.DeepClone()).ToArray());
	return Results.Json(new JsonObject { ["PageIndex"] = index, ["PageSize"] = size, ["TotalCount"] = list.Count, ["TotalPages"] = (list.Count + size - 1) / size, ["Items"] = items2 });
}

app.MapPost("/api/account/login", async (HttpRequest request) =>
{
	var login = await JsonNode.ParseAsync(request.Body);
	var found = seed["users"].AsArray().Any(m => (string)m["user"] == (string)login["user"] && (string)m["password"] == (string)login["password"]);
	if (!found) return Results.Json(new JsonObject { ["Error"] = "Benutzername oder Passwort ist falsch" });
	var token = Guid.NewGuid().ToString("N");
	tokens[token] = (string)login["user"];
	return Results.Json(new JsonObject { ["Token"] = token });
});

app.MapGet("/api/folders/{id:long}", (long id) => byId(folders, id) is JsonNode folder ? Results.Json(new JsonObject { ["Name"] = (string)folder["name"] }) : Results.NotFound("Ordner nicht gefunden"));

app.MapGet("/api/folders", (HttpRequest request) =>
{
	long.TryParse(request.Query["folderId"], out var parent);
	return page(folders.Where(m => (long)m["parentId"] == parent).Select(m => new JsonObject
	{
		["FolderID"] = (long)m["id"], ["Name"] = (string)m["name"], ["DescriptionOrDefault"] = (string)m["description"] ?? "Ordner", ["CreatedOn"] = "", ["Thumbnail"] = reference(900 + (long)m["id"])
	}), request);
});

app.MapGet("/api/signages", (HttpRequest request) =>
{
	// Without a folder, signages of all folders.
	var inFolder = long.TryParse(request.Query["folderId"], out var folder);
	return page(signages.Where(m => !inFolder || (long)m["folderId"] == folder).Select(m => new JsonObject
	{
		["SignageID"] = (long)m["id"], ["Name"] = (string)m["name"], ["Name2"] = (string)m["name2"], ["CreatedOn"] = (string)m["createdOn"], ["Thumbnail"] = reference(picture(m))
	}), request);
});

app.MapGet("/api/signages/{id:long}", (long id) => byId(signages, id) is JsonNode m ? Results.Json(new JsonObject
{
	["ID"] = id, ["SignageID"] = id, ["Name"] = (string)m["name"], ["Name2"] = (string)m["name2"], ["Thumbnail"] = reference(picture(m)),
	["Template"] = m["templateId"] == null ? null : reference((long)m["templateId"]), ["Format"] = reference((long)m["formatId"])
}) : Results.NotFound("Beschilderung nicht gefunden"));

app.MapGet("/api/signages/{id:long}/buyorprint", (long id) => byId(signages, id) is JsonNode m ? Results.Json(new JsonObject
{
	["ID"] = id, ["Quantity"] = 1,
	["Properties"] = new JsonArray(m["properties"].AsArray().Select(p => (JsonNode)new JsonObject { ["Displayname"] = (string)p, ["Value"] = "" }).ToArray()),
	["Formats"] = new JsonArray(m["formats"].AsArray().Select(f => (JsonNode)new JsonObject { ["Format"] = new JsonObject { ["Name"] = name(seed["formats"].AsArray(), f) }, ["Checked"] = false }).ToArray())
}) : Results.NotFound("Beschilderung nicht gefunden"));

app.MapGet("/api/templates/{id:long}", (long id) => name(seed["templates"].AsArray(), id) is string n ? Results.Json(new JsonObject { ["Name"] = n }) : Results.NotFound("Vorlage nicht gefunden"));
app.MapGet("/api/formats/{id:long}", (long id) => name(seed["formats"].AsArray(), id) is string n ? Results.Json(new JsonObject { ["Name"] = n }) : Results.NotFound("Format nicht gefunden"));

app.MapGet("/api/galleries/{key}", (string key) => seed["galleries"].AsArray().FirstOrDefault(m => (string)m["key"] == key) is JsonNode g ? Results.Json(new JsonObject
{
	["Slides"] = new JsonArray(g["slides"].AsArray().Select(s => (JsonNode)new JsonObject { ["Index"] = (int)s["index"], ["Picture"] = reference((long)s["pictureId"]) }).ToArray())
}) : Results.NotFound("Galerie nicht gefunden"));

// The print list: each entry is a signage with its quantity, filled properties and checked formats.
List<JsonObject> printList(HttpContext context) => printLists.GetOrAdd(user(context), _ => new List<JsonObject>());

string formats(JsonNode entry) => string.Join(", ", entry["Formats"].AsArray().Where(f => (bool)f["Checked"]).Select(f => (string)f["Format"]["Name"]));
string properties(JsonNode entry) => string.Join(", ", entry["Properties"].AsArray().Where(p => !string.IsNullOrEmpty((string)p["Value"])).Select(p => p["Displayname"] + ": " + p["Value"]));

app.MapGet("/api/baskets/printlist", (HttpContext context) =>
{
	List<JsonObject> items;
	lock (printList(context)) items = printList(context).Select(e => new JsonObject
	{
		["BasketItemID"] = (long)e["BasketItemID"], ["Signage"] = reference((long)e["ID"]),
		["Photo"] = new JsonObject { ["Picture"] = reference(1000 + (long)e["ID"]) },
		["Name"] = name(signages, e["ID"]), ["CreatedOn"] = "",
		["Info"] = name(signages, e["ID"]), ["Info2"] = string.Join(" - ", new[] { formats(e), properties(e) }.Where(m => m != "")), ["QuantityInfo"] = e["Quantity"] + " Stück"
	}).ToList();
	return page(items, context.Request);
});

app.MapPost("/api/baskets/printlist", async (HttpContext context) =>
{
	var entry = (await JsonNode.ParseAsync(context.Request.Body)).AsObject();
	if (byId(signages, (long)entry["ID"]) == null) return Results.NotFound("Beschilderung nicht gefunden");
	entry["BasketItemID"] = System.Threading.Interlocked.Increment(ref nextItem);
	lock (printList(context)) printList(context).Add(entry);
	return Results.Json(new JsonObject());
});

app.MapDelete("/api/baskets/printlist/{id:long}", (HttpContext context, long id) =>
{
	lock (printList(context)) printList(context).RemoveAll(m => (long)m["BasketItemID"] == id);
	return Results.Json(new JsonObject());
});

app.MapDelete("/api/baskets/printlist", (HttpContext context) =>
{
	lock (printList(context)) printList(context).Clear();
	return Results.Json(new JsonObject());
});

// A print job is kept under an id; the hub method Print runs it.
IResult job(List<JsonObject> entries, JsonNode settings)
{
	var id = Guid.NewGuid().ToString("N");
	jobs[id] = new PrintJob(entries.Select(m => (JsonObject)m.DeepClone()).ToList(), settings);
	return Results.Json(new JsonObject { ["Proxy"] = "progressHub", ["Invoke"] = "Print", ["Params"] = new JsonArray(id) });
}

app.MapPost("/api/baskets/printlist/print", async (HttpContext context) =>
{
	var settings = await JsonNode.ParseAsync(context.Request.Body);
	lock (printList(context)) return job(printList(context), settings);
});

app.MapPost("/api/baskets/printlist/printtemp", async (HttpContext context) =>
{
	var entry = (await JsonNode.ParseAsync(context.Request.Body)).AsObject();
	return job(new List<JsonObject> { entry }, null);
});

app.MapGet("/pictures/{id:long}", () => Results.Bytes(Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg=="), "image/png"));

app.MapGet("/results/{id}", (string id) => results.TryGetValue(id, out var text) ? Results.Text(text) : Results.NotFound("Dokument nicht gefunden"));

// Print(jobId): Progress(status, percent) for each document, Done with the result's address, Finished(false).
hub.Methods["Print"] = async (client, arguments, address) =>
{
	if (!jobs.TryRemove((string)arguments[0], out var job) || job.Entries.Count == 0 || job.Entries.Any(e => byId(signages, (long)e["ID"]) == null))
	{
		await client("Error", "Es befinden sich keine gültigen Dokumente im Druckauftrag");
		return;
	}
	var lines = new List<string> { "Gedruckt:" };
	for (var i = 0; i < job.Entries.Count; i++)
	{
		var e = job.Entries[i];
		await client("Progress", "Drucke " + name(signages, e["ID"]), 100.0 * i / job.Entries.Count);
		await Task.Delay(50);
		lines.Add(string.Format("{0} x {1} ({2}){3}", e["Quantity"], name(signages, e["ID"]), formats(e), properties(e) == "" ? "" : " - " + properties(e)));
	}
	if (job.Settings != null) lines.Add(string.Format("Gleiche Formate zusammengefasst: {0}, DIN A4: {1}", (bool)job.Settings["CombineFormats"] ? "ja" : "nein", (bool)job.Settings["TryDINA4"] ? "ja" : "nein"));
	var result = Guid.NewGuid().ToString("N");
	results[result] = string.Join("\n", lines) + "\n";
	await client("Progress", "Fertig", 100.0);
	await client("Done", string.Format("window.location='{0}results/{1}'", address, result));
	await client("Finished", false);
};
hub.Map(app);

app.Run();

record PrintJob(List<JsonObject> Entries, JsonNode Settings);
