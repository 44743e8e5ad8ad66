/*
 * An empty class with only a parameterless constructor and no state.
 */
namespace TELSALIA.Core.Forms.Classes
{
	public class CustomColumnDefinition
	{
		public CustomColumnDefinition()
		{

		}
	}
}
