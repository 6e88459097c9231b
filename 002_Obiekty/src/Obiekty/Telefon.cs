/*
 * Holds one phone or fax entry: a phone-or-fax flag, a byte kind, the number, a label and a
 * default flag. Equals gives value equality over all five of them.
 */
using System;

namespace Obiekty
{
    public class Telefon
    {
        #region Konstruktory

        /// <summary>
        /// A null label is stored as an empty string so that Equals can call nazwa.Equals, but the
        /// number is stored as given.
        /// </summary>
        public Telefon(bool telefonCzyFaks, byte rodzaj, string numer, string nazwa, bool domyslny)
        {
            this.telefonCzyFaks = telefonCzyFaks;
            this.rodzaj = rodzaj;
            this.nazwa = (nazwa == null) ? "" : nazwa;
            this.numer = numer;
            this.domyslny = domyslny;
        }
        /// <summary>
        /// Keeps the field defaults: the phone-or-fax flag is true, the kind is 1, the number and
        /// label are empty, and the entry is not the default.
        /// </summary>
        public Telefon()
        { }

        #endregion

        #region Member variables

       private bool telefonCzyFaks = true;
       private byte rodzaj = 1;
       private string numer = "";
       private string nazwa = "";

        #endregion
       
        #region Properties

       public bool Domyslny
       {
           get { return domyslny; }
           set { domyslny = value; }
       }
       private bool domyslny;
       
       public string Nazwa
       {
           get { return nazwa; }
           set { nazwa = value; }
       }
       public string Numer
       {
           get { return numer; }
           set { numer = value; }
       }
       public byte Rodzaj
       {
           get { return rodzaj; }
           set { rodzaj = value; }
       }
       public bool TelefonCzyFaks
       {
           get { return telefonCzyFaks; }
           set { telefonCzyFaks = value; }
       }

        #endregion

        /// <summary>
        /// Both objects must have the exact same runtime type, so a subclass instance never equals
        /// a plain Telefon. The strings are compared ordinally and with case.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || this.GetType() != obj.GetType()) return false;

            // safe because of the GetType check
            Telefon telefon = (Telefon)obj;
            // The Nazwa setter accepts null, so this resets the label on this object before
            // comparing. As a result, Equals can change the object it is called on.
            if (nazwa == null)
                nazwa = "";

            // use this pattern to compare value members
            return ((telefonCzyFaks == telefon.TelefonCzyFaks) &&
                    (rodzaj == telefon.Rodzaj) &&
                    (numer.Equals(telefon.Numer)) &&
                    (nazwa.Equals(telefon.Nazwa)) &&
                    (domyslny == telefon.Domyslny));
        }
    }
}
