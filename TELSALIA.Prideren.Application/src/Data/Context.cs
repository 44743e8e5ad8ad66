/*
 * Talks to the server over HTTP with JSON bodies, and every request carries the Token header. Get
 * keeps the raw JSON under its path until Invalidate or InvalidateAll drops it, so each call still
 * deserializes a fresh object. Send neither reads nor fills the cache. A failure to reach the
 * server becomes NotConnectedException, and an error status becomes an Exception holding the
 * response text.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using TELSALIA.Data.CMS.Exceptions;
using TELSALIA.Data.Prideren.Interfaces;

namespace TELSALIA.Data.Prideren
{
	/// <summary>
	/// The server's HTTP and JSON interface. Reads are cached under their request path until invalidated.
	/// </summary>
	public class Context : IContext
	{
		readonly HttpClient client;
		/// <summary>
		/// Keys are full request paths including their query, so each page or search is cached
		/// separately.
		/// </summary>
		readonly ConcurrentDictionary<string, string> cache = new ConcurrentDictionary<string, string>();

		public Context(string endpoint)
		{
			Endpoint = endpoint;
			client = new HttpClient { BaseAddress = new Uri(endpoint) };
		}

		public string Endpoint { get; }

		/// <summary>
		/// Sent with each request.
		/// </summary>
		public string Token { get; set; }

		public void Invalidate(string key)
		{
			// Drops every path that starts with key. Example: api/signages removes both
			// api/signages/5 and api/signages?search=x.
			foreach (var path in cache.Keys.Where(m => m.StartsWith(key)).ToList()) cache.TryRemove(path, out _);
		}

		public void InvalidateAll()
		{
			cache.Clear();
		}

		public async Task<T> Get<T>(string path)
		{
			if (!cache.TryGetValue(path, out var json))
			{
				json = await send(HttpMethod.Get, path, null);
				// Only successful responses get here, because send throws on failures.
				cache[path] = json;
			}
			return JsonConvert.DeserializeObject<T>(json);
		}

		public async Task<T> Send<T>(HttpMethod method, string path, object data = null)
		{
			return JsonConvert.DeserializeObject<T>(await send(method, path, data));
		}

		async Task<string> send(HttpMethod method, string path, object data)
		{
			var request = new HttpRequestMessage(method, path);
			// The header is always present, even when it is empty.
			request.Headers.Add("Token", Token ?? "");
			if (data != null) request.Content = new StringContent(JsonConvert.SerializeObject(data), Encoding.UTF8, "application/json");
			HttpResponseMessage response;
			try
			{
				response = await client.SendAsync(request);
			}
			catch (HttpRequestException)
			{
				// Only HttpRequestException is mapped. A timeout surfaces as a
				// TaskCanceledException and passes through unchanged.
				throw new NotConnectedException();
			}
			var text = await response.Content.ReadAsStringAsync();
			if (!response.IsSuccessStatusCode) throw new Exception(text);
			return text;
		}
	}
}
