/*
 * Checks MainMenu.OpisLogowania, which turns a log-on result code and an online flag into the
 * message shown and into whether the password is asked again. Codes 1, 3 and 4 retry; codes 5 and
 * -1 close the program; code 0 shows nothing online and an off-line note otherwise.
 */
using SGTM;
using Xunit;

// The start: what the main menu tells the user after DataProvider.Loguj, and whether it asks for the password again.
public class StartTests
{
    [Theory]
    [InlineData(1, "Niepoprawne hasło", true)]
    [InlineData(3, "zalogowano się jeszcze ani razu", true)]
    [InlineData(4, "innym podmiotem", true)]
    [InlineData(5, "Program zostanie zamknięty", false)]
    [InlineData(-1, "Program zostanie zamknięty", false)]
    public void FailedLogin_IsExplained_AndRetriedOnlyWhereItCanSucceed(int wynik, string fragment, bool retried)
    {
        bool ponow;

        string opis = MainMenu.OpisLogowania(wynik, false, out ponow);

        Assert.Contains(fragment, opis);
        Assert.Equal(retried, ponow);
    }

    [Fact]
    public void Login_OnlineSaysNothing_OfflineSaysSo()
    {
        bool ponowOnline, ponowOffline;

        // Code 0 is a successful log-on: online there is no message (null), offline a note
        // containing "off-line", and neither asks again.
        string online = MainMenu.OpisLogowania(0, true, out ponowOnline);
        string offline = MainMenu.OpisLogowania(0, false, out ponowOffline);

        Assert.Null(online);
        Assert.Contains("off-line", offline);
        Assert.False(ponowOnline);
        Assert.False(ponowOffline);
    }
}
