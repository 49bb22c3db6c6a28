/*
 * Dialog in which the user types a license key for one product id, with each text change checking
 * the key at once. Both constructors create a License with an empty key for ProductID. TextChanged
 * leads to checkLicenseKey, which assigns the text to that License and enables the button only
 * when its Type is Full; keys of at least nine characters that fail are also tried against every
 * id in the product table, to warn when they belong to another product. Load hides help rows whose
 * link is empty, fills that table, and locks the form when LicenseManager already holds a Full
 * license. The button, or Return while it is enabled, saves the License and closes the form.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace TelreRo.Common.Forms
{
    public partial class LicenseForm : ComponentFactory.Krypton.Toolkit.KryptonForm
    {
        private License lic;

        /// <summary>
        /// These links only decide, in Load, which label and link rows are visible; a null or empty
        /// link hides its row.
        /// </summary>
        public LicenseForm(int productId, string purchaseLink, string cantFindKeyLink, string cantEnterKeyLink)
        {
            InitializeComponent();
            this.ProductID = productId;
            this.PurchaseLink = purchaseLink;
            this.CantEnterKeyLink = cantEnterKeyLink;
            this.CantFindKeyLink = cantFindKeyLink;

            lic = new License(String.Empty, ProductID);
        }

        /// <summary>
        /// All three links stay null here, so Load hides the purchase row and both help rows.
        /// </summary>
        public LicenseForm(int productId)
        {
            InitializeComponent();
            this.ProductID = productId;

            lic = new License(String.Empty, ProductID);
        }

        private void initializeLicenseKeyFormProperties()
        {
            labelHeader.Text = Application.ProductName;

            // This must run before any key is checked, since checkAlternateProductKey iterates
            // productNames.
            initializeProductNames();

            this.labelPurchase.Visible = !String.IsNullOrEmpty(this.PurchaseLink);
            this.linkLabelPurchase.Visible = !String.IsNullOrEmpty(this.PurchaseLink);

            this.labelCantEnterKey.Visible = !String.IsNullOrEmpty(this.CantEnterKeyLink);
            this.linkLabelKeyHelp.Visible = !String.IsNullOrEmpty(this.CantEnterKeyLink);

            this.labelCantFindKey.Visible = !String.IsNullOrEmpty(this.CantFindKeyLink);
            this.linkLabelCantFindKey.Visible = !String.IsNullOrEmpty(this.CantFindKeyLink);

            // If the user has a full license already, prevent them from adding another
            if (LicenseManager.CurrentLicense.Type == LicenseType.Full)
            {
                // Setting Text raises TextChanged, which runs checkLicenseKey and may enable the
                // button, so the disabling lines must stay after this one.
                textBoxLicenseKey.Text = LicenseManager.CurrentLicense.KeyValue;
                textBoxLicenseKey.Enabled = false;
                buttonEnterLicenseKey.Enabled = false;
                labelKeyInstructions.Text = "This product is already licensed.";
            }
        }

        private void checkLicenseKey()
        {
            try
            {
                // The assignment is inside the try because a FormatException raised while the key
                // is taken or checked is handled below.
                lic.KeyValue = textBoxLicenseKey.Text;

                if (lic.Type != LicenseType.Full)
                {
                    buttonEnterLicenseKey.Enabled = false;
                    // Restores the caption that an earlier Full key had changed to "Ok".
                    buttonEnterLicenseKey.Text = "Enter License Key";

                    // The key is not valid for the version of the product, but is it perhaps for a different product?  If so, warn the user.
                    checkAlternateProductKey();
                }
                else
                {
                    buttonEnterLicenseKey.Enabled = true;
                    buttonEnterLicenseKey.Text = "Ok";
                }

            }
            catch (System.FormatException fe)
            {
                MessageBoxInformation.Show("The license key does not appear to be a valid number. It should be a 9 digit number. Technical information: " + fe.Message, "Invalid license key");

                if (textBoxLicenseKey.Text.Length > 0)
                {
                    // Shortening Text raises TextChanged, which re-enters checkLicenseKey with the
                    // shorter key; a rejected "12345a" becomes "12345" and is checked again.
                    this.textBoxLicenseKey.Text = this.textBoxLicenseKey.Text.Substring(0, this.textBoxLicenseKey.Text.Length - 1);
                    textBoxLicenseKey.SelectionStart = textBoxLicenseKey.Text.Length;
                }
            }
        }

        /// <summary>
        /// Runs only after the key failed for ProductID. An id counts only if the key gives a Full
        /// license for it and also starts with its digits; "123456789" passes the prefix test for
        /// both 1 and 12. Any exception ends the whole search without a message.
        /// </summary>
        private void checkAlternateProductKey()
        {
            // If there is not enough information in the key, don't bother checking...
            if (textBoxLicenseKey.Text.Length < 9)
                return;

            // Check all available product ids to see if the key may actually be valid for a different product
            try
            {
                foreach (int id in productNames.Keys)
                {
                    License l = new License(textBoxLicenseKey.Text, id);

                    if (l.Type == LicenseType.Full && lic.KeyValue.StartsWith(id.ToString()))
                    {
                        WrongKeyMessage wrongKeyMessage = new WrongKeyMessage();
                        wrongKeyMessage.LicensedSoftwareName = productNames[id].ToString();
                        // If ProductID is not in the table, this line throws and the empty catch
                        // absorbs it, so no dialog appears.
                        wrongKeyMessage.InstalledSoftwareName = productNames[productid].ToString();

                        // The dialog is modal, and the loop can show one dialog for each matching
                        // id.
                        wrongKeyMessage.ShowDialog();
                    }
                }
            }
            catch
            { 
            }
        }

        private void initializeProductNames()
        {
            // Keys are product ids in the same form passed to License; values are the display
            // names used in the wrong-product warning.
            productNames = new Hashtable();

            productNames.Clear();
            productNames.Add(1, "Home Manager");
            productNames.Add(6, "Vehicle Manager Home Edition");
            productNames.Add(7, "Vehicle Manager Professional Edition");
            productNames.Add(8, "Vehicle Manager Fleet Edition");
            productNames.Add(9, "Vehicle Manager Fleet Edition with Network Support");
            productNames.Add(10, "Asset Manager Standard Edition");
            productNames.Add(11, "Asset Manager Enterprise Edition");
            productNames.Add(12, "Training Manager Standard Edition");
            productNames.Add(13, "Training Manager Enterprise Edition");
            productNames.Add(14, "Maintenance Manager Standard Edition");
            productNames.Add(15, "Maintenance Manager Enterprise Edition");
        }

        private void textBoxLicenseKey_TextChanged(object sender, EventArgs e)
        {
            checkLicenseKey();
        }

        private void buttonEnterLicenseKey_Click(object sender, EventArgs e)
        {
            // This saves the form's single License object, which holds the last key that was
            // checked.
            LicenseManager.SaveLicense(lic);
            this.Close();
        }

        private void linkLabelPurchase_LinkClicked(object sender, EventArgs e)
        {
            DefaultBrowser.Open(this.PurchaseLink);
        }

        private void linkLabelKeyHelp_LinkClicked(object sender, EventArgs e)
        {
            DefaultBrowser.Open(this.CantEnterKeyLink);
        }

        private void linkLabelLostKey_LinkClicked(object sender, EventArgs e)
        {
            DefaultBrowser.Open(this.CantFindKeyLink);
        }        

        private void textBoxLicenseKey_KeyUp(object sender, KeyEventArgs e)
        {
            // The Enabled guard means Return saves only a key that was last checked as Full.
            if (e.KeyCode == Keys.Return && buttonEnterLicenseKey.Enabled)
            {
                // The click handler reads neither argument, so null is passed for both.
                buttonEnterLicenseKey_Click(null, null);
            }
        }

        private void LicenseForm_Load(object sender, EventArgs e)
        {
            initializeLicenseKeyFormProperties();
        }        

        private int productid;
        public int ProductID
        {
            get { return productid; }
            set { productid = value; }
        }

        private string cantfindkeylink;
        public string CantFindKeyLink
        {
            get { return cantfindkeylink; }
            set { cantfindkeylink = value; }
        }

        private string cantenterkeylink;
        public string CantEnterKeyLink
        {
            get { return cantenterkeylink; }
            set { cantenterkeylink = value; }
        }

        private string purchaselink;
        public string PurchaseLink
        {
            get { return purchaselink; }
            set { purchaselink = value; }
        }

        private Hashtable productNames;
    }       
}
