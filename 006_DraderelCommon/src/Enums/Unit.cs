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
		Tonne,
		// Short names the Etsy connector (016) uses.
		mm = MilliMeter,
		cm = ZentiMeter,
		dm = Dezimeter,
		m = Meter,
		yd = Yard,
		// English names the CDiscount connector (016) uses for the base price units.
		Centiliter = ZentiLiter,
		Milligram = MilliGramm,
		Gram = Gramm,
		Kilogram = KiloGramm,
		Square_Millimeter = QuadratMilliMeter,
		Square_Centimeter = QuadratZentiMeter,
		Square_Decimeter = QuadratDeziMeter,
		Square_Meter = QuadratMeter,
		Cubic_Millimeter = KubikMilliMeter,
		Cubic_Centimeter = KubikZentiMeter,
		Cubic_Decimeter = KubikDeziMeter,
		Cubic_Meter = KubikMeter,
	}
}
