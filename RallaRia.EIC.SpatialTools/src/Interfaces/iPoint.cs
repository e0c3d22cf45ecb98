/*
 * A two-coordinate point whose axes are set one at a time or together through SetXY.
 */
using RallaRia.UnitSystem;

namespace RallaRia.GISGeneral.Interfaces
{
	public interface IPoint{
		BaseNumber X{get; set;}
		BaseNumber Y{get; set;}
		void SetXY(double X, double Y);
	}
}
