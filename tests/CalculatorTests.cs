/*
 * Each test runs one Calculator method on positions built by P and D, then reads the results from
 * Calculator's static properties. The next call overwrites those properties, so a test checks them
 * before it calculates again. The expected values are traced by hand from the inputs.
 */
using System.Collections;
using Obiekty;
using SubiektGTMobile.AppCode;
using Xunit;

// Calculator: the values Transakcja and TransakcjaPodglad show and a document's totals rest on. Prices after a discount
// are rounded to grosze before the quantity, halves up; VAT rates (id 1: 23%, id 3: 5%) come from the dictionaries
// synchronized at login.
public class CalculatorTests : ZalogowanyProgram
{
	public CalculatorTests(SerwerFixture serwer) : base(serwer)
	{
	}

	/// <summary>
	/// Arguments follow the property order: quantity, discount percent, VAT id, VAT percent, then
	/// net and gross price before discount. The price the calculation does not start from is passed
	/// as 0.
	/// </summary>
	static Pozycja P(decimal ilosc, decimal rabat, int vatId, decimal vat, decimal netto, decimal brutto)
	{
		Pozycja p = new Pozycja();
		p.Ilosc = ilosc;
		p.Rabat = rabat;
		p.VatId = vatId;
		p.VatProcent = vat;
		p.CenaNettoPrzedRabatem = netto;
		p.CenaBruttoPrzedRabatem = brutto;
		return p;
	}

	static Dokument D(bool odNetto, params Pozycja[] pozycje)
	{
		Dokument d = new Dokument();
		d.LiczonyOdCenNetto = odNetto;
		d.Pozycje = new ArrayList(pozycje);
		return d;
	}

	[Fact]
	public void Position_FromNet_DiscountedPriceTimesQuantity_GrossFollows()
	{
		// Net 4.50 less 10% is 4.05, and times 8 that gives 32.40. 5% VAT on 32.40 is 1.62, so the
		// gross value is 34.02.
		Calculator.CalculatePozycja(P(8, 10, 3, 5, 4.50m, 0), true);

		Assert.Equal(4.73m, Calculator.CenaBrutto); // 4,725
		Assert.Equal(36.00m, Calculator.WartoscNetto);
		Assert.Equal(4.05m, Calculator.CenaNettoRabat);
		Assert.Equal(32.40m, Calculator.WartoscNettoRabat);
		Assert.Equal(34.02m, Calculator.WartoscBruttoRabat);
		Assert.Equal(1.62m, Calculator.WartoscVATRabat);
	}

	[Fact]
	public void Position_FromGross_NetIsTakenOutOfTheValue()
	{
		// 4.10 less 12.28% is 3.59652, which rounds to 3.60; times 8 that is 28.80 gross. Then
		// 28.80 / 1.05 = 27.428... gives 27.43 net.
		Calculator.CalculatePozycja(P(8, 12.28m, 3, 5, 0, 4.10m), false);

		Assert.Equal(3.90m, Calculator.CenaNetto);
		Assert.Equal(3.60m, Calculator.CenaBruttoRabat); // 3,59652
		Assert.Equal(28.80m, Calculator.WartoscBruttoRabat);
		Assert.Equal(27.43m, Calculator.WartoscNettoRabat);

		Calculator.CalculatePozycja(P(1, 0, 1, 23, 0, 1.15m), false);

		Assert.Equal(0.93m, Calculator.CenaNetto); // 0,934959: rounded once, not through 0,9350
	}

	[Fact]
	public void Totals_FromNet_VatOnEachRatesSum()
	{
		// Rate 1 nets 1.03 + 1.03 = 2.06, and 23% of that is 0.4738, so 0.47. Rate 3 nets 10 x
		// 2.50 = 25.00 with 1.25 VAT, so the net total is 27.06.
		Calculator.CalculateOgolem(D(true, P(1, 0, 1, 23, 1.03m, 0), P(1, 0, 1, 23, 1.03m, 0), P(10, 0, 3, 5, 2.50m, 0)));

		Assert.Equal(2.53m, Calculator.WartoscBruttoStawki[1]); // not 2 x 1,27
		Assert.Equal(0.47m, Calculator.WartoscVatStawki[1]);
		Assert.Equal(1.25m, Calculator.WartoscVatStawki[3]);
		Assert.Equal(27.06m, Calculator.OgolemNetto);
		Assert.Equal(28.78m, Calculator.OgolemBrutto);
	}

	[Fact]
	public void Totals_FromGross_NetOutOfEachRatesSum_DiscountIncluded()
	{
		// Rate 1 is 2.54 gross, and 2.54 / 1.23 = 2.0650... Rate 3 is 23.70 gross, and 23.70 /
		// 1.05 = 22.571..., so 22.57 net.
		Calculator.CalculateOgolem(D(false, P(1, 0, 1, 23, 0, 1.27m), P(1, 0, 1, 23, 0, 1.27m), P(10, 10, 3, 5, 0, 2.63m)));

		Assert.Equal(2.07m, Calculator.WartoscNettoStawki[1]); // 2,065
		Assert.Equal(23.70m, Calculator.WartoscBruttoStawki[3]); // 10 x 2,37
		Assert.Equal(22.57m, Calculator.WartoscNettoStawki[3]);
		Assert.Equal(24.64m, Calculator.OgolemNetto);
		Assert.Equal(26.24m, Calculator.OgolemBrutto);
	}
}
