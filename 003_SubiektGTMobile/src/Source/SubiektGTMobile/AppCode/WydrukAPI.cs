/*
 * Produces document printouts and manages print templates kept in a local wz_Wzorzec table. The
 * default template number for a document type decides the path: 0 fetches a ready file from the
 * server through Run, and any other number builds the printout on the device with WzorceWydruku.
 * The result is then saved, opened externally and/or printed according to the Wydruki settings.
 * RunOnline and RunOffline serve the Run function codes, from the server connection and from the
 * local document store; only document details have an offline source.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Obiekty;
using SGTM;
using SGTM.AppCode;
using SubiektGTMobile.localDB;
using System.Data.SqlServerCe;

namespace SubiektGTMobile.AppCode
{
    public class WydrukAPI : RunFunction
    {
        private SubiektGTConnection gtC;
        /// <summary>
        /// Both are read from LocalDatabase at construction, so LocalDatabase must be initialised
        /// before a WydrukAPI is built.
        /// </summary>
        private DokumentyLocal dapi;
        private DataBase db;


        public WydrukAPI(SubiektGTConnection gtConn, ConnProvider cp)
            :base(gtConn,cp)
        {
            this.gtC = gtConn;
            this.dapi = LocalDatabase.Dokumenty;
            this.db = LocalDatabase.DataBase;

            // Runs on every construction, but only creates and seeds the table when it is missing.
            CreateTable();
        }

        /// <summary>
        /// Returns before any server call or template lookup when none of open, print or save is
        /// enabled.
        /// </summary>
        public void DrukujDokument(int dokId, DokumentEnum dokEnum, MasterForm parent)
        {
            if (!Settings.Wydruki_otworz && !Settings.Wydruki_drukuj && !Settings.Wydruki_zapisz)
                return;

            int wzorzecDomyslny = GetWzorzecDomyslny(dokEnum);

            if (wzorzecDomyslny == 0) // wzorzec standardowy z GT
            {
                SGTM.Forms.tmgBox.ShowMessageBox(parent, "Trwa pobieranie wydruku z serwera...", false, null);

                Wydruk wydruk = null;
                if (Settings.Wydruki_zapisz || Settings.Wydruki_otworz)
                {
                    // When printing is also requested, the file is fetched in format 1 so that one
                    // download serves saving, opening and printing; otherwise the configured file
                    // format is used.
                    byte format = Settings.Wydruki_formatPlikow;
                    if (Settings.Wydruki_drukuj) format = 1;
                    
                    wydruk = (Wydruk)Run(Functions.GetFile, dokId, format,false);
                    
                    string path = DocFilesManager.SaveFile(wydruk, Settings.Wydruki_zapisz);
                    
                    // The progress box stays up when printing follows; it is hidden here only when
                    // saving or opening alone was requested.
                    if (!Settings.Wydruki_drukuj)
                        SGTM.Forms.tmgBox.HideMessageBox();
                    
                    if (Settings.Wydruki_otworz)
                        DocFilesManager.OpenFileInExternalApplication(path);
                }

                if (Settings.Wydruki_drukuj)
                {
                    // A second download happens only when nothing was fetched (print alone) or the
                    // file is not type 1. For example, save plus print fetches once in format 1
                    // and reuses that file.
                    if (wydruk == null || wydruk.Type != 1)
                    {
                        SGTM.Forms.tmgBox.ShowMessageBox(parent, "Trwa pobieranie danych wydruku...", false, null);
                        wydruk = (Wydruk)Run(Functions.GetFile, dokId,(byte)1,false);
                    }
                    Printer.PrintAsync(wydruk.Data, parent);
                }
            }
            else
            {
                // This path needs only document details, which RunOffline can supply, so it also
                // works without a connection; the server path's GetFile has no offline handler.
                Dokument dok = (Dokument)Run(Functions.ViewDokumentDetails, dokId);
                Wydruk wydruk = new Wydruk();
                wydruk.Data = WzorceWydruku.PrzygotujWydruk(dok, wzorzecDomyslny);
                wydruk.Numer = dok.Symbol;
                wydruk.Type = 1;

                if (Settings.Wydruki_zapisz || Settings.Wydruki_otworz)
                {
                    string path = DocFilesManager.SaveFile(wydruk, Settings.Wydruki_zapisz);

                    if (!Settings.Wydruki_drukuj)
                        SGTM.Forms.tmgBox.HideMessageBox();

                    if(Settings.Wydruki_otworz)
                        DocFilesManager.OpenFileInExternalApplication(path);
                }

                if (Settings.Wydruki_drukuj)
                {
                    Printer.PrintAsync(wydruk.Data, parent);
                }
            }
        }

        /// <summary>
        /// Follows the same flow as DrukujDokument for a KP built from a payment result. The
        /// local-template path makes no Run call at all, and the server calls pass true as the
        /// third GetFile argument where DrukujDokument passes false.
        /// </summary>
        public void DrukujDokumentKP(KPResult kpres, MasterForm parent)
        {
            if (!Settings.Wydruki_otworz && !Settings.Wydruki_drukuj && !Settings.Wydruki_zapisz)
                return;

            int wzorzecDomyslny = GetWzorzecDomyslny(DokumentEnum.KP);

            if (wzorzecDomyslny == 0) // wzorzec standardowy z GT
            {
                SGTM.Forms.tmgBox.ShowMessageBox(parent, "Trwa pobieranie wydruku z serwera...", false, null);

                Wydruk wydruk = null;
                if (Settings.Wydruki_zapisz || Settings.Wydruki_otworz)
                {
                    byte format = Settings.Wydruki_formatPlikow;
                    if (Settings.Wydruki_drukuj) format = 1;

                    wydruk = (Wydruk)Run(Functions.GetFile, kpres.Id, format,true);

                    string path = DocFilesManager.SaveFile(wydruk, Settings.Wydruki_zapisz);

                    if (!Settings.Wydruki_drukuj)
                        SGTM.Forms.tmgBox.HideMessageBox();

                    if (Settings.Wydruki_otworz)
                        DocFilesManager.OpenFileInExternalApplication(path);
                }

                if (Settings.Wydruki_drukuj)
                {
                    if (wydruk == null || wydruk.Type != 1)
                    {
                        SGTM.Forms.tmgBox.ShowMessageBox(parent, "Trwa pobieranie danych wydruku...", false, null);
                        wydruk = (Wydruk)Run(Functions.GetFile, kpres.Id, (byte)1,true);
                    }
                    Printer.PrintAsync(wydruk.Data, parent);
                }
            }
            else
            {
                Wydruk wydruk = new Wydruk();
                wydruk.Data = WzorceWydruku.PrzygotujWydrukKP(kpres, wzorzecDomyslny);
                wydruk.Numer = kpres.NumerPelny;
                wydruk.Type = 1;

                if (Settings.Wydruki_zapisz || Settings.Wydruki_otworz)
                {
                    string path = DocFilesManager.SaveFile(wydruk, Settings.Wydruki_zapisz);

                    if (!Settings.Wydruki_drukuj)
                        SGTM.Forms.tmgBox.HideMessageBox();

                    if (Settings.Wydruki_otworz)
                        DocFilesManager.OpenFileInExternalApplication(path);
                }

                if (Settings.Wydruki_drukuj)
                {
                    Printer.PrintAsync(wydruk.Data, parent);
                }
            }
        }

        /// <summary>
        /// Opening takes precedence: when otworz is true the file is not printed, even if drukuj is
        /// true too.
        /// </summary>
        public void OperacjaNaPlikuWydruku_LokalnyPlik(bool drukuj, bool otworz, string localFilePath, MasterForm parent)
        {
            if (otworz)
            {
                DocFilesManager.OpenFileInExternalApplication(localFilePath);
                return;
            }
            if (drukuj)
            {
                Printer.PrintAsync(localFilePath, parent);
            }
        }

        /// <summary>
        /// Prints the batch from one GetFiles request and does not check the Wydruki settings. A
        /// non-empty Numer in the result is shown before the returned data is printed.
        /// </summary>
        public void DrukujWieleDokumentow(ArrayList dokId, MasterForm parent)
        {
            Wydruk wydruk = (Wydruk)Run(Functions.GetFiles, dokId, (byte)1,false);
            
            if (wydruk.Numer != null && wydruk.Numer.Length > 0)
                SGTM.Forms.tmgBox.ShowDialogMessageBox(parent, wydruk.Numer + "\nNaciśnij OK aby wydrukować pozostałe dokumenty.", 1, "Ok", null);

            Printer.PrintAsync(wydruk.Data, parent);
        }

        /// <summary>
        /// Builds every KP printout locally in one batch, whatever the default template is.
        /// </summary>
        public void DrukujWieleDokumentowKP(List<KPResult> kps, MasterForm parent)
        {
            SGTM.Forms.tmgBox.ShowMessageBox(parent, "Trwa pobieranie wydruków...", false, null);
            Printer.PrintAsync(WzorceWydruku.PrzygotujWydrukKP_WieleDokumentow(kps), parent);
        }

        /// <summary>
        /// Returns template names for the type and subtype in the order the query yields them, or
        /// an empty array when there are none.
        /// </summary>
        public string[] GetWzorce(DokumentEnum dokenum)
        {
            System.Data.DataTable dt = db.RunSqlQuery("SELECT wz_Nazwa FROM wz_Wzorzec WHERE wz_DokTyp=@a AND wz_DokPodtyp=@b", new SqlCeParameter("@a",Dokument.GetTyp(dokenum)),new SqlCeParameter("@b",Dokument.GetPodtyp(dokenum)));
            string[] res = new string[dt.Rows.Count];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                res[i] = (string)dt.Rows[i][0];
            }
            return res;
        }

        /// <summary>
        /// Reads the number of the row marked wz_Domyslny=1; the seeded data has exactly one such
        /// row per type and subtype.
        /// </summary>
        public int GetWzorzecDomyslny(DokumentEnum dokenum)
        {
            return (int)db.RunSqlQueryScalar("SELECT wz_Numer FROM wz_Wzorzec WHERE wz_DokTyp=@a AND wz_DokPodtyp=@b AND wz_Domyslny=1",
                new SqlCeParameter("@a", Dokument.GetTyp(dokenum)), new SqlCeParameter("@b", Dokument.GetPodtyp(dokenum)));
        }

        /// <summary>
        /// Both updates run in one transaction: the old default is cleared, then rows numbered nr
        /// are marked. If nr matches no row, the type is left without a default. On error the
        /// rollback restores the previous mark and the exception is rethrown.
        /// </summary>
        public void SetWzorzecDomyslny(DokumentEnum dokenum, int nr)
        {
            try
            {
                db.BeginTransaction();

                db.RunSqlQueryScalar("UPDATE wz_Wzorzec SET wz_Domyslny=0 WHERE wz_DokTyp=@a AND wz_DokPodtyp=@b AND wz_Domyslny=1",
                    new SqlCeParameter("@a", Dokument.GetTyp(dokenum)), new SqlCeParameter("@b", Dokument.GetPodtyp(dokenum)));

                db.RunSqlQueryScalar("UPDATE wz_Wzorzec SET wz_Domyslny=1 WHERE wz_DokTyp=@a AND wz_DokPodtyp=@b AND wz_Numer=@c",
                    new SqlCeParameter("@a", Dokument.GetTyp(dokenum)), new SqlCeParameter("@b", Dokument.GetPodtyp(dokenum)), new SqlCeParameter("@c", nr));
                db.CommitTransaction();
            }
            catch
            {
                db.RollBack();
                throw;
            }
        }

        /// <summary>
        /// Seeds two templates for each type and subtype pair: number 0, the server template, as
        /// the default, and number 1, a local template. For example, pair (2,0) gets 'FS wzorzec z
        /// GT' (0, default) and 'FS PKWiU' (1).
        /// </summary>
        private void CreateTable()
        {
            if (!db.tableExists("wz_Wzorzec"))
            {
                try
                {
                    db.createTable("wz_Wzorzec", "wz_DokTyp int", "wz_DokPodtyp int", "wz_Nazwa nvarchar(100)", "wz_Numer int", "wz_Domyslny int");
                    db.RunSQLNonQuery("INSERT INTO wz_Wzorzec(wz_DokTyp,wz_DokPodtyp,wz_Nazwa,wz_Numer,wz_Domyslny) VALUES (2,0,'FS wzorzec z GT',0,1)");
                    db.RunSQLNonQuery("INSERT INTO wz_Wzorzec(wz_DokTyp,wz_DokPodtyp,wz_Nazwa,wz_Numer,wz_Domyslny) VALUES (2,0,'FS PKWiU',1,0)");
                    db.RunSQLNonQuery("INSERT INTO wz_Wzorzec(wz_DokTyp,wz_DokPodtyp,wz_Nazwa,wz_Numer,wz_Domyslny) VALUES (4,0,'RS wzorzec z GT',0,1)");
                    db.RunSQLNonQuery("INSERT INTO wz_Wzorzec(wz_DokTyp,wz_DokPodtyp,wz_Nazwa,wz_Numer,wz_Domyslny) VALUES (4,0,'RS PKWiU',1,0)");
                    db.RunSQLNonQuery("INSERT INTO wz_Wzorzec(wz_DokTyp,wz_DokPodtyp,wz_Nazwa,wz_Numer,wz_Domyslny) VALUES (21,0,'PA wzorzec z GT',0,1)");
                    db.RunSQLNonQuery("INSERT INTO wz_Wzorzec(wz_DokTyp,wz_DokPodtyp,wz_Nazwa,wz_Numer,wz_Domyslny) VALUES (21,0,'PA PKWiU',1,0)");
                    db.RunSQLNonQuery("INSERT INTO wz_Wzorzec(wz_DokTyp,wz_DokPodtyp,wz_Nazwa,wz_Numer,wz_Domyslny) VALUES (21,2,'PAi wzorzec z GT',0,1)");
                    db.RunSQLNonQuery("INSERT INTO wz_Wzorzec(wz_DokTyp,wz_DokPodtyp,wz_Nazwa,wz_Numer,wz_Domyslny) VALUES (21,2,'PAi PKWiU',1,0)");
                    db.RunSQLNonQuery("INSERT INTO wz_Wzorzec(wz_DokTyp,wz_DokPodtyp,wz_Nazwa,wz_Numer,wz_Domyslny) VALUES (16,0,'ZK wzorzec z GT',0,1)");
                    db.RunSQLNonQuery("INSERT INTO wz_Wzorzec(wz_DokTyp,wz_DokPodtyp,wz_Nazwa,wz_Numer,wz_Domyslny) VALUES (16,0,'ZK PKWiU',1,0)");
                    db.RunSQLNonQuery("INSERT INTO wz_Wzorzec(wz_DokTyp,wz_DokPodtyp,wz_Nazwa,wz_Numer,wz_Domyslny) VALUES (10,0,'PZ wzorzec z GT',0,1)");
                    db.RunSQLNonQuery("INSERT INTO wz_Wzorzec(wz_DokTyp,wz_DokPodtyp,wz_Nazwa,wz_Numer,wz_Domyslny) VALUES (10,0,'PZ',1,0)");
                    db.RunSQLNonQuery("INSERT INTO wz_Wzorzec(wz_DokTyp,wz_DokPodtyp,wz_Nazwa,wz_Numer,wz_Domyslny) VALUES (11,0,'WZ wzorzec z GT',0,1)");
                    db.RunSQLNonQuery("INSERT INTO wz_Wzorzec(wz_DokTyp,wz_DokPodtyp,wz_Nazwa,wz_Numer,wz_Domyslny) VALUES (11,0,'WZ',1,0)");
                    db.RunSQLNonQuery("INSERT INTO wz_Wzorzec(wz_DokTyp,wz_DokPodtyp,wz_Nazwa,wz_Numer,wz_Domyslny) VALUES (17,0,'KP wzorzec z GT',0,1)");
                    db.RunSQLNonQuery("INSERT INTO wz_Wzorzec(wz_DokTyp,wz_DokPodtyp,wz_Nazwa,wz_Numer,wz_Domyslny) VALUES (17,0,'KP',1,0)");
                    db.CommitTransaction();
                }
                catch
                {
                    // A seeding failure is rolled back and rethrown, so the constructor fails as
                    // well.
                    db.RollBack();
                    throw;
                }
            }
        }

        /// <summary>
        /// Parameters arrive by position: an id or a list of ids, then the format byte, then the
        /// flag. Any other function code throws.
        /// </summary>
        protected override object RunOnline(Functions Functions, params object[] p)
        {
            switch (Functions)
            {
                case Functions.ViewDokumentDetails:
                    return gtC.ViewDokumentDetails((int)p[0]);
                case Functions.GetFile:
                    return gtC.GetFile((int)p[0], (byte)p[1],(bool)p[2]);
                case Functions.GetFiles:
                    return gtC.GetFiles((ArrayList)p[0], (byte)p[1],(bool)p[2]);
            }
            throw new Exception("Funkcja nie została zaimplementowana w wersji online");
        }

        /// <summary>
        /// Only ViewDokumentDetails is served here; GetFile and GetFiles raise
        /// NotAvaibleOfflineException, so printing with the server template needs a connection.
        /// </summary>
        protected override object RunOffline(Functions Functions, params object[] p)
        {
            switch (Functions)
            {
                case Functions.ViewDokumentDetails:
                    return dapi.ViewDokumentDetails((int)p[0]);
            }
            throw new NotAvaibleOfflineException("Funkcja dostępna tylko w trybie on-line");
        }
    }
}
