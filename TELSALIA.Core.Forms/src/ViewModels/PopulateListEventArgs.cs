/*
 * Event arguments with no members beyond EventArgs, generic over a class type.
 */
using System;

namespace TELSALIA.Core.Forms.ViewModels
{
	public class PopulateListEventArgs<T> : EventArgs
		where T : class
	{
	}
}
