using System;
using System.Drawing;
using System.Windows.Forms;
using Bootstrap;

namespace PSTConverterWizard
{
    /// <summary>
    /// Asked before the source folder is picked: does the folder hold one mailbox, or one folder
    /// per user account? The second choice is offered only when includeAllUsers is set. blClicked
    /// tells the caller to go on to the folder dialog; closing the window instead leaves it false.
    /// </summary>
    public class AddFolderHelp : Form
    {
        public bool blClicked;
        public bool blMultipleUsers;

        RadioButton singleFolderOption;
        RadioButton multipleUsersOption;

        public AddFolderHelp(bool includeAllUsers, bool showTrialNotice)
        {
            Text = StringResources.GetString(1067);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, showTrialNotice ? 190 : 130);

            singleFolderOption = new RadioButton();
            singleFolderOption.Text = StringResources.GetString(9317);
            singleFolderOption.Location = new Point(20, 20);
            singleFolderOption.Size = new Size(380, 24);
            singleFolderOption.Checked = true;

            multipleUsersOption = new RadioButton();
            multipleUsersOption.Text = StringResources.GetString(7226);
            multipleUsersOption.Location = new Point(20, 50);
            multipleUsersOption.Size = new Size(380, 24);
            multipleUsersOption.Enabled = includeAllUsers;

            Label trialLabel = new Label();
            trialLabel.Text = StringResources.GetString(22334);
            trialLabel.Location = new Point(20, 85);
            trialLabel.Size = new Size(380, 55);
            trialLabel.Visible = showTrialNotice;

            Button continueButton = new Button();
            continueButton.Text = StringResources.GetString(9218);
            continueButton.Location = new Point(310, ClientSize.Height - 40);
            continueButton.Size = new Size(90, 28);
            continueButton.Click += ContinueClicked;
            AcceptButton = continueButton;

            Controls.AddRange(new Control[] { singleFolderOption, multipleUsersOption, trialLabel, continueButton });
        }

        void ContinueClicked(object sender, EventArgs e)
        {
            blClicked = true;
            blMultipleUsers = multipleUsersOption.Checked;
            Close();
        }
    }
}
