/*
 * Maps a folder name's ending to one fixed form and returns the matching display string for the
 * output format currently chosen in the wizard. LocalizeFolderName reads the form's
 * selectedSavingIndex field and runs one of eight branches, for index values 1 to 8. Each branch
 * runs two passes in order. The first pass may overwrite the caller's string through the ref
 * parameter. The second pass reads that result to pick the display string, so callers get both a
 * rewritten string and a return value from one call.
 */
#pragma warning disable 415

using System;
using System.Windows.Forms;
using Bootstrap;

namespace PSTConverterWizard
{
	public partial class MainWindow : System.Windows.Forms.Form
	{
		/// <summary>
		/// Takes the string by ref because the first pass can replace it outright. The caller's
		/// variable then holds only the fixed resource text, not the original text with a new
		/// ending, so any prefix such as a path or base name is dropped. A null argument throws
		/// NullReferenceException at the first EndsWith call. The fixed forms used by every branch
		/// are shared: resources 23399, 4805, 23426, 23439, 23452, 21496, 21650, 21726 and 21737.
		/// </summary>
		private string LocalizeFolderName(ref string folderName) 
		{
		    // Starting from an empty string means that a selectedSavingIndex outside 1 to 8, or an
		    // ending that no second-pass test matches, returns empty rather than null. Callers can
		    // therefore test the result's length without a null check.
		    string display = string.Empty;
		    // Index 1 has its own set of display endings. Each set pairs one display resource with
		    // each of the nine shared fixed forms.
		    if(selectedSavingIndex == 1) {
		        // First pass, case-sensitive and culture-sensitive EndsWith. The first matching
		        // ending wins, so if one resource ending were a suffix of a later one, the earlier
		        // test would take it. When nothing matches, folderName is left unchanged and the
		        // second pass still runs on the caller's original text.
		        if(folderName.EndsWith(StringResources.GetString(24347)))
		            folderName = StringResources.GetString(23399);
		        else if(folderName.EndsWith(StringResources.GetString(24382)))
		            folderName = StringResources.GetString(4805);
		        else if(folderName.EndsWith(StringResources.GetString(24403)))
		            folderName = StringResources.GetString(23426);
		        else if(folderName.EndsWith(StringResources.GetString(24426)))
		            folderName = StringResources.GetString(23439);
		        else if(folderName.EndsWith(StringResources.GetString(24445)))
		            folderName = StringResources.GetString(23452);
		        else if(folderName.EndsWith(StringResources.GetString(24489)))
		            folderName = StringResources.GetString(21496);
		        else if(folderName.EndsWith(StringResources.GetString(24476)))
		            folderName = StringResources.GetString(21650);
		        else if(folderName.EndsWith(StringResources.GetString(25403)))
		            folderName = StringResources.GetString(21726);
		        else if(folderName.EndsWith(StringResources.GetString(25414)))
		            folderName = StringResources.GetString(21737);

		        // Second pass: lowercases folderName but not the resource text, so a match needs the
		        // resource's ending to equal the lowercased input. It runs even when the first
		        // pass matched nothing. An input that already ends in a fixed form still gets a
		        // display string. For example, input ending with resource 23439 skips the first
		        // pass and then sets display to resource 24426. Input ending with 23473 gives the
		        // same display as 23452, though no first-pass test ever writes 23473.
		        if(folderName.ToLower().EndsWith(StringResources.GetString(23399)))
		            display = StringResources.GetString(24347);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(4805)))
		            display = StringResources.GetString(24382);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(23426)))
		            display = StringResources.GetString(24403);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(23439)))
		            display = StringResources.GetString(24426);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(23452)) || folderName.ToLower().EndsWith(StringResources.GetString(23473)))
		            display = StringResources.GetString(24445);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(21496)))
		            display = StringResources.GetString(24489);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(21650)))
		            display = StringResources.GetString(24476);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(21726)))
		            display = StringResources.GetString(25403);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(21737)))
		            display = StringResources.GetString(25414);
			} else if(selectedSavingIndex == 2) {
				// Index 2 follows the same two-pass pattern with its own display resources.
				// Tracing one pair: input ending with resource 24621 is replaced by 23439. The
				// second pass then finds 23439 and sets display back to 24621.
				if(folderName.EndsWith(StringResources.GetString(24520)))
					folderName = StringResources.GetString(23399);
				else if(folderName.EndsWith(StringResources.GetString(24557)))
					folderName = StringResources.GetString(4805);
				else if(folderName.EndsWith(StringResources.GetString(24594)))
					folderName = StringResources.GetString(23426);
				else if(folderName.EndsWith(StringResources.GetString(24621)))
					folderName = StringResources.GetString(23439);
				else if(folderName.EndsWith(StringResources.GetString(25431)))
					folderName = StringResources.GetString(23452);
				else if(folderName.EndsWith(StringResources.GetString(24663)))
					folderName = StringResources.GetString(21496);
				else if(folderName.EndsWith(StringResources.GetString(24642)))
					folderName = StringResources.GetString(21650);
				else if(folderName.EndsWith(StringResources.GetString(25464)))
					folderName = StringResources.GetString(21726);
				else if(folderName.EndsWith(StringResources.GetString(25477)))
					folderName = StringResources.GetString(21737);
			      
				// Matches the fixed forms in the same order as the index 1 second pass. The OR on
				// the fifth test again lets 23452 or 23473 select display resource 25431.
				if(folderName.ToLower().EndsWith(StringResources.GetString(23399)))
		            display = StringResources.GetString(24520);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(4805)))
		            display = StringResources.GetString(24557);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(23426)))
		            display = StringResources.GetString(24594);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(23439)))
		            display = StringResources.GetString(24621);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(23452)) || folderName.ToLower().EndsWith(StringResources.GetString(23473)))
		            display = StringResources.GetString(25431);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(21496)))
		            display = StringResources.GetString(24663);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(21650)))
		            display = StringResources.GetString(24642);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(21726)))
		            display = StringResources.GetString(25464);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(21737)))
		            display = StringResources.GetString(25477);
			} else if(selectedSavingIndex == 3) {
		        // Index 3 first pass. Its first test checks resource 25488 and writes 23399. Its
		        // sixth and seventh tests use resources 24834 and 24817. 24817 is also used in the
		        // first passes of indexes 5 and 6, so editing that resource changes matching for
		        // all three formats.
		        if(folderName.EndsWith(StringResources.GetString(25488)))
		            folderName = StringResources.GetString(23399);
		        else if(folderName.EndsWith(StringResources.GetString(24717)))
		            folderName = StringResources.GetString(4805);
		        else if(folderName.EndsWith(StringResources.GetString(24740)))
		            folderName = StringResources.GetString(23426);
		        else if(folderName.EndsWith(StringResources.GetString(24763)))
		            folderName = StringResources.GetString(23439);
		        else if(folderName.EndsWith(StringResources.GetString(25523)))
		            folderName = StringResources.GetString(23452);
		        else if(folderName.EndsWith(StringResources.GetString(24834)))
		            folderName = StringResources.GetString(21496);
		        else if(folderName.EndsWith(StringResources.GetString(24817)))
		            folderName = StringResources.GetString(21650);
		        else if(folderName.EndsWith(StringResources.GetString(25558)))
		            folderName = StringResources.GetString(21726);
		        else if(folderName.EndsWith(StringResources.GetString(25575)))
		            folderName = StringResources.GetString(21737);

		        // Picks index 3 display strings from the fixed form now in folderName. The first and
		        // fifth results are resources 24680 and 24780, which do not appear among this
		        // branch's first-pass tests. The other seven results reuse the resource IDs tested
		        // in the first pass.
		        if(folderName.ToLower().EndsWith(StringResources.GetString(23399)))
		            display = StringResources.GetString(24680);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(4805)))
		            display = StringResources.GetString(24717);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(23426)))
		            display = StringResources.GetString(24740);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(23439)))
		            display = StringResources.GetString(24763);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(23452)) || folderName.ToLower().EndsWith(StringResources.GetString(23473)))
		            display = StringResources.GetString(24780);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(21496)))
		            display = StringResources.GetString(24834);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(21650)))
		            display = StringResources.GetString(24817);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(21726)))
		            display = StringResources.GetString(25558);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(21737)))
		            display = StringResources.GetString(25575);
			} else if(selectedSavingIndex == 4) {
		        // Index 4 first pass. Resource 24981 in its seventh test is also tested by index
		        // 7. Both branches map it to fixed form 21650.
		        if(folderName.EndsWith(StringResources.GetString(24851)))
		            folderName = StringResources.GetString(23399);
		        else if(folderName.EndsWith(StringResources.GetString(24892)))
		            folderName = StringResources.GetString(4805);
		        else if(folderName.EndsWith(StringResources.GetString(24929)))
		            folderName = StringResources.GetString(23426);
		        else if(folderName.EndsWith(StringResources.GetString(24964)))
		            folderName = StringResources.GetString(23439);
		        else if(folderName.EndsWith(StringResources.GetString(25590)))
		            folderName = StringResources.GetString(23452);
		        else if(folderName.EndsWith(StringResources.GetString(25002)))
		            folderName = StringResources.GetString(21496);
		        else if(folderName.EndsWith(StringResources.GetString(24981)))
		            folderName = StringResources.GetString(21650);
		        else if(folderName.EndsWith(StringResources.GetString(25627)))
		            folderName = StringResources.GetString(21726);
		        else if(folderName.EndsWith(StringResources.GetString(25640)))
		            folderName = StringResources.GetString(21737);

		        // Index 4 second pass. Each display resource here is the same one its first pass
		        // tests for the matching fixed form, so a matched input comes back as the display
		        // string it started with.
		        if(folderName.ToLower().EndsWith(StringResources.GetString(23399)))
		            display = StringResources.GetString(24851);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(4805)))
		            display = StringResources.GetString(24892);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(23426)))
		            display = StringResources.GetString(24929);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(23439)))
		            display = StringResources.GetString(24964);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(23452)) || folderName.ToLower().EndsWith(StringResources.GetString(23473)))
		            display = StringResources.GetString(25590);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(21496)))
		            display = StringResources.GetString(25002);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(21650)))
		            display = StringResources.GetString(24981);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(21726)))
		            display = StringResources.GetString(25627);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(21737)))
		            display = StringResources.GetString(25640);
			} else if(selectedSavingIndex == 5) {
		        // Index 5 first pass. Resources 25083 and 24817 are shared with index 6, so for
		        // those two endings the two formats rewrite the input identically.
		        if(folderName.EndsWith(StringResources.GetString(25021)))
		            folderName = StringResources.GetString(23399);
		        else if(folderName.EndsWith(StringResources.GetString(25044)))
		            folderName = StringResources.GetString(4805);
		        else if(folderName.EndsWith(StringResources.GetString(25057)))
		            folderName = StringResources.GetString(23426);
		        else if(folderName.EndsWith(StringResources.GetString(25070)))
		            folderName = StringResources.GetString(23439);
		        else if(folderName.EndsWith(StringResources.GetString(25651)))
		            folderName = StringResources.GetString(23452);
		        else if(folderName.EndsWith(StringResources.GetString(25083)))
		            folderName = StringResources.GetString(21496);
		        else if(folderName.EndsWith(StringResources.GetString(24817)))
		            folderName = StringResources.GetString(21650);
		        else if(folderName.EndsWith(StringResources.GetString(25666)))
		            folderName = StringResources.GetString(21726);
		        else if(folderName.EndsWith(StringResources.GetString(25685)))
		            folderName = StringResources.GetString(21737);

		        // Index 5 second pass. Display for fixed forms 21496 and 21650 comes from the
		        // shared resources 25083 and 24817. These return values therefore match index 6's
		        // for the same fixed forms.
		        if(folderName.ToLower().EndsWith(StringResources.GetString(23399)))
		            display = StringResources.GetString(25021);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(4805)))
		            display = StringResources.GetString(25044);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(23426)))
		            display = StringResources.GetString(25057);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(23439)))
		            display = StringResources.GetString(25070);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(23452)) || folderName.ToLower().EndsWith(StringResources.GetString(23473)))
		            display = StringResources.GetString(25651);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(21496)))
		            display = StringResources.GetString(25083);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(21650)))
		            display = StringResources.GetString(24817);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(21726)))
		            display = StringResources.GetString(25666);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(21737)))
		            display = StringResources.GetString(25685);
			} else if(selectedSavingIndex == 6) {
		        // Index 6 first pass. It reuses 25083 and 24817 from index 5 but has its own
		        // resources for the other seven endings, including 25710 for fixed form 23452.
		        if(folderName.EndsWith(StringResources.GetString(25102)))
		            folderName = StringResources.GetString(23399);
		        else if(folderName.EndsWith(StringResources.GetString(25139)))
		            folderName = StringResources.GetString(4805);
		        else if(folderName.EndsWith(StringResources.GetString(25154)))
		            folderName = StringResources.GetString(23426);
		        else if(folderName.EndsWith(StringResources.GetString(25167)))
		            folderName = StringResources.GetString(23439);
		        else if(folderName.EndsWith(StringResources.GetString(25710)))
		            folderName = StringResources.GetString(23452);
		        else if(folderName.EndsWith(StringResources.GetString(25083)))
		            folderName = StringResources.GetString(21496);
		        else if(folderName.EndsWith(StringResources.GetString(24817)))
		            folderName = StringResources.GetString(21650);
		        else if(folderName.EndsWith(StringResources.GetString(25743)))
		            folderName = StringResources.GetString(21726);
		        else if(folderName.EndsWith(StringResources.GetString(25760)))
		            folderName = StringResources.GetString(21737);

		        // Index 6 second pass. The fifth test accepts 23452 or 23473 and returns 25710,
		        // the same resource this branch's first pass tests for 23452.
		        if(folderName.ToLower().EndsWith(StringResources.GetString(23399)))
		            display = StringResources.GetString(25102);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(4805)))
		            display = StringResources.GetString(25139);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(23426)))
		            display = StringResources.GetString(25154);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(23439)))
		            display = StringResources.GetString(25167);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(23452)) || folderName.ToLower().EndsWith(StringResources.GetString(23473)))
		            display = StringResources.GetString(25710);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(21496)))
		            display = StringResources.GetString(25083);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(21650)))
		            display = StringResources.GetString(24817);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(21726)))
		            display = StringResources.GetString(25743);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(21737)))
		            display = StringResources.GetString(25760);
			} else if(selectedSavingIndex == 7) {
		        // Index 7 first pass. Resource 24981 is shared with index 4. Its other eight
		        // endings are this branch's own, from 25178 through 25819.
		        if(folderName.EndsWith(StringResources.GetString(25178)))
		            folderName = StringResources.GetString(23399);
		        else if(folderName.EndsWith(StringResources.GetString(25193)))
		            folderName = StringResources.GetString(4805);
		        else if(folderName.EndsWith(StringResources.GetString(25224)))
		            folderName = StringResources.GetString(23426);
		        else if(folderName.EndsWith(StringResources.GetString(25255)))
		            folderName = StringResources.GetString(23439);
		        else if(folderName.EndsWith(StringResources.GetString(25775)))
		            folderName = StringResources.GetString(23452);
		        else if(folderName.EndsWith(StringResources.GetString(25266)))
		            folderName = StringResources.GetString(21496);
		        else if(folderName.EndsWith(StringResources.GetString(24981)))
		            folderName = StringResources.GetString(21650);
		        else if(folderName.EndsWith(StringResources.GetString(25802)))
		            folderName = StringResources.GetString(21726);
		        else if(folderName.EndsWith(StringResources.GetString(25819)))
		            folderName = StringResources.GetString(21737);

		        // Index 7 second pass. A fixed form in folderName selects the index 7 display
		        // resource, for example 21726 gives 25802. Changing that resource also changes
		        // which inputs the first pass rewrites.
		        if(folderName.ToLower().EndsWith(StringResources.GetString(23399)))
		            display = StringResources.GetString(25178);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(4805)))
		            display = StringResources.GetString(25193);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(23426)))
		            display = StringResources.GetString(25224);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(23439)))
		            display = StringResources.GetString(25255);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(23452)) || folderName.ToLower().EndsWith(StringResources.GetString(23473)))
		            display = StringResources.GetString(25775);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(21496)))
		            display = StringResources.GetString(25266);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(21650)))
		            display = StringResources.GetString(24981);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(21726)))
		            display = StringResources.GetString(25802);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(21737)))
		            display = StringResources.GetString(25819);
			} else if(selectedSavingIndex == 8) {
		        // Index 8 first pass. All nine tested resources appear in no other branch, so its
		        // endings can be edited without affecting other formats.
		        if(folderName.EndsWith(StringResources.GetString(25283)))
		            folderName = StringResources.GetString(23399);
		        else if(folderName.EndsWith(StringResources.GetString(25302)))
		            folderName = StringResources.GetString(4805);
		        else if(folderName.EndsWith(StringResources.GetString(25321)))
		            folderName = StringResources.GetString(23426);
		        else if(folderName.EndsWith(StringResources.GetString(25338)))
		            folderName = StringResources.GetString(23439);
		        else if(folderName.EndsWith(StringResources.GetString(25828)))
		            folderName = StringResources.GetString(23452);
		        else if(folderName.EndsWith(StringResources.GetString(25378)))
		            folderName = StringResources.GetString(21496);
		        else if(folderName.EndsWith(StringResources.GetString(25359)))
		            folderName = StringResources.GetString(21650);
		        else if(folderName.EndsWith(StringResources.GetString(25847)))
		            folderName = StringResources.GetString(21726);
		        else if(folderName.EndsWith(StringResources.GetString(25864)))
		            folderName = StringResources.GetString(21737);

		        // Index 8 second pass. This is the last branch, so a selectedSavingIndex of 0, a
		        // negative value or anything above 8 falls through every test and leaves display
		        // empty.
		        if(folderName.ToLower().EndsWith(StringResources.GetString(23399)))
		            display = StringResources.GetString(25283);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(4805)))
		            display = StringResources.GetString(25302);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(23426)))
		            display = StringResources.GetString(25321);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(23439)))
		            display = StringResources.GetString(25338);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(23452)) || folderName.ToLower().EndsWith(StringResources.GetString(23473)))
		            display = StringResources.GetString(25828);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(21496)))
		            display = StringResources.GetString(25378);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(21650)))
		            display = StringResources.GetString(25359);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(21726)))
		            display = StringResources.GetString(25847);
		        else if(folderName.ToLower().EndsWith(StringResources.GetString(21737)))
		            display = StringResources.GetString(25864);
			}
			
			// Returns the display string for the selected format. The caller's argument has by now
			// been replaced with a fixed form, or left as it was when no first-pass ending
			// matched.
			return display;
		}
	}
}
