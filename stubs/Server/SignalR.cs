// Stand-in for the maker's server: the server side of the SignalR 2 wire protocol (no SignalR 2
// server package is served), over server-sent events, for the hub methods that the server offers.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.WebUtilities;

namespace TELSALIA.Server
{
	/// <summary>
	/// Calls a method of the connected client's hub proxy.
	/// </summary>
	public delegate Task Client(string method, params object[] arguments);

	/// <summary>
	/// SignalR 2 hands out a protected connection token that differs from the connection id. Here
	/// both are the same Guid string, so the connectionToken query value is looked up in
	/// connections as it stands.
	/// </summary>
	public class SignalR
	{
		readonly ConcurrentDictionary<string, Channel<string>> connections = new ConcurrentDictionary<string, Channel<string>>();
		long messages;

		/// <summary>
		/// The hub methods by name: they get the caller, the arguments and the server's base address.
		/// </summary>
		public Dictionary<string, Func<Client, JsonArray, string, Task>> Methods { get; } = new Dictionary<string, Func<Client, JsonArray, string, Task>>(StringComparer.OrdinalIgnoreCase);

		public void Map(WebApplication app)
		{
			app.MapGet("/signalr/negotiate", () =>
			{
				var id = Guid.NewGuid().ToString();
				connections[id] = Channel.CreateUnbounded<string>();
				return Results.Json(new JsonObject
				{
					["Url"] = "/signalr", ["ConnectionToken"] = id, ["ConnectionId"] = id, ["KeepAliveTimeout"] = 20.0, ["DisconnectTimeout"] = 30.0,
					["ConnectionTimeout"] = 110.0, ["TryWebSockets"] = false, ["ProtocolVersion"] = "2.0", ["TransportConnectTimeout"] = 5.0, ["LongPollDelay"] = 0.0
				});
			});

			app.MapGet("/signalr/connect", async (HttpContext context) =>
			{
				if (!connections.TryGetValue(context.Request.Query["connectionToken"], out var channel))
				{
					context.Response.StatusCode = 404;
					return;
				}
				context.Response.ContentType = "text/event-stream";
				async Task write(string data)
				{
					await context.Response.WriteAsync("data: " + data + "\n\n");
					await context.Response.Body.FlushAsync();
				}
				await write("initialized");
				await write(new JsonObject { ["C"] = next(), ["S"] = 1, ["M"] = new JsonArray() }.ToJsonString());
				try
				{
					while (!context.RequestAborted.IsCancellationRequested)
					{
						using (var wait = CancellationTokenSource.CreateLinkedTokenSource(context.RequestAborted))
						{
							wait.CancelAfter(TimeSpan.FromSeconds(5));
							try
							{
								await write(await channel.Reader.ReadAsync(wait.Token));
							}
							catch (OperationCanceledException) when (!context.RequestAborted.IsCancellationRequested)
							{
								await write("{}");
							}
						}
					}
				}
				catch (OperationCanceledException)
				{
				}
				catch (ChannelClosedException)
				{
				}
			});

			app.MapGet("/signalr/start", () => Results.Json(new JsonObject { ["Response"] = "started" }));

			app.MapPost("/signalr/send", async (HttpContext context) =>
			{
				var body = await new StreamReader(context.Request.Body).ReadToEndAsync();
				var message = JsonNode.Parse(QueryHelpers.ParseQuery(body)["data"].ToString());
				var token = context.Request.Query["connectionToken"].ToString();
				if (!connections.TryGetValue(token, out var channel) || !Methods.TryGetValue((string)message["M"], out var method)) return Results.NotFound();
				// The hub name H takes no part in finding the method: every hub shares one Methods
				// table, and the name is only echoed back in calls to the client. SignalR 2 sends
				// each call to the hub of that name.
				var hub = (string)message["H"];
				Client client = (name, arguments) =>
				{
					var call = new JsonObject { ["H"] = hub, ["M"] = name, ["A"] = new JsonArray(arguments.Select(m => JsonValue.Create(m)).ToArray<JsonNode>()) };
					return channel.Writer.WriteAsync(new JsonObject { ["C"] = next(), ["M"] = new JsonArray(call) }.ToJsonString()).AsTask();
				};
				var address = context.Request.Scheme + "://" + context.Request.Host + "/";
				_ = Task.Run(() => method(client, message["A"].AsArray(), address));
				return Results.Json(new JsonObject { ["I"] = (string)message["I"] });
			});

			app.MapPost("/signalr/abort", (HttpContext context) =>
			{
				if (connections.TryRemove(context.Request.Query["connectionToken"], out var channel)) channel.Writer.TryComplete();
				return Results.Ok();
			});
		}

		string next()
		{
			return "m-" + Interlocked.Increment(ref messages);
		}
	}
}
