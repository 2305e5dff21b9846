using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Aspose.Email;
using Aspose.Email.PersonalInfo;
using Bootstrap;

namespace PSTConverterWizard
{
    /// <summary>
    /// Picks mailboxes out of a long list. The text box filters the list; ticks are kept while
    /// filtering. The select button sets iButtonPressed to 2 and fills strUserName and
    /// strAccountsSelected (paired by index) with the ticked accounts; the all button sets it to 1,
    /// which leaves the caller to take every account.
    /// </summary>
    public class SearchMails : Form
    {
        public int iButtonPressed;
        public string strMessageBoxCaption;
        public string selectedComboBoxSavingItem;
        public List<string> strUserName = new List<string>();
        public List<string> strAccountsSelected = new List<string>();

        readonly List<string> names = new List<string>();
        readonly List<string> addresses = new List<string>();
        readonly List<int> shown = new List<int>();
        readonly HashSet<int> ticked = new HashSet<int>();
        TextBox filterTextBox;
        CheckedListBox accountList;

        public SearchMails(Contact[] contacts, string mode)
        {
            selectedComboBoxSavingItem = mode;
            foreach (Contact contact in contacts)
            {
                try
                {
                    // As the caller does: the first address, or the second when the first is an
                    // Exchange "/o=..." form.
                    string address = ((MailAddress)contact.EmailAddresses[0]).Address;
                    if (address.StartsWith("/") && contact.EmailAddresses.Count > 1)
                        address = ((MailAddress)contact.EmailAddresses[1]).Address;
                    names.Add(contact.DisplayName);
                    addresses.Add(address);
                }
                catch
                {
                }
            }

            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(460, 420);

            filterTextBox = new TextBox();
            filterTextBox.Location = new Point(12, 12);
            filterTextBox.Size = new Size(436, 24);
            filterTextBox.TextChanged += delegate { FillList(); };

            accountList = new CheckedListBox();
            accountList.Location = new Point(12, 44);
            accountList.Size = new Size(436, 320);
            accountList.CheckOnClick = true;
            accountList.ItemCheck += AccountChecked;

            Button selectButton = new Button();
            selectButton.Text = StringResources.GetString(1508);
            selectButton.Location = new Point(248, 380);
            selectButton.Size = new Size(95, 28);
            selectButton.Click += SelectClicked;

            Button allButton = new Button();
            allButton.Text = StringResources.GetString(7226);
            allButton.Location = new Point(353, 380);
            allButton.Size = new Size(95, 28);
            allButton.Click += delegate { iButtonPressed = 1; Close(); };

            Controls.AddRange(new Control[] { filterTextBox, accountList, selectButton, allButton });
            FillList();
        }

        protected override void OnLoad(EventArgs e)
        {
            Text = strMessageBoxCaption;
            base.OnLoad(e);
        }

        void FillList()
        {
            string filter = filterTextBox.Text;
            accountList.BeginUpdate();
            accountList.Items.Clear();
            shown.Clear();
            for (int i = 0; i < names.Count; i++)
            {
                string label = names[i] + " " + addresses[i];
                if (label.IndexOf(filter, StringComparison.OrdinalIgnoreCase) == -1)
                    continue;
                shown.Add(i);
                accountList.Items.Add(label, ticked.Contains(i));
            }
            accountList.EndUpdate();
        }

        void AccountChecked(object sender, ItemCheckEventArgs e)
        {
            if (e.NewValue == CheckState.Checked)
                ticked.Add(shown[e.Index]);
            else
                ticked.Remove(shown[e.Index]);
        }

        void SelectClicked(object sender, EventArgs e)
        {
            for (int i = 0; i < names.Count; i++)
            {
                if (!ticked.Contains(i))
                    continue;
                strUserName.Add(names[i]);
                strAccountsSelected.Add(addresses[i]);
            }
            iButtonPressed = 2;
            Close();
        }
    }
}
