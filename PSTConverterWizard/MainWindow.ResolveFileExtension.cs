/*
 * Maps a file name's ending to one fixed form and returns the matching display string for the
 * output format currently chosen in the wizard. ResolveFileExtension reads the form's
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
		private string ResolveFileExtension(ref string _sentAs) 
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
		        // test would take it. When nothing matches, _sentAs is left unchanged and the
		        // second pass still runs on the caller's original text.
		        if(_sentAs.EndsWith(StringResources.GetString(24347)))
		            _sentAs = StringResources.GetString(23399);
		        else if(_sentAs.EndsWith(StringResources.GetString(24382)))
		            _sentAs = StringResources.GetString(4805);
		        else if(_sentAs.EndsWith(StringResources.GetString(24403)))
		            _sentAs = StringResources.GetString(23426);
		        else if(_sentAs.EndsWith(StringResources.GetString(24426)))
		            _sentAs = StringResources.GetString(23439);
		        else if(_sentAs.EndsWith(StringResources.GetString(24445)))
		            _sentAs = StringResources.GetString(23452);
		        else if(_sentAs.EndsWith(StringResources.GetString(24489)))
		            _sentAs = StringResources.GetString(21496);
		        else if(_sentAs.EndsWith(StringResources.GetString(24476)))
		            _sentAs = StringResources.GetString(21650);
		        else if(_sentAs.EndsWith(StringResources.GetString(25403)))
		            _sentAs = StringResources.GetString(21726);
		        else if(_sentAs.EndsWith(StringResources.GetString(25414)))
		            _sentAs = StringResources.GetString(21737);

		        // Second pass: lowercases _sentAs but not the resource text, so a match needs the
		        // resource's ending to equal the lowercased input. It runs even when the first
		        // pass matched nothing. An input that already ends in a fixed form still gets a
		        // display string. For example, input ending with resource 23439 skips the first
		        // pass and then sets display to resource 24426. Input ending with 23473 gives the
		        // same display as 23452, though no first-pass test ever writes 23473.
		        if(_sentAs.ToLower().EndsWith(StringResources.GetString(23399)))
		            display = StringResources.GetString(24347);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(4805)))
		            display = StringResources.GetString(24382);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(23426)))
		            display = StringResources.GetString(24403);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(23439)))
		            display = StringResources.GetString(24426);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(23452)) || _sentAs.ToLower().EndsWith(StringResources.GetString(23473)))
		            display = StringResources.GetString(24445);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(21496)))
		            display = StringResources.GetString(24489);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(21650)))
		            display = StringResources.GetString(24476);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(21726)))
		            display = StringResources.GetString(25403);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(21737)))
		            display = StringResources.GetString(25414);
			} else if(selectedSavingIndex == 2) {
				// Index 2 follows the same two-pass pattern with its own display resources.
				// Tracing one pair: input ending with resource 24621 is replaced by 23439. The
				// second pass then finds 23439 and sets display back to 24621.
				if(_sentAs.EndsWith(StringResources.GetString(24520)))
					_sentAs = StringResources.GetString(23399);
				else if(_sentAs.EndsWith(StringResources.GetString(24557)))
					_sentAs = StringResources.GetString(4805);
				else if(_sentAs.EndsWith(StringResources.GetString(24594)))
					_sentAs = StringResources.GetString(23426);
				else if(_sentAs.EndsWith(StringResources.GetString(24621)))
					_sentAs = StringResources.GetString(23439);
				else if(_sentAs.EndsWith(StringResources.GetString(25431)))
					_sentAs = StringResources.GetString(23452);
				else if(_sentAs.EndsWith(StringResources.GetString(24663)))
					_sentAs = StringResources.GetString(21496);
				else if(_sentAs.EndsWith(StringResources.GetString(24642)))
					_sentAs = StringResources.GetString(21650);
				else if(_sentAs.EndsWith(StringResources.GetString(25464)))
					_sentAs = StringResources.GetString(21726);
				else if(_sentAs.EndsWith(StringResources.GetString(25477)))
					_sentAs = StringResources.GetString(21737);
			      
				// Matches the fixed forms in the same order as the index 1 second pass. The OR on
				// the fifth test again lets 23452 or 23473 select display resource 25431.
				if(_sentAs.ToLower().EndsWith(StringResources.GetString(23399)))
		            display = StringResources.GetString(24520);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(4805)))
		            display = StringResources.GetString(24557);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(23426)))
		            display = StringResources.GetString(24594);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(23439)))
		            display = StringResources.GetString(24621);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(23452)) || _sentAs.ToLower().EndsWith(StringResources.GetString(23473)))
		            display = StringResources.GetString(25431);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(21496)))
		            display = StringResources.GetString(24663);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(21650)))
		            display = StringResources.GetString(24642);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(21726)))
		            display = StringResources.GetString(25464);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(21737)))
		            display = StringResources.GetString(25477);
			} else if(selectedSavingIndex == 3) {
		        // Index 3 first pass. Its first test checks resource 25488 and writes 23399. Its
		        // sixth and seventh tests use resources 24834 and 24817. 24817 is also used in the
		        // first passes of indexes 5 and 6, so editing that resource changes matching for
		        // all three formats.
		        if(_sentAs.EndsWith(StringResources.GetString(25488)))
		            _sentAs = StringResources.GetString(23399);
		        else if(_sentAs.EndsWith(StringResources.GetString(24717)))
		            _sentAs = StringResources.GetString(4805);
		        else if(_sentAs.EndsWith(StringResources.GetString(24740)))
		            _sentAs = StringResources.GetString(23426);
		        else if(_sentAs.EndsWith(StringResources.GetString(24763)))
		            _sentAs = StringResources.GetString(23439);
		        else if(_sentAs.EndsWith(StringResources.GetString(25523)))
		            _sentAs = StringResources.GetString(23452);
		        else if(_sentAs.EndsWith(StringResources.GetString(24834)))
		            _sentAs = StringResources.GetString(21496);
		        else if(_sentAs.EndsWith(StringResources.GetString(24817)))
		            _sentAs = StringResources.GetString(21650);
		        else if(_sentAs.EndsWith(StringResources.GetString(25558)))
		            _sentAs = StringResources.GetString(21726);
		        else if(_sentAs.EndsWith(StringResources.GetString(25575)))
		            _sentAs = StringResources.GetString(21737);

		        // Picks index 3 display strings from the fixed form now in _sentAs. The first and
		        // fifth results are resources 24680 and 24780, which do not appear among this
		        // branch's first-pass tests. The other seven results reuse the resource IDs tested
		        // in the first pass.
		        if(_sentAs.ToLower().EndsWith(StringResources.GetString(23399)))
		            display = StringResources.GetString(24680);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(4805)))
		            display = StringResources.GetString(24717);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(23426)))
		            display = StringResources.GetString(24740);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(23439)))
		            display = StringResources.GetString(24763);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(23452)) || _sentAs.ToLower().EndsWith(StringResources.GetString(23473)))
		            display = StringResources.GetString(24780);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(21496)))
		            display = StringResources.GetString(24834);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(21650)))
		            display = StringResources.GetString(24817);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(21726)))
		            display = StringResources.GetString(25558);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(21737)))
		            display = StringResources.GetString(25575);
			} else if(selectedSavingIndex == 4) {
		        // Index 4 first pass. Resource 24981 in its seventh test is also tested by index
		        // 7. Both branches map it to fixed form 21650.
		        if(_sentAs.EndsWith(StringResources.GetString(24851)))
		            _sentAs = StringResources.GetString(23399);
		        else if(_sentAs.EndsWith(StringResources.GetString(24892)))
		            _sentAs = StringResources.GetString(4805);
		        else if(_sentAs.EndsWith(StringResources.GetString(24929)))
		            _sentAs = StringResources.GetString(23426);
		        else if(_sentAs.EndsWith(StringResources.GetString(24964)))
		            _sentAs = StringResources.GetString(23439);
		        else if(_sentAs.EndsWith(StringResources.GetString(25590)))
		            _sentAs = StringResources.GetString(23452);
		        else if(_sentAs.EndsWith(StringResources.GetString(25002)))
		            _sentAs = StringResources.GetString(21496);
		        else if(_sentAs.EndsWith(StringResources.GetString(24981)))
		            _sentAs = StringResources.GetString(21650);
		        else if(_sentAs.EndsWith(StringResources.GetString(25627)))
		            _sentAs = StringResources.GetString(21726);
		        else if(_sentAs.EndsWith(StringResources.GetString(25640)))
		            _sentAs = StringResources.GetString(21737);

		        // Index 4 second pass. Each display resource here is the same one its first pass
		        // tests for the matching fixed form, so a matched input comes back as the display
		        // string it started with.
		        if(_sentAs.ToLower().EndsWith(StringResources.GetString(23399)))
		            display = StringResources.GetString(24851);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(4805)))
		            display = StringResources.GetString(24892);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(23426)))
		            display = StringResources.GetString(24929);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(23439)))
		            display = StringResources.GetString(24964);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(23452)) || _sentAs.ToLower().EndsWith(StringResources.GetString(23473)))
		            display = StringResources.GetString(25590);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(21496)))
		            display = StringResources.GetString(25002);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(21650)))
		            display = StringResources.GetString(24981);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(21726)))
		            display = StringResources.GetString(25627);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(21737)))
		            display = StringResources.GetString(25640);
			} else if(selectedSavingIndex == 5) {
		        // Index 5 first pass. Resources 25083 and 24817 are shared with index 6, so for
		        // those two endings the two formats rewrite the input identically.
		        if(_sentAs.EndsWith(StringResources.GetString(25021)))
		            _sentAs = StringResources.GetString(23399);
		        else if(_sentAs.EndsWith(StringResources.GetString(25044)))
		            _sentAs = StringResources.GetString(4805);
		        else if(_sentAs.EndsWith(StringResources.GetString(25057)))
		            _sentAs = StringResources.GetString(23426);
		        else if(_sentAs.EndsWith(StringResources.GetString(25070)))
		            _sentAs = StringResources.GetString(23439);
		        else if(_sentAs.EndsWith(StringResources.GetString(25651)))
		            _sentAs = StringResources.GetString(23452);
		        else if(_sentAs.EndsWith(StringResources.GetString(25083)))
		            _sentAs = StringResources.GetString(21496);
		        else if(_sentAs.EndsWith(StringResources.GetString(24817)))
		            _sentAs = StringResources.GetString(21650);
		        else if(_sentAs.EndsWith(StringResources.GetString(25666)))
		            _sentAs = StringResources.GetString(21726);
		        else if(_sentAs.EndsWith(StringResources.GetString(25685)))
		            _sentAs = StringResources.GetString(21737);

		        // Index 5 second pass. Display for fixed forms 21496 and 21650 comes from the
		        // shared resources 25083 and 24817. These return values therefore match index 6's
		        // for the same fixed forms.
		        if(_sentAs.ToLower().EndsWith(StringResources.GetString(23399)))
		            display = StringResources.GetString(25021);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(4805)))
		            display = StringResources.GetString(25044);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(23426)))
		            display = StringResources.GetString(25057);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(23439)))
		            display = StringResources.GetString(25070);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(23452)) || _sentAs.ToLower().EndsWith(StringResources.GetString(23473)))
		            display = StringResources.GetString(25651);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(21496)))
		            display = StringResources.GetString(25083);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(21650)))
		            display = StringResources.GetString(24817);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(21726)))
		            display = StringResources.GetString(25666);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(21737)))
		            display = StringResources.GetString(25685);
			} else if(selectedSavingIndex == 6) {
		        // Index 6 first pass. It reuses 25083 and 24817 from index 5 but has its own
		        // resources for the other seven endings, including 25710 for fixed form 23452.
		        if(_sentAs.EndsWith(StringResources.GetString(25102)))
		            _sentAs = StringResources.GetString(23399);
		        else if(_sentAs.EndsWith(StringResources.GetString(25139)))
		            _sentAs = StringResources.GetString(4805);
		        else if(_sentAs.EndsWith(StringResources.GetString(25154)))
		            _sentAs = StringResources.GetString(23426);
		        else if(_sentAs.EndsWith(StringResources.GetString(25167)))
		            _sentAs = StringResources.GetString(23439);
		        else if(_sentAs.EndsWith(StringResources.GetString(25710)))
		            _sentAs = StringResources.GetString(23452);
		        else if(_sentAs.EndsWith(StringResources.GetString(25083)))
		            _sentAs = StringResources.GetString(21496);
		        else if(_sentAs.EndsWith(StringResources.GetString(24817)))
		            _sentAs = StringResources.GetString(21650);
		        else if(_sentAs.EndsWith(StringResources.GetString(25743)))
		            _sentAs = StringResources.GetString(21726);
		        else if(_sentAs.EndsWith(StringResources.GetString(25760)))
		            _sentAs = StringResources.GetString(21737);

		        // Index 6 second pass. The fifth test accepts 23452 or 23473 and returns 25710,
		        // the same resource this branch's first pass tests for 23452.
		        if(_sentAs.ToLower().EndsWith(StringResources.GetString(23399)))
		            display = StringResources.GetString(25102);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(4805)))
		            display = StringResources.GetString(25139);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(23426)))
		            display = StringResources.GetString(25154);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(23439)))
		            display = StringResources.GetString(25167);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(23452)) || _sentAs.ToLower().EndsWith(StringResources.GetString(23473)))
		            display = StringResources.GetString(25710);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(21496)))
		            display = StringResources.GetString(25083);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(21650)))
		            display = StringResources.GetString(24817);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(21726)))
		            display = StringResources.GetString(25743);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(21737)))
		            display = StringResources.GetString(25760);
			} else if(selectedSavingIndex == 7) {
		        // Index 7 first pass. Resource 24981 is shared with index 4. Its other eight
		        // endings are this branch's own, from 25178 through 25819.
		        if(_sentAs.EndsWith(StringResources.GetString(25178)))
		            _sentAs = StringResources.GetString(23399);
		        else if(_sentAs.EndsWith(StringResources.GetString(25193)))
		            _sentAs = StringResources.GetString(4805);
		        else if(_sentAs.EndsWith(StringResources.GetString(25224)))
		            _sentAs = StringResources.GetString(23426);
		        else if(_sentAs.EndsWith(StringResources.GetString(25255)))
		            _sentAs = StringResources.GetString(23439);
		        else if(_sentAs.EndsWith(StringResources.GetString(25775)))
		            _sentAs = StringResources.GetString(23452);
		        else if(_sentAs.EndsWith(StringResources.GetString(25266)))
		            _sentAs = StringResources.GetString(21496);
		        else if(_sentAs.EndsWith(StringResources.GetString(24981)))
		            _sentAs = StringResources.GetString(21650);
		        else if(_sentAs.EndsWith(StringResources.GetString(25802)))
		            _sentAs = StringResources.GetString(21726);
		        else if(_sentAs.EndsWith(StringResources.GetString(25819)))
		            _sentAs = StringResources.GetString(21737);

		        // Index 7 second pass. A fixed form in _sentAs selects the index 7 display
		        // resource, for example 21726 gives 25802. Changing that resource also changes
		        // which inputs the first pass rewrites.
		        if(_sentAs.ToLower().EndsWith(StringResources.GetString(23399)))
		            display = StringResources.GetString(25178);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(4805)))
		            display = StringResources.GetString(25193);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(23426)))
		            display = StringResources.GetString(25224);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(23439)))
		            display = StringResources.GetString(25255);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(23452)) || _sentAs.ToLower().EndsWith(StringResources.GetString(23473)))
		            display = StringResources.GetString(25775);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(21496)))
		            display = StringResources.GetString(25266);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(21650)))
		            display = StringResources.GetString(24981);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(21726)))
		            display = StringResources.GetString(25802);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(21737)))
		            display = StringResources.GetString(25819);
			} else if(selectedSavingIndex == 8) {
		        // Index 8 first pass. All nine tested resources appear in no other branch, so its
		        // endings can be edited without affecting other formats.
		        if(_sentAs.EndsWith(StringResources.GetString(25283)))
		            _sentAs = StringResources.GetString(23399);
		        else if(_sentAs.EndsWith(StringResources.GetString(25302)))
		            _sentAs = StringResources.GetString(4805);
		        else if(_sentAs.EndsWith(StringResources.GetString(25321)))
		            _sentAs = StringResources.GetString(23426);
		        else if(_sentAs.EndsWith(StringResources.GetString(25338)))
		            _sentAs = StringResources.GetString(23439);
		        else if(_sentAs.EndsWith(StringResources.GetString(25828)))
		            _sentAs = StringResources.GetString(23452);
		        else if(_sentAs.EndsWith(StringResources.GetString(25378)))
		            _sentAs = StringResources.GetString(21496);
		        else if(_sentAs.EndsWith(StringResources.GetString(25359)))
		            _sentAs = StringResources.GetString(21650);
		        else if(_sentAs.EndsWith(StringResources.GetString(25847)))
		            _sentAs = StringResources.GetString(21726);
		        else if(_sentAs.EndsWith(StringResources.GetString(25864)))
		            _sentAs = StringResources.GetString(21737);

		        // Index 8 second pass. This is the last branch, so a selectedSavingIndex of 0, a
		        // negative value or anything above 8 falls through every test and leaves display
		        // empty.
		        if(_sentAs.ToLower().EndsWith(StringResources.GetString(23399)))
		            display = StringResources.GetString(25283);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(4805)))
		            display = StringResources.GetString(25302);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(23426)))
		            display = StringResources.GetString(25321);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(23439)))
		            display = StringResources.GetString(25338);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(23452)) || _sentAs.ToLower().EndsWith(StringResources.GetString(23473)))
		            display = StringResources.GetString(25828);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(21496)))
		            display = StringResources.GetString(25378);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(21650)))
		            display = StringResources.GetString(25359);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(21726)))
		            display = StringResources.GetString(25847);
		        else if(_sentAs.ToLower().EndsWith(StringResources.GetString(21737)))
		            display = StringResources.GetString(25864);
			}
			
			// Returns the display string for the selected format. The caller's argument has by now
			// been replaced with a fixed form, or left as it was when no first-pass ending
			// matched.
			return display;
		}
	}
}
