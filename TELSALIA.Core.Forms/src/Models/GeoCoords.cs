/*
 * A model type that has no members.
 */
namespace TELSALIA.Core.Forms.Models
{
	public class GeoCoords
	{
	}
}
