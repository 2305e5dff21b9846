/*
 * Picks the seven standard mail folder names from a numbered string table, chosen by the field
 * selectedSavingIndex, and hands them back through ref parameters so the caller's own variables
 * are overwritten in place. Each branch reads its names by fixed numeric key from
 * Bootstrap.StringResources, and no other state is read or changed.
 */
using System.Windows.Forms;

namespace PSTConverterWizard
{
    public partial class MainWindow : Form
    {
        /// <summary>
        /// Because every parameter is ref, the caller must pass variables that already hold a
        /// value, and any that a branch does not assign keep that value. If selectedSavingIndex is
        /// zero, negative or above eight, no branch matches and all seven come back unchanged.
        /// </summary>
        private void LoadLocalizedFolderNames(ref string deletedItemsName, ref string inboxName,
                                     ref string outboxName, ref string draftsName,
                                     ref string sentItemsName, ref string calendarName,
                                     ref string contactsName)
        {
            // Only this branch and the one for index 3 assign sentItemsName, while every other
            // matching index leaves it as passed in.
            if (selectedSavingIndex == 1)
            {
                deletedItemsName = Bootstrap.StringResources.GetString(24347);
                inboxName = Bootstrap.StringResources.GetString(24382);
                outboxName = Bootstrap.StringResources.GetString(24403);
                draftsName = Bootstrap.StringResources.GetString(24426);
                sentItemsName = Bootstrap.StringResources.GetString(24445);
                calendarName = Bootstrap.StringResources.GetString(24476);
                contactsName = Bootstrap.StringResources.GetString(24489);
            }
            else if (selectedSavingIndex == 2)
            {
                // Index 2 sets six of the seven names, all from keys used by no other branch.
                deletedItemsName = Bootstrap.StringResources.GetString(24520);
                inboxName = Bootstrap.StringResources.GetString(24557);
                outboxName = Bootstrap.StringResources.GetString(24594);
                draftsName = Bootstrap.StringResources.GetString(24621);
                // sentItemsName is skipped here, so with index 2 a caller passing "x" as sentItemsName
                // gets "x" back.
                calendarName = Bootstrap.StringResources.GetString(24642);
                contactsName = Bootstrap.StringResources.GetString(24663);
            }
            else if (selectedSavingIndex == 3)
            {
                // The key read for calendarName here is the same one indices 5 and 6 use, so these
                // three options share one calendar name.
                deletedItemsName = Bootstrap.StringResources.GetString(24680);
                inboxName = Bootstrap.StringResources.GetString(24717);
                outboxName = Bootstrap.StringResources.GetString(24740);
                draftsName = Bootstrap.StringResources.GetString(24763);
                sentItemsName = Bootstrap.StringResources.GetString(24780);
                calendarName = Bootstrap.StringResources.GetString(24817);
                contactsName = Bootstrap.StringResources.GetString(24834);
            }
            else if (selectedSavingIndex == 4)
            {
                deletedItemsName = Bootstrap.StringResources.GetString(24851);
                inboxName = Bootstrap.StringResources.GetString(24892);
                outboxName = Bootstrap.StringResources.GetString(24929);
                draftsName = Bootstrap.StringResources.GetString(24964);
                // Indices 4 and 7 read the same key for calendarName, so changing that resource
                // entry changes both options.
                calendarName = Bootstrap.StringResources.GetString(24981);
                contactsName = Bootstrap.StringResources.GetString(25002);
            }
            else if (selectedSavingIndex == 5)
            {
                deletedItemsName = Bootstrap.StringResources.GetString(25021);
                inboxName = Bootstrap.StringResources.GetString(25044);
                outboxName = Bootstrap.StringResources.GetString(25057);
                draftsName = Bootstrap.StringResources.GetString(25070);
                // Indices 5 and 6 read identical keys for both calendarName and contactsName, so
                // only their first four names differ.
                calendarName = Bootstrap.StringResources.GetString(24817);
                contactsName = Bootstrap.StringResources.GetString(25083);
            }
            else if (selectedSavingIndex == 6)
            {
                deletedItemsName = Bootstrap.StringResources.GetString(25102);
                inboxName = Bootstrap.StringResources.GetString(25139);
                outboxName = Bootstrap.StringResources.GetString(25154);
                draftsName = Bootstrap.StringResources.GetString(25167);
                calendarName = Bootstrap.StringResources.GetString(24817);
                contactsName = Bootstrap.StringResources.GetString(25083);
            }
            else if (selectedSavingIndex == 7)
            {
                deletedItemsName = Bootstrap.StringResources.GetString(25178);
                inboxName = Bootstrap.StringResources.GetString(25193);
                outboxName = Bootstrap.StringResources.GetString(25224);
                draftsName = Bootstrap.StringResources.GetString(25255);
                calendarName = Bootstrap.StringResources.GetString(24981);
                contactsName = Bootstrap.StringResources.GetString(25266);
            }
            else if (selectedSavingIndex == 8)
            {
                // Index 8 is the highest value handled, and none of its keys appear in any other
                // branch.
                deletedItemsName = Bootstrap.StringResources.GetString(25283);
                inboxName = Bootstrap.StringResources.GetString(25302);
                outboxName = Bootstrap.StringResources.GetString(25321);
                draftsName = Bootstrap.StringResources.GetString(25338);
                calendarName = Bootstrap.StringResources.GetString(25359);
                contactsName = Bootstrap.StringResources.GetString(25378);
            }
        }
    }
}
