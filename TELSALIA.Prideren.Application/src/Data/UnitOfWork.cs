/*
 * Groups typed repositories over one shared Context, so they all send the same token and share one
 * response cache. Each repository turns its calls into request paths and hands them to the
 * Context. Reads through Get are cached. Login, buy-or-print, writes and deletes go through Send
 * and always reach the server. The query helper builds the query string that list calls add to
 * their paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using TELSALIA.Data.Prideren.Interfaces;
using TELSALIA.Data.Prideren.Models;
using TELSALIA.Library.Classes;

namespace TELSALIA.Data.Prideren
{
	/// <summary>
	/// The repositories of the server's data over one Context.
	/// </summary>
	public class UnitOfWork : IUnitOfWork
	{
		readonly Context context;

		public UnitOfWork(Context context)
		{
			this.context = context;
			// Every repository shares this one Context, so setting Token here changes it for all
			// of them.
			Account = new AccountRepository(context);
			Folders = new FoldersRepository(context);
			Signages = new SignagesRepository(context);
			Templates = new TemplatesRepository(context);
			Formats = new FormatsRepository(context);
			Galleries = new GalleriesRepository(context);
			Baskets = new BasketsRepository(context);
		}

		public string Token { get { return context.Token; } set { context.Token = value; } }
		public string Endpoint { get { return context.Endpoint; } }
		public AccountRepository Account { get; }
		public FoldersRepository Folders { get; }
		public SignagesRepository Signages { get; }
		public TemplatesRepository Templates { get; }
		public FormatsRepository Formats { get; }
		public GalleriesRepository Galleries { get; }
		public BasketsRepository Baskets { get; }
	}

	public abstract class Repository
	{
		protected readonly Context context;

		protected Repository(Context context)
		{
			this.context = context;
		}

		/// <summary>
		/// The path with its query; values are escaped, empty ones left out.
		/// </summary>
		protected static string query(string path, IDictionary<string, string> parameters, params (string, object)[] values)
		{
			// Named values come first, followed by the extra parameters in the dictionary's order.
			// A key given both ways appears twice.
			var pairs = values.Select(m => (m.Item1, Convert.ToString(m.Item2))).Concat((parameters ?? new Dictionary<string, string>()).Select(m => (m.Key, m.Value)));
			// Pairs whose value is null or empty are dropped, and the remaining values are
			// escaped. Example: search "a b", pageIndex 0 and orderBy null give
			// path?search=a%20b&pageIndex=0. With nothing left, the result still ends in a
			// question mark.
			return path + "?" + string.Join("&", pairs.Where(m => !string.IsNullOrEmpty(m.Item2)).Select(m => m.Item1 + "=" + Uri.EscapeDataString(m.Item2)));
		}
	}

	public class AccountRepository : Repository
	{
		public AccountRepository(Context context) : base(context) { }

		/// <summary>
		/// Gives the token, or the server's error text.
		/// </summary>
		public Task<AccountInfo> Login(string user, string password, int n)
		{
			// Sends user, password and n as a JSON object with those property names. An error
			// status throws from Context instead of filling Error.
			return context.Send<AccountInfo>(HttpMethod.Post, "api/account/login", new { user, password, n });
		}
	}

	public class FoldersRepository : Repository
	{
		public FoldersRepository(Context context) : base(context) { }

		public Task<Folder> Get(long id)
		{
			return context.Get<Folder>("api/folders/" + id);
		}

		public Task<Paginated<Folder.Summary>> FindAll(long folderId, string search, int pageIndex, int pageSize, string orderBy, IDictionary<string, string> parameters = null)
		{
			// folderId and the paging values are always sent, while search and orderBy drop out
			// when empty. Example: folder 3, page 0 of 20 gives
			// api/folders?folderId=3&pageIndex=0&pageSize=20.
			return context.Get<Paginated<Folder.Summary>>(query("api/folders", parameters, ("folderId", folderId), ("search", search), ("pageIndex", pageIndex), ("pageSize", pageSize), ("orderBy", orderBy)));
		}
	}

	public class SignagesRepository : Repository
	{
		public SignagesRepository(Context context) : base(context) { }

		public Task<Signage> Get(long id)
		{
			return context.Get<Signage>("api/signages/" + id);
		}

		/// <summary>
		/// Signages of all folders.
		/// </summary>
		public Task<Paginated<Signage.Summary>> FindAll(string search, int pageIndex, int pageSize, string orderBy)
		{
			// Uses the same path without folderId, so Invalidate on api/signages clears both
			// variants.
			return context.Get<Paginated<Signage.Summary>>(query("api/signages", null, ("search", search), ("pageIndex", pageIndex), ("pageSize", pageSize), ("orderBy", orderBy)));
		}

		public Task<Paginated<Signage.Summary>> FindAll(long folderId, string search, int pageIndex, int pageSize, string orderBy, IDictionary<string, string> parameters = null)
		{
			return context.Get<Paginated<Signage.Summary>>(query("api/signages", parameters, ("folderId", folderId), ("search", search), ("pageIndex", pageIndex), ("pageSize", pageSize), ("orderBy", orderBy)));
		}

		public Task<BuyOrPrintSignage> BuyOrPrint(long id)
		{
			// Goes through Send rather than Get, so each call fetches a fresh copy and never a
			// cached one.
			return context.Send<BuyOrPrintSignage>(HttpMethod.Get, "api/signages/" + id + "/buyorprint");
		}
	}

	public class TemplatesRepository : Repository
	{
		public TemplatesRepository(Context context) : base(context) { }

		public Task<Template> Get(long id)
		{
			return context.Get<Template>("api/templates/" + id);
		}
	}

	public class FormatsRepository : Repository
	{
		public FormatsRepository(Context context) : base(context) { }

		public Task<Format> Get(long id)
		{
			return context.Get<Format>("api/formats/" + id);
		}
	}

	public class GalleriesRepository : Repository
	{
		public GalleriesRepository(Context context) : base(context) { }

		public Task<Gallery> Get(string key)
		{
			// The key is escaped, so slashes or spaces in it stay within one path segment.
			return context.Get<Gallery>("api/galleries/" + Uri.EscapeDataString(key));
		}
	}

	public class BasketsRepository : Repository
	{
		public BasketsRepository(Context context) : base(context) { }

		public Task<Paginated<BasketItem>> FindAllPrintList(int pageIndex, int pageSize)
		{
			// This result is cached under its path. The print-list writes below do not clear it;
			// Invalidate with api/baskets/printlist is needed before the list shows their changes.
			return context.Get<Paginated<BasketItem>>(query("api/baskets/printlist", null, ("pageIndex", pageIndex), ("pageSize", pageSize)));
		}

		public Task AddToPrintList(BuyOrPrintSignage signage)
		{
			// The reply is read as object and dropped.
			return context.Send<object>(HttpMethod.Post, "api/baskets/printlist", signage);
		}

		public Task DeleteFromPrintList(long basketItemId)
		{
			return context.Send<object>(HttpMethod.Delete, "api/baskets/printlist/" + basketItemId);
		}

		public Task PrintListClear()
		{
			return context.Send<object>(HttpMethod.Delete, "api/baskets/printlist");
		}

		/// <summary>
		/// The hub that prints the whole print list.
		/// </summary>
		public Task<ProgressHub> PrintListPrint(PrintSettings settings)
		{
			// The settings travel as the JSON body, holding CombineFormats and TryDINA4.
			return context.Send<ProgressHub>(HttpMethod.Post, "api/baskets/printlist/print", settings);
		}

		/// <summary>
		/// The hub that prints one signage.
		/// </summary>
		public Task<ProgressHub> PrintListPrintTemp(BuyOrPrintSignage signage)
		{
			// Posts the same body as AddToPrintList, but to printtemp.
			return context.Send<ProgressHub>(HttpMethod.Post, "api/baskets/printlist/printtemp", signage);
		}
	}
}
