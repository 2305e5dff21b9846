/*
 * Picks seven wizard step texts from a numbered string table, chosen by the field
 * selectedSavingIndex, and hands them back through ref parameters so the caller's own variables
 * are overwritten in place. Each branch reads its texts by fixed numeric key from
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
        private void LoadStepLabels(ref string firstLabel, ref string secondLabel,
                                     ref string thirdLabel, ref string fourthLabel,
                                     ref string fifthLabel, ref string sixthLabel,
                                     ref string seventhLabel)
        {
            // Only this branch and the one for index 3 assign fifthLabel, while every other
            // matching index leaves it as passed in.
            if (selectedSavingIndex == 1)
            {
                firstLabel = Bootstrap.StringResources.GetString(24347);
                secondLabel = Bootstrap.StringResources.GetString(24382);
                thirdLabel = Bootstrap.StringResources.GetString(24403);
                fourthLabel = Bootstrap.StringResources.GetString(24426);
                fifthLabel = Bootstrap.StringResources.GetString(24445);
                sixthLabel = Bootstrap.StringResources.GetString(24476);
                seventhLabel = Bootstrap.StringResources.GetString(24489);
            }
            else if (selectedSavingIndex == 2)
            {
                // Index 2 sets six of the seven texts, all from keys used by no other branch.
                firstLabel = Bootstrap.StringResources.GetString(24520);
                secondLabel = Bootstrap.StringResources.GetString(24557);
                thirdLabel = Bootstrap.StringResources.GetString(24594);
                fourthLabel = Bootstrap.StringResources.GetString(24621);
                // fifthLabel is skipped here, so with index 2 a caller passing "x" as fifthLabel
                // gets "x" back.
                sixthLabel = Bootstrap.StringResources.GetString(24642);
                seventhLabel = Bootstrap.StringResources.GetString(24663);
            }
            else if (selectedSavingIndex == 3)
            {
                // The key read for sixthLabel here is the same one indices 5 and 6 use, so these
                // three options show one shared sixth text.
                firstLabel = Bootstrap.StringResources.GetString(24680);
                secondLabel = Bootstrap.StringResources.GetString(24717);
                thirdLabel = Bootstrap.StringResources.GetString(24740);
                fourthLabel = Bootstrap.StringResources.GetString(24763);
                fifthLabel = Bootstrap.StringResources.GetString(24780);
                sixthLabel = Bootstrap.StringResources.GetString(24817);
                seventhLabel = Bootstrap.StringResources.GetString(24834);
            }
            else if (selectedSavingIndex == 4)
            {
                firstLabel = Bootstrap.StringResources.GetString(24851);
                secondLabel = Bootstrap.StringResources.GetString(24892);
                thirdLabel = Bootstrap.StringResources.GetString(24929);
                fourthLabel = Bootstrap.StringResources.GetString(24964);
                // Indices 4 and 7 read the same key for sixthLabel, so changing that resource
                // entry changes both options.
                sixthLabel = Bootstrap.StringResources.GetString(24981);
                seventhLabel = Bootstrap.StringResources.GetString(25002);
            }
            else if (selectedSavingIndex == 5)
            {
                firstLabel = Bootstrap.StringResources.GetString(25021);
                secondLabel = Bootstrap.StringResources.GetString(25044);
                thirdLabel = Bootstrap.StringResources.GetString(25057);
                fourthLabel = Bootstrap.StringResources.GetString(25070);
                // Indices 5 and 6 read identical keys for both sixthLabel and seventhLabel, so
                // only their first four texts differ.
                sixthLabel = Bootstrap.StringResources.GetString(24817);
                seventhLabel = Bootstrap.StringResources.GetString(25083);
            }
            else if (selectedSavingIndex == 6)
            {
                firstLabel = Bootstrap.StringResources.GetString(25102);
                secondLabel = Bootstrap.StringResources.GetString(25139);
                thirdLabel = Bootstrap.StringResources.GetString(25154);
                fourthLabel = Bootstrap.StringResources.GetString(25167);
                sixthLabel = Bootstrap.StringResources.GetString(24817);
                seventhLabel = Bootstrap.StringResources.GetString(25083);
            }
            else if (selectedSavingIndex == 7)
            {
                firstLabel = Bootstrap.StringResources.GetString(25178);
                secondLabel = Bootstrap.StringResources.GetString(25193);
                thirdLabel = Bootstrap.StringResources.GetString(25224);
                fourthLabel = Bootstrap.StringResources.GetString(25255);
                sixthLabel = Bootstrap.StringResources.GetString(24981);
                seventhLabel = Bootstrap.StringResources.GetString(25266);
            }
            else if (selectedSavingIndex == 8)
            {
                // Index 8 is the highest value handled, and none of its keys appear in any other
                // branch.
                firstLabel = Bootstrap.StringResources.GetString(25283);
                secondLabel = Bootstrap.StringResources.GetString(25302);
                thirdLabel = Bootstrap.StringResources.GetString(25321);
                fourthLabel = Bootstrap.StringResources.GetString(25338);
                sixthLabel = Bootstrap.StringResources.GetString(25359);
                seventhLabel = Bootstrap.StringResources.GetString(25378);
            }
        }
    }
}
