/*
 * Builds fixed-width plain-text printouts for sales, order, receipt and goods-movement documents
 * and for cash receipts, and returns them as UTF-8 bytes. The public PrzygotujWydruk methods
 * choose a private Wydruk_* builder by document kind, join the results for batches and encode
 * them. Each document builder reads the seller's data from LocalDatabase.Slowniki, then calls the
 * static Calculator once per position and once for the totals. It lays out every cell through
 * Podziel, Wypelnij and Wysrodkuj. Page breaks come from a running line counter compared with
 * fixed limits, and each page ends with a form-feed character. KwotaSlownie writes amounts in
 * Polish words by spelling each three-digit group in turn.
 */
using System;

using System.Collections;
using System.Collections.Generic;

using System.Data;
using SubiektGTMobile.localDB;
using Obiekty;
using System.Text;
using SGTM.AppCode;



namespace SubiektGTMobile.AppCode
{
    /// <summary>
    /// Klasa zawiera metody generujšce wydruki gotowe do wydruku na drukarkach igłowych epson FX, LQ
    /// </summary>
    public class WzorceWydruku
    {
        /// <summary>
        /// Pool of spaces that Wysrodkuj cuts its right-hand padding from. Any width passed to
        /// Wysrodkuj must give a right pad no longer than this string, or Substring throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static string spacje = "                                                                                                                       ";

        #region Wydruk Dokumentów

            #region Faktura Sprzedazy, Rachunek Sprzedazy, Paragon
            /// <summary>
            /// Lays out FS, RS and PAi documents in this order: seller header, seller/buyer block,
            /// nine-column item table, per-rate VAT summary, amount due in words, payment terms,
            /// notes and signatures. When the totals contain key 5, an attachment listing positions
            /// of kind Opakowanie follows. Text is appended to wydr1 while iloscEnd counts the
            /// lines used on the current page, so breaks can be inserted before the page overflows.
            /// The returned string always ends in a form feed.
            /// </summary>
            private static string Wydruk_FS_RS_PAi(Dokument dok)
            {
                // All seller data comes from one DataRow. Each column is cast straight to string,
                // so a DBNull in any of these columns throws InvalidCastException before anything
                // is printed.
                System.Data.DataRow dane_sprzedawca = LocalDatabase.Slowniki.DanePodmiotu_get();
                string sprzedawca = (string)dane_sprzedawca["nazwa"];
                string sprzedawca_adres = (string)dane_sprzedawca["adres"];
                string sprzedawca_telefon = (string)dane_sprzedawca["telefon"];
                string sprzedawca_nip = (string)dane_sprzedawca["nip"];
                string sprzedawca_rachunek = (string)dane_sprzedawca["rachunek"];
                string sprzedawca_bank = (string)dane_sprzedawca["bank"];
                string sprzedawca_user = (string)dane_sprzedawca["uzytkownik"];
                string miasto_kod = (string)dane_sprzedawca["kod"] + " " + (string)dane_sprzedawca["miasto"];

                // Page number printed as 'Strona N' at the top of each page after a break. The
                // first page carries no number, because the counter is only printed after it has
                // been incremented.
                int numerStronyNaliczanie = 1;

                // iloscEnd is the number of lines used on the current page. It is compared with 75
                // inside item tables, with 80 before placing a block and with 72 before the
                // attachment. iloscEndInSecondPart counts the lines of the block being assembled
                // in wydr2 before it is placed.
                int iloscEnd = 0;
                int iloscEndInSecondPart = 0;

                // wydr1 collects the whole printout. wydr2 holds one block at a time (first the
                // totals, then payment, notes and signatures) until its height is known, so the
                // block can be moved whole onto a new page rather than split across two.
                StringBuilder wydr1 = new StringBuilder();
                StringBuilder wydr2 = new StringBuilder();

                // naglowek
                string[] sprzedawcaPodzielonaNazwa = Podziel(sprzedawca, 100);
                // The seller name wraps at 100 characters. Each wrapped line is counted here,
                // while the fixed header lines that follow are added later as one constant.
                for (int i = 0; i < sprzedawcaPodzielonaNazwa.Length; i++)
                {
                    wydr1.Append(String.Format(" {0}\n", sprzedawcaPodzielonaNazwa[i]));
                    iloscEnd++;
                }

                wydr1.Append(String.Format(" {0} {1}\n", sprzedawca_adres, miasto_kod));
                // The left column is padded or cut to 44 characters (70 on the bank line), so the
                // right-hand labels and dates line up. The sale-date and issue-date lines both
                // print DataWystawienia, formatted as day without a leading zero, two-digit month
                // and four-digit year.
                wydr1.Append(String.Format(" {0}                                   Miejsce wystawienia: {1}\n", Wypelnij(String.Format("Tel: {0}, NIP: {1}", sprzedawca_telefon, sprzedawca_nip), 44, true), Wypelnij(dok.MiejsceWystawienia, 28, false)));
                wydr1.Append(String.Format(" {0}                                   Data sprzedaży:                        {1}\n", Wypelnij(sprzedawca_rachunek, 44, true), Wypelnij(dok.DataWystawienia.ToString("d-MM-yyyy"), 10, false)));
                wydr1.Append(String.Format(" {0}         Data wystawienia:                      {1}\n\n\n", Wypelnij(sprzedawca_bank, 70, true), Wypelnij(dok.DataWystawienia.ToString("d-MM-yyyy"), 10, false)));

                // Substring(3) drops the first three characters of Symbol, so Symbol needs at
                // least three characters; otherwise ArgumentOutOfRangeException is thrown. The
                // title is centred across 130 columns.
                string dokumentTytul = string.Format("{0} {1}  oryginał/kopia", dok.Tytul, dok.Symbol.Substring(3));
                wydr1.Append(string.Format("{0}\n", Wysrodkuj(dokumentTytul, 130)));

                // Optional centred line with the customer's order number. It is printed and
                // counted only when NumerOryginalu is non-null and non-empty.
                if (dok.NumerOryginalu != null && dok.NumerOryginalu.Length > 0)
                {
                    string napisBonu = String.Format("Nr zamówienia u klienta: {0}", dok.NumerOryginalu);

                    wydr1.Append(string.Format("{0}\n", Wysrodkuj(napisBonu, 130)));

                    iloscEnd += 1;
                }

                if (dok.Podtytul != null && dok.Podtytul.Length > 0)
                {

                    wydr1.Append(string.Format("{0}\n", Wysrodkuj(dok.Podtytul, 130)));

                    iloscEnd += 1;
                }

                wydr1.Append(string.Format("\n\n"));


                // Nine fixed header lines: address (1), phone/NIP (1), account (1), bank line plus
                // two blank lines (3), title (1) and the two blank lines appended after the
                // optional lines (2), so 1+1+1+3+1+2 = 9.
                iloscEnd += 9;


                // Sprzedawca - nabywca
                string[] sprzedawcaPodzielonaNazwa50 = Podziel(sprzedawca, 50), nabywcaPodzielonaNazwa50 = Podziel(dok.NazwaPelnaKontrahenta, 50);
                // ' Sprzedawca: ' is 13 characters, the seller cell 50 and '       Nabywca: ' 16,
                // so the buyer's name starts at column 79. The continuation lines below keep this
                // offset so both names stay in their columns.
                wydr1.Append(string.Format(" Sprzedawca: {0}       Nabywca: {1}\n", Wypelnij(sprzedawcaPodzielonaNazwa50[0], 50, true), Wypelnij(nabywcaPodzielonaNazwa50[0], 50, true)));
                iloscEnd++;

                // Prints as many extra lines as the longer of the two wrapped names. Example: a
                // one-line seller and a three-line buyer give two iterations, i = 1 and i = 2,
                // each writing an empty seller column and a buyer piece.
                int countLinesToPrint = (sprzedawcaPodzielonaNazwa50.Length > nabywcaPodzielonaNazwa50.Length ? sprzedawcaPodzielonaNazwa50.Length : nabywcaPodzielonaNazwa50.Length);
                for (int i = 1; i < countLinesToPrint; i++)
                {
                    if (sprzedawcaPodzielonaNazwa50.Length < i + 1)
                    {
                        // 79 spaces (13 + 50 + 16) stand in for an empty seller column, so the
                        // buyer's continuation stays under the first buyer line.
                        wydr1.Append("                                                                               ");
                    }
                    else
                    {
                        wydr1.Append(string.Format("             {0}                ", Wypelnij(sprzedawcaPodzielonaNazwa50[i], 50, true)));
                    }
                    if (nabywcaPodzielonaNazwa50.Length >= i + 1)
                    {
                        wydr1.Append(nabywcaPodzielonaNazwa50[i] + "\n");
                    }
                    else
                    {
                        wydr1.Append("\n");
                    }
                    iloscEnd++;
                }

                wydr1.Append(String.Format("             {0}                {1}\n", Wypelnij(sprzedawca_adres, 50, true), Wypelnij(dok.AdresKontrahenta, 50, true)));

                wydr1.Append(String.Format("             {0}                {1}\n", Wypelnij(miasto_kod, 50, true), Wypelnij(dok.KodMiejscowosciKontrahenta + " " + dok.MiastoKontrahenta, 50, true)));

                wydr1.Append(String.Format("             NIP: {0}                NIP: {1}\n\n\n\n", Wypelnij(sprzedawca_nip, 45, true), Wypelnij(dok.NIP, 45, true)));

                // Address line (1), city line (1), and the NIP line with its three trailing blank
                // lines (4): 1 + 1 + 4 = 6.
                iloscEnd += 6;



                // Column header and double rule, counted as the two lines added below. The same
                // pair is printed again at the top of every continuation page of the item table.
                wydr1.Append(" L.P. Nazwa                              PKWiU      Ilość  J.M.        Cena netto     Vat[%]     Wartość VAT        Wartość netto\n");
                wydr1.Append(" =================================================================================================================================\n");

                iloscEnd += 2;

                //wydruk pozycji
                int licznikPozycji = 0;
                // Positions of kind Opakowanie are kept out of the main table and listed later in
                // the attachment. Every other position is kept in the document's own order.
                ArrayList listaBezOpakowanWPosortowana = new ArrayList();
                foreach (Pozycja poz in dok.Pozycje)
                {

                    if (poz.TwRodzaj != (int)Towar.RodzajeEnum.Opakowanie)
                    {
                        listaBezOpakowanWPosortowana.Add(poz);
                    }

                }

                foreach (Pozycja poz in listaBezOpakowanWPosortowana)
                {

                    // CalculatePozycja has to run before the line is formatted. The prices and
                    // values printed next are read from Calculator's static properties, so they
                    // describe the position just passed.
                    Calculator.CalculatePozycja(poz, dok.LiczonyOdCenNetto);

                    // The name wraps at 32 characters and the PKWiU at 10. Only the first two
                    // pieces of each are printed, so any text beyond two pieces does not appear.
                    string[] wName = Podziel(poz.TwNazwa, 32);
                    string[] wPKWiU = Podziel(poz.TwPkwiu, 10);

                    // Numeric cells use the four-argument Wypelnij with gwiazdki set to true. A
                    // value wider than its cell therefore prints as asterisks, not as a cut-off
                    // number. Example: an 8-character quantity in the 7-wide Ilość cell becomes
                    // seven asterisks. Numbers are formatted with Globals.ci_print, N3 for
                    // quantities and N2 for money and rates.
                    wydr1.Append(String.Format(" {0}. {1} {2} {3} {4} {5} {6} {7} {8}\n",
                                                Wypelnij((licznikPozycji + 1).ToString(), 3, false),
                                                Wypelnij(wName[0], 32, true), Wysrodkuj(wPKWiU[0], 10), Wypelnij(String.Format(SGTM.AppCode.Globals.ci_print, "{0,0:N3}", poz.Ilosc), 7, false, true), Wypelnij(poz.Jm, 5, true), Wypelnij(String.Format(SGTM.AppCode.Globals.ci_print, "{0,0:N2}", Calculator.CenaNettoRabat, true), 17, false, true), Wypelnij(String.Format(SGTM.AppCode.Globals.ci_print, "{0,0:N2}", poz.VatProcent), 10, false, true), Wypelnij(String.Format(SGTM.AppCode.Globals.ci_print, "{0,0:N2}", Calculator.WartoscVATRabat, true), 15, false, true), Wypelnij(String.Format(SGTM.AppCode.Globals.ci_print, "{0,0:N2}", Calculator.WartoscNettoRabat, true), 20, false, true)));

                    iloscEnd += 1;

                    // A second line is printed only when the name or the PKWiU wrapped. Its
                    // 6-space indent matches ' ' + a 3-character number + '. ', so the text starts
                    // under the Nazwa column.
                    if (wName.Length > 1 || wPKWiU.Length > 1)
                    {
                        wydr1.Append("      ");
                        if (wName.Length > 1)
                        {
                            wydr1.Append(Wypelnij(wName[1], 32, true));
                        }
                        else
                        {
                            wydr1.Append("                             ");
                        }

                        if (wPKWiU.Length > 1)
                        {
                            wydr1.Append(" ");
                            wydr1.Append(Wysrodkuj(wPKWiU[1], 10));
                            wydr1.Append("\n");
                        }
                        else
                        {
                            wydr1.Append("\n");
                        }

                        iloscEnd += 1;
                    }

                    // No separator follows the last item. Between items a dashed rule is drawn
                    // while fewer than 75 lines are used. At 75 or more, the table is closed with
                    // a double rule, a continuation note and a form feed end the page, and the
                    // next page opens with its number and the column headers.
                    if (licznikPozycji < listaBezOpakowanWPosortowana.Count - 1)
                    {
                        if (iloscEnd < 75)
                        {

                            wydr1.Append(" ---------------------------------------------------------------------------------------------------------------------------------\n");

                            iloscEnd += 1;
                        }
                        else
                        {

                            wydr1.Append(" =================================================================================================================================\n");

                            wydr1.Append(" Ciąg dalszy na następnej stronie\n" + (char)12);
                            //nowa strona, dodatkowo wypisywanie headingu wydruku
                            numerStronyNaliczanie++;
                            wydr1.Append(String.Format("                                                                                                                        Strona {0}\n\n", numerStronyNaliczanie));

                            wydr1.Append(" L.P. Nazwa                              PKWiU      Ilość  J.M.        Cena netto     Vat[%]     Wartość VAT        Wartość netto\n");
                            wydr1.Append(" =================================================================================================================================\n");

                            // The new page holds the page-number line, one blank line and the two
                            // header lines: 4.
                            iloscEnd = 4;
                        }
                    }
                    licznikPozycji++;
                }

                // Closing rule and a blank line: 2 lines. The last item never forces a break
                // itself; if the page is full after it, the block check below moves the totals to
                // a new page.
                wydr1.Append(" =================================================================================================================================\n\n");

                iloscEnd += 2;


                //podliczenia
                iloscEndInSecondPart = 0;
                // The totals block is built separately, so its full height is known before
                // deciding whether it fits on the current page.
                wydr2 = new StringBuilder();

                wydr2.Append("                                                       Stawka                      Wartość netto            VAT     Wartość brutto\n");
                wydr2.Append("                                                       ===========================================================================\n");

                iloscEndInSecondPart = 2;

                // CalculateOgolem fills the per-rate dictionaries and the document totals read
                // below, so it has to come before any of them.
                Calculator.CalculateOgolem(dok);

                int licznikVatNaglowkow = 0;
                // Number of rate rows actually printed. Key 5 is left out of the table, so the
                // count drops by one when that key is present. The check against lenVatNaglowkow -
                // 1 then recognises the last printed row.
                int lenVatNaglowkow = Calculator.WartoscVatStawki.Count;
                // nie wyprowadzam tej stawki jako obowišzkowej
                if (Calculator.WartoscVatStawki.ContainsKey(5 /* 0 % */))
                    lenVatNaglowkow--;

                // One row per rate key, in the dictionary's key order. Each row shows the rate
                // name from VAT_getName, then the net, VAT and gross for that rate, each
                // right-aligned in 15 characters.
                foreach (int o in Calculator.WartoscVatStawki.Keys)
                {
                    if (o != 5 /* 0 % */)
                    {
                        wydr2.Append(String.Format("                                                       {0} {1} {2} {3}\n", Wypelnij(localDB.LocalDatabase.Slowniki.VAT_getName(o), 27, true), Wypelnij(String.Format(SGTM.AppCode.Globals.ci_print, "{0,0:N2}", Calculator.WartoscNettoStawki[o]), 15, false,true),
                                                           Wypelnij(String.Format(SGTM.AppCode.Globals.ci_print, "{0,0:N2}", Calculator.WartoscVatStawki[o]), 15, false,true),
                                                           Wypelnij(String.Format(SGTM.AppCode.Globals.ci_print, "{0,0:N2}", Calculator.WartoscBruttoStawki[o]), 15, false,true)));

                        iloscEndInSecondPart += 1;

                        // A dashed separator follows every printed rate except the last. Example:
                        // three printed rates are rows 0, 1 and 2, with separators after rows 0
                        // and 1.
                        if (licznikVatNaglowkow < lenVatNaglowkow - 1)
                        {
                            wydr2.Append("                                                       ---------------------------------------------------------------------------\n");

                            iloscEnd++;
                        }
                        licznikVatNaglowkow++;
                    }
                }
                wydr2.Append("                                                       ===========================================================================\n");


                // RAZEM leaves the key 5 net amount out of both net and gross, while VAT is simply
                // gross minus net. Example: OgolemNetto 110.00, OgolemBrutto 133.00 and a key 5
                // net of 10.00 print 100.00, 23.00 and 123.00. Without key 5, the totals print
                // unchanged.
                wydr2.Append(
                              String.Format(
                                             "                                                                            RAZEM: {0} {1} {2}\n\n\n",
                                Wypelnij(String.Format(SGTM.AppCode.Globals.ci_print, "{0,0:N2}", Calculator.OgolemNetto - (Calculator.WartoscNettoStawki.ContainsKey(5) ? Calculator.WartoscNettoStawki[5] : 0)), 15, false,true),
                                  Wypelnij(String.Format( SGTM.AppCode.Globals.ci_print, "{0,0:N2}", Calculator.OgolemBrutto - Calculator.OgolemNetto), 15, false,true),
                                   Wypelnij(String.Format(SGTM.AppCode.Globals.ci_print, "{0,0:N2}", Calculator.OgolemBrutto - (Calculator.WartoscNettoStawki.ContainsKey(5)? Calculator.WartoscNettoStawki[5] : 0)), 15, false,true)
                                               )
                            );

                // Closing double rule, the RAZEM line and its two blank lines: 4.
                iloscEndInSecondPart += 4;

                //wydruk wartosci opakowań zwrotnych tylko wtedy kiedy jest wartosc opakowan zwrotnych na dokumencie
                if (Calculator.WartoscNettoStawki.ContainsKey(5))
                {

                    // "Usługa" jest prawdopodobnie (?) ukrytš wersjš rodzaju towaru "Opakowanie Zwrotne":
                    // Usługa = 4
                    wydr2.Append(
                              String.Format(
                                             "                                                                           Wartość zwróconych opakowań zwrotnych:  {0}\n",
                                             Wypelnij(String.Format(SGTM.AppCode.Globals.ci_print, "{0,0:N2}", 0 ), 15, false,true)
                                               )
                            );

                    // Inside the key 5 branch, the returned-packaging line above always shows a
                    // literal 0. This line shows the key 5 net amount as the issued value, and a
                    // note then points to the attachment. Three lines plus one blank make the 4
                    // counted below.
                    wydr2.Append(
                              String.Format(
                                             "                                                                           Wartość wydanych opakowań zwrotnych:    {0}\n",
                                             Wypelnij(String.Format(SGTM.AppCode.Globals.ci_print, "{0,0:N2}", Calculator.WartoscNettoStawki[5]), 15, false,true)  /* Rabatu nie uwzględniamy */
                                               )
                            );

                    wydr2.Append("                                                                           Wykaz opakowań zwrotnych w załączeniu.\n\n");

                    iloscEndInSecondPart += 4;

                }


                wydr2.Append("                                                                           -------------------------------------------------------\n");

                wydr2.Append(
                            String.Format(
                                             "                                                                           Razem do zapłaty:                       {0}\n",
                                             Wypelnij(String.Format(SGTM.AppCode.Globals.ci_print, "{0,0:N2}", Calculator.OgolemBrutto), 15, false,true)
                                               )
                            );

                // The amount in words is wrapped at 30 characters so it fits the right-hand column
                // under 'Słownie:'. Example: a 70-character phrase becomes three lines; the first
                // is counted with the block header and each further one separately.
                string ToPaySlownie = KwotaSlownie(Calculator.OgolemBrutto);
                string[] ToPaySlownieArray = Podziel(ToPaySlownie, 30);

                wydr2.Append(string.Format("                                                                           Słownie:  {0}\n", ToPaySlownieArray[0]));
                // Rule, 'Razem do zapłaty' and the first 'Słownie' line: 3. The loop adds one for
                // every further line of words.
                iloscEndInSecondPart += 3;
                for (int i = 1; i < ToPaySlownieArray.Length; i++)
                {
                    wydr2.Append(String.Format("                                                                           {0}\n", ToPaySlownieArray[i]));
                    iloscEndInSecondPart++;
                }

                wydr2.Append("                                                                           -------------------------------------------------------\n\n");

                iloscEndInSecondPart += 2;

                // If placing the block would take the page past 80 lines, the current page is
                // ended first and the block starts on a new one. Example: 70 lines used plus a
                // 14-line block gives 84 > 80, so a break is made and iloscEnd becomes 16.
                if (iloscEnd + iloscEndInSecondPart > 80)
                {

                    wydr1.Append(" Ciąg dalszy na następnej stronie\n" + (char)12);
                    //nowa strona, dodatkowo wypisywanie headingu wydruku
                    numerStronyNaliczanie++;
                    wydr1.Append(String.Format("                                                                                                                        Strona {0}\n\n", numerStronyNaliczanie));

                    // The extra 2 are the page-number line and the blank line written before the
                    // block.
                    iloscEnd = iloscEndInSecondPart + 2;
                }
                else
                {
                    iloscEnd += iloscEndInSecondPart;
                }

                wydr1.Append(wydr2.ToString());



                iloscEndInSecondPart = 0;

                wydr2 = new StringBuilder();
                // Second block: cash paid, optional credit lines, notes and signatures. It is
                // sized in iloscEndInSecondPart before being placed, in the same way as the
                // totals.
                wydr2.Append(String.Format(" Zapłacono gotówką:    {0}\n", Wypelnij(String.Format(SGTM.AppCode.Globals.ci_print, "{0,0:N2}", dok.PlatnoscGotowkaKwota), 15, false,true)));

                iloscEndInSecondPart += 1;

                //wypisanie platnosci kredytowej - nie interesuje nas rozbicie na raty
                if (dok.PlatnoscKredytKwota > 0)
                {
                    wydr2.Append(
                                    String.Format(
                                       " Pozostało do zapłaty: {0}\n",
                                        Wypelnij(String.Format( SGTM.AppCode.Globals.ci_print, "{0,0:N2}", dok.PlatnoscKredytKwota), 15, false,true)
                                    )
                                );

                    // Days are whole days between issue date and due date: the tick difference
                    // divided by TicksPerDay with integer division. A gap of 14 days and 12 hours
                    // therefore shows 14. These two lines appear only when PlatnoscKredytKwota is
                    // above zero.
                    wydr2.Append(
                                    String.Format(
                                       " W terminie:           {0} dni = {1}\n",
                                        (dok.PlatnoscKredytTerminRealizacji.Ticks - dok.DataWystawienia.Ticks) / TimeSpan.TicksPerDay,
                                        dok.PlatnoscKredytTerminRealizacji.ToString("d-MM-yyyy")
                                    )
                                );

                    iloscEndInSecondPart += 2;
                }


                // Notes wrap at 102 characters. The label ' Uwagi do dokumentu:        ' is 28
                // characters wide, and the continuation lines are indented so the wrapped text
                // sits under the first line's text.
                if (dok.Uwagi != null && dok.Uwagi.Length > 0)
                {
                    wydr2.Append(" Uwagi do dokumentu:        ");

                    string[] wUwagi = Podziel(dok.Uwagi, 102);
                    wydr2.Append(String.Format("{0}\n", wUwagi[0]));

                    iloscEndInSecondPart += 1;

                    for (int i = 1; i < wUwagi.Length; i++)
                    {

                        wydr2.Append(String.Format("                            {0}\n", wUwagi[i]));

                        iloscEndInSecondPart++;

                    }
                }

                wydr2.Append("\n                 Wystawił(a):                                                                         Odebrał(a):\n");
                // The issuer is the 'uzytkownik' column of the seller row and the receiver is
                // FSRSZKWZOdebralPZWystawil. Each is centred in 45 characters under its label.
                wydr2.Append(String.Format("{0}                                       {1}\n\n", Wysrodkuj(sprzedawca_user, 45), Wysrodkuj(dok.FSRSZKWZOdebralPZWystawil, 45)));

                wydr2.Append("          Podpis osoby upoważnionej                                                            Podpis osoby upoważnionej\n");
                // Only FS, RS and PA have wording here; any other kind appends nothing at this
                // point.
                switch (dok.GetDokEnum())
                {
                    case DokumentEnum.FS:
                        wydr2.Append("          do wystawienia faktury Vat:                                                          do odbioru faktury Vat:\n\n\n\n");
                        break;
                    case DokumentEnum.RS:
                        wydr2.Append("          do wystawienia rachunku:                                                             do odbioru rachunku:\n\n\n\n");
                        break;
                    case DokumentEnum.PA:
                        wydr2.Append("          do wystawienia paragonu:                                                             do odbioru paragonu:\n\n\n\n");
                        break;
                }

                // Signature block: blank line and labels (2), names and blank (2), 'Podpis' line
                // (1), wording line with three blank lines (4): 9.
                iloscEndInSecondPart += 9;

                if (iloscEnd + iloscEndInSecondPart > 80)
                {

                    wydr1.Append(" Ciąg dalszy na następnej stronie\n" + (char)12);
                    //nowa strona, dodatkowo wypisywanie headingu wydruku
                    numerStronyNaliczanie++;
                    wydr1.Append(String.Format("                                                                                                                        Strona {0}\n\n", numerStronyNaliczanie));

                    iloscEnd = iloscEndInSecondPart + 2;
                }
                else
                {
                    iloscEnd += iloscEndInSecondPart;
                }

                wydr1.Append(wydr2.ToString());



                // The attachment is printed whenever the totals contain key 5, the same condition
                // as for the packaging lines in the summary. The list of packaging positions is
                // built inside this branch.
                if (Calculator.WartoscNettoStawki.ContainsKey(5))
                {
                    // A new page is started first when more than 72 lines are used. This leaves
                    // room for the 4 heading lines and a few rows before the 75-line limit in the
                    // loop.
                    if (iloscEnd > 72)
                    {
                        wydr1.Append(" Ciąg dalszy na następnej stronie\n" + (char)12);

                        //nowa strona, dodatkowo wypisywanie headingu wydruku
                        numerStronyNaliczanie++;
                        wydr1.Append(String.Format("                                                                                                                        Strona {0}\n\n", numerStronyNaliczanie));

                        iloscEnd = 2;
                    }


                    wydr1.Append(" Wykaz opakowań zwrotnych dla dokumentu:\n\n");

                    wydr1.Append("                   L.p.    Nazwa                                                         Ilość    J.m.         Cena        Wartość\n");
                    wydr1.Append("                   ===============================================================================================================\n");

                    // Title and blank line (2), column header (1) and rule (1): 4.
                    iloscEnd += 4;

                    //wydruk pozycji
                    licznikPozycji = 0;
                    // Collects only positions of kind Opakowanie, the complement of the main
                    // table's list, in document order.
                    ArrayList listaZOpakowaniami = new ArrayList();
                    foreach (Pozycja poz in dok.Pozycje)
                    {

                        if (poz.TwRodzaj == (int)Towar.RodzajeEnum.Opakowanie)
                        {
                            listaZOpakowaniami.Add(poz);
                        }

                    }

                    foreach (Pozycja poz in listaZOpakowaniami)
                    {

                        Calculator.CalculatePozycja(poz, dok.LiczonyOdCenNetto);

                        // The name wraps at 29 characters but is padded into a 60-wide cell. Price
                        // and value are the discounted net figures computed by the
                        // CalculatePozycja call just above.
                        string[] wName = Podziel(poz.TwNazwa, 29);

                        wydr1.Append(String.Format("                    {0}. {1} {2} {3} {4} {5}\n",
                                                    Wypelnij((licznikPozycji + 1).ToString(), 3, false),
                                                    Wypelnij(wName[0], 60, true), Wypelnij(String.Format(SGTM.AppCode.Globals.ci_print, "{0,0:N3}", poz.Ilosc), 11, false,true), Wypelnij(poz.Jm, 5, true), Wypelnij(String.Format(SGTM.AppCode.Globals.ci_print, "{0,0:N2}", Calculator.CenaNettoRabat, true), 12, false,true), Wypelnij(String.Format(SGTM.AppCode.Globals.ci_print, "{0,0:N2}", Calculator.WartoscNettoRabat, true), 13, false,true)));

                        iloscEnd += 1;

                        if (wName.Length > 1)
                        {
                            wydr1.Append(String.Format("                         {0}\n", Wypelnij(wName[1], 60, true)));

                            iloscEnd += 1;
                        }

                        if (licznikPozycji < listaZOpakowaniami.Count - 1)
                        {
                            if (iloscEnd < 75)
                            {

                                wydr1.Append("                   ---------------------------------------------------------------------------------------------------------------\n");

                                iloscEnd += 1;
                            }
                            else
                            {
                                wydr1.Append("                   ===============================================================================================================\n");

                                wydr1.Append("                   Ciąg dalszy na następnej stronie\n" + (char)12);

                                //nowa strona, dodatkowo wypisywanie headingu wydruku
                                numerStronyNaliczanie++;
                                wydr1.Append(String.Format("                                                                                                                        Strona {0}\n\n", numerStronyNaliczanie));

                                wydr1.Append("                   L.p.    Nazwa                                                         Ilość    J.m.         Cena        Wartość\n");
                                wydr1.Append("                   ===============================================================================================================\n");

                                iloscEnd = 4;
                            }
                        }
                        licznikPozycji++;
                    }
                    wydr1.Append("                   ===============================================================================================================\n");
                }



                // The trailing form feed ejects the last page, so a document that follows in a
                // batch starts on a fresh sheet.
                wydr1.Append("\n" + (char)12);         //przejście do nowej strony

                return wydr1.ToString();
            }
            #endregion

            #region Przyjecie Zewnetrzne, Wydanie Zewnetrzne
            /// <summary>
            /// Follows the same flow as the FS/RS builder, but shows net values only. The item
            /// table has six columns with no PKWiU or VAT, no per-rate summary is printed, and the
            /// amount due and its words come from OgolemNetto. The header has no sale-date line,
            /// the original-number label reads 'dokument dostawcy', and no payment lines or
            /// packaging attachment follow.
            /// </summary>
            private static string Wydruk_PZ_WZ(Dokument dok)
            {
                System.Data.DataRow dane_sprzedawca = LocalDatabase.Slowniki.DanePodmiotu_get();
                string sprzedawca = (string)dane_sprzedawca["nazwa"];
                string sprzedawca_adres = (string)dane_sprzedawca["adres"];
                string sprzedawca_telefon = (string)dane_sprzedawca["telefon"];
                string sprzedawca_nip = (string)dane_sprzedawca["nip"];
                string sprzedawca_rachunek = (string)dane_sprzedawca["rachunek"];
                string sprzedawca_bank = (string)dane_sprzedawca["bank"];
                string sprzedawca_user = (string)dane_sprzedawca["uzytkownik"];
                string miasto_kod = (string)dane_sprzedawca["kod"] + " " + (string)dane_sprzedawca["miasto"];

                int numerStronyNaliczanie = 1;

                int iloscEnd = 0;
                int iloscEndInSecondPart = 0;
                StringBuilder wydr1 = new StringBuilder();
                StringBuilder wydr2 = new StringBuilder();

                // naglowek
                string[] sprzedawcaPodzielonaNazwa = Podziel(sprzedawca, 100);
                for (int i = 0; i < sprzedawcaPodzielonaNazwa.Length; i++)
                {
                    wydr1.Append(String.Format(" {0}\n", sprzedawcaPodzielonaNazwa[i]));
                    iloscEnd++;
                }

                wydr1.Append(String.Format(" {0} {1}\n", sprzedawca_adres, miasto_kod));
                wydr1.Append(String.Format(" {0}                                   Miejsce wystawienia: {1}\n", Wypelnij(String.Format("Tel: {0}, NIP: {1}", sprzedawca_telefon, sprzedawca_nip), 44, true), Wypelnij(dok.MiejsceWystawienia, 28, false)));
                // Only the issue date is printed. The bank line closes the header with two blank
                // lines, so the fixed header still counts 9 lines.
                wydr1.Append(String.Format(" {0}                                   Data wystawienia:                      {1}\n", Wypelnij(sprzedawca_rachunek, 44, true), Wypelnij(dok.DataWystawienia.ToString("d-MM-yyyy"), 10, false)));
                wydr1.Append(String.Format(" {0}\n\n\n", Wypelnij(sprzedawca_bank, 70, true)));

                string dokumentTytul = string.Format("{0} {1}  oryginał/kopia", dok.Tytul, dok.Symbol.Substring(3));
                wydr1.Append(string.Format("{0}\n", Wysrodkuj(dokumentTytul, 130)));

                if (dok.NumerOryginalu != null && dok.NumerOryginalu.Length > 0)
                {
                    // NumerOryginalu here is shown as the supplier's document number, centred
                    // across 130 columns, and adds one line.
                    string napisBonu = String.Format("dokument dostawcy: {0}", dok.NumerOryginalu);

                    wydr1.Append(string.Format("{0}\n", Wysrodkuj(napisBonu, 130)));

                    iloscEnd += 1;
                }

                if (dok.Podtytul != null && dok.Podtytul.Length > 0)
                {

                    wydr1.Append(string.Format("{0}\n", Wysrodkuj(dok.Podtytul, 130)));

                    iloscEnd += 1;
                }

                wydr1.Append(string.Format("\n\n"));


                iloscEnd += 9;


                // Sprzedawca - nabywca
                string[] sprzedawcaPodzielonaNazwa50 = Podziel(sprzedawca, 50), nabywcaPodzielonaNazwa50 = Podziel(dok.NazwaPelnaKontrahenta, 50);
                // Same 79-column alignment of seller and buyer as in the sales builder.
                wydr1.Append(string.Format(" Sprzedawca: {0}       Nabywca: {1}\n", Wypelnij(sprzedawcaPodzielonaNazwa50[0], 50, true), Wypelnij(nabywcaPodzielonaNazwa50[0], 50, true)));
                iloscEnd++;

                int countLinesToPrint = (sprzedawcaPodzielonaNazwa50.Length > nabywcaPodzielonaNazwa50.Length ? sprzedawcaPodzielonaNazwa50.Length : nabywcaPodzielonaNazwa50.Length);
                for (int i = 1; i < countLinesToPrint; i++)
                {
                    if (sprzedawcaPodzielonaNazwa50.Length < i + 1)
                    {
                        wydr1.Append("                                                                               ");
                    }
                    else
                    {
                        wydr1.Append(string.Format("             {0}                ", Wypelnij(sprzedawcaPodzielonaNazwa50[i], 50, true)));
                    }
                    if (nabywcaPodzielonaNazwa50.Length >= i + 1)
                    {
                        wydr1.Append(nabywcaPodzielonaNazwa50[i] + "\n");
                    }
                    else
                    {
                        wydr1.Append("\n");
                    }
                    iloscEnd++;
                }

                wydr1.Append(String.Format("             {0}                {1}\n", Wypelnij(sprzedawca_adres, 50, true), Wypelnij(dok.AdresKontrahenta, 50, true)));

                wydr1.Append(String.Format("             {0}                {1}\n", Wypelnij(miasto_kod, 50, true), Wypelnij(dok.KodMiejscowosciKontrahenta + " " + dok.MiastoKontrahenta, 50, true)));

                wydr1.Append(String.Format("             NIP: {0}                NIP: {1}\n\n\n\n", Wypelnij(sprzedawca_nip, 45, true), Wypelnij(dok.NIP, 45, true)));

                iloscEnd += 6;



                wydr1.Append(" L.P. Nazwa                                              Ilość  J.M.        Cena netto        Wartość netto\n"); 
                wydr1.Append(" ===========================================================================================================\n");

                iloscEnd += 2;

                //wydruk pozycji
                int licznikPozycji = 0;
                ArrayList listaBezOpakowanWPosortowana = new ArrayList();
                foreach (Pozycja poz in dok.Pozycje)
                {

                    if (poz.TwRodzaj != (int)Towar.RodzajeEnum.Opakowanie)
                    {
                        listaBezOpakowanWPosortowana.Add(poz);
                    }

                }

                foreach (Pozycja poz in listaBezOpakowanWPosortowana)
                {

                    // Prices here are read from CenaNetto and WartoscNetto, not from the
                    // discounted properties with the Rabat suffix that the other builders use.
                    Calculator.CalculatePozycja(poz, dok.LiczonyOdCenNetto);

                    // Names wrap at 43 characters, matching the wider Nazwa column of this
                    // six-column table.
                    string[] wName = Podziel(poz.TwNazwa, 43);

                    wydr1.Append(String.Format(" {0}. {1} {2} {3} {4} {5}\n",
                                                Wypelnij((licznikPozycji + 1).ToString(), 3, false),
                                                Wypelnij(wName[0], 43, true), Wypelnij(String.Format(SGTM.AppCode.Globals.ci_print, "{0,0:N3}", poz.Ilosc), 12, false, true), Wypelnij(poz.Jm, 5, true),
                                                Wypelnij(String.Format(SGTM.AppCode.Globals.ci_print, "{0,0:N2}", Calculator.CenaNetto, true), 17, false, true), Wypelnij(String.Format(SGTM.AppCode.Globals.ci_print, "{0,0:N2}", Calculator.WartoscNetto, true), 20, false, true)));

                    iloscEnd += 1;

                    // Only the name can wrap here, so the continuation line is just the second
                    // name piece, indented 6 spaces under Nazwa.
                    if (wName.Length > 1)
                    {
                        wydr1.Append(String.Format("      {0}\n", Wypelnij(wName[1], 43, true)));

                        iloscEnd += 1;
                    }

                    // Same rule as the sales table: dashed rule between items while under 75
                    // lines, otherwise a page break with the header reprinted and the count reset
                    // to 4.
                    if (licznikPozycji < listaBezOpakowanWPosortowana.Count - 1)
                    {
                        if (iloscEnd < 75)
                        {

                            wydr1.Append(" -----------------------------------------------------------------------------------------------------------\n");

                            iloscEnd += 1;
                        }
                        else
                        {

                            wydr1.Append(" ===========================================================================================================\n");

                            wydr1.Append(" Ciąg dalszy na następnej stronie\n" + (char)12);
                            //nowa strona, dodatkowo wypisywanie headingu wydruku
                            numerStronyNaliczanie++;
                            wydr1.Append(String.Format("                                                                                                                        Strona {0}\n\n", numerStronyNaliczanie));

                            wydr1.Append(" L.P. Nazwa                                              Ilość  J.M.        Cena netto        Wartość netto\n");
                            wydr1.Append(" ===========================================================================================================\n");


                            iloscEnd = 4;
                        }
                    }
                    licznikPozycji++;
                }

                wydr1.Append(" =================================================================================================================================\n\n");

                iloscEnd += 2;


                //podliczenia
                iloscEndInSecondPart = 0;

                wydr2 = new StringBuilder();
                //Tylko Netto ze względu na stałe wytyczne
                Calculator.CalculateOgolem(dok);
                // The block begins directly with the rule and the amount due. Its first three
                // lines (rule, amount, first line of words) are counted together below as 3.
                wydr2.Append("                                                                           -------------------------------------------------------\n");
                wydr2.Append(
                            String.Format(
                                             "                                                                           Razem do zapłaty:                  {0}\n",
                                             Wypelnij(String.Format(SGTM.AppCode.Globals.ci_print, "{0,0:N2}", Calculator.OgolemNetto), 20, false,true)
                                               )
                            );

                // The words are built from OgolemNetto so they match the net amount printed above.
                string ToPaySlownie = KwotaSlownie(Calculator.OgolemNetto);
                string[] ToPaySlownieArray = Podziel(ToPaySlownie, 30);

                wydr2.Append(string.Format("                                                                           Słownie:  {0}\n", ToPaySlownieArray[0]));
                iloscEndInSecondPart += 3;
                for (int i = 1; i < ToPaySlownieArray.Length; i++)
                {
                    wydr2.Append(String.Format("                                                                           {0}\n", ToPaySlownieArray[i]));
                    iloscEndInSecondPart++;
                }

                wydr2.Append("                                                                           -------------------------------------------------------\n\n");

                iloscEndInSecondPart += 2;

                // Same 80-line rule as the other builders. This block is 5 lines plus one for each
                // extra line of words.
                if (iloscEnd + iloscEndInSecondPart > 80)
                {

                    wydr1.Append(" Ciąg dalszy na następnej stronie\n" + (char)12);
                    //nowa strona, dodatkowo wypisywanie headingu wydruku
                    numerStronyNaliczanie++;
                    wydr1.Append(String.Format("                                                                                                                        Strona {0}\n\n", numerStronyNaliczanie));

                    iloscEnd = iloscEndInSecondPart + 2;
                }
                else
                {
                    iloscEnd += iloscEndInSecondPart;
                }

                wydr1.Append(wydr2.ToString());




                iloscEndInSecondPart = 0;

                wydr2 = new StringBuilder();
                // Notes are wrapped and indented as in the sales builder; this block has no
                // payment lines before them.
                if (dok.Uwagi != null && dok.Uwagi.Length > 0)
                {
                    wydr2.Append(" Uwagi do dokumentu:        ");

                    string[] wUwagi = Podziel(dok.Uwagi, 102);
                    wydr2.Append(String.Format("{0}\n", wUwagi[0]));

                    iloscEndInSecondPart += 1;

                    for (int i = 1; i < wUwagi.Length; i++)
                    {

                        wydr2.Append(String.Format("                            {0}\n", wUwagi[i]));

                        iloscEndInSecondPart++;

                    }
                }

                wydr2.Append("\n                 Wystawił(a):                                                                         Odebrał(a):\n");
                wydr2.Append(String.Format("{0}                                       {1}\n\n", Wysrodkuj(sprzedawca_user, 45), Wysrodkuj(dok.FSRSZKWZOdebralPZWystawil, 45)));

                wydr2.Append("          Podpis osoby upoważnionej                                                            Podpis osoby upoważnionej\n");
                // The wording names PZ or WZ. As in the sales builder, the block counts 9 lines.
                switch (dok.GetDokEnum())
                {
                    case DokumentEnum.PZ:
                        wydr2.Append("          do wystawienia dokumentu PZ:                                                         do odbioru dokumentu PZ:\n\n\n\n");
                        break;
                    case DokumentEnum.WZ:
                        wydr2.Append("          do wystawienia dokumentu WZ:                                                         do odbioru dokumentu WZ:\n\n\n\n");
                        break;
                }

                iloscEndInSecondPart += 9;

                if (iloscEnd + iloscEndInSecondPart > 80)
                {

                    wydr1.Append(" Ciąg dalszy na następnej stronie\n" + (char)12);
                    //nowa strona, dodatkowo wypisywanie headingu wydruku
                    numerStronyNaliczanie++;
                    wydr1.Append(String.Format("                                                                                                                        Strona {0}\n\n", numerStronyNaliczanie));

                    iloscEnd = iloscEndInSecondPart + 2;
                }
                else
                {
                    iloscEnd += iloscEndInSecondPart;
                }

                wydr1.Append(wydr2.ToString());


                wydr1.Append("\n" + (char)12);         //przejście do nowej strony

                return wydr1.ToString();
            }
            #endregion

            #region Zamówienie klienta
            /// <summary>
            /// Builder for ZK. It follows the FS/RS structure, but with a 44-character name column
            /// and narrower price columns, a completion date in place of payment lines, and the
            /// same signature wording on both sides.
            /// </summary>
            private static string Wydruk_ZK(Dokument dok)
            {
                System.Data.DataRow dane_sprzedawca = LocalDatabase.Slowniki.DanePodmiotu_get();
                string sprzedawca = (string)dane_sprzedawca["nazwa"];
                string sprzedawca_adres = (string)dane_sprzedawca["adres"];
                string sprzedawca_telefon = (string)dane_sprzedawca["telefon"];
                string sprzedawca_nip = (string)dane_sprzedawca["nip"];
                string sprzedawca_rachunek = (string)dane_sprzedawca["rachunek"];
                string sprzedawca_bank = (string)dane_sprzedawca["bank"];
                string sprzedawca_user = (string)dane_sprzedawca["uzytkownik"];
                string miasto_kod = (string)dane_sprzedawca["kod"] + " " + (string)dane_sprzedawca["miasto"];

                int numerStronyNaliczanie = 1;

                int iloscEnd = 0;
                int iloscEndInSecondPart = 0;
                StringBuilder wydr1 = new StringBuilder();
                StringBuilder wydr2 = new StringBuilder();

                // naglowek
                string[] sprzedawcaPodzielonaNazwa = Podziel(sprzedawca, 100);
                for (int i = 0; i < sprzedawcaPodzielonaNazwa.Length; i++)
                {
                    wydr1.Append(String.Format(" {0}\n", sprzedawcaPodzielonaNazwa[i]));
                    iloscEnd++;
                }

                wydr1.Append(String.Format(" {0} {1}\n", sprzedawca_adres, miasto_kod));
                wydr1.Append(String.Format(" {0}                                   Miejsce wystawienia: {1}\n", Wypelnij(String.Format("Tel: {0}, NIP: {1}", sprzedawca_telefon, sprzedawca_nip), 44, true), Wypelnij(dok.MiejsceWystawienia, 28, false)));
                wydr1.Append(String.Format(" {0}                                   Data sprzedaży:                        {1}\n", Wypelnij(sprzedawca_rachunek, 44, true), Wypelnij(dok.DataWystawienia.ToString("d-MM-yyyy"), 10, false)));
                wydr1.Append(String.Format(" {0}         Data wystawienia:                      {1}\n\n\n", Wypelnij(sprzedawca_bank, 70, true), Wypelnij(dok.DataWystawienia.ToString("d-MM-yyyy"), 10, false)));

                string dokumentTytul = string.Format("{0} {1}  oryginał/kopia", dok.Tytul, dok.Symbol.Substring(3));
                wydr1.Append(string.Format("{0}\n", Wysrodkuj(dokumentTytul, 130)));

                if (dok.NumerOryginalu != null && dok.NumerOryginalu.Length > 0)
                {
                    string napisBonu = String.Format("Nr zamówienia u klienta: {0}", dok.NumerOryginalu);

                    wydr1.Append(string.Format("{0}\n", Wysrodkuj(napisBonu, 130)));

                    iloscEnd += 1;
                }

                if (dok.Podtytul != null && dok.Podtytul.Length > 0)
                {

                    wydr1.Append(string.Format("{0}\n", Wysrodkuj(dok.Podtytul, 130)));

                    iloscEnd += 1;
                }

                wydr1.Append(string.Format("\n\n"));


                iloscEnd += 9;


                // Sprzedawca - nabywca
                string[] sprzedawcaPodzielonaNazwa50 = Podziel(sprzedawca, 50), nabywcaPodzielonaNazwa50 = Podziel(dok.NazwaPelnaKontrahenta, 50);
                wydr1.Append(string.Format(" Sprzedawca: {0}       Nabywca: {1}\n", Wypelnij(sprzedawcaPodzielonaNazwa50[0], 50, true), Wypelnij(nabywcaPodzielonaNazwa50[0], 50, true)));
                iloscEnd++;

                int countLinesToPrint = (sprzedawcaPodzielonaNazwa50.Length > nabywcaPodzielonaNazwa50.Length ? sprzedawcaPodzielonaNazwa50.Length : nabywcaPodzielonaNazwa50.Length);
                for (int i = 1; i < countLinesToPrint; i++)
                {
                    if (sprzedawcaPodzielonaNazwa50.Length < i + 1)
                    {
                        wydr1.Append("                                                                               ");
                    }
                    else
                    {
                        wydr1.Append(string.Format("             {0}                ", Wypelnij(sprzedawcaPodzielonaNazwa50[i], 50, true)));
                    }
                    if (nabywcaPodzielonaNazwa50.Length >= i + 1)
                    {
                        wydr1.Append(nabywcaPodzielonaNazwa50[i] + "\n");
                    }
                    else
                    {
                        wydr1.Append("\n");
                    }
                    iloscEnd++;
                }

                wydr1.Append(String.Format("             {0}                {1}\n", Wypelnij(sprzedawca_adres, 50, true), Wypelnij(dok.AdresKontrahenta, 50, true)));

                wydr1.Append(String.Format("             {0}                {1}\n", Wypelnij(miasto_kod, 50, true), Wypelnij(dok.KodMiejscowosciKontrahenta + " " + dok.MiastoKontrahenta, 50, true)));

                wydr1.Append(String.Format("             NIP: {0}                NIP: {1}\n\n\n\n", Wypelnij(sprzedawca_nip, 45, true), Wypelnij(dok.NIP, 45, true)));

                iloscEnd += 6;



                // Column titles are spaced for the widths used below: 44 name, 10 PKWiU, 7
                // quantity, 5 unit, 13 price, 8 rate, 15 VAT and 14 net.
                wydr1.Append(" L.P. Nazwa                                          PKWiU      Ilość  J.M.    Cena netto   Vat[%]     Wartość VAT  Wartość netto\n");
                wydr1.Append(" =================================================================================================================================\n");

                iloscEnd += 2;

                //wydruk pozycji
                int licznikPozycji = 0;
                ArrayList listaBezOpakowanWPosortowana = new ArrayList();
                foreach (Pozycja poz in dok.Pozycje)
                {

                    if (poz.TwRodzaj != (int)Towar.RodzajeEnum.Opakowanie)
                    {
                        listaBezOpakowanWPosortowana.Add(poz);
                    }

                }

                foreach (Pozycja poz in listaBezOpakowanWPosortowana)
                {

                    Calculator.CalculatePozycja(poz, dok.LiczonyOdCenNetto);

                    // Name wraps at 44, PKWiU at 10. As in the sales table, at most two pieces of
                    // each are printed.
                    string[] wName = Podziel(poz.TwNazwa, 44);
                    string[] wPKWiU = Podziel(poz.TwPkwiu, 10);

                    wydr1.Append(String.Format(" {0}. {1} {2} {3} {4} {5} {6} {7} {8}\n",
                                                Wypelnij((licznikPozycji + 1).ToString(), 3, false),
                                                Wypelnij(wName[0], 44, true), Wysrodkuj(wPKWiU[0], 10), Wypelnij(String.Format(SGTM.AppCode.Globals.ci_print, "{0,0:N3}", poz.Ilosc), 7, false,true), Wypelnij(poz.Jm, 5, true), Wypelnij(String.Format(SGTM.AppCode.Globals.ci_print, "{0,0:N2}", Calculator.CenaNettoRabat, true), 13, false,true), Wypelnij(String.Format(SGTM.AppCode.Globals.ci_print, "{0,0:N2}", poz.VatProcent), 8, false,true), Wypelnij(String.Format(SGTM.AppCode.Globals.ci_print, "{0,0:N2}", Calculator.WartoscVATRabat, true), 15, false,true), Wypelnij(String.Format( SGTM.AppCode.Globals.ci_print, "{0,0:N2}", Calculator.WartoscNettoRabat, true), 14, false,true)));

                    iloscEnd += 1;

                    if (wName.Length > 1 || wPKWiU.Length > 1)
                    {
                        wydr1.Append("      ");
                        if (wName.Length > 1)
                        {
                            wydr1.Append(Wypelnij(wName[1], 44, true));
                        }
                        else
                        {
                            wydr1.Append("                             ");
                        }

                        if (wPKWiU.Length > 1)
                        {
                            wydr1.Append(" ");
                            wydr1.Append(Wysrodkuj(wPKWiU[1], 10));
                            wydr1.Append("\n");
                        }
                        else
                        {
                            wydr1.Append("\n");
                        }

                        iloscEnd += 1;
                    }

                    if (licznikPozycji < listaBezOpakowanWPosortowana.Count - 1)
                    {
                        if (iloscEnd < 75)
                        {

                            wydr1.Append(" ---------------------------------------------------------------------------------------------------------------------------------\n");

                            iloscEnd += 1;
                        }
                        else
                        {

                            wydr1.Append(" =================================================================================================================================\n");

                            wydr1.Append(" Ciąg dalszy na następnej stronie\n" + (char)12);
                            //nowa strona, dodatkowo wypisywanie headingu wydruku
                            numerStronyNaliczanie++;
                            wydr1.Append(String.Format("                                                                                                                        Strona {0}\n\n", numerStronyNaliczanie));

                            wydr1.Append(" L.P. Nazwa                                          PKWiU      Ilość  J.M.    Cena netto   Vat[%]     Wartość VAT  Wartość netto\n");
                            wydr1.Append(" =================================================================================================================================\n");

                            iloscEnd = 4;
                        }
                    }
                    licznikPozycji++;
                }

                wydr1.Append(" =================================================================================================================================\n\n");

                iloscEnd += 2;


                //podliczenia
                iloscEndInSecondPart = 0;
                wydr2 = new StringBuilder();

                wydr2.Append("                                                       Stawka                      Wartość netto            VAT     Wartość brutto\n");
                wydr2.Append("                                                       ===========================================================================\n");

                iloscEndInSecondPart = 2;

                Calculator.CalculateOgolem(dok);

                int licznikVatNaglowkow = 0;
                int lenVatNaglowkow = Calculator.WartoscVatStawki.Count;
                // nie wyprowadzam tej stawki jako obowišzkowej
                if (Calculator.WartoscVatStawki.ContainsKey(5 /* 0 % */))
                    lenVatNaglowkow--;

                foreach (int o in Calculator.WartoscVatStawki.Keys)
                {
                    if (o != 5 /* 0 % */)
                    {
                        wydr2.Append(String.Format("                                                       {0} {1} {2} {3}\n", Wypelnij(localDB.LocalDatabase.Slowniki.VAT_getName(o), 27, true), Wypelnij(String.Format(SGTM.AppCode.Globals.ci_print, "{0,0:N2}", Calculator.WartoscNettoStawki[o]), 15, false,true),
                                                           Wypelnij(String.Format(SGTM.AppCode.Globals.ci_print, "{0,0:N2}", Calculator.WartoscVatStawki[o]), 15, false,true),
                                                           Wypelnij(String.Format(SGTM.AppCode.Globals.ci_print, "{0,0:N2}", Calculator.WartoscBruttoStawki[o]), 15, false,true)));

                        iloscEndInSecondPart += 1;

                        if (licznikVatNaglowkow < lenVatNaglowkow - 1)
                        {
                            wydr2.Append("                                                       ---------------------------------------------------------------------------\n");

                            iloscEnd++;
                        }
                        licznikVatNaglowkow++;
                    }
                }
                wydr2.Append("                                                       ===========================================================================\n");


                wydr2.Append(
                              String.Format(
                                             "                                                                            RAZEM: {0} {1} {2}\n\n\n",
                                Wypelnij(String.Format(SGTM.AppCode.Globals.ci_print, "{0,0:N2}", Calculator.OgolemNetto - (Calculator.WartoscNettoStawki.ContainsKey(5) ? Calculator.WartoscNettoStawki[5] : 0)), 15, false,true),
                                  Wypelnij(String.Format( SGTM.AppCode.Globals.ci_print, "{0,0:N2}", Calculator.OgolemBrutto - Calculator.OgolemNetto), 15, false,true),
                                   Wypelnij(String.Format(SGTM.AppCode.Globals.ci_print, "{0,0:N2}", Calculator.OgolemBrutto - (Calculator.WartoscNettoStawki.ContainsKey(5)? Calculator.WartoscNettoStawki[5] : 0)), 15, false,true)
                                               )
                            );

                iloscEndInSecondPart += 4;

                //wydruk wartosci opakowań zwrotnych tylko wtedy kiedy jest wartosc opakowan zwrotnych na dokumencie
                if (Calculator.WartoscNettoStawki.ContainsKey(5))
                {

                    // "Usługa" jest prawdopodobnie (?) ukrytš wersjš rodzaju towaru "Opakowanie Zwrotne":
                    // Usługa = 4
                    wydr2.Append(
                              String.Format(
                                             "                                                                           Wartość zwróconych opakowań zwrotnych:  {0}\n",
                                             Wypelnij(String.Format(SGTM.AppCode.Globals.ci_print, "{0,0:N2}", 0), 15, false,true)
                                               )
                            );

                    wydr2.Append(
                              String.Format(
                                             "                                                                           Wartość wydanych opakowań zwrotnych:    {0}\n",
                                             Wypelnij(String.Format(SGTM.AppCode.Globals.ci_print, "{0,0:N2}", Calculator.WartoscNettoStawki[5]), 15, false,true)  /* Rabatu nie uwzględniamy */
                                               )
                            );

                    wydr2.Append("                                                                           Wykaz opakowań zwrotnych w załączeniu.\n\n");

                    iloscEndInSecondPart += 4;

                }

                wydr2.Append("                                                                           -------------------------------------------------------\n");

                wydr2.Append(
                            String.Format(
                                             "                                                                           Razem do zapłaty:                       {0}\n",
                                             Wypelnij(String.Format( SGTM.AppCode.Globals.ci_print, "{0,0:N2}", Calculator.OgolemBrutto), 15, false,true)
                                               )
                            );

                string ToPaySlownie = KwotaSlownie(Calculator.OgolemBrutto);
                string[] ToPaySlownieArray = Podziel(ToPaySlownie, 30);

                wydr2.Append(string.Format("                                                                           Słownie:  {0}\n", ToPaySlownieArray[0]));
                iloscEndInSecondPart += 3;
                for (int i = 1; i < ToPaySlownieArray.Length; i++)
                {
                    wydr2.Append(String.Format("                                                                           {0}\n", ToPaySlownieArray[i]));
                    iloscEndInSecondPart++;
                }

                wydr2.Append("                                                                           -------------------------------------------------------\n\n");

                iloscEndInSecondPart += 2;

                if (iloscEnd + iloscEndInSecondPart > 80)
                {

                    wydr1.Append(" Ciąg dalszy na następnej stronie\n" + (char)12);
                    //nowa strona, dodatkowo wypisywanie headingu wydruku
                    numerStronyNaliczanie++;
                    wydr1.Append(String.Format("                                                                                                                        Strona {0}\n\n", numerStronyNaliczanie));

                    iloscEnd = iloscEndInSecondPart + 2;
                }
                else
                {
                    iloscEnd += iloscEndInSecondPart;
                }

                wydr1.Append(wydr2.ToString());



                iloscEndInSecondPart = 0;

                wydr2 = new StringBuilder();
                // The completion date comes from PlatnoscKredytTerminRealizacji and is always
                // printed, as one line.
                wydr2.Append(" Termin realizacji:    " + dok.PlatnoscKredytTerminRealizacji.ToString("d-MM-yyyy") + "\n");

                iloscEndInSecondPart += 1;

                if (dok.Uwagi != null && dok.Uwagi.Length > 0)
                {
                    wydr2.Append(" Uwagi do dokumentu:        ");

                    string[] wUwagi = Podziel(dok.Uwagi, 102);
                    wydr2.Append(String.Format("{0}\n", wUwagi[0]));

                    iloscEndInSecondPart += 1;

                    for (int i = 1; i < wUwagi.Length; i++)
                    {

                        wydr2.Append(String.Format("                            {0}\n", wUwagi[i]));

                        iloscEndInSecondPart++;

                    }
                }

                wydr2.Append("\n                 Wystawił(a):                                                                         Odebrał(a):\n");
                wydr2.Append(String.Format("{0}                                       {1}\n\n", Wysrodkuj(sprzedawca_user, 45), Wysrodkuj(dok.FSRSZKWZOdebralPZWystawil, 45)));

                wydr2.Append("          Podpis osoby upoważnionej                                                            Podpis osoby upoważnionej\n");
                // Both columns carry the same wording line, which ends with three blank lines like
                // the other builders' signature blocks, keeping the count at 9.
                wydr2.Append("          do wystawienia zamówienia:                                                           do wystawienia zamówienia:\n\n\n\n");

                iloscEndInSecondPart += 9;

                if (iloscEnd + iloscEndInSecondPart > 80)
                {

                    wydr1.Append(" Ciąg dalszy na następnej stronie\n" + (char)12);
                    //nowa strona, dodatkowo wypisywanie headingu wydruku
                    numerStronyNaliczanie++;
                    wydr1.Append(String.Format("                                                                                                                        Strona {0}\n\n", numerStronyNaliczanie));

                    iloscEnd = iloscEndInSecondPart + 2;
                }
                else
                {
                    iloscEnd += iloscEndInSecondPart;
                }

                wydr1.Append(wydr2.ToString());



                // Attachment logic as in the sales builder: shown when key 5 is present, with a
                // new page first if more than 72 lines are used.
                if (Calculator.WartoscNettoStawki.ContainsKey(5))
                {
                    if (iloscEnd > 72)
                    {
                        wydr1.Append(" Ciąg dalszy na następnej stronie\n" + (char)12);

                        //nowa strona, dodatkowo wypisywanie headingu wydruku
                        numerStronyNaliczanie++;
                        wydr1.Append(String.Format("                                                                                                                        Strona {0}\n\n", numerStronyNaliczanie));

                        iloscEnd = 2;
                    }


                    wydr1.Append(" Wykaz opakowań zwrotnych dla dokumentu:\n\n");

                    wydr1.Append("                   L.p.    Nazwa                                                         Ilość    J.m.         Cena        Wartość\n");
                    wydr1.Append("                   ===============================================================================================================\n");

                    iloscEnd += 4;

                    //wydruk pozycji
                    licznikPozycji = 0;
                    ArrayList listaZOpakowaniami = new ArrayList();
                    foreach (Pozycja poz in dok.Pozycje)
                    {

                        if (poz.TwRodzaj == (int)Towar.RodzajeEnum.Opakowanie)
                        {
                            listaZOpakowaniami.Add(poz);
                        }

                    }

                    foreach (Pozycja poz in listaZOpakowaniami)
                    {

                        Calculator.CalculatePozycja(poz, dok.LiczonyOdCenNetto);

                        string[] wName = Podziel(poz.TwNazwa, 29);

                        wydr1.Append(String.Format("                    {0}. {1} {2} {3} {4} {5}\n",
                                                    Wypelnij((licznikPozycji + 1).ToString(), 3, false),
                                                    Wypelnij(wName[0], 60, true), Wypelnij(String.Format(SGTM.AppCode.Globals.ci_print, "{0,0:N3}", poz.Ilosc), 11, false,true), Wypelnij(poz.Jm, 5, true), Wypelnij(String.Format(SGTM.AppCode.Globals.ci_print, "{0,0:N2}", Calculator.CenaNettoRabat, true), 12, false,true), Wypelnij(String.Format(SGTM.AppCode.Globals.ci_print, "{0,0:N2}", Calculator.WartoscNettoRabat, true), 13, false,true)));

                        iloscEnd += 1;

                        if (wName.Length > 1)
                        {
                            wydr1.Append(String.Format("                         {0}\n", Wypelnij(wName[1], 60, true)));

                            iloscEnd += 1;
                        }

                        if (licznikPozycji < listaZOpakowaniami.Count - 1)
                        {
                            if (iloscEnd < 75)
                            {

                                wydr1.Append("                   ---------------------------------------------------------------------------------------------------------------\n");

                                iloscEnd += 1;
                            }
                            else
                            {
                                wydr1.Append("                   ===============================================================================================================\n");

                                wydr1.Append("                   Ciąg dalszy na następnej stronie\n" + (char)12);

                                //nowa strona, dodatkowo wypisywanie headingu wydruku
                                numerStronyNaliczanie++;
                                wydr1.Append(String.Format("                                                                                                                        Strona {0}\n\n", numerStronyNaliczanie));

                                wydr1.Append("                   L.p.    Nazwa                                                         Ilość    J.m.         Cena        Wartość\n");
                                wydr1.Append("                   ===============================================================================================================\n");

                                iloscEnd = 4;
                            }
                        }
                        licznikPozycji++;
                    }
                    wydr1.Append("                   ===============================================================================================================\n");
                }


                wydr1.Append("\n" + (char)12);         //przejście do nowej strony

                return wydr1.ToString();
            }
            #endregion

            #region Paragon Anulowany Wydruk
            /// <summary>
            /// Builder for PA. It prints no seller/buyer block and no order-number line, shows
            /// gross figures per position, and ends with a four-line signature block without
            /// authorisation lines. Totals, words, notes and the packaging attachment follow the
            /// sales builder.
            /// </summary>
            private static string Wydruk_PA(Dokument dok)
            {
                System.Data.DataRow dane_sprzedawca = LocalDatabase.Slowniki.DanePodmiotu_get();
                string sprzedawca = (string)dane_sprzedawca["nazwa"];
                string sprzedawca_adres = (string)dane_sprzedawca["adres"];
                string sprzedawca_telefon = (string)dane_sprzedawca["telefon"];
                string sprzedawca_nip = (string)dane_sprzedawca["nip"];
                string sprzedawca_rachunek = (string)dane_sprzedawca["rachunek"];
                string sprzedawca_bank = (string)dane_sprzedawca["bank"];
                string sprzedawca_user = (string)dane_sprzedawca["uzytkownik"];
                string miasto_kod = (string)dane_sprzedawca["kod"] + " " + (string)dane_sprzedawca["miasto"];

                int numerStronyNaliczanie = 1;

                int iloscEnd = 0;
                int iloscEndInSecondPart = 0;
                StringBuilder wydr1 = new StringBuilder();
                StringBuilder wydr2 = new StringBuilder();

                // naglowek
                string[] sprzedawcaPodzielonaNazwa = Podziel(sprzedawca, 100);
                for (int i = 0; i < sprzedawcaPodzielonaNazwa.Length; i++)
                {
                    wydr1.Append(String.Format(" {0}\n", sprzedawcaPodzielonaNazwa[i]));
                    iloscEnd++;
                }

                wydr1.Append(String.Format(" {0} {1}\n", sprzedawca_adres, miasto_kod));
                wydr1.Append(String.Format(" {0}                                   Miejsce wystawienia: {1}\n", Wypelnij(String.Format("Tel: {0}, NIP: {1}", sprzedawca_telefon, sprzedawca_nip), 44, true), Wypelnij(dok.MiejsceWystawienia, 28, false)));
                wydr1.Append(String.Format(" {0}                                   Data sprzedaży:                        {1}\n", Wypelnij(sprzedawca_rachunek, 44, true), Wypelnij(dok.DataWystawienia.ToString("d-MM-yyyy"), 10, false)));
                wydr1.Append(String.Format(" {0}         Data wystawienia:                      {1}\n\n\n", Wypelnij(sprzedawca_bank, 70, true), Wypelnij(dok.DataWystawienia.ToString("d-MM-yyyy"), 10, false)));

                string dokumentTytul = string.Format("{0} {1}  oryginał/kopia", dok.Tytul, dok.Symbol.Substring(3));
                wydr1.Append(string.Format("{0}\n", Wysrodkuj(dokumentTytul, 130)));

                if (dok.Podtytul != null && dok.Podtytul.Length > 0)
                {

                    wydr1.Append(string.Format("{0}\n", Wysrodkuj(dok.Podtytul, 130)));

                    iloscEnd += 1;
                }

                wydr1.Append(string.Format("\n\n"));


                // Nine fixed header lines as in the other builders. The item table starts right
                // after them, since no seller/buyer block is printed.
                iloscEnd += 9;


                // Same column layout as the FS table, with the price and value headings switched
                // to gross.
                wydr1.Append(" L.P. Nazwa                              PKWiU      Ilość  J.M.       Cena brutto     Vat[%]     Wartość VAT       Wartość brutto\n");
                wydr1.Append(" =================================================================================================================================\n");

                iloscEnd += 2;

                //wydruk pozycji
                int licznikPozycji = 0;
                ArrayList listaBezOpakowanWPosortowana = new ArrayList();
                foreach (Pozycja poz in dok.Pozycje)
                {

                    if (poz.TwRodzaj != (int)Towar.RodzajeEnum.Opakowanie)
                    {
                        listaBezOpakowanWPosortowana.Add(poz);
                    }

                }

                foreach (Pozycja poz in listaBezOpakowanWPosortowana)
                {

                    Calculator.CalculatePozycja(poz, dok.LiczonyOdCenNetto);

                    string[] wName = Podziel(poz.TwNazwa, 32);
                    string[] wPKWiU = Podziel(poz.TwPkwiu, 10);

                    // Per-position cells show CenaBruttoRabat and WartoscBruttoRabat in place of
                    // the net values; the VAT column still shows WartoscVATRabat.
                    wydr1.Append(String.Format(" {0}. {1} {2} {3} {4} {5} {6} {7} {8}\n",
                                                Wypelnij((licznikPozycji + 1).ToString(), 3, false),
                                                Wypelnij(wName[0], 32, true), Wysrodkuj(wPKWiU[0], 10), Wypelnij(String.Format(SGTM.AppCode.Globals.ci_print, "{0,0:N3}", poz.Ilosc), 7, false,true), Wypelnij(poz.Jm, 5, true), Wypelnij(String.Format(SGTM.AppCode.Globals.ci_print, "{0,0:N2}", Calculator.CenaBruttoRabat, true), 17, false,true), Wypelnij(String.Format(SGTM.AppCode.Globals.ci_print, "{0,0:N2}", poz.VatProcent), 10, false,true), Wypelnij(String.Format(SGTM.AppCode.Globals.ci_print, "{0,0:N2}", Calculator.WartoscVATRabat, true), 15, false,true), Wypelnij(String.Format( SGTM.AppCode.Globals.ci_print, "{0,0:N2}", Calculator.WartoscBruttoRabat, true), 20, false,true)));

                    iloscEnd += 1;

                    if (wName.Length > 1 || wPKWiU.Length > 1)
                    {
                        wydr1.Append("      ");
                        if (wName.Length > 1)
                        {
                            wydr1.Append(Wypelnij(wName[1], 32, true));
                        }
                        else
                        {
                            wydr1.Append("                             ");
                        }

                        if (wPKWiU.Length > 1)
                        {
                            wydr1.Append(" ");
                            wydr1.Append(Wysrodkuj(wPKWiU[1], 10));
                            wydr1.Append("\n");
                        }
                        else
                        {
                            wydr1.Append("\n");
                        }

                        iloscEnd += 1;
                    }

                    if (licznikPozycji < listaBezOpakowanWPosortowana.Count - 1)
                    {
                        if (iloscEnd < 75)
                        {

                            wydr1.Append(" ---------------------------------------------------------------------------------------------------------------------------------\n");

                            iloscEnd += 1;
                        }
                        else
                        {

                            wydr1.Append(" =================================================================================================================================\n");

                            wydr1.Append(" Ciąg dalszy na następnej stronie\n" + (char)12);
                            //nowa strona, dodatkowo wypisywanie headingu wydruku
                            numerStronyNaliczanie++;
                            wydr1.Append(String.Format("                                                                                                                        Strona {0}\n\n", numerStronyNaliczanie));

                            wydr1.Append(" L.P. Nazwa                              PKWiU      Ilość  J.M.       Cena brutto     Vat[%]     Wartość VAT       Wartość brutto\n");
                            wydr1.Append(" =================================================================================================================================\n");

                            iloscEnd = 4;
                        }
                    }
                    licznikPozycji++;
                }

                wydr1.Append(" =================================================================================================================================\n\n");

                iloscEnd += 2;


                //podliczenia
                iloscEndInSecondPart = 0;
                wydr2 = new StringBuilder();

                wydr2.Append("                                                       Stawka                      Wartość netto            VAT     Wartość brutto\n");
                wydr2.Append("                                                       ===========================================================================\n");

                iloscEndInSecondPart = 2;

                // Totals come from the same CalculateOgolem call and dictionaries as in the sales
                // builder, so the summary table is net, VAT and gross per rate even here.
                Calculator.CalculateOgolem(dok);

                int licznikVatNaglowkow = 0;
                int lenVatNaglowkow = Calculator.WartoscVatStawki.Count;
                // nie wyprowadzam tej stawki jako obowišzkowej
                if (Calculator.WartoscVatStawki.ContainsKey(5 /* 0 % */))
                    lenVatNaglowkow--;

                foreach (int o in Calculator.WartoscVatStawki.Keys)
                {
                    if (o != 5 /* 0 % */)
                    {
                        wydr2.Append(String.Format("                                                       {0} {1} {2} {3}\n", Wypelnij(localDB.LocalDatabase.Slowniki.VAT_getName(o), 27, true), Wypelnij(String.Format(SGTM.AppCode.Globals.ci_print, "{0,0:N2}", Calculator.WartoscNettoStawki[o]), 15, false,true),
                                                           Wypelnij(String.Format(SGTM.AppCode.Globals.ci_print, "{0,0:N2}", Calculator.WartoscVatStawki[o]), 15, false,true),
                                                           Wypelnij(String.Format(SGTM.AppCode.Globals.ci_print, "{0,0:N2}", Calculator.WartoscBruttoStawki[o]), 15, false,true)));

                        iloscEndInSecondPart += 1;

                        if (licznikVatNaglowkow < lenVatNaglowkow - 1)
                        {
                            wydr2.Append("                                                       ---------------------------------------------------------------------------\n");

                            iloscEnd++;
                        }
                        licznikVatNaglowkow++;
                    }
                }
                wydr2.Append("                                                       ===========================================================================\n");


                wydr2.Append(
                              String.Format(
                                             "                                                                            RAZEM: {0} {1} {2}\n\n\n",
                                Wypelnij(String.Format(SGTM.AppCode.Globals.ci_print, "{0,0:N2}", Calculator.OgolemNetto - (Calculator.WartoscNettoStawki.ContainsKey(5) ? Calculator.WartoscNettoStawki[5] : 0)), 15, false,true),
                                  Wypelnij(String.Format(SGTM.AppCode.Globals.ci_print, "{0,0:N2}", Calculator.OgolemBrutto - Calculator.OgolemNetto), 15, false,true),
                                   Wypelnij(String.Format(SGTM.AppCode.Globals.ci_print, "{0,0:N2}", Calculator.OgolemBrutto - (Calculator.WartoscNettoStawki.ContainsKey(5) ? Calculator.WartoscNettoStawki[5] : 0)), 15, false,true)
                                               )
                            );

                iloscEndInSecondPart += 4;

                //wydruk wartosci opakowań zwrotnych tylko wtedy kiedy jest wartosc opakowan zwrotnych na dokumencie
                if (Calculator.WartoscNettoStawki.ContainsKey(5))
                {

                    // "Usługa" jest prawdopodobnie (?) ukrytš wersjš rodzaju towaru "Opakowanie Zwrotne":
                    // Usługa = 4
                    wydr2.Append(
                              String.Format(
                                             "                                                                           Wartość zwróconych opakowań zwrotnych:  {0}\n",
                                             Wypelnij( String.Format(SGTM.AppCode.Globals.ci_print, "{0,0:N2}", 0), 15, false),true  /* Rabatu nie uwzględniamy */
                                               )
                            );

                    wydr2.Append(
                              String.Format(
                                             "                                                                           Wartość wydanych opakowań zwrotnych:    {0}\n",
                                             Wypelnij(String.Format(SGTM.AppCode.Globals.ci_print, "{0,0:N2}", Calculator.WartoscNettoStawki[5]), 15, false),true  /* Rabatu nie uwzględniamy */
                                               )
                            );

                    wydr2.Append("                                                                           Wykaz opakowań zwrotnych w załączeniu.\n\n");

                    iloscEndInSecondPart += 4;

                }


                wydr2.Append("                                                                           -------------------------------------------------------\n");

                wydr2.Append(
                            String.Format(
                                             "                                                                           Razem do zapłaty:                       {0}\n",
                                             Wypelnij(String.Format( SGTM.AppCode.Globals.ci_print, "{0,0:N2}", Calculator.OgolemBrutto), 15, false,true)
                                               )
                            );

                string ToPaySlownie = KwotaSlownie(Calculator.OgolemBrutto);
                string[] ToPaySlownieArray = Podziel(ToPaySlownie, 30);

                wydr2.Append(string.Format("                                                                           Słownie:  {0}\n", ToPaySlownieArray[0]));
                iloscEndInSecondPart += 3;
                for (int i = 1; i < ToPaySlownieArray.Length; i++)
                {
                    wydr2.Append(String.Format("                                                                           {0}\n", ToPaySlownieArray[i]));
                    iloscEndInSecondPart++;
                }

                wydr2.Append("                                                                           -------------------------------------------------------\n\n");

                iloscEndInSecondPart += 2;

                if (iloscEnd + iloscEndInSecondPart > 80)
                {

                    wydr1.Append(" Ciąg dalszy na następnej stronie\n" + (char)12);
                    //nowa strona, dodatkowo wypisywanie headingu wydruku
                    numerStronyNaliczanie++;
                    wydr1.Append(String.Format("                                                                                                                        Strona {0}\n\n", numerStronyNaliczanie));

                    iloscEnd = iloscEndInSecondPart + 2;
                }
                else
                {
                    iloscEnd += iloscEndInSecondPart;
                }

                wydr1.Append(wydr2.ToString());



                iloscEndInSecondPart = 0;

                wydr2 = new StringBuilder();
                // Cash paid is always printed. No credit lines follow for this kind.
                wydr2.Append(String.Format(" Zapłacono gotówką:    {0}\n", Wypelnij(String.Format(SGTM.AppCode.Globals.ci_print, "{0,0:N2}",dok.PlatnoscGotowkaKwota), 15, false,true)));

                iloscEndInSecondPart += 1;

                if (dok.Uwagi != null && dok.Uwagi.Length > 0)
                {
                    wydr2.Append(" Uwagi do dokumentu:        ");

                    string[] wUwagi = Podziel(dok.Uwagi, 102);
                    wydr2.Append(String.Format("{0}\n", wUwagi[0]));

                    iloscEndInSecondPart += 1;

                    for (int i = 1; i < wUwagi.Length; i++)
                    {

                        wydr2.Append(String.Format("                            {0}\n", wUwagi[i]));

                        iloscEndInSecondPart++;

                    }
                }

                wydr2.Append("\n                 Wystawił(a):                                                                         Odebrał(a):\n");
                wydr2.Append(String.Format("{0}                                       {1}\n\n", Wysrodkuj(sprzedawca_user, 45), Wysrodkuj(dok.FSRSZKWZOdebralPZWystawil, 45)));

                // Blank line and labels (2), names and blank (2): 4.
                iloscEndInSecondPart += 4;

                if (iloscEnd + iloscEndInSecondPart > 80)
                {

                    wydr1.Append(" Ciąg dalszy na następnej stronie\n" + (char)12);
                    //nowa strona, dodatkowo wypisywanie headingu wydruku
                    numerStronyNaliczanie++;
                    wydr1.Append(String.Format("                                                                                                                        Strona {0}\n\n", numerStronyNaliczanie));

                    iloscEnd = iloscEndInSecondPart + 2;
                }
                else
                {
                    iloscEnd += iloscEndInSecondPart;
                }

                wydr1.Append(wydr2.ToString());



                // The attachment is shown under the same key 5 condition and 72-line page check as
                // in the other builders.
                if (Calculator.WartoscNettoStawki.ContainsKey(5))
                {
                    if (iloscEnd > 72)
                    {
                        wydr1.Append(" Ciąg dalszy na następnej stronie\n" + (char)12);

                        //nowa strona, dodatkowo wypisywanie headingu wydruku
                        numerStronyNaliczanie++;
                        wydr1.Append(String.Format("                                                                                                                        Strona {0}\n\n", numerStronyNaliczanie));

                        iloscEnd = 2;
                    }


                    wydr1.Append(" Wykaz opakowań zwrotnych dla dokumentu:\n\n");

                    wydr1.Append("                   L.p.    Nazwa                                                         Ilość    J.m.         Cena        Wartość\n");
                    wydr1.Append("                   ===============================================================================================================\n");

                    iloscEnd += 4;

                    //wydruk pozycji
                    licznikPozycji = 0;
                    ArrayList listaZOpakowaniami = new ArrayList();
                    foreach (Pozycja poz in dok.Pozycje)
                    {

                        if (poz.TwRodzaj == (int)Towar.RodzajeEnum.Opakowanie)
                        {
                            listaZOpakowaniami.Add(poz);
                        }

                    }

                    foreach (Pozycja poz in listaZOpakowaniami)
                    {

                        Calculator.CalculatePozycja(poz, dok.LiczonyOdCenNetto);

                        string[] wName = Podziel(poz.TwNazwa, 29);

                        wydr1.Append(String.Format("                    {0}. {1} {2} {3} {4} {5}\n",
                                                    Wypelnij((licznikPozycji + 1).ToString(), 3, false),
                                                    Wypelnij(wName[0], 60, true), Wypelnij(String.Format(SGTM.AppCode.Globals.ci_print, "{0,0:N3}", poz.Ilosc), 11, false,true), Wypelnij(poz.Jm, 5, true), Wypelnij(String.Format(SGTM.AppCode.Globals.ci_print, "{0,0:N2}", Calculator.CenaNettoRabat, true), 12, false,true), Wypelnij(String.Format(SGTM.AppCode.Globals.ci_print, "{0,0:N2}", Calculator.WartoscNettoRabat, true), 13, false,true)));

                        iloscEnd += 1;

                        if (wName.Length > 1)
                        {
                            wydr1.Append(String.Format("                         {0}\n", Wypelnij(wName[1], 60, true)));

                            iloscEnd += 1;
                        }

                        if (licznikPozycji < listaZOpakowaniami.Count - 1)
                        {
                            if (iloscEnd < 75)
                            {

                                wydr1.Append("                   ---------------------------------------------------------------------------------------------------------------\n");

                                iloscEnd += 1;
                            }
                            else
                            {
                                wydr1.Append("                   ===============================================================================================================\n");

                                wydr1.Append("                   Ciąg dalszy na następnej stronie\n" + (char)12);

                                //nowa strona, dodatkowo wypisywanie headingu wydruku
                                numerStronyNaliczanie++;
                                wydr1.Append(String.Format("                                                                                                                        Strona {0}\n\n", numerStronyNaliczanie));

                                wydr1.Append("                   L.p.    Nazwa                                                         Ilość    J.m.         Cena        Wartość\n");
                                wydr1.Append("                   ===============================================================================================================\n");

                                iloscEnd = 4;
                            }
                        }
                        licznikPozycji++;
                    }

                    wydr1.Append("                   ===============================================================================================================\n");

                }


                wydr1.Append("\n" + (char)12);         //przejście do nowej strony

                return wydr1.ToString();

            }
            #endregion


            /// <summary>
            /// Przygotowuje wydruk dokumentu i zwraca go w kodowaniu UTF-8
            /// </summary>
            public static byte[] PrzygotujWydruk(Dokument dok, int wzorzec)
            {
                // Chooses the builder from GetDokEnum: FS, RS and PAi share one layout; ZK, PA, PZ
                // and WZ each have their own. A kind not listed leaves the text null, and
                // Encoding.GetBytes then throws ArgumentNullException.
                string wydruk_dokument = null;

                switch (dok.GetDokEnum())
                {
                    case DokumentEnum.FS:
                    case DokumentEnum.RS:
                    case DokumentEnum.PAi:
                        wydruk_dokument = Wydruk_FS_RS_PAi(dok);
                        break;

                    case DokumentEnum.ZK:
                        wydruk_dokument = Wydruk_ZK(dok);
                        break;

                    case DokumentEnum.PA:
                        wydruk_dokument = Wydruk_PA(dok);
                        break;

                    case DokumentEnum.PZ:
                    case DokumentEnum.WZ:
                        wydruk_dokument = Wydruk_PZ_WZ(dok);
                        break;
                }

                // The text is encoded to UTF-16 and then converted to UTF-8, so the returned bytes
                // are UTF-8, and each Polish letter takes two bytes.
                byte[] unicodeString = System.Text.Encoding.Unicode.GetBytes(wydruk_dokument);
                return System.Text.Encoding.Convert(System.Text.Encoding.Unicode, System.Text.Encoding.UTF8, unicodeString);
            }

            /// <summary>
            /// Joins the printouts of all given documents into one stream. Each ends with a form
            /// feed, so every document starts on its own page. Documents follow the Dictionary's
            /// key enumeration order, which the type does not promise to match insertion order.
            /// </summary>
            public static byte[] PrzygotujWydruk_WieleDokumentow(Dictionary<Dokument, int> dokumenty)
            {
                StringBuilder droluc = new StringBuilder();

                foreach (Dokument d in dokumenty.Keys)
                {
                    // Kinds outside this switch add nothing to the batch.
                    switch (d.GetDokEnum())
                    {
                        case DokumentEnum.FS:
                        case DokumentEnum.RS:
                        case DokumentEnum.PAi:
                            droluc.Append(Wydruk_FS_RS_PAi(d));
                            break;

                        case DokumentEnum.ZK:
                            droluc.Append(Wydruk_ZK(d));
                            break;

                        case DokumentEnum.PA:
                            droluc.Append(Wydruk_PA(d));
                            break;

                        case DokumentEnum.PZ:
                        case DokumentEnum.WZ:
                            droluc.Append(Wydruk_PZ_WZ(d));
                            break;
                    }
                }

                byte[] unicodeString = System.Text.Encoding.Unicode.GetBytes(droluc.ToString());
                return System.Text.Encoding.Convert(System.Text.Encoding.Unicode, System.Text.Encoding.UTF8, unicodeString);
            }
        #endregion

        #region Wydruk KP

            #region Kasa Przychód
            /// <summary>
            /// Builds a boxed cash receipt ('DOWÓD WPŁATY') from a KPResult: seller header, number
            /// and date, payer name and address, title and value, amount in words, and signatures.
            /// Unlike the document builders, it neither counts lines nor paginates, and it does not
            /// use Calculator.
            /// </summary>
            private static string Wydruk_KP(KPResult kp)
            {
                System.Data.DataRow dane_sprzedawca = LocalDatabase.Slowniki.DanePodmiotu_get();
                string sprzedawca = (string)dane_sprzedawca["nazwa"];
                string sprzedawca_adres = (string)dane_sprzedawca["adres"];
                string sprzedawca_telefon = (string)dane_sprzedawca["telefon"];
                string sprzedawca_nip = (string)dane_sprzedawca["nip"];
                string sprzedawca_rachunek = (string)dane_sprzedawca["rachunek"];
                string sprzedawca_bank = (string)dane_sprzedawca["bank"];
                string sprzedawca_user = (string)dane_sprzedawca["uzytkownik"];
                string miasto_kod = (string)dane_sprzedawca["kod"] + " " + (string)dane_sprzedawca["miasto"];

                StringBuilder wydr1 = new StringBuilder();

                // The seller name wraps at 100 characters. Account and bank data are printed
                // unpadded, one per line.
                string[] sprzedawcaPodzielonaNazwa = Podziel(sprzedawca, 100);
                for (int i = 0; i < sprzedawcaPodzielonaNazwa.Length; i++)
                {
                    wydr1.Append(String.Format(" {0}\n", sprzedawcaPodzielonaNazwa[i]));
                }

                wydr1.Append(String.Format(" {0} {1}\n", sprzedawca_adres, miasto_kod));
                wydr1.Append(String.Format(" Tel: {0}, NIP: {1}\n", sprzedawca_telefon, sprzedawca_nip));
                wydr1.Append(String.Format(" {0}\n", sprzedawca_bank));
                wydr1.Append(String.Format(" {0}\n\n\n", sprzedawca_rachunek));

    // Napis DOWÓD WPŁATY z numerem i datą
                wydr1.Append(" +----------------------+---------------------------------------------+------------------------+\n");
    // Box row cells are 22 characters for the label, 45 for the centred number and 24 for the
    // right-aligned date. The '+' rules above and below mark the same cell boundaries.
    wydr1.Append(String.Format(" |DOWÓD WPŁATY          |{0}|{1}|\n", Wysrodkuj(kp.NumerPelny, 45), Wypelnij(kp.Data.ToString("d-MM-yyyy"), 24,false) ));
                wydr1.Append(" +------------+---------+---------------------------------------------+------------------------+\n");


    // CONTRACTOR
                string[] wKontrahent = Podziel(kp.KontrahentPelnaNazwa, 80);
                // The payer name wraps at 80 characters, one box row per piece; the later pieces
                // have an empty label cell.
                wydr1.Append(string.Format(" |Wpłacający: |{0}|\n", Wypelnij(wKontrahent[0], 80, true)));
                for (int i = 1; i < wKontrahent.Length; i++)
                {
                    wydr1.Append(string.Format(" |            |{0}|\n", Wypelnij(wKontrahent[i], 80, true)));
                }

                // ADRESS
                wydr1.Append(string.Format(" |            |{0}|\n", Wypelnij(kp.KontrahentAdres, 80, true)));

                // CODE - CITY
                wydr1.Append(string.Format(" |            |{0}|\n", Wypelnij(kp.KontrahentKodMiasto, 80, true)));

                // NIP
                if (kp.KontrahentNIP != null && kp.KontrahentNIP.Length > 0)
                {
                    // The NIP row is printed only when KontrahentNIP is non-null and non-empty, so
                    // the box can be one row shorter.
                    wydr1.Append(string.Format(" |            |{0}|\n", Wypelnij(kp.KontrahentNIP, 80, true)));
                }

                wydr1.Append(" +------------+-------------------------------------------------------+------------------------+\n");

    // TYTULEM
                string[] wTytulem = Podziel(kp.Tytulem, 55);
                // The title wraps at 55. Its first row also carries the value, right-aligned in 15
                // characters through the three-argument Wypelnij. An over-long value is therefore
                // cut to 10 characters plus '(...)' rather than turned into asterisks.
                wydr1.Append(
                            string.Format(
                                       " |Tytułem:    |{0}|Wartość: {1}|\n",
                                       Wypelnij(wTytulem[0], 55, true),
                                       Wypelnij(String.Format(SGTM.AppCode.Globals.ci_print, "{0,0:N2}", kp.Wartosc) ,15, false)
                                        )
                            );

                for (int i = 1; i < wTytulem.Length; i++)
                {
                    wydr1.Append(string.Format(" |            |{0}|                        |\n", Wypelnij(wTytulem[i], 55, true)));
                }
                wydr1.Append(" |            |                                                       |                        |\n");
                wydr1.Append(" |            |                                                       |                        |\n");
                wydr1.Append(" +------------+-------------------------------------------------------+------------------------+\n");

    // ToPay
                string ToPaySlownie = KwotaSlownie(kp.Wartosc);
                // The amount in words uses the full 80-character cell here, so short amounts fit
                // on one row; longer ones continue in rows with an empty label cell.
                string[] ToPaySlownieArray = Podziel(ToPaySlownie, 80);

                wydr1.Append(string.Format(" |Słownie:    |{0}|\n", Wypelnij(ToPaySlownieArray[0], 80, true)));
                for (int i = 1; i < ToPaySlownieArray.Length; i++)
                {
                    wydr1.Append(string.Format(" |            |{0}|\n", Wypelnij(ToPaySlownieArray[i], 80, true)));
                }
                wydr1.Append(" |            |                                                                                |\n");


    // Signatures
                wydr1.Append(" +------------+---------------------------------+----------------------------------------------+\n");
                wydr1.Append(" |Wystawił(a):                                  |Kwotę powyższą otrzymałem(am):                |\n");
                // Both signature cells are filled with the seller row's user name, each padded to
                // 46 characters.
                wydr1.Append(string.Format(" |{0}|{1}|\n", Wypelnij(sprzedawca_user, 46, true), Wypelnij(sprzedawca_user, 46, true)));
                
                wydr1.Append(" +----------------------------------------------+----------------------------------------------+\n");


                // The form feed ends the receipt's page; no trailing newline is added before it
                // here.
                wydr1.Append((char)12);         //przejście do nowej strony

                return wydr1.ToString();
            }
            #endregion

            /// <summary>
            /// Encodes a single cash receipt to UTF-8 bytes, the same way PrzygotujWydruk does.
            /// </summary>
            public static byte[] PrzygotujWydrukKP(KPResult kp, int wzorzec)
            {
                string wydruk_dokument = Wydruk_KP(kp);

                byte[] unicodeString = System.Text.Encoding.Unicode.GetBytes(wydruk_dokument);
                return System.Text.Encoding.Convert(System.Text.Encoding.Unicode, System.Text.Encoding.UTF8, unicodeString);
            }

            /// <summary>
            /// Prints the receipts in list order. Each takes its own page because every receipt
            /// ends with a form feed.
            /// </summary>
            public static byte[] PrzygotujWydrukKP_WieleDokumentow(System.Collections.Generic.List<KPResult> kps)
            {
                StringBuilder droluc = new StringBuilder();

                foreach (var k in kps)
                {
                    droluc.Append(Wydruk_KP(k));
                }

                byte[] unicodeString = System.Text.Encoding.Unicode.GetBytes(droluc.ToString());
                return System.Text.Encoding.Convert(System.Text.Encoding.Unicode, System.Text.Encoding.UTF8, unicodeString);
            }
        #endregion

        #region Pomocnicze do Wydruków

        /// <summary>
        /// Zwraca długośc (Length) pierwszej czesci podzielonego napisu
        /// </summary>
        /// <param name="napis"></param>
        /// <param name="maxLen"></param>
        /// <returns></returns>
        public static int DlugoscPierwszejCzesci(string napis, int maxLen)
        {
            // Length of the next piece for Podziel. If there is a newline, the piece runs up to
            // and including it; if the text fits, it is the whole text; otherwise it ends at the
            // last space before maxLen, or at maxLen when there is none. Example: 'ala ma kota'
            // with maxLen 6 scans back from index 5, stops at the space at index 3, and returns 3.
            if (napis.IndexOf('\n') > -1)
                return napis.IndexOf('\n') + 1;

            if (napis.Length <= maxLen)
                return napis.Length;

            // The scan stops at index 1, so a space at index 0 is not used as a split point. A
            // word longer than maxLen is cut hard at maxLen.
            for (int i = maxLen - 1; i > 0; i--)
                if (napis[i].Equals(' '))
                    return i;

            return maxLen;
        }

        /// <summary>
        /// Dzieli podany napis na mniejsze o równej lub mniejszej ilości znaków nie przekraczając maxLen
        /// </summary>
        /// <returns> Podzielona tablica</returns>
        public static string[] Podziel(string napis, int maxLen)
        {
            // Wraps text into pieces of at most maxLen characters, breaking at newlines and
            // spaces. Example: 'ala ma kota' with maxLen 6 gives 'ala', 'ma' and 'kota'. CR-LF
            // pairs become single newlines first. A null napis throws NullReferenceException here.
            napis = napis.Replace("\r\n", "\n");

            List<string> wynik = new List<string>();
            // A do-while, so even empty input yields one empty piece. The builders index [0]
            // without checking the length.
            do
            {
                int splLen = DlugoscPierwszejCzesci(napis, maxLen);
                wynik.Add(napis.Substring(0, splLen).Replace('\n', ' '));
                // A newline kept at the end of a piece becomes a space, and Trim strips the space
                // or blank lines at the start of the remainder. Example: 'ab', newline, newline,
                // 'cd' gives 'ab ' and 'cd'.
                napis = napis.Substring(splLen).Trim();
            } while (napis.Length > 0);
            return wynik.ToArray();
        }

        /// <summary>
        /// Wstawia podany tekst do określonej długości jeśli napis jest dłuższy obcina i dodaje "(...)"
        /// </summary>
        /// <returns></returns>
        /// <param name="txt">Do wstawienia; dlugosc; Do Lewej = true; do Prawej = false </param>
        public static string Wypelnij(string txt, int dlugosc, bool doLewej)
        {
            // Pads text to exactly dlugosc characters, left-aligned when doLewej is true and
            // right-aligned otherwise. Longer text is cut to dlugosc - 5 characters plus '(...)',
            // keeping the width. Example: 'abcdefgh' into 6 gives 'a(...)'. Cutting needs dlugosc
            // of at least 5.
            if (txt.Length > dlugosc)
                return txt.Substring(0, (dlugosc - 5)) + "(...)";

            if (!doLewej)
                return txt.PadLeft(dlugosc);
            else
                return txt.PadRight(dlugosc);


        }

        /// <summary>
        /// Wstawia napis na środek wydruku
        /// </summary>
        /// <param name="txt"></param>
        /// <param name="dlugosc"></param>
        public static string Wysrodkuj(string txt, int dlugosc)
        {
            // Centres text in dlugosc characters, with any odd extra space on the right. Over-long
            // text is cut with '(...)', as in Wypelnij.
            if (txt.Length > dlugosc)
                return txt.Substring(0, (dlugosc - 5)) + "(...)";

            // Example: 'abc' in 10 gives wlewo = 3 and wprawo = 4, so the result is three spaces,
            // 'abc', then four spaces taken from spacje.
            int wlewo = (dlugosc - txt.Length) / 2;
            int wprawo = dlugosc - txt.Length - wlewo;
            return txt.PadLeft(wlewo + txt.Length) + spacje.Substring(0, wprawo);
        }

        /// <summary>
        /// Wstawia podany tekst do określonej długości
        /// jeśli napis jest dłuższy zamienia go na gwiazdki kiedy gwiazdki=true wpp obcina
        /// </summary>
        /// <returns></returns>
        public static string Wypelnij(string txt, int dlugosc, bool doLewej, bool gwiazdki)
        {
            // Numeric variant. With gwiazdki true, over-long text becomes dlugosc asterisks;
            // otherwise it is cut to its first dlugosc characters. Shorter text is padded like the
            // three-argument overload. Example: '12345678.90' into 10 with gwiazdki gives ten
            // asterisks.
            if (txt.Length > dlugosc)
            {
                if (gwiazdki)
                    return "*".PadLeft(dlugosc, '*');

                return txt.Substring(0, dlugosc);
            }

            if (!doLewej)
                return txt.PadLeft(dlugosc);
            else
                return txt.PadRight(dlugosc);
        }

        #endregion

        #region Slownie
            /// <summary>
            /// Zwraca liczbę do 999 słownie
            /// </summary>
            /// <returns></returns>
            private static string liczbaDo999Slownie(int liczba)
            {
                // Spells 0–999 by splitting off hundreds, then tens, then units, joining the table
                // words with spaces. Values 10–19 are looked up whole. Examples: 315 gives
                // 'trzysta piętnaście', 47 gives 'czterdzieści siedem', and 0 gives an empty
                // string.
                StringBuilder wynik = new StringBuilder();

                if (liczba >= 100)
                {
                    // liczba - liczba % 100 keeps the whole hundreds; e.g. 315 - 15 = 300 is
                    // looked up, and 15 remains for the rest.
                    wynik.Append(liczbaSlownie(liczba - liczba % 100));
                    liczba = liczba % 100;
                    if (liczba >= 20)
                    {

                        wynik.Append(" ");
                        wynik.Append(liczbaSlownie(liczba - liczba % 10));
                        liczba = liczba % 10;

                        if (liczba > 0)
                        {
                            wynik.Append(" ");
                            wynik.Append(liczbaSlownie(liczba));
                        }

                    }
                    else if (liczba > 0)
                    {
                        wynik.Append(" ");
                        wynik.Append(liczbaSlownie(liczba));
                    }

                }
                else if (liczba >= 20)
                {
                    wynik.Append(liczbaSlownie(liczba - liczba % 10));
                    liczba = liczba % 10;

                    if (liczba > 0)
                    {
                        wynik.Append(" ");
                        wynik.Append(liczbaSlownie(liczba));
                    }

                }
                else if (liczba > 0)
                {
                    wynik.Append(liczbaSlownie(liczba));
                }

                return wynik.ToString();

            }

            /// <summary>
            /// Zwraca liczbę słownie 500 jako piećset
            /// </summary>
            /// <returns></returns>
            private static string liczbaSlownie(int i)
            {

                // Word table for 1–20, whole tens and whole hundreds. Any other value, including
                // 0, returns an empty string, so callers pass only values already reduced to these
                // forms.
                switch (i)
                {
                    case 1:
                        return "jeden";
                    case 2:
                        return "dwa";
                    case 3:
                        return "trzy";
                    case 4:
                        return "cztery";
                    case 5:
                        return "pięć";
                    case 6:
                        return "sześć";
                    case 7:
                        return "siedem";
                    case 8:
                        return "osiem";
                    case 9:
                        return "dziewięć";
                    case 10:
                        return "dziesięć";
                    case 11:
                        return "jedenaście";
                    case 12:
                        return "dwanaście";
                    case 13:
                        return "trzynaście";
                    case 14:
                        return "czternaście";
                    case 15:
                        return "piętnaście";
                    case 16:
                        return "szesnaście";
                    case 17:
                        return "siedemnaście";
                    case 18:
                        return "osiemnaście";
                    case 19:
                        return "dziewiętnaście";
                    case 20:
                        return "dwadzieścia";
                    case 30:
                        return "trzydzieści";
                    case 40:
                        return "czterdzieści";
                    case 50:
                        return "pięćdziesiąt";
                    case 60:
                        return "sześćdziesiąt";
                    case 70:
                        return "siedemdziesiąt";
                    case 80:
                        return "osiemdziesiąt";
                    case 90:
                        return "dziewięćdziesiąt";
                    case 100:
                        return "sto";
                    case 200:
                        return "dwieście";
                    case 300:
                        return "trzysta";
                    case 400:
                        return "czterysta";
                    case 500:
                        return "pięćset";
                    case 600:
                        return "sześćset";
                    case 700:
                        return "siedemset";
                    case 800:
                        return "osiemset";
                    case 900:
                        return "dziewięćset";
                    default:
                        return "";
                }

            }

            /// <summary>
            /// Zwraca prawidłową formę - tysiąc, tysiące, tysięcy w zależności od ilości
            /// </summary>
            /// <returns></returns>
            private static string xTysiecy(int ile)
            {
                // Chooses the Polish form for the count: 1 gives 'tysiąc'; a last digit of 2–4
                // outside 12–14 gives 'tysiące' (e.g. 3, 22, 104); everything else gives 'tysięcy'
                // (e.g. 5, 12, 111).
                if (ile == 1)
                    return "tysiąc";

                if (ile % 10 > 1 && ile % 10 < 5 && ile % 100 / 10 != 1)
                    return "tysiące";
                
                return "tysięcy";
            }

            /// <summary>
            /// Same grammatical rule as xTysiecy, for millions: 1, then 2–4 outside the teens, then
            /// all other counts.
            /// </summary>
            private static string xMilionow(int ile)
            {
                if (ile == 1)
                    return "milion";
                
                if (ile % 10 > 1 && ile % 10 < 5 && ile % 100 / 10 != 1)
                    return "miliony";
                
                return "milionów";
            }

            /// <summary>
            /// Same rule for miliard, used for the group between 10^9 and 10^12.
            /// </summary>
            private static string xMiliardow(int ile)
            {
                if (ile == 1)
                    return "miliard";
                
                if (ile % 10 > 1 && ile % 10 < 5 && ile % 100 / 10 != 1)
                    return "miliardy";
                
                return "miliardów";
            }

            /// <summary>
            ///  Zwraca prawidłową formę - bilion, biliony, bilionów w zależności od ilości
            /// </summary>
            /// <returns></returns>
            private static string xBilionow(int ile)
            {
                // Same rule for bilion, used for the highest group, 10^12 and above.
                if (ile == 1)
                    return "bilion";
                
                if (ile % 10 > 1 && ile % 10 < 5 && ile % 100 / 10 != 1)
                    return "biliony";
                
                return "bilionów";
            }

            /// <summary>
            /// Zwraca kwotę słownie
            /// </summary>
            /// <returns></returns>
            public static string KwotaSlownie(decimal doZaplaty)
            {
                // Writes an amount as Polish words for the whole part, then ' PLN ', then the
                // hundredths as 'NN/100'. Example: 1234.56 gives 'jeden tysiąc dwieście
                // trzydzieści cztery  PLN 56/100', with two spaces before PLN because each group
                // ends in a space. Zero gives ' PLN 0/100'.
                long buraki = Convert.ToInt64(doZaplaty);

                // uwazac na Convert.ToInt64 ktory zaokragla do parzystej
                if (buraki > doZaplaty)
                    buraki--;

                // After the correction above, buraki is the whole part of a non-negative amount.
                // For example, 13.50 rounds to 14, which is above 13.50 and becomes 13, while
                // 12.50 rounds to 12 and stays. tmpInt64 keeps that value for the grosze, since
                // buraki is consumed group by group.
                long tmpInt64 = buraki;

                StringBuilder saloniczka = new StringBuilder();

                // Splits the whole part into groups at 10^12, 10^9, 10^6 and 10^3, plus the units,
                // each 0–999 after the modulo, so liczbaDo999Slownie can spell it. Zero groups are
                // skipped entirely. Example: 1002300 gives 'jeden milion', 'dwa tysiące',
                // 'trzysta'.
                int tmp32 = Convert.ToInt32(buraki / 1000000000000);
                if (tmp32 > 0)
                {
                    saloniczka.Append(liczbaDo999Slownie(tmp32));
                    saloniczka.Append(" ");
                    saloniczka.Append(xBilionow(tmp32));
                    saloniczka.Append(" ");
                }
                buraki = buraki % 1000000000000;

                tmp32 = Convert.ToInt32(buraki / 1000000000);
                if (tmp32 > 0)
                {
                    saloniczka.Append(liczbaDo999Slownie(tmp32));
                    saloniczka.Append(" ");
                    saloniczka.Append(xMiliardow(tmp32));
                    saloniczka.Append(" ");
                }
                buraki = buraki % 1000000000;


                tmp32 = Convert.ToInt32(buraki / 1000000);
                if (tmp32 > 0)
                {
                    saloniczka.Append(liczbaDo999Slownie(tmp32));
                    saloniczka.Append(" ");
                    saloniczka.Append(xMilionow(tmp32));
                    saloniczka.Append(" ");
                }
                buraki = buraki % 1000000;

                tmp32 = Convert.ToInt32(buraki / 1000);
                if (tmp32 > 0)
                {
                    saloniczka.Append(liczbaDo999Slownie(tmp32));
                    saloniczka.Append(" ");
                    saloniczka.Append(xTysiecy(tmp32));
                    saloniczka.Append(" ");
                }
                buraki = buraki % 1000;


                // The remaining units, 0–999. When they are 0, nothing is written, so 2000 ends
                // with 'dwa tysiące '.
                tmp32 = Convert.ToInt32(buraki);
                if (tmp32 > 0)
                {
                    saloniczka.Append(liczbaDo999Slownie(tmp32));
                    saloniczka.Append(" ");
                }

                saloniczka.Append(" PLN ");
                // Hundredths are (amount − whole part) × 100 cast to int, which truncates: 0.999
                // gives 99. They are written as plain digits, so 5 grosze print as '5/100'.
                saloniczka.Append(((int)((doZaplaty - tmpInt64) * 100)));
                saloniczka.Append("/100");

                return saloniczka.ToString();
            }

        #endregion
    }
}
