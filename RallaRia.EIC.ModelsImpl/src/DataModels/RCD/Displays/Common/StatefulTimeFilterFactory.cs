/*
 * Picks the analysing time filter or the pass-through one from a single flag.
 */
namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
	public class StatefulTimeFilterFactory
	{
		public static IStatefulTimeFilter CreateFilter(bool useFilter)
		{
			if (useFilter)
			{
				return new StatefulTimeFilter();
			}
			return new NullStatefulTimeFilter();
		}
	}
}
