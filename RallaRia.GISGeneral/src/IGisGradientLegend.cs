/*
 * Gradient legend from a start colour to an end colour over a Min to Max range, with plain double
 * forms of both bounds.
 */
using RallaRia.RepresentationSystem;

namespace RallaRia.GISGeneral
{
	/// <summary>
	/// Summary description for IGradientLegend.
	/// </summary>
	/// 
	public interface IGisGradientLegend
	{
		string Expression { get; set;}
		System.Drawing.Color StartColor { get; set;}
		System.Drawing.Color EndColor { get; set;}
		VariableNumber Min { get; set;}
		VariableNumber Max { get; set;}
		double MinValue { get; }
		double MaxValue { get; }
	}
}
