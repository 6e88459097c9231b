/*
 * Drives the on-screen keyboard dialog by calling its protected OnKeyPress and OnMouseDown through
 * reflection, so the form's own handlers do the work. Each helper registers a one-shot
 * Application.Idle handler before calling the dialog method. The handler runs once the dialog's
 * message loop is idle, sends the keys and removes itself. After the dialog closes, the tests read
 * result, the text, and resultDecimal, the number.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using SGTM;
using Xunit;

// The on-screen keyboard every form uses to enter text and numbers: what it returns for each kind.
// Keys are pressed the way the user presses them, through the form's own handlers, while the dialog is shown.
public class KeyboardTests
{
    /// <summary>
    /// OnKeyPress and OnMouseDown are protected on Control, so they are reached through reflection
    /// on the base type.
    /// </summary>
    static readonly MethodInfo onKeyPress = typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic);
    static readonly MethodInfo onMouseDown = typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic);

    // Types the characters on a physical keyboard ('\r' = Enter, '\x1b' = Esc) as soon as the dialog waits for input.
    static DialogResult Typed(Keyboard kb, string keys, Func<DialogResult> show)
    {
        EventHandler idle = null;
        idle = (s, e) =>
        {
            // Idle fires again and again while the dialog waits, so removing the handler first
            // sends the keys only once.
            Application.Idle -= idle;
            foreach (char c in keys)
                onKeyPress.Invoke(kb, new object[] { new KeyPressEventArgs(c) });
        };
        Application.Idle += idle;
        return show();
    }

    // Taps the on-screen keys with these captions.
    static DialogResult Tapped(Keyboard kb, string[] captions, Func<DialogResult> show)
    {
        EventHandler idle = null;
        idle = (s, e) =>
        {
            Application.Idle -= idle;
            foreach (string caption in captions)
                onMouseDown.Invoke(VisibleKey(kb, caption), new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
        };
        Application.Idle += idle;
        return show();
    }

    /// <summary>
    /// Searches depth first, skipping hidden controls together with everything inside them, and
    /// returns the first visible ColorButton with that caption.
    /// </summary>
    static ColorButton VisibleKey(Control parent, string caption)
    {
        foreach (Control c in parent.Controls)
        {
            if (!c.Visible)
                continue;
            ColorButton b = c as ColorButton;
            if (b != null && b.ButtonText == caption)
                return b;
            ColorButton inner = VisibleKey(c, caption);
            if (inner != null)
                return inner;
        }
        return null;
    }

    [Fact]
    public void Decimal_OnScreenKeysReplaceTheInitialValue_AndReturnTheNumberWithItsPlaces()
    {
        Keyboard kb = new Keyboard();

        // The first tap replaces the initial 1, so 2 , 5 gives 2.5, shown with its three places as
        // 2,500.
        DialogResult r = Tapped(kb, new[] { "2", ",", "5", "OK" }, () => kb.ShowDialogDecimal("Ilość", "1", 3));

        Assert.Equal(DialogResult.OK, r);
        Assert.Equal(2.5m, kb.resultDecimal);
        Assert.Equal("2,500", kb.result);
    }

    [Fact]
    public void Decimal_RefusesDigitsBeyondTheDecimalPlaces_AndTakesAPointForTheComma()
    {
        Keyboard kb = new Keyboard();

        // The point is taken as the comma, and with two places the 4 and 5 are refused, giving
        // 1,23.
        Typed(kb, "1.2345\r", () => kb.ShowDialogDecimal("Cena", "0", 2));

        Assert.Equal(1.23m, kb.resultDecimal);
        Assert.Equal("1,23", kb.result);
    }

    [Fact]
    public void Decimal_ReadsAnInitialValueFormattedWithThousands()
    {
        Keyboard kb = new Keyboard();

        // The initial value is 1223.5 formatted with Globals.ci and thousands grouping, and Enter
        // alone must read it back unchanged.
        Typed(kb, "\r", () => kb.ShowDialogDecimal("Cena netto:", string.Format(SGTM.AppCode.Globals.ci, "{0,0:N2}", 1223.5m), 2));

        Assert.Equal(1223.5m, kb.resultDecimal);
    }

    [Fact]
    public void Negative_InitialValueIsKept_AndErasedToItsSignGivesZero()
    {
        Keyboard kb = new Keyboard();

        Typed(kb, "\r", () => kb.ShowDialogDecimal("Rabat (%)", "-5,5", 2));
        Assert.Equal(-5.5m, kb.resultDecimal);

        // Three backspaces erase 5, the comma and 5, leaving only the minus sign, which reads as
        // 0.
        Typed(kb, "\b\b\b\r", () => kb.ShowDialogDecimal("Rabat (%)", "-5,5", 2));
        Assert.Equal(0m, kb.resultDecimal);

        Typed(kb, "\b\r", () => kb.ShowDialogInt("Liczba dni", "-5", 3));
        Assert.Equal("0", kb.result);
    }

    [Fact]
    public void Int_TakesOnlyDigits_UpToTheMaximumLength()
    {
        Keyboard kb = new Keyboard();

        // The initial 30 is replaced, the letter is ignored, and 4 is refused once 1, 2, 3 fill
        // the three-digit limit.
        Typed(kb, "12a34\r", () => kb.ShowDialogInt("Liczba dni", "30", 3));

        Assert.Equal("123", kb.result);
        Assert.Equal(123m, kb.resultDecimal);
    }

    [Fact]
    public void String_AppendsToTheInitialText_WithinTheMaximumLength()
    {
        Keyboard kb = new Keyboard();

        // ab plus the typed text is cut at five characters, with ę counting as one.
        DialogResult r = Typed(kb, "cdęfg\r", () => kb.ShowDialogString("Szukaj towar:", "ab", 5, KeyboardType.SMALL_LETTERS, false));

        Assert.Equal(DialogResult.OK, r);
        Assert.Equal("abcdę", kb.result);
    }

    [Fact]
    public void Cancel_KeepsTheInitialValue()
    {
        Keyboard kb = new Keyboard();

        // Esc cancels, and result keeps the initial text even though xyz was typed.
        DialogResult r = Typed(kb, "xyz\x1b", () => kb.ShowDialogString("Stare hasło", "tajne", 40, KeyboardType.SMALL_LETTERS, true));

        Assert.Equal(DialogResult.Cancel, r);
        Assert.Equal(DialogResult.Cancel, kb.DialogResult);
        Assert.Equal("tajne", kb.result);
    }
}
