/*
 * Checks that Settings keeps one transaction view for each document type that RodzajDokForm
 * offers, and that SaveToFile and Load round-trip the three gross flags of each view. The second
 * test overwrites Settings.dat in PDA.Path and then restores or deletes it.
 */
using System.IO;
using Obiekty;
using SGTM.AppCode;
using Xunit;

public class SettingsTests
{
    // The document types RodzajDokForm offers; Trans reads Settings.TransakcjaSettings_Widok[type] for each.
    static readonly DokumentEnum[] Typy = { DokumentEnum.FS, DokumentEnum.RS, DokumentEnum.ZK, DokumentEnum.PZ, DokumentEnum.WZ, DokumentEnum.PA, DokumentEnum.PAi };

    [Fact]
    public void EveryDocumentTypeHasItsOwnView()
    {
        Assert.Equal(Typy.Length, Settings.TransakcjaSettings_Widok.Count);
        foreach (DokumentEnum typ in Typy)
            Assert.True(Settings.TransakcjaSettings_Widok.ContainsKey(typ), typ.ToString());
    }

    [Fact]
    public void ViewOfEachDocumentTypeIsSavedAndLoadedBack()
    {
        string plik = Path.Combine(PDA.Path, "Settings.dat");
        byte[] poprzedni = File.Exists(plik) ? File.ReadAllBytes(plik) : null;
        try
        {
            // a different pattern for each type, so a view read into another type's place shows
            for (int i = 0; i < Typy.Length; i++)
                Ustaw(Typy[i], i);
            Settings.SaveToFile();

            foreach (DokumentEnum typ in Typy)
                Ustaw(typ, 7);
            Settings.Load();

            for (int i = 0; i < Typy.Length; i++)
            {
                Settings.DokWidok w = Settings.TransakcjaSettings_Widok[Typy[i]];
                Assert.Equal((i & 1) != 0, w.cenaBrutto);
                Assert.Equal((i & 2) != 0, w.wartoscBrutto);
                Assert.Equal((i & 4) != 0, w.ogolemBrutto);
            }
        }
        finally
        {
            // Restores the previous file, or removes the one the test created.
            if (poprzedni != null) File.WriteAllBytes(plik, poprzedni);
            else File.Delete(plik);
        }
    }

    static void Ustaw(DokumentEnum typ, int wzor)
    {
        Settings.DokWidok w = Settings.TransakcjaSettings_Widok[typ];
        w.cenaBrutto = (wzor & 1) != 0;
        w.wartoscBrutto = (wzor & 2) != 0;
        w.ogolemBrutto = (wzor & 4) != 0;
    }
}
