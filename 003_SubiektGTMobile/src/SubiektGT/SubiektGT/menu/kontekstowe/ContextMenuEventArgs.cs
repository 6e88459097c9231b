/*
 * Plain data carrier passed to itemSelected handlers with the chosen row's text and zero-based
 * index. It does not derive from EventArgs, and both values can still be set after construction.
 */
namespace menuTest
{
    public class ContextMenuEventArgs
    {
        private string selectedItemValue;
        private int selectedItemNr;

        /// <summary>
        /// Zero-based row index, matching the position in the menu's item list.
        /// </summary>
        public int SelecedItemNr
        {
            get
            {
                return this.selectedItemNr;
            }
            set
            {
                this.selectedItemNr = value;
            }
        }

        public string SelectedItemValue
        {
            get
            {
                return this.selectedItemValue;
            }
            set
            {
                this.selectedItemValue = value;
            }
        }

        public ContextMenuEventArgs(string selectedItemValue, int selectedItemNr)
        {
            this.selectedItemValue = selectedItemValue;
            this.selectedItemNr = selectedItemNr;
        }
    }
}
