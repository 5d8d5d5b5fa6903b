namespace Draderel.Common.Enums
{
	/// <summary>
	/// Enthält alle Units im System. Es ist zu beachten, dass die Reihenfolge der Wawi entsprecht.
	/// </summary>
	public enum Unit
	{
		/// <summary>
		/// Unknown is 0. Values follow the Wawi order, so members must not be inserted or moved.
		/// </summary>
		Unknown,
		Milliliter,
		ZentiLiter,    
		DeziLiter,
		Liter,
		MilliGramm,
		Gramm,
		KiloGramm,
		MilliMeter,
		ZentiMeter,    
		Dezimeter,
		Meter,
		KiloMeter,
		QuadratMilliMeter,
		QuadratZentiMeter,
		QuadratDeziMeter,
		QuadratMeter,
		KubikMilliMeter,
		KubikZentiMeter,
		KubikDeziMeter,
		KubikMeter,
		Stück,
		Yard,
		Oz,
		Lbs,
		Floz,
		Gal,        
        Zoll,
		Pfund,
		Tonne
	}
}
