/*
 * Checks sales documents and cash receipts (KP) before they are saved, and sends document
 * operations either to the server connection or to the local database buffer. Public methods such
 * as Zapisz, ZapiszKP, FindDokument or WyslijEmail run local checks where needed, then go through
 * Run with a Functions value, which is handled by RunOnline (server calls through gtC) or
 * RunOffline (the local store dapi or LocalDatabase). Buffer methods call dapi directly, whatever
 * the connection state. A successful online save writes the server's id, symbol and timestamp back
 * into the local store as sent, then tries to confirm it with the server.
 */
using System;
using System.Data;
using System.Collections;
using System.Windows.Forms;
using Obiekty;
using static SGTM.Forms;
using SubiektGTMobile.localDB;
using System.Text;

namespace SubiektGTMobile.AppCode
{
    /// <summary>
    /// Klasa dostarczająca informacji i metod operujących na dokumentach.
    /// </summary>
    public class DokumentAPI : RunFunction
    {

        /// <summary>
        /// Server connection used by the online branch and by the confirmation methods; it is the
        /// same object that is passed to the base class.
        /// </summary>
        private SGTM.AppCode.SubiektGTConnection gtC;

        /// <summary>
        /// Local document store, taken from LocalDatabase once in the constructor; every buffer
        /// read and write goes through it.
        /// </summary>
        private SubiektGTMobile.localDB.DokumentyLocal dapi;

        /// <summary>
        /// Konstruktor klasy DokumentAPI
        /// </summary>
        public DokumentAPI(SGTM.AppCode.SubiektGTConnection gtConn, SGTM.AppCode.ConnProvider cp)
            : base(gtConn, cp)
        {
            gtC = gtConn;
            dapi = SubiektGTMobile.localDB.LocalDatabase.Dokumenty;
        }

        /// <summary>
        /// Metoda sprawdza czy wszystkie dokumenty są zsynchronibzowane
        /// </summary>
        public bool AllSynchronized()
        {
            // True only when both local documents and local contractors report no pending
            // synchronization.
            return ( dapi.AllSynchronized() && LocalDatabase.Kontrahenci.AllSynchronized() );
        }

        /// <summary>
        /// Metoda sprawdza czy wszystkie dokumenty są zsynchronibzowane
        /// </summary>
        public bool AllDokumentySynchronized()
        {
            return dapi.AllSynchronized();
        }

        /// <summary>
        /// Metoda sprawdza czy w zapisanych dokumentach cokolwiek jeszcze nie wyszło i nie wyszły wszystkie dokumenty
        /// </summary>
        public bool BuforEmpty()
        {
            return dapi.BuforEmpty();
        }


        /// <summary>
        /// Metoda sprawdza czy parametry płatości dokumentu nie przekraczają obowiązujących parametrów dokumentu
        /// </summary>
        public string SprawdzOstrzezeniaDok(Dokument dok, Kontrahent kh)
        {
            // Receipts (PA) have no contractor credit terms, so there is nothing to warn about.
            if (dok.GetDokEnum() == DokumentEnum.PA)
            {
                return null;
            }

            // Each flag stays true unless the document uses merchant credit; a limit of zero
            // counts as no limit.
            bool ilosccorect = true;
            bool wartoscrcorect = true;
            bool sumapcorect = true;

            if (dok.PlatnoscKredytKwota > 0)
            {
                ilosccorect = (kh.KredytMaksLiczbaDokumentow == 0) || (kh.LiczbaKredytowanychDokumentow < kh.KredytMaksLiczbaDokumentow);
                wartoscrcorect = (kh.KredytMaksWartoscDokumentu == 0) || (kh.KredytMaksWartoscDokumentu >= dok.PlatnoscKredytKwota);
                // Example: limit 10000, current receivables 8000, credit on this document 3000
                // gives 11000 > 10000, so the check fails and the message below reports an excess
                // of 1000 with two decimals.
                sumapcorect = (kh.KredytMaksWartosc == 0) || (kh.KredytMaksWartosc >= (kh.SumaNaleznosci + dok.PlatnoscKredytKwota));
            }

            // Only conditions whose configured action is OSTRZEZENIE (warning) are added here; the
            // BLOKADA cases are rejected later in SprawdzDok.
            StringBuilder sb = new StringBuilder("Ostrzeżenie - przekroczono:");

            if ((!ilosccorect)
                && (SubiektGTMobile.localDB.LocalDatabase.Slowniki.ParametryKontrahentow_WarunkiKredytowe_przekroczenieLiczbyKredytowanychDok() == SubiektGTMobile.localDB.GTTablesLocal.Akcja.OSTRZEZENIE))
            {
                sb.Append("\n- maksymalną liczbę kredytowanych dokumentów");
            }
            if ((!wartoscrcorect)
                && (SubiektGTMobile.localDB.LocalDatabase.Slowniki.ParametryKontrahentow_WarunkiKredytowe_przekroczenieMaxWartDlaJednegoDok() == SubiektGTMobile.localDB.GTTablesLocal.Akcja.OSTRZEZENIE))
            {
                sb.Append("\n- maksymalną wartość kredytu o " + String.Format(SGTM.AppCode.Globals.ci, "{0,0:N2}", new object[] { (dok.PlatnoscKredytKwota - kh.KredytMaksWartoscDokumentu) }));
            }
            if ((!sumapcorect)
                && (SubiektGTMobile.localDB.LocalDatabase.Slowniki.ParametryKontrahentow_WarunkiKredytowe_przekroczenieMaxWartCalegoKred() == SubiektGTMobile.localDB.GTTablesLocal.Akcja.OSTRZEZENIE))
            {
                sb.Append("\n- maksymalną wartość całego kredytu o " + String.Format(SGTM.AppCode.Globals.ci, "{0,0:N2}", new object[] { (kh.SumaNaleznosci + dok.PlatnoscKredytKwota - kh.KredytMaksWartosc) }));
            }

            // The prefix is 27 characters long and every appended line is longer than 3, so this
            // is true exactly when at least one warning was added.
            if (sb.Length > 30)
                return sb.ToString();
            else
                return null;
        }

        /// <summary>
        /// KP receipts are only checked for a synchronized contractor before they are sent.
        /// </summary>
        private void SprawdzKP(KP kp)
        {
            if (!LocalDatabase.Kontrahenci.Zsynchronizowany(kp.KontrahentId))
            {
                throw new DokumentException("Nie można zapisać dokumentu. Kontrahent nie jest poprawnie zsynchronizowany");
            }
        }
        /// <summary>
        /// Runs the pre-save checks in a fixed order and throws on the first failure. Only the
        /// value-control warning can be overridden, and only when a form is available to ask the
        /// user.
        /// </summary>
        private void SprawdzDok(Dokument dok, SGTM.MasterForm form)
        {
            // Any credit amount is refused when deferred payments are switched off in the company
            // data.
            if (dok.PlatnoscKredytKwota > 0 && LocalDatabase.Slowniki.DanePodmiotu_GetPlatnosciOdroczone() == false)
            {
                throw new Exception("Obsługa kredytu kupieckiego jest wyłączona.");
            }

            DokumentEnum dokEnum = dok.GetDokEnum();

            try
            {
                // Compares document and position values with the threshold configured for this
                // document type; crossing it raises KontrolaWartosciOstrzezenieException, handled
                // below.
                Calculator.KontrolaWartDokumentu(dok,
                //Czy należy włączyc ostrzeżenia o przekroczonej wartości pozycji oraz faury 
                    LocalDatabase.Slowniki.DokumentParameters_GetKontrolaWart(dokEnum),
                //Z jaką wartością należy porównywać
                    LocalDatabase.Slowniki.DokumentParameters_GetKontrolaWartProg(dokEnum),
                //Wartość porównania (progu)
                    LocalDatabase.Slowniki.DokumentParameters_GetKontrolaWartWartoscProgu(dokEnum));
            }
            catch (KontrolaWartosciOstrzezenieException kwoe)
            {
                DialogResult dr;
                // Without a form there is no way to ask for confirmation, so the warning is
                // treated as a refusal.
                if (form != null)
                {
                    dr = tmgBox.ShowDialogMessageBox(form,
                        kwoe.Message + "\nKontynuować?", 2, "Tak", "Nie");

                    if (dr != DialogResult.OK) { throw new System.Exception("Dokument nie został zapisany"); }
                }
                else { throw new System.Exception("Dokument nie został zapisany"); }
            }

            if (dok.Pozycje.Count == 0)
            {
                throw new DokumentException("Nie ustawiono żadnej pozycji.");
            }

            // Receipts (PA) may be saved without a contractor; the value -1 means none was chosen.
            if (dok.KontrahentId == -1 && dokEnum != DokumentEnum.PA)
            {
                throw new DokumentException("Nie wybrano kontrahenta.");
            }

            if (!LocalDatabase.Kontrahenci.Zsynchronizowany(dok.KontrahentId))
            {
                throw new DokumentException("Nie można zapisać dokumentu. Kontrahent nie jest poprawnie zsynchronizowany");
            }

            // The credit due date must not fall before the issue date. For ZK the same field is
            // reported as the order completion date.
            if (dok.PlatnoscKredytKwota > 0 && dok.DataWystawienia > dok.PlatnoscKredytTerminRealizacji)
            {
                if (dokEnum == DokumentEnum.FS || dokEnum == DokumentEnum.RS || dokEnum == DokumentEnum.PAi)
                {
                    throw new DokumentException("Nie można zapisać dokumentu. Termin płatności kredytu nie może być wcześniejszy niż data wystawienia dokumentu.");
                }
                if (dokEnum == DokumentEnum.ZK)
                {
                    throw new DokumentException("Nie można zapisać dokumentu. Termin realizacji zamówienia nie może być wcześniejszy niż data wystawienia dokumentu.");
                }
            }

            // Same limit checks as SprawdzOstrzezeniaDok, but here the contractor is loaded by id
            // and only the BLOKADA action is collected, which makes the save fail.
            if (dokEnum != DokumentEnum.PA)
            {
                Kontrahent kh = SGTM.AppCode.DataProvider.KhAPI.ViewKontrahentDetails(dok.KontrahentId);
                bool ilosccorect = true;
                bool wartoscrcorect = true;  
                bool sumapcorect = true;

                if (dok.PlatnoscKredytKwota > 0)
                {
                    ilosccorect = (kh.KredytMaksLiczbaDokumentow == 0) || (kh.LiczbaKredytowanychDokumentow < kh.KredytMaksLiczbaDokumentow);
                    wartoscrcorect = (kh.KredytMaksWartoscDokumentu == 0) || (kh.KredytMaksWartoscDokumentu >= dok.PlatnoscKredytKwota);
                    sumapcorect = (kh.KredytMaksWartosc == 0) || (kh.KredytMaksWartosc >= (kh.SumaNaleznosci + dok.PlatnoscKredytKwota));
                }

                StringBuilder sb = new StringBuilder("Błąd - przekroczono:");

                if ((!ilosccorect)
                   && (SubiektGTMobile.localDB.LocalDatabase.Slowniki.ParametryKontrahentow_WarunkiKredytowe_przekroczenieLiczbyKredytowanychDok() == SubiektGTMobile.localDB.GTTablesLocal.Akcja.BLOKADA))
                {
                    sb.Append("\n- maksymalną liczbę kredytowanych dokumentów");
                }
                if ((!wartoscrcorect)
                    && (SubiektGTMobile.localDB.LocalDatabase.Slowniki.ParametryKontrahentow_WarunkiKredytowe_przekroczenieMaxWartDlaJednegoDok() == SubiektGTMobile.localDB.GTTablesLocal.Akcja.BLOKADA))
                {
                    sb.Append("\n- maksymalną wartość kredytu o " + String.Format(SGTM.AppCode.Globals.ci, "{0,0:N2}", new object[] { (dok.PlatnoscKredytKwota - kh.KredytMaksWartoscDokumentu) }));
                }
                if ((!sumapcorect)
                    && (SubiektGTMobile.localDB.LocalDatabase.Slowniki.ParametryKontrahentow_WarunkiKredytowe_przekroczenieMaxWartCalegoKred() == SubiektGTMobile.localDB.GTTablesLocal.Akcja.BLOKADA))
                {
                    sb.Append("\n- maksymalną wartość całego kredytu o " + String.Format(SGTM.AppCode.Globals.ci, "{0,0:N2}", new object[] { (kh.SumaNaleznosci + dok.PlatnoscKredytKwota - kh.KredytMaksWartosc) }));
                }

                // The "Błąd - przekroczono:" prefix has 20 characters, so any appended line pushes
                // the length past 30.
                if (sb.Length > 30)
                    throw new DokumentException(sb.ToString());
            }

            // Stock is checked for FS, RS, PA and PAi only when StatusDokumentu is 1, and for WZ
            // always.
            if (((dokEnum == DokumentEnum.FS ||
                dokEnum == DokumentEnum.RS ||
                dokEnum == DokumentEnum.PA ||
                dokEnum == DokumentEnum.PAi) && dok.StatusDokumentu == 1) ||
                dokEnum == DokumentEnum.WZ
                )
            {
                // The inner loop totals every position with the same TowarId, so repeated
                // positions of one item are checked together. Example: positions of 3 and 4
                // against 5 available give 7 > 5 and the save fails. Items with Rodzaj equal to 2
                // are skipped.
                foreach (Pozycja poz in dok.Pozycje)
                {
                    decimal ilosc = 0;

                    foreach (Pozycja poz2 in dok.Pozycje)
                    {
                        if (poz2.TowarId == poz.TowarId)
                        {
                            ilosc += poz2.Ilosc;
                        }
                    }

                    Towar t = SGTM.AppCode.DataProvider.TwAPI.ViewTowarDetails(poz.TowarId);

                    if (ilosc > t.IloscDostepna && t.Rodzaj != 2)
                    {
                        throw new DokumentException("Nie można zapisać dokumentu. Przekroczono dostępną ilość towaru.");
                    }
                }
            }
        }

        /// <summary>
        /// Metoda zapisuje dokument na serwerze bądź wprowadza do buforu
        /// </summary>
        /// <param name="dok">Zapisywany dokument</param>
        /// <returns>Id zapisanego dokumentu</returns>
        public int Zapisz(Dokument dok, SGTM.MasterForm form)
        {
            // Validation runs before Run, so a rejected document never reaches the server or the
            // offline branch.
            SprawdzDok(dok, form);
            return (int)Run(Functions.ZapiszDokument, dok);
        }

        public int Zapisz(int dokId, SGTM.MasterForm form)
        {
            // Loads a buffered document by its local id and sends it through the same validation
            // and save path.
            Dokument dok = dapi.ViewDokumentDetails(dokId);
            return Zapisz(dok, form);
        }

        /// <summary>
        /// Metoda zapisuje dokument do buforu.
        /// </summary>
        /// <param name="dok">Dokument do zapisania.</param>
        public void ZapiszDoBufora(Dokument dok)
        {
            dapi.ZapiszDoBufora(dok);
        }

        /// <summary>
        /// Metoda zapisuje dokument KP do buforu.
        /// </summary>        
        public void ZapiszDoBufora(KP kp)
        {
            dapi.ZapiszDoBufora(kp);
        }

        /// <summary>
        /// Validates the receipt, then saves it through Run; the result carries the settlements
        /// returned by the server.
        /// </summary>
        public KPResult ZapiszKP(KP kp)
        {
            SprawdzKP(kp);
            return (KPResult)Run(Functions.ZapiszKP, kp);
        }

        /// <summary>
        /// Returns true when sent online; offline the request is queued in LocalDatabase.Email and
        /// false is returned.
        /// </summary>
        public bool WyslijEmail(int dokId, string email, bool KP)
        {
            return (bool)Run(Functions.Email, dokId, email, KP);
        }

        public Dokument ViewDokumentDetails(int nr)
        {
            return (Dokument)Run(Functions.ViewDokumentDetails, nr);
        }

        public Dokument ViewDokument_FromBufor(int dokId)
        {
            return dapi.ViewDokumentDetails(dokId);
        }

        public KP ViewKP_FromBufor(int dokId)
        {
            // Any exception from the local read is turned into null, so callers must treat null as
            // "not found or unreadable".
            try { return dapi.ViewKPDetails(dokId); }
            catch (Exception) 
            { 
                return null; 
            }
        }

        public ArrayList FindDokument(DateTime odData, DateTime doData, int khId, int dokTyp, int dokPodtyp, bool naleznosci, bool tylkoMoj, int sortujWg)
        {
            // Online this returns the server's list; offline RunOffline returns null.
            return (ArrayList)Run(Functions.FindDocuments, odData, doData, khId, dokTyp, dokPodtyp, naleznosci, tylkoMoj, sortujWg);
        }

        public DataTable FindDokumentLocal(DateTime odData, DateTime doData, int khId, int dokTyp, int dokPodtyp, bool naleznosci, bool tylkoMoje, int sortujWg)
        {
            return dapi.FindDokuments(odData, doData, khId, dokTyp, dokPodtyp, naleznosci, tylkoMoje, sortujWg);
        }

        public void UsunZBufora(int dokId)
        {
            dapi.UsunDokument(dokId);
        }

        public void UsunKpZBufora(int dokId)
        {
            dapi.UsunKP(dokId);
        }

        /// <summary>
        /// Metoda pobiera dane 'kolejnej paczki'.
        /// </summary>
        public DataTable GetMoreDokuments(int porcja)
        {
            return (DataTable)Run(Functions.GetMoreDokuments, porcja);
        }

        public DataTable PokazBufor(bool rozliczenia)
        {
            // Chooses between the buffer of KP receipts and the buffer of ordinary documents.
            if(rozliczenia)
                return dapi.ShowBuforKP();
            return dapi.ShowBuforDokumenty();
        }

        /// <summary>
        /// Asks the server to confirm a document by GUID. Returns false when not connected or when
        /// the call throws, so it never raises an error.
        /// </summary>
        public bool PotwierdzDokument(string guid)
        {
            bool ret;
            if (connProvider.IsConnected == SGTM.AppCode.ConnectionState.CONNECTED)
            {
                try
                {
                    ret = gtC.PotwierdzDokument(guid);
                }
                catch (Exception)
                {
                    ret = false;
                }
                return ret;
            }
            return false;
        }

        public bool PotwierdzKP(string guid)
        {
            bool ret;
            if (connProvider.IsConnected == SGTM.AppCode.ConnectionState.CONNECTED)
            {
                try
                {
                    ret = gtC.PotwierdzKP(guid);
                }
                catch (Exception)
                {
                    ret = false;
                }
                return ret;
            }
            return false;
        }

        /// <summary>
        /// Online this reads the first cell of the server's receivables table for the contractor;
        /// offline it uses the local sum.
        /// </summary>
        public decimal SumaNaleznosci(int khid)
        {
            return (decimal)Run(Functions.pokazNaleznosci, khid);
        }

        /// <summary>
        /// Online save of a document. The buffer id is kept before Dok_Id is overwritten so that
        /// AddOrUpdate can find the local row.
        /// </summary>
        private int Zapisz(Dokument d)
        {
            int bufId = d.Dok_Id;
            ArrayList ret = gtC.WystawDokument(d);
            
            // The server result is read by position: index 0 is the symbol, index 1 the new id and
            // index 2 the timestamp, each as text.
            d.Dok_Id = int.Parse((string)ret[1]);
            d.Symbol = (string)ret[0];
            d.Timestamp = long.Parse((string)ret[2]);

            // The local copy is marked WYSŁANY before confirmation, so a failed confirmation still
            // leaves it recorded as sent.
            dapi.AddOrUpdate(bufId, d, StatusDokumentuOffline.WYSŁANY);
            
            try
            {
                // Confirmation errors are ignored; the local row is marked confirmed only when the
                // server answers true.
                bool a = gtC.PotwierdzDokument(d.GUID);
                if (a) { dapi.PotwierdzDok(d.GUID); }
            }
            catch (Exception) { }

            return d.Dok_Id;
        }

        private KPResult Zapisz(KP d)
        {
            // Online save of a receipt; the server's settlements are stored locally together with
            // the sent status.
            KPResult ret = gtC.WystawDokument(d);

            dapi.AddOrUpdateKP(d, StatusDokumentuOffline.WYSŁANY, ret.Rozliczenia);

            try
            {
                // On confirmation the local KP is deleted by GUID rather than kept; errors are
                // ignored as for documents.
                bool a = gtC.PotwierdzKP(d.GUID);
                if (a) { dapi.UsunKP(d.GUID); }
            }
            catch (Exception) { }

            return ret;
        }

        /// <summary>
        /// Metoda określająca działanie aplikacji w przypadku podłączenia do systemu w wersji online.
        /// </summary>
        /// <param name="Functions">Wywoływana funkcja.</param>
        /// <param name="p">Parametry wywoływane wraz z funkcją.</param>
        /// <returns>Rezultat wykonania funkcji.</returns>
        protected override object RunOnline(Functions Functions, params object[] p)
        {
            // Each case unpacks the params array by position and with fixed types, so callers of
            // Run must pass the values in exactly this order.
            switch (Functions)
            {
                case Functions.pokazNaleznosci:
                    return (gtC.SumyZINKontrahenta((int)p[0]).Rows[0][0]);
                case Functions.ZapiszDokument:
                    return Zapisz((Dokument)p[0]);

                case Functions.ZapiszKP:
                    return Zapisz((KP)p[0]);

                case Functions.FindDocuments:
                    // The last argument limits the page size to liczbaStronWPorcji * 6, which is
                    // 30 with the default of 5.
                    return gtC.FindDokument( (DateTime) p[0],(DateTime) p[1],(int) p[2],(int) p[3],(int) p[4],(bool) p[5],(bool) p[6],(int) p[7],
                                          SGTM.AppCode.Globals.liczbaStronWPorcji * 6);

                case Functions.GetMoreDokuments:
                    return gtC.GetMoreDokument((int)p[0]);
     
                case Functions.ViewDokumentDetails:
                    return gtC.ViewDokumentDetails((int)p[0]);

                case Functions.GetFile:
                    return gtC.GetFile((int)p[0], (byte)p[1], (bool)p[2]);

                case Functions.GetFiles:
                    return gtC.GetFiles((ArrayList)p[0], (byte)p[1], (bool)p[2]);
                    
                case Functions.Email:
                    // The server call returns nothing here, so success is reported as true unless
                    // it throws.
                    gtC.WyslijDokument((int)p[0], (string)p[1], (bool)p[2]);
                    return true;

                default:
                    throw new Exception("Funkcja nie została zaimplementowana w wersji online");
            }
        }

        /// <summary>
        /// Metoda określająca działanie aplikacji w przypadku braku połączenia z systemem.
        /// </summary>
        /// <param name="Functions">Wywoływana funkcja.</param>
        /// <param name="p">Parametry wywoływane wraz z funkcją.</param>
        /// <returns>Rezultat wykonania funkcji.</returns>
        protected override object RunOffline(Functions Functions, params object[] p)
        {
            // Offline, searches return null, totals and details come from the local store, and
            // e-mails are queued; saving is not handled here, so it falls to the default case.
            switch (Functions)
            {
                case Functions.FindDocuments:
                    return null;

                case Functions.GetMoreDokuments:
                    return null;

                case Functions.pokazNaleznosci:
                    return dapi.SumaNaleznosci((int)p[0]);
                case Functions.ViewDokumentDetails:
                    return dapi.ViewDokumentDetails((int)p[0]);

                case Functions.Email:
                    LocalDatabase.Email.AddEmail((int)p[0], (string)p[1], (bool)p[2]);
                    // False tells the caller that the e-mail was only queued, not sent.
                    return false;

                default:
                    // Raised for ZapiszDokument, ZapiszKP, GetFile, GetFiles and any other
                    // function without an offline case.
                    throw new SGTM.AppCode.NotAvaibleOfflineException("Funkcja dostępna tylko w trybie on-line");
            }
        }
    }
}
