namespace TELSALIA.Data.Prideren.Interfaces
{
	/// <summary>
	/// The cache of the server's answers to reads, by request path.
	/// </summary>
	public interface IContext
	{
		/// <summary>
		/// Drops every answer whose path starts with key.
		/// </summary>
		void Invalidate(string key);

		void InvalidateAll();
	}

	public interface IUnitOfWork
	{
		string Token { get; set; }

		/// <summary>
		/// The server's base address.
		/// </summary>
		string Endpoint { get; }

		AccountRepository Account { get; }
		FoldersRepository Folders { get; }
		SignagesRepository Signages { get; }
		TemplatesRepository Templates { get; }
		FormatsRepository Formats { get; }
		GalleriesRepository Galleries { get; }
		BasketsRepository Baskets { get; }
	}
}
