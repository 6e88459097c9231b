/*
 * Computes the unit prices and line values of document positions and per-VAT-rate totals of
 * documents, and checks a document's value against a threshold. CalculatePozycja works on one
 * Pozycja and writes its results into static fields exposed by read-only properties, so a caller
 * reads them after the call and before the next call overwrites them. CalculateOgolem groups a
 * Dokument's positions by VatId, fills three per-rate dictionaries and two totals, and
 * KontrolaWartDokumentu runs it before comparing a value with the threshold and throwing a warning
 * or blocking exception. Each intermediate amount is rounded to two places, so results depend on
 * the order of the steps.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Obiekty;
using VATCalculation = SubiektGTMobile.localDB.LocalDatabase;

namespace SubiektGTMobile.AppCode
{
    /// <summary>
    /// Kalkulator wartości dokumentu
    /// </summary>
    public class Calculator
    {
        #region PozycjaCalculations
        /// <summary>
        /// Net unit price before discount from the last CalculatePozycja; CalculateOgolem and
        /// KontrolaWartDokumentu also assign it while summing net-based positions.
        /// </summary>
        private static decimal cenaNetto;
        public static decimal CenaNetto
        {
            get { return cenaNetto; }
        }
        /// <summary>
        /// Gross unit price before discount from the last CalculatePozycja; CalculateOgolem and
        /// KontrolaWartDokumentu also assign it while summing gross-based positions.
        /// </summary>
        private static decimal cenaBrutto;
        public static decimal CenaBrutto
        {
            get { return cenaBrutto; }
        }
        private static decimal wartoscNetto;
        public static decimal WartoscNetto
        {
            get { return wartoscNetto; }
        }
        private static decimal wartoscBrutto;
        public static decimal WartoscBrutto
        {
            get { return wartoscBrutto; }
        }
        private static decimal wartoscVAT;
        public static decimal WartoscVAT
        {
            get { return wartoscVAT; }
        }
        /// <summary>
        /// VAT on the discounted line, taken as discounted gross minus discounted net, so the two
        /// always add up to the gross exactly.
        /// </summary>
        private static decimal wartoscVATRabat;
        public static decimal WartoscVATRabat
        {
            get { return wartoscVATRabat; }
        }
        private static decimal cenaBruttoRabat;
        public static decimal CenaBruttoRabat
        {
            get { return cenaBruttoRabat; }
        }
        private static decimal cenaNettoRabat;
        public static decimal CenaNettoRabat
        {
            get { return cenaNettoRabat; }
        }
        private static decimal wartoscNettoRabat;
        public static decimal WartoscNettoRabat
        {
            get { return wartoscNettoRabat; }
        }
        private static decimal wartoscBruttoRabat;
        public static decimal WartoscBruttoRabat
        {
            get { return wartoscBruttoRabat; }
        }
        #endregion
        #region DokumentCalculations
        /// <summary>
        /// Sum of the per-rate rounded net amounts, so it can differ by a cent or more from
        /// converting the whole document's gross in one step.
        /// </summary>
        private static decimal ogolemNetto;
        public static decimal OgolemNetto
        {
            get { return ogolemNetto; }
        }
        private static decimal ogolemBrutto;
        public static decimal OgolemBrutto
        {
            get { return ogolemBrutto; }
        }
        /// <summary>
        /// VAT per VatId; null until CalculateOgolem first runs, after which the same instance is
        /// cleared and refilled on each call, so a reference obtained earlier shows the latest
        /// results.
        /// </summary>
        private static Dictionary<int, decimal> wartoscVatStawki;
        public static Dictionary<int, decimal> WartoscVatStawki
        {
            get { return wartoscVatStawki; }
        }
        /// <summary>
        /// Net per VatId, filled alongside the VAT dictionary with the same keys.
        /// </summary>
        private static Dictionary<int, decimal> wartoscNettoStawki;
        public static Dictionary<int, decimal> WartoscNettoStawki
        {
            get { return wartoscNettoStawki; }
        }
        /// <summary>
        /// Gross per VatId; for every key, gross minus net equals the VAT entry.
        /// </summary>
        private static Dictionary<int, decimal> wartoscBruttoStawki;
        public static Dictionary<int, decimal> WartoscBruttoStawki
        {
            get { return wartoscBruttoStawki; }
        }
        #endregion

        #region Pozycja Methods

        /// <summary>
        /// odNetto picks whether the net or the gross pre-discount price is the starting point; the
        /// other side is derived from it with VatProcent, and results go only to the static fields.
        /// </summary>
        public static void CalculatePozycja(Pozycja p, bool odNetto)
        {
            if (!odNetto)
            {
                cenaBrutto = p.CenaBruttoPrzedRabatem;
                cenaNetto = BCenaNetto(cenaBrutto, p.VatProcent);
                // Gross value is quantity times gross price, rounded; net value is then stripped
                // from this total, not multiplied from the net unit price.
                wartoscBrutto = BWartoscBrutto(p.Ilosc, cenaBrutto);
                // Example at 23 percent: price 0.99 and quantity 3 give net price 0.80 and gross
                // value 2.97, whose net is 2.41, while 3 times 0.80 would give 2.40.
                wartoscNetto = BWartoscNetto(wartoscBrutto, p.VatProcent);
                wartoscVAT = BWartoscVAT(wartoscBrutto, wartoscNetto);

                // Rabat is a percentage; zero or a negative value takes the else branch, so the
                // discounted fields mirror the undiscounted ones.
                if (p.Rabat > 0)
                {
                    // The discount is applied to the unit price and rounded before the quantity:
                    // 12.30 at 10 percent gives 11.07, and 2 pieces give 22.14.
                    cenaBruttoRabat = BCenaBruttoRabat(cenaBrutto, p.Rabat);
                    cenaNettoRabat = BCenaNettoRabat(cenaBruttoRabat, p.VatProcent);
                    wartoscBruttoRabat = BWartoscBruttoRabat(cenaBruttoRabat, p.Ilosc);
                    wartoscNettoRabat = BWartoscNettoRabat(wartoscBruttoRabat, p.VatProcent);
                    wartoscVATRabat = Decimal.Subtract(wartoscBruttoRabat, wartoscNettoRabat);
                }
                else
                {
                    cenaBruttoRabat = cenaBrutto;
                    cenaNettoRabat = cenaNetto;
                    wartoscBruttoRabat = wartoscBrutto;
                    wartoscNettoRabat = wartoscNetto;
                    wartoscVATRabat = wartoscVAT;
                }

            }
            else
            {
                cenaNetto = p.CenaNettoPrzedRabatem;
                // From net, gross values are found by adding VAT: net price 10.00 at 23 percent
                // gives 12.30.
                cenaBrutto = NCenaBrutto(cenaNetto, p.VatProcent);
                wartoscNetto = NWartoscNetto(p.Ilosc, cenaNetto);
                // Gross value comes from the rounded net value, not from quantity times the gross
                // unit price.
                wartoscBrutto = NWartoscBrutto(wartoscNetto, p.VatProcent);
                wartoscVAT = NWartoscVAT(wartoscBrutto, wartoscNetto);

                if (p.Rabat > 0)
                {

                    // Same percentage discount as the gross path, applied here to the net unit
                    // price before VAT is added back.
                    cenaNettoRabat = NCenaNettoRabat(cenaNetto, p.Rabat);
                    cenaBruttoRabat = NCenaBruttoRabat(cenaNettoRabat, p.VatProcent);
                    wartoscNettoRabat = NWartoscNettoRabat(cenaNettoRabat, p.Ilosc);
                    wartoscBruttoRabat = NWartoscBruttoRabat(wartoscNettoRabat, p.VatProcent);
                    wartoscVATRabat = Decimal.Subtract(wartoscBruttoRabat, wartoscNettoRabat);
                }
                else
                {
                    cenaBruttoRabat = cenaBrutto;
                    cenaNettoRabat = cenaNetto;
                    wartoscBruttoRabat = wartoscBrutto;
                    wartoscNettoRabat = wartoscNetto;
                    wartoscVATRabat = wartoscVAT;
                }
            }
        }
        #endregion

        #region Dokument Calculations



        /// <summary>
        /// Metoda weryfikuje wartość dokumentu wg kirteriów zablokowania.
        /// Throws KontrolaWartosciOstrzezenieException lub KontrolaWartosciBlokadaException
        /// </summary>
        /// <param name="dok">weryfikowany dokument</param>
        /// <param name="kontrolaWartosci">typ kontroli, bez, ostrzeżenie, blokada</param>
        /// <param name="prog">próg, wartość netto, wartość brutto, wartość netto w stawce VAT</param>
        /// <param name="wartoscProgu">wartośc progu x</param>
        public static void KontrolaWartDokumentu(Dokument dok, int kontrolaWartosci, int prog, decimal wartoscProgu)
        {
            // A control type of 0 skips every check and leaves the shared totals as they were.
            if (kontrolaWartosci == 0) return;
            // Refreshes the shared totals and per-rate dictionaries even when no exception
            // follows; cases 0 and 1 read these totals, while case 2 sums again on its own.
            CalculateOgolem(dok);
            switch (prog)
            {
                case 0://za mała wartość dokumentu netto
                    if (ogolemNetto < wartoscProgu)
                    {
                        string exc = ExceptionMessage(kontrolaWartosci, prog, wartoscProgu, 0);
                        // A control type of 1 gives a warning; any other nonzero value blocks.
                        switch (kontrolaWartosci)
                        {
                            case 1:
                                throw new KontrolaWartosciOstrzezenieException(exc);
                            default:
                                throw new KontrolaWartosciBlokadaException(exc);
                        }
                    }
                    break;
                case 1://za mała wartość dokumentu brutto
                    if (ogolemBrutto < wartoscProgu)
                    {
                        string exc = ExceptionMessage(kontrolaWartosci, prog, wartoscProgu, 0);
                        switch (kontrolaWartosci)
                        {
                            case 1:
                                throw new KontrolaWartosciOstrzezenieException(exc);
                            default:
                                throw new KontrolaWartosciBlokadaException(exc);
                        }
                    }
                    break;
                case 2://za mała wartość w stawce vat netto
                    // Case 2 groups by VatProcent rather than VatId, so positions with different
                    // ids but the same rate are summed together, and it uses the position's own
                    // rate instead of the database lookup.
                    if (!dok.LiczonyOdCenNetto)
                    {
                        Dictionary<decimal, List<Pozycja>> PozycjeWedlugVatProc = new Dictionary<decimal, List<Pozycja>>();
                        foreach (Pozycja p in dok.Pozycje)
                        {
                            if (!PozycjeWedlugVatProc.ContainsKey(p.VatProcent))
                                PozycjeWedlugVatProc.Add(p.VatProcent, new List<Pozycja>());
                            PozycjeWedlugVatProc[p.VatProcent].Add(p);
                        }
                        // The first group found below the threshold throws, so only its rate
                        // appears in the message even if other groups fall short too.
                        foreach (decimal vatR in PozycjeWedlugVatProc.Keys)
                        {
                            decimal sumaNetto = 0;
                            decimal sumaBrutto = 0;
                            foreach (Pozycja p in PozycjeWedlugVatProc[vatR])
                            {
                                // Writing into the shared cenaBrutto field means CenaBrutto
                                // afterwards holds the price of the last position summed.
                                cenaBrutto = p.CenaBruttoPrzedRabatem;
                                sumaBrutto += BWartoscBruttoRabat(BCenaBruttoRabat(cenaBrutto, p.Rabat), p.Ilosc);
                            }
                            // Net for the rate is converted once from the group's gross sum: 22.14
                            // at 23 percent gives 2214/123 = 18.00.
                            sumaNetto = RoundTo2(sumaBrutto * 100 / (vatR + 100));
                            if (sumaNetto < wartoscProgu)
                            {
                                string exc = ExceptionMessage(kontrolaWartosci, prog, wartoscProgu, vatR);
                                switch (kontrolaWartosci)
                                {
                                    case 1:
                                        throw new KontrolaWartosciOstrzezenieException(exc);
                                    default:
                                        throw new KontrolaWartosciBlokadaException(exc);
                                }
                            }
                        }
                    }
                    else
                    {

                        Dictionary<decimal, List<Pozycja>> PozycjeWedlugVatProc = new Dictionary<decimal, List<Pozycja>>();
                        foreach (Pozycja p in dok.Pozycje)
                        {
                            if (!PozycjeWedlugVatProc.ContainsKey(p.VatProcent))
                                PozycjeWedlugVatProc.Add(p.VatProcent, new List<Pozycja>());
                            PozycjeWedlugVatProc[p.VatProcent].Add(p);
                        }
                        foreach (decimal vatR in PozycjeWedlugVatProc.Keys)
                        {
                            decimal sumaNetto = 0;
                            foreach (Pozycja p in PozycjeWedlugVatProc[vatR])
                            {
                                cenaNetto = p.CenaNettoPrzedRabatem;
                                sumaNetto += NWartoscNettoRabat(NCenaNettoRabat(cenaNetto, p.Rabat), p.Ilosc);
                            }
                            // Net-based documents compare the summed discounted net values
                            // directly, with no conversion.
                            if (sumaNetto < wartoscProgu)
                            {
                                string exc = ExceptionMessage(kontrolaWartosci, prog, wartoscProgu, vatR);
                                switch (kontrolaWartosci)
                                {
                                    case 1:
                                        throw new KontrolaWartosciOstrzezenieException(exc);
                                    default:
                                        throw new KontrolaWartosciBlokadaException(exc);
                                }
                            }

                        }
                    }
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// An empty Pozycje leaves the three dictionaries empty and both totals at zero.
        /// </summary>
        public static void CalculateOgolem(Dokument dok)
        {
            // Clearing instead of replacing keeps the dictionaries returned by the properties in
            // use, but their contents change with each call.
            if (wartoscVatStawki != null)
                wartoscVatStawki.Clear();
            else
                wartoscVatStawki = new Dictionary<int, decimal>();
            if (wartoscNettoStawki != null)
                wartoscNettoStawki.Clear();
            else
                wartoscNettoStawki = new Dictionary<int, decimal>();
            if (wartoscBruttoStawki != null)
                wartoscBruttoStawki.Clear();
            else
                wartoscBruttoStawki = new Dictionary<int, decimal>();

            if (!dok.LiczonyOdCenNetto)
            {
                ogolemBrutto = 0;
                ogolemNetto = 0;
                Dictionary<int, List<Pozycja>> PozycjeWedlugVatId = new Dictionary<int, List<Pozycja>>();
                foreach (Pozycja p in dok.Pozycje)
                {
                    // Grouping first makes each VatId appear once, so the Add calls on the result
                    // dictionaries never meet a duplicate key.
                    if (!PozycjeWedlugVatId.ContainsKey(p.VatId))
                        PozycjeWedlugVatId.Add(p.VatId, new List<Pozycja>());
                    PozycjeWedlugVatId[p.VatId].Add(p);
                }
                foreach (int vatId in PozycjeWedlugVatId.Keys)
                {
                    decimal sumaBrutto = 0;
                    decimal sumaNetto = 0;
                    foreach (Pozycja p in PozycjeWedlugVatId[vatId])
                    {
                        cenaBrutto = p.CenaBruttoPrzedRabatem;
                        // Each position adds its discounted gross value, with the unit price
                        // rounded before the quantity is applied.
                        sumaBrutto += BWartoscBruttoRabat(BCenaBruttoRabat(cenaBrutto, p.Rabat), p.Ilosc);
                    }
                    // The rate comes from the local database by VatId; example: a group summing to
                    // 22.14 at 23 percent stores net 18.00, gross 22.14 and VAT 4.14.
                    sumaNetto = RoundTo2((sumaBrutto * 100 / (VATCalculation.Slowniki.VAT_getValue(vatId) + 100)));
                    wartoscNettoStawki.Add(vatId, sumaNetto);
                    wartoscBruttoStawki.Add(vatId, sumaBrutto);
                    wartoscVatStawki.Add(vatId, sumaBrutto - sumaNetto);
                    ogolemBrutto += sumaBrutto;
                    ogolemNetto += sumaNetto;
                }
            }
            else
            {
                ogolemBrutto = 0;
                ogolemNetto = 0;
                Dictionary<int, List<Pozycja>> PozycjeWedlugVatId = new Dictionary<int, List<Pozycja>>();
                foreach (Pozycja p in dok.Pozycje)
                {
                    if (!PozycjeWedlugVatId.ContainsKey(p.VatId))
                        PozycjeWedlugVatId.Add(p.VatId, new List<Pozycja>());
                    PozycjeWedlugVatId[p.VatId].Add(p);
                }
                foreach (int vatId in PozycjeWedlugVatId.Keys)
                {

                    decimal sumaBrutto = 0;
                    decimal sumaNetto = 0;
                    foreach (Pozycja p in PozycjeWedlugVatId[vatId])
                    {
                        cenaNetto = p.CenaNettoPrzedRabatem;
                        sumaNetto += NWartoscNettoRabat(NCenaNettoRabat(cenaNetto, p.Rabat), p.Ilosc);
                    }
                    // For net-based documents gross is rounded from the net sum: 18.00 at 23
                    // percent gives 22.14, and VAT is the difference.
                    sumaBrutto = RoundTo2(sumaNetto * (VATCalculation.Slowniki.VAT_getValue(vatId) + 100) / 100);
                    wartoscNettoStawki.Add(vatId, sumaNetto);
                    wartoscBruttoStawki.Add(vatId, sumaBrutto);
                    wartoscVatStawki.Add(vatId, sumaBrutto - sumaNetto);
                    ogolemBrutto += sumaBrutto;
                    ogolemNetto += sumaNetto;
                }
            }
        }
        /// <summary>
        /// Builds the text for both exception types; kontrola 1 gives the warning header and
        /// anything else the block header, and a prog outside 0 to 2 adds no description before the
        /// threshold.
        /// </summary>
        private static string ExceptionMessage(int kontrola, int prog, decimal wartoscProgu, decimal stawka)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Kontrola wartości dokumentu\n");
            if (kontrola == 1)
            {
                sb.Append("OSTRZEŻENIE!\n");
            }
            else
            {
                sb.Append("BLOKADA!\n");
            }
            switch (prog)
            {
                case 0:
                    sb.Append("Wartość netto dokumentu jest mniejsza niż ");
                    break;
                case 1:
                    sb.Append("Wartość brutto dokumentu jest mniejsza niż ");
                    break;
                case 2:
                    sb.Append("Wartość netto w stawce ");
                    // The rate printed here is the VAT percentage of the group that failed.
                    sb.Append(stawka);
                    sb.Append(" jest mniejsza niż ");
                    break;
                default:
                    break;
            }
            sb.Append(wartoscProgu);
            sb.Append(" zł.");
            return sb.ToString();
        }
        #endregion

        #region Licz Cene
        /// <summary>
        /// Strips VAT from a gross price: 12.30 at 23 percent gives 1230/123 = 10.00; a rate of
        /// -100 makes the divisor zero, and decimal division throws.
        /// </summary>
        private static decimal BCenaNetto(decimal cenaBrutto, decimal vat)
        {
            return RoundTo2(cenaBrutto * 100 / (vat + 100));
        }
        #endregion

        #region Licz Wartosc
        private static decimal BWartoscBrutto(decimal ilosc, decimal cenaBrutto)
        {
            // Quantity may be fractional; the product is rounded once, before any VAT conversion.
            return RoundTo2(ilosc * cenaBrutto);
        }

        private static decimal BWartoscNetto(decimal wartoscBrutto, decimal vat)
        {
            // Same formula as BCenaNetto, applied to a line total rather than a unit price.
            return RoundTo2(wartoscBrutto * 100 / (vat + 100));
        }
        private static decimal BWartoscVAT(decimal wartBrutto, decimal wartNetto)
        {
            return wartBrutto - wartNetto;
        }
        #endregion

        #region Licz Cene Rabatu
        private static decimal BCenaBruttoRabat(decimal cenaBrutto, decimal rabat)
        {
            // Rabat is a percentage of the price; a value above 100 gives a negative price.
            return RoundTo2(cenaBrutto * (100 - rabat) / 100);
        }
        private static decimal BCenaNettoRabat(decimal cenaBruttoRabat, decimal vat)
        {
            return RoundTo2(cenaBruttoRabat * 100 / (vat + 100));
        }
        #endregion

        #region Licz wartość rabatu
        private static decimal BWartoscBruttoRabat(decimal cenaBruttoRabat, decimal ilosc)
        {
            // Quantity is applied after the discounted price has already been rounded.
            return RoundTo2(ilosc * cenaBruttoRabat);
        }

        private static decimal BWartoscNettoRabat(decimal wartoscBruttoRabat, decimal vat)
        {
            return RoundTo2(wartoscBruttoRabat * 100 / (vat + 100));
        }

        #endregion

        #region Ceny Netto od netto
        private static decimal NCenaBrutto(decimal cenaNetto, decimal vat)
        {
            // Adds VAT to a net price: 10.00 at 23 percent gives 1230/100 = 12.30.
            return RoundTo2(cenaNetto * (100 + vat) / 100);
        }
        #endregion

        #region Wartości Netto od netto
        private static decimal NWartoscNetto(decimal ilosc, decimal cenaNetto)
        {
            return RoundTo2(ilosc * cenaNetto);
        }
        private static decimal NWartoscBrutto(decimal wartoscNetto, decimal vat)
        {
            // Gross line value is derived from the already rounded net value.
            return RoundTo2(wartoscNetto * (100 + vat) / 100);
        }
        private static decimal NWartoscVAT(decimal wartBrutto, decimal wartNetto)
        {
            return wartBrutto - wartNetto;
        }
        #endregion

        #region Ceny Rabatu Netto od netto
        private static decimal NCenaBruttoRabat(decimal cenaNettoRabat, decimal vat)
        {
            // Adds VAT to the discounted net unit price, rounded once.
            return RoundTo2(cenaNettoRabat * (100 + vat) / 100);
        }
        private static decimal NCenaNettoRabat(decimal cenaNetto, decimal rabat)
        {
            // Same percentage discount as BCenaBruttoRabat, applied to the net price.
            return RoundTo2(cenaNetto * (100 - rabat) / 100);
        }

        #endregion

        #region Wartości Rabatu Netto od netto
        private static decimal NWartoscBruttoRabat(decimal wartoscNettoRabat, decimal vat)
        {
            return RoundTo2(wartoscNettoRabat * (100 + vat) / 100);
        }
        private static decimal NWartoscNettoRabat(decimal cenaNettoRabat, decimal ilosc)
        {
            // Discounted net line value; the quantity multiplies the already rounded discounted
            // price.
            return RoundTo2(cenaNettoRabat * ilosc);
        }
        #endregion

        private static decimal RoundTo2(decimal dec)
        {
            // Every helper in this class rounds through here to two decimal places.
            return Round(dec, 2);
        }
        private static decimal Round(decimal nr, int precision)
        {
            // p is ten to the power of precision as an int; precision 2 gives 100.
            int p = (int)Math.Pow(10, precision);
            // rst is the value beyond the kept digits, scaled so the first dropped digit is the
            // units: 1.2345 times 1000 is 1234.5, and the remainder is 4.5.
            decimal rst = ((nr * (decimal)p * (decimal)10) % 10);
            // Positive values round half up: 1.2345 becomes 1.23 and 1.235 becomes 1.24. For
            // negative values the remainder is zero or below, so the value is always floored:
            // -1.231 becomes -1.24. The floor and the division run in double, and the result is
            // converted back to decimal.
            if (rst < 5)
                return (decimal)((Math.Floor((double)(nr * p))) / p);
            else
                return (decimal)((Math.Floor((double)(nr * p)) + 1) / p);
        }
    }



}
