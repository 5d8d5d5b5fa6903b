namespace Draderel.Marketplace.CDiscountAPI
{
	using System.CodeDom.Compiler;
	using System.Runtime.Serialization;

	[GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
	[DataContractAttribute(Name="Currency", Namespace="http://schemas.datacontract.org/2004/07/Cdiscount.Framework.Core.Communication.Messag" +
		"es")]
	public enum Currency
	{
		
		[EnumMember()]
		Aed = 784,
		
		[EnumMember()]
		Afn = 971,
		
		[EnumMember()]
		All = 8,
		
		[EnumMember()]
		Amd = 51,
		
		[EnumMember()]
		Ang = 532,
		
		[EnumMember()]
		Aoa = 973,
		
		[EnumMember()]
		Ars = 32,
		
		[EnumMember()]
		Aud = 36,
		
		[EnumMember()]
		Awg = 533,
		
		[EnumMember()]
		Azn = 944,
		
		[EnumMember()]
		Bam = 977,
		
		[EnumMember()]
		Bbd = 52,
		
		[EnumMember()]
		Bdt = 50,
		
		[EnumMember()]
		Bgn = 975,
		
		[EnumMember()]
		Bhd = 48,
		
		[EnumMember()]
		Bif = 108,
		
		[EnumMember()]
		Bmd = 60,
		
		[EnumMember()]
		Bnd = 96,
		
		[EnumMember()]
		Bob = 68,
		
		[EnumMember()]
		Bov = 984,
		
		[EnumMember()]
		Brl = 986,
		
		[EnumMember()]
		Bsd = 44,
		
		[EnumMember()]
		Btn = 64,
		
		[EnumMember()]
		Bwp = 72,
		
		[EnumMember()]
		Byr = 974,
		
		[EnumMember()]
		Bzd = 84,
		
		[EnumMember()]
		Cad = 124,
		
		[EnumMember()]
		Cdf = 976,
		
		[EnumMember()]
		Che = 947,
		
		[EnumMember()]
		Chf = 756,
		
		[EnumMember()]
		Chw = 948,
		
		[EnumMember()]
		Clf = 990,
		
		[EnumMember()]
		Clp = 152,
		
		[EnumMember()]
		Cny = 156,
		
		[EnumMember()]
		Cop = 170,
		
		[EnumMember()]
		Cou = 970,
		
		[EnumMember()]
		Crc = 188,
		
		[EnumMember()]
		Cuc = 931,
		
		[EnumMember()]
		Cup = 192,
		
		[EnumMember()]
		Cve = 132,
		
		[EnumMember()]
		Czk = 203,
		
		[EnumMember()]
		Djf = 262,
		
		[EnumMember()]
		Dkk = 208,
		
		[EnumMember()]
		Dop = 214,
		
		[EnumMember()]
		Dzd = 12,
		
		[EnumMember()]
		Egp = 818,
		
		[EnumMember()]
		Ern = 232,
		
		[EnumMember()]
		Etb = 230,
		
		[EnumMember()]
		Eur = 978,
		
		[EnumMember()]
		Fjd = 242,
		
		[EnumMember()]
		Fkp = 238,
		
		[EnumMember()]
		Gbp = 826,
		
		[EnumMember()]
		Gel = 981,
		
		[EnumMember()]
		Ghs = 936,
		
		[EnumMember()]
		Gip = 292,
		
		[EnumMember()]
		Gmd = 270,
		
		[EnumMember()]
		Gnf = 324,
		
		[EnumMember()]
		Gtq = 320,
		
		[EnumMember()]
		Gyd = 328,
		
		[EnumMember()]
		Hkd = 344,
		
		[EnumMember()]
		Hnl = 340,
		
		[EnumMember()]
		Hrk = 191,
		
		[EnumMember()]
		Htg = 332,
		
		[EnumMember()]
		Huf = 348,
		
		[EnumMember()]
		Idr = 360,
		
		[EnumMember()]
		Ils = 376,
		
		[EnumMember()]
		Inr = 356,
		
		[EnumMember()]
		Iqd = 368,
		
		[EnumMember()]
		Irr = 364,
		
		[EnumMember()]
		Isk = 352,
		
		[EnumMember()]
		Jmd = 388,
		
		[EnumMember()]
		Jod = 400,
		
		[EnumMember()]
		Jpy = 392,
		
		[EnumMember()]
		Kes = 404,
		
		[EnumMember()]
		Kgs = 417,
		
		[EnumMember()]
		Khr = 116,
		
		[EnumMember()]
		Kmf = 174,
		
		[EnumMember()]
		Kpw = 408,
		
		[EnumMember()]
		Krw = 410,
		
		[EnumMember()]
		Kwd = 414,
		
		[EnumMember()]
		Kyd = 136,
		
		[EnumMember()]
		Kzt = 398,
		
		[EnumMember()]
		Lak = 418,
		
		[EnumMember()]
		Lbp = 422,
		
		[EnumMember()]
		Lkr = 144,
		
		[EnumMember()]
		Lrd = 430,
		
		[EnumMember()]
		Lsl = 426,
		
		[EnumMember()]
		Ltl = 440,
		
		[EnumMember()]
		Lyd = 434,
		
		[EnumMember()]
		Mad = 504,
		
		[EnumMember()]
		Mdl = 498,
		
		[EnumMember()]
		Mga = 969,
		
		[EnumMember()]
		Mkd = 807,
		
		[EnumMember()]
		Mmk = 104,
		
		[EnumMember()]
		Mnt = 496,
		
		[EnumMember()]
		Mop = 446,
		
		[EnumMember()]
		Mro = 478,
		
		[EnumMember()]
		Mur = 480,
		
		[EnumMember()]
		Mvr = 462,
		
		[EnumMember()]
		Mwk = 454,
		
		[EnumMember()]
		Mxn = 484,
		
		[EnumMember()]
		Mxv = 979,
		
		[EnumMember()]
		Myr = 458,
		
		[EnumMember()]
		Mzn = 943,
		
		[EnumMember()]
		Nad = 516,
		
		[EnumMember()]
		Ngn = 566,
		
		[EnumMember()]
		Nio = 558,
		
		[EnumMember()]
		Nok = 578,
		
		[EnumMember()]
		Npr = 524,
		
		[EnumMember()]
		Nzd = 554,
		
		[EnumMember()]
		Omr = 512,
		
		[EnumMember()]
		Pab = 590,
		
		[EnumMember()]
		Pen = 604,
		
		[EnumMember()]
		Pgk = 598,
		
		[EnumMember()]
		Php = 608,
		
		[EnumMember()]
		Pkr = 586,
		
		[EnumMember()]
		Pln = 985,
		
		[EnumMember()]
		Pyg = 600,
		
		[EnumMember()]
		Qar = 634,
		
		[EnumMember()]
		Ron = 946,
		
		[EnumMember()]
		Rsd = 941,
		
		[EnumMember()]
		Rub = 643,
		
		[EnumMember()]
		Rwf = 646,
		
		[EnumMember()]
		Sar = 682,
		
		[EnumMember()]
		Sbd = 90,
		
		[EnumMember()]
		Scr = 690,
		
		[EnumMember()]
		Sdg = 938,
		
		[EnumMember()]
		Sek = 752,
		
		[EnumMember()]
		Sgd = 702,
		
		[EnumMember()]
		Shp = 654,
		
		[EnumMember()]
		Sll = 694,
		
		[EnumMember()]
		Sos = 706,
		
		[EnumMember()]
		Srd = 968,
		
		[EnumMember()]
		Ssp = 728,
		
		[EnumMember()]
		Std = 678,
		
		[EnumMember()]
		Svc = 222,
		
		[EnumMember()]
		Syp = 760,
		
		[EnumMember()]
		Szl = 748,
		
		[EnumMember()]
		Thb = 764,
		
		[EnumMember()]
		Tjs = 972,
		
		[EnumMember()]
		Tmt = 934,
		
		[EnumMember()]
		Tnd = 788,
		
		[EnumMember()]
		Top = 776,
		
		[EnumMember()]
		Try = 949,
		
		[EnumMember()]
		Ttd = 780,
		
		[EnumMember()]
		Twd = 901,
		
		[EnumMember()]
		Tzs = 834,
		
		[EnumMember()]
		Uah = 980,
		
		[EnumMember()]
		Ugx = 800,
		
		[EnumMember()]
		Usd = 840,
		
		[EnumMember()]
		Usn = 997,
		
		[EnumMember()]
		Uyi = 940,
		
		[EnumMember()]
		Uyu = 858,
		
		[EnumMember()]
		Uzs = 860,
		
		[EnumMember()]
		Vef = 937,
		
		[EnumMember()]
		Vnd = 704,
		
		[EnumMember()]
		Vuv = 548,
		
		[EnumMember()]
		Wst = 882,
		
		[EnumMember()]
		Xaf = 950,
		
		[EnumMember()]
		Xag = 961,
		
		[EnumMember()]
		Xau = 959,
		
		[EnumMember()]
		Xba = 955,
		
		[EnumMember()]
		Xbb = 956,
		
		[EnumMember()]
		Xbc = 957,
		
		[EnumMember()]
		Xbd = 958,
		
		[EnumMember()]
		Xcd = 951,
		
		[EnumMember()]
		Xdr = 960,
		
		[EnumMember()]
		Xof = 952,
		
		[EnumMember()]
		Xpd = 964,
		
		[EnumMember()]
		Xpf = 953,
		
		[EnumMember()]
		Xpt = 962,
		
		[EnumMember()]
		Xsu = 994,
		
		[EnumMember()]
		Xts = 963,
		
		[EnumMember()]
		Xua = 965,
		
		[EnumMember()]
		Xxx = 999,
		
		[EnumMember()]
		Yer = 886,
		
		[EnumMember()]
		Zar = 710,
		
		[EnumMember()]
		Zmw = 967,
		
		[EnumMember()]
		Zwl = 932,
	}
}
