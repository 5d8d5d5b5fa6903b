/*
 * Mutable struct grouping a Unit, its BaseUnit, a float Faktor and a FinalUnit.
 */
namespace Draderel.Common.Enums
{
	public struct UnitHelper
	{
		public Unit  Unit;
		public Unit  BaseUnit;
		public float Faktor;
		public Unit  FinalUnit;
	}
}
