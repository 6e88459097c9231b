 
/*
 * Keeps one shared instance of each application form in static fields, so the rest of the program
 * reuses the same objects instead of creating new ones. The static constructor builds a small
 * first set: the password form, main menu, keyboard and message box. It runs before any other
 * member of the class is first used, so tmgBox is ready by the time LoadAllForms needs it.
 * LoadAllForms builds all other forms in five batches. Until the matching batch has run, those
 * fields and their getters return null, so callers must load the forms before using them.
 */
using System.Windows.Forms;

namespace SGTM
{
    public class Forms
    {
        /// <summary>
        /// BitmapProvider.Initialize is called before any form is created here. TextAreaBitmap is
        /// then set on the message box that LoadAllForms reuses to show progress.
        /// </summary>
        static Forms()
        {
            SubiektGTMobile.AppCode.BitmapProvider.Initialize();
            passForm = new SubiektGTMobile.PasswordForm();
            mainMenuForm = new MainMenu();
            keyboardForm = new Keyboard();
            tmgBox = new TransparentMsgBox();
            tmgBox.TextAreaBitmap = 74u;
        }
        /// <summary>
        /// The progress box is refreshed before each batch, so the text shows the share reached
        /// once that batch finishes. For example, "60%" stays visible while LoadForms3 builds its
        /// four forms, and the box is hidden after LoadForms5. Calling this again replaces every
        /// loaded instance with a new object.
        /// </summary>
        public static void LoadAllForms(Form parent)
        {
            tmgBox.ShowMessageBox(parent, "Trwa ładowanie interfejsu użytkownika....\n\n10%",false,null);            
            LoadForms1();
            tmgBox.ShowMessageBox(parent, "Trwa ładowanie interfejsu użytkownika....\n\n30%",false,null);
            LoadForms2();
            tmgBox.ShowMessageBox(parent, "Trwa ładowanie interfejsu użytkownika....\n\n60%",false,null);
            LoadForms3();
            tmgBox.ShowMessageBox(parent, "Trwa ładowanie interfejsu użytkownika....\n\n80%",false,null);
            LoadForms4();
            tmgBox.ShowMessageBox(parent, "Trwa ładowanie interfejsu użytkownika....\n\n100%",false,null);
            LoadForms5();
            tmgBox.HideMessageBox();
        }
        /// <summary>
        /// Each LoadFormsN method is public and only assigns its own fields. Calling one of them
        /// alone leaves the other batches' fields as they were, which is null if they were never
        /// loaded.
        /// </summary>
        public static void LoadForms1()
        {
            kontrahenciMain = new KontrahenciMain();
            towaryMain = new TowaryMain();
            transakcjaForm = new Transakcja();
            transakcjaWidok = new SubiektGTMobile.TransakcjaWidok();
            // gComboBox is the single picker that other forms borrow through Forms.gComboBox;
            // TowarySettingsForm, for example, sets its Owner before each use.
            gComboBox = new GridComboBox();
            openFile = new SubiektGTMobile.MyOpenFileDialog();
        }
        public static void LoadForms2()
        {
            kontrahenciSetForm = new KontrahenciSettingsForm();
            kontrahenciDetailsForm = new KontrahenciDetailsForm();
            towaryDetailsForm = new TowaryDetails();
            // Two separate TowaryDetails objects are kept, so GetTowaryDetailsForm and
            // GetTowaryDetailsForm2 never return the same instance.
            towaryDetailsForm2 = new TowaryDetails();
        }
        public static void LoadForms3()
        {
            skladnikiForm = new SubiektGTMobile.TowarSkladnikiForm();
            towarySetForm = new TowarySettingsForm();            
            kontrahenciEditableForm = new KontrahenciEditableForm();                        
            kalendarz = new Kalendarz();
        }
        public static void LoadForms4()
        {
            cenyForm = new TransakcjaUstawienia();
            dokumentForm = new SubiektGTMobile.DokumentForm();
            dokList = new SubiektGTMobile.DokumentyList();            
            dokKP = new DokumentKP();
            dokWidok = new SubiektGTMobile.DokumentWidok();
            wydrukiSet = new SubiektGTMobile.WydrukiSet();
        }
        public static void LoadForms5()
        {
            rodzajDok = new SubiektGTMobile.RodzajDokForm();
            transPodglad = new TransakcjaPodglad();
            phoneNumberForm = new PhoneNumber();
            setForm = new SubiektGTMobile.SetForm();            
            syncForm = new SubiektGTMobile.SyncForm();
            transFin = new SubiektGTMobile.TransFinalizujForm();
            drukujForm = new SubiektGTMobile.DrukujForm();
            wydrukiEksplorer = new SubiektGTMobile.WydrukiEksplorer();
        }

        /// <summary>
        /// The getters only return the current field value and create nothing. Forms without a
        /// getter, such as kalendarz, cenyForm or syncForm, are reached through their public
        /// fields.
        /// </summary>
        public static SubiektGTMobile.DokumentWidok GetDokWidok()
        {
            return dokWidok;
        }
        public static DokumentKP GetDokKP()
        {
            return dokKP;
        }
        public static SubiektGTMobile.DokumentyList GetDokumentyList()
        {
            return dokList;
        }
        public static SubiektGTMobile.DokumentForm GetDokumentForm()
        {
            return dokumentForm;
        }

        public static SubiektGTMobile.TransakcjaWidok GetTransakcjaWidok()
        {
            return transakcjaWidok;
        }
        public static TowarySettingsForm GetTSetForm()
        {
            return towarySetForm;
        }
        public static SubiektGTMobile.TowarSkladnikiForm GetSkladnikiForm()
        {
            return skladnikiForm;
        }
        public static KontrahenciSettingsForm GetKSetForm()
        {
            return kontrahenciSetForm;
        }
        public static MainMenu GetMainMenuForm()
        {
            return mainMenuForm;
        }
        public static KontrahenciMain GetKontrahenciMainForm()
        {
            return kontrahenciMain;
        }
        public static KontrahenciDetailsForm GetKontrahenciDetailsForm()
        {
            return kontrahenciDetailsForm;
        }
        public static KontrahenciEditableForm GetKontrahenciEditableForm()
        {
            return kontrahenciEditableForm;
        }
        public static TowaryMain GetTowaryMainForm()
        {
            return towaryMain;
        }
        public static TowaryDetails GetTowaryDetailsForm()
        {
            return towaryDetailsForm;
        }
        public static TowaryDetails GetTowaryDetailsForm2()
        {
            return towaryDetailsForm2;
        }
        public static Transakcja GetTransakcjaForm()
        {
            return transakcjaForm;
        }
        /// <summary>
        /// These fields are public and writable, so any code can read or replace an instance
        /// directly. tmgBox, mainMenuForm, keyboardForm and passForm are set by the static
        /// constructor, and every other field is set by one of the LoadFormsN batches.
        /// </summary>
        public static TransparentMsgBox tmgBox;
        public static MainMenu mainMenuForm;
        public static Keyboard keyboardForm;
        public static GridComboBox gComboBox;
        
        public static Transakcja transakcjaForm;
        public static SubiektGTMobile.TransakcjaWidok transakcjaWidok;
        public static KontrahenciMain kontrahenciMain;
        public static KontrahenciDetailsForm kontrahenciDetailsForm;
        public static TowaryMain towaryMain;
        public static SubiektGTMobile.TowarSkladnikiForm skladnikiForm;
        public static TowaryDetails towaryDetailsForm;
        public static TowaryDetails towaryDetailsForm2;
        public static KontrahenciSettingsForm kontrahenciSetForm;
        public static TowarySettingsForm towarySetForm;
        public static KontrahenciEditableForm kontrahenciEditableForm;
        public static Kalendarz kalendarz;

        public static TransakcjaUstawienia cenyForm;
        public static SubiektGTMobile.DokumentForm dokumentForm;
        public static SubiektGTMobile.DokumentyList dokList;
        public static DokumentKP dokKP;
        public static SubiektGTMobile.DokumentWidok dokWidok;
        public static SubiektGTMobile.RodzajDokForm rodzajDok;
        public static SubiektGTMobile.MyOpenFileDialog openFile;
        public static TransakcjaPodglad transPodglad;
        public static PhoneNumber phoneNumberForm;
        public static SubiektGTMobile.PasswordForm passForm ;
        public static SubiektGTMobile.SetForm setForm ;
        public static SubiektGTMobile.SyncForm syncForm ;
        public static SubiektGTMobile.TransFinalizujForm transFin ;
        public static SubiektGTMobile.WydrukiEksplorer wydrukiEksplorer;
        public static SubiektGTMobile.DrukujForm drukujForm ;
        public static SubiektGTMobile.WydrukiSet wydrukiSet ;

    }
}
