/*
 * Declares an empty internal class with no state beyond its default constructor.
 */
namespace VestCtRN
{
	internal class Layers
	{
		public Layers()
		{
		}
	}
}
