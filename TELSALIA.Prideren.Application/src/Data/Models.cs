/*
 * The shapes of the server's JSON. These include full records and Summary classes for list rows.
 * EntityReference links to other records by ID. The rest are request and reply bodies for login,
 * buy-or-print, the print list and printing.
 */
using System.Collections.Generic;

namespace TELSALIA.Data.Prideren.Models
{
	public class Entity
	{
		public long ID { get; set; }
	}

	/// <summary>
	/// A reference to another record, such as a signage's template or a picture.
	/// </summary>
	public class EntityReference
	{
		public long ID { get; set; }
	}

	public class AccountInfo
	{
		public string Error { get; set; }
		public string Token { get; set; }
	}

	public class Folder
	{
		public string Name { get; set; }

		/// <summary>
		/// Rows of this type get FolderTemplate in SignageAndFolderDataTemplateSelector.
		/// </summary>
		public class Summary
		{
			public long FolderID { get; set; }
			public string Name { get; set; }
			public string DescriptionOrDefault { get; set; }
			public EntityReference Thumbnail { get; set; }
		}
	}

	/// <summary>
	/// A Signage carries both the inherited ID and its own SignageID, while its Summary carries
	/// only SignageID.
	/// </summary>
	public class Signage : Entity
	{
		public long SignageID { get; set; }
		public string Name { get; set; }
		public string Name2 { get; set; }
		public EntityReference Thumbnail { get; set; }
		public EntityReference Template { get; set; }
		public EntityReference Format { get; set; }

		public class Summary
		{
			public long SignageID { get; set; }
			public string Name { get; set; }
			public string Name2 { get; set; }
			public EntityReference Thumbnail { get; set; }
		}
	}

	public class Template
	{
		public string Name { get; set; }
	}

	public class Format
	{
		public string Name { get; set; }
	}

	/// <summary>
	/// A signage with what is to be filled in and chosen before it goes to the print list or the printer.
	/// </summary>
	public class BuyOrPrintSignage : Entity
	{
		public int Quantity { get; set; }
		public List<BuyOrPrintSignageProperty> Properties { get; set; }
		/// <summary>
		/// BuyOrPrintSignageFormatBooleanConverter reads each entry's Checked flag.
		/// </summary>
		public List<BuyOrPrintSignageFormat> Formats { get; set; }
	}

	public class BuyOrPrintSignageProperty
	{
		public string Displayname { get; set; }
		public string Value { get; set; }
	}

	public class BuyOrPrintSignageFormat
	{
		public Format Format { get; set; }
		public bool Checked { get; set; }
	}

	public class Photo
	{
		public EntityReference Picture { get; set; }
	}

	public class BasketItem
	{
		/// <summary>
		/// Rows of the print list as returned by BasketsRepository.FindAllPrintList; BasketItemID
		/// is the ID that DeleteFromPrintList takes.
		/// </summary>
		public long BasketItemID { get; set; }
		public EntityReference Signage { get; set; }
		public Photo Photo { get; set; }
		public string Info { get; set; }
		public string Info2 { get; set; }
		public string QuantityInfo { get; set; }
	}

	/// <summary>
	/// The hub, hub method and arguments that start a print job over SignalR.
	/// </summary>
	public class ProgressHub
	{
		public string Proxy { get; set; }
		public string Invoke { get; set; }
		public object[] Params { get; set; }
	}

	public class PrintSettings
	{
		/// <summary>
		/// There is no parameterless constructor, so both flags are always given.
		/// </summary>
		public PrintSettings(bool combineFormats, bool tryDINA4)
		{
			CombineFormats = combineFormats;
			TryDINA4 = tryDINA4;
		}

		public bool CombineFormats { get; set; }
		public bool TryDINA4 { get; set; }
	}

	public class Gallery
	{
		public List<GallerySlide> Slides { get; set; }
	}

	public class GallerySlide
	{
		public int Index { get; set; }
		public EntityReference Picture { get; set; }
	}

	public class Member : Entity
	{
		public class Summary
		{
		}
	}

	public class Article : Entity
	{
	}

	public class Item
	{
	}

	public class CalendarItem : Entity
	{
	}

	public class SearchFacett
	{
		public string Title { get; set; }
		public string Name { get; set; }
		public List<SearchFacettValue> Values { get; set; }
	}

	public class SearchFacettValue
	{
		public string DisplayValue { get; set; }
		public string Info { get; set; }
		public string Image { get; set; }
		public string Color { get; set; }
		public string Search { get; set; }
		public int Count { get; set; }
	}
}
