/*
 * Rewrites a path string in place by running it through a long, fixed sequence of substring
 * replacements. All search and replacement texts come from StringResources.GetString lookups by
 * numeric id, so the file never shows the actual text. Which sequence runs depends on marker
 * substrings found in the path. Each Replace works on the output of the one before it, so the
 * order of the calls decides the final result. Any exception is swallowed, so callers get back
 * whatever state the string had reached.
 */
using System;
using Bootstrap;

namespace PSTConverterWizard
{
	public partial class MainWindow : System.Windows.Forms.Form
	{
		/// <summary>
		/// Takes the path by ref and returns nothing, so every assignment below writes straight to
		/// the caller's variable. A caller that wants to keep the untouched value has to copy it
		/// first. Calling it again on an already tidied path is not guaranteed to do nothing,
		/// because a later step can produce text that an earlier step searches for.
		/// </summary>
		private void TidyUpPath(ref string path)
		{
			// The whole body sits in this try. If path is null, the first IndexOf throws
			// NullReferenceException, the catch drops it, and path stays null. If any lookup or
			// Replace throws partway through a chain, the replacements already assigned remain in
			// path and the rest are skipped.
			try
			{
				// Chooses between two replacement sets. Each of the two marker texts is searched
				// ordinally and ignoring case from index 0, and finding either one selects the
				// first set. Only when neither is found does the else branch run. So a path
				// holding a marker in any casing never reaches the second set, even if the inner
				// check below then fails.
				if (path.IndexOf(StringResources.GetString(39726), 0, StringComparison.OrdinalIgnoreCase) >= 0 || path.IndexOf(StringResources.GetString(39747), 0, StringComparison.OrdinalIgnoreCase) >= 0)
				{
					// Second gate for the first set. This IndexOf overload compares with the
					// current culture and is case sensitive, unlike the case-insensitive checks
					// above. If this marker is missing, the method changes nothing, because an
					// outer match never falls through to the else branch.
					if (path.IndexOf(StringResources.GetString(39758), 0) >= 0)
					{
						// The first set starts here. Every Replace below is ordinal and case
						// sensitive and replaces all non-overlapping matches from left to right.
						// When nothing matches it returns an equal string. Text that matched the
						// case-insensitive gate in a different case will therefore not be
						// rewritten by these steps.
						path = path.Replace(StringResources.GetString(39761), "");
						// Each step sees the output of all earlier steps. For example, if one step
						// turned "ab" into "c" and a later step replaced "c" with "d", then "abc"
						// would end as "dd". Reordering, inserting or removing a line can change
						// results for paths that never contained the moved text.
						path = path.Replace(StringResources.GetString(39774), StringResources.GetString(39787));
						path = path.Replace(StringResources.GetString(39790), StringResources.GetString(39803));
						path = path.Replace(StringResources.GetString(39806), StringResources.GetString(39819));
						path = path.Replace(StringResources.GetString(39822), StringResources.GetString(39835));
						path = path.Replace(StringResources.GetString(39838), StringResources.GetString(39851));
						path = path.Replace(StringResources.GetString(39854), StringResources.GetString(39867));
						path = path.Replace(StringResources.GetString(39870), StringResources.GetString(39883));
						path = path.Replace(StringResources.GetString(39886), StringResources.GetString(39899));
						path = path.Replace(StringResources.GetString(39902), StringResources.GetString(39915));
						path = path.Replace(StringResources.GetString(39918), StringResources.GetString(39931));
						path = path.Replace(StringResources.GetString(39934), StringResources.GetString(39947));
						path = path.Replace(StringResources.GetString(39950), StringResources.GetString(39963));
						// Replacing with "" deletes every occurrence of the looked-up text. Later
						// searches then run on the shortened string, so pieces that this text
						// separated can join and form new matches.
						path = path.Replace(StringResources.GetString(39966), "");
						path = path.Replace(StringResources.GetString(39979), StringResources.GetString(39992));
						path = path.Replace(StringResources.GetString(39995), StringResources.GetString(40008));
						path = path.Replace(StringResources.GetString(40011), StringResources.GetString(40024));
						path = path.Replace(StringResources.GetString(40027), StringResources.GetString(40040));
						path = path.Replace(StringResources.GetString(40043), StringResources.GetString(40056));
						path = path.Replace(StringResources.GetString(40059), StringResources.GetString(40072));
						path = path.Replace(StringResources.GetString(40075), StringResources.GetString(40088));
						path = path.Replace(StringResources.GetString(40091), StringResources.GetString(40104));
						path = path.Replace(StringResources.GetString(40107), StringResources.GetString(40120));
						path = path.Replace(StringResources.GetString(40123), StringResources.GetString(40136));
						path = path.Replace(StringResources.GetString(40139), StringResources.GetString(40152));
						path = path.Replace(StringResources.GetString(40155), StringResources.GetString(40168));
						path = path.Replace(StringResources.GetString(40171), StringResources.GetString(40184));
						path = path.Replace(StringResources.GetString(40187), StringResources.GetString(40200));
						path = path.Replace(StringResources.GetString(40203), StringResources.GetString(40216));
						path = path.Replace(StringResources.GetString(40219), StringResources.GetString(40232));
						path = path.Replace(StringResources.GetString(40235), StringResources.GetString(40248));
						path = path.Replace(StringResources.GetString(40251), StringResources.GetString(40264));
						path = path.Replace(StringResources.GetString(40267), StringResources.GetString(40280));
						path = path.Replace(StringResources.GetString(40283), StringResources.GetString(40296));
						path = path.Replace(StringResources.GetString(40299), StringResources.GetString(40312));
						path = path.Replace(StringResources.GetString(40315), StringResources.GetString(40328));
						path = path.Replace(StringResources.GetString(40331), StringResources.GetString(40344));
						path = path.Replace(StringResources.GetString(40347), StringResources.GetString(40360));
						path = path.Replace(StringResources.GetString(40363), StringResources.GetString(40376));
						path = path.Replace(StringResources.GetString(40379), StringResources.GetString(40392));
						path = path.Replace(StringResources.GetString(40395), StringResources.GetString(40408));
						path = path.Replace(StringResources.GetString(40411), StringResources.GetString(40424));
						path = path.Replace(StringResources.GetString(40427), StringResources.GetString(40440));
						path = path.Replace(StringResources.GetString(40443), StringResources.GetString(40456));
						path = path.Replace(StringResources.GetString(40459), StringResources.GetString(40472));
						path = path.Replace(StringResources.GetString(40475), StringResources.GetString(40488));
						path = path.Replace(StringResources.GetString(40491), StringResources.GetString(40504));
						path = path.Replace(StringResources.GetString(40507), StringResources.GetString(40520));
						path = path.Replace(StringResources.GetString(40523), StringResources.GetString(40536));
						path = path.Replace(StringResources.GetString(40539), StringResources.GetString(40552));
						path = path.Replace(StringResources.GetString(40555), StringResources.GetString(40568));
						path = path.Replace(StringResources.GetString(40571), StringResources.GetString(40584));
						path = path.Replace(StringResources.GetString(40587), StringResources.GetString(40600));
						path = path.Replace(StringResources.GetString(40603), StringResources.GetString(40616));
						path = path.Replace(StringResources.GetString(40619), StringResources.GetString(40632));
						// Another plain deletion in the middle of the chain. The replacements that
						// follow match against the string with these occurrences already gone.
						path = path.Replace(StringResources.GetString(40635), "");
						path = path.Replace(StringResources.GetString(40648), StringResources.GetString(40661));
						path = path.Replace(StringResources.GetString(40664), StringResources.GetString(40677));
						path = path.Replace(StringResources.GetString(40680), StringResources.GetString(40693));
						path = path.Replace(StringResources.GetString(40696), StringResources.GetString(40709));
						path = path.Replace(StringResources.GetString(40712), StringResources.GetString(40725));
						path = path.Replace(StringResources.GetString(40728), StringResources.GetString(40741));
						path = path.Replace(StringResources.GetString(40744), StringResources.GetString(40757));
						path = path.Replace(StringResources.GetString(40760), StringResources.GetString(40773));
						path = path.Replace(StringResources.GetString(40776), StringResources.GetString(40789));
						path = path.Replace(StringResources.GetString(40792), StringResources.GetString(40805));
						path = path.Replace(StringResources.GetString(40808), StringResources.GetString(40821));
						path = path.Replace(StringResources.GetString(40824), StringResources.GetString(40837));
						path = path.Replace(StringResources.GetString(40840), StringResources.GetString(40853));
						path = path.Replace(StringResources.GetString(40856), StringResources.GetString(40869));
						path = path.Replace(StringResources.GetString(40872), StringResources.GetString(40885));
						path = path.Replace(StringResources.GetString(40888), StringResources.GetString(40901));
						path = path.Replace(StringResources.GetString(40904), StringResources.GetString(40917));
						path = path.Replace(StringResources.GetString(40920), StringResources.GetString(40933));
						path = path.Replace(StringResources.GetString(40936), StringResources.GetString(40949));
						path = path.Replace(StringResources.GetString(40952), StringResources.GetString(40965));
						path = path.Replace(StringResources.GetString(40968), StringResources.GetString(40981));
						path = path.Replace(StringResources.GetString(40984), StringResources.GetString(40997));
						path = path.Replace(StringResources.GetString(41000), StringResources.GetString(41013));
						path = path.Replace(StringResources.GetString(41016), StringResources.GetString(41029));
						path = path.Replace(StringResources.GetString(41032), StringResources.GetString(41045));
						path = path.Replace(StringResources.GetString(41048), StringResources.GetString(41061));
						path = path.Replace(StringResources.GetString(41064), StringResources.GetString(41077));
						path = path.Replace(StringResources.GetString(41080), StringResources.GetString(41093));
						path = path.Replace(StringResources.GetString(41096), StringResources.GetString(41109));
						path = path.Replace(StringResources.GetString(41112), StringResources.GetString(41125));
						path = path.Replace(StringResources.GetString(41128), StringResources.GetString(41141));
						path = path.Replace(StringResources.GetString(41144), StringResources.GetString(41157));
						path = path.Replace(StringResources.GetString(41160), StringResources.GetString(41173));
						path = path.Replace(StringResources.GetString(41176), StringResources.GetString(41189));
						path = path.Replace(StringResources.GetString(41192), StringResources.GetString(41205));
						path = path.Replace(StringResources.GetString(41208), StringResources.GetString(41221));
						path = path.Replace(StringResources.GetString(41224), StringResources.GetString(41237));
						path = path.Replace(StringResources.GetString(41240), StringResources.GetString(41253));
						path = path.Replace(StringResources.GetString(41256), StringResources.GetString(41269));
						path = path.Replace(StringResources.GetString(41272), StringResources.GetString(41285));
						// The closing steps of the first set. Two deletions follow, then one last
						// replacement that runs after all the others, so whatever it searches for
						// is matched in the fully rewritten string, including text the steps above
						// produced.
						path = path.Replace(StringResources.GetString(41288), StringResources.GetString(41307));
						path = path.Replace(StringResources.GetString(41310), "");
						path = path.Replace(StringResources.GetString(41329), "");
						// Resource id 9732 is the search text here but appears as a replacement
						// text in the second set. That set's output can therefore contain text
						// this step would match, although the two sets never both run in one call.
						path = path.Replace(StringResources.GetString(9732), StringResources.GetString(2547));
					}
				}
				else
				{
					// Gate for the second set. It uses a culture-sensitive, case-sensitive search
					// and requires a result greater than 0. A path where the marker is absent, or
					// present only at its very first character, passes through unchanged.
					if (path.IndexOf(StringResources.GetString(35232), 0) > 0)
					{
						// Many replacement ids in this set, such as 40552, 40568 and 40584, are
						// the same ids the first set uses as replacements, while the search ids
						// differ. So different source texts are mapped onto the first set's
						// outputs. Changing one of those shared resources changes the results of
						// both branches.
						path = path.Replace(StringResources.GetString(41332), StringResources.GetString(41329));
						path = path.Replace(StringResources.GetString(41343), StringResources.GetString(40552));
						path = path.Replace(StringResources.GetString(41354), StringResources.GetString(40568));
						path = path.Replace(StringResources.GetString(41365), StringResources.GetString(40584));
						path = path.Replace(StringResources.GetString(41376), StringResources.GetString(40600));
						path = path.Replace(StringResources.GetString(41387), StringResources.GetString(40616));
						path = path.Replace(StringResources.GetString(41398), StringResources.GetString(40632));
						path = path.Replace(StringResources.GetString(41409), StringResources.GetString(40661));
						path = path.Replace(StringResources.GetString(41420), StringResources.GetString(40677));
						path = path.Replace(StringResources.GetString(41431), StringResources.GetString(40693));
						path = path.Replace(StringResources.GetString(41442), StringResources.GetString(40709));
						path = path.Replace(StringResources.GetString(41453), StringResources.GetString(40725));
						// A deletion placed between mapping steps. The mapping steps after it work
						// on the string with this text already removed.
						path = path.Replace(StringResources.GetString(41464), "");
						path = path.Replace(StringResources.GetString(41475), StringResources.GetString(40789));
						path = path.Replace(StringResources.GetString(41486), StringResources.GetString(40805));
						path = path.Replace(StringResources.GetString(41497), StringResources.GetString(40821));
						path = path.Replace(StringResources.GetString(41508), StringResources.GetString(40837));
						path = path.Replace(StringResources.GetString(41519), StringResources.GetString(40853));
						path = path.Replace(StringResources.GetString(41530), StringResources.GetString(40869));
						path = path.Replace(StringResources.GetString(41541), "");
						path = path.Replace(StringResources.GetString(41552), StringResources.GetString(40901));
						path = path.Replace(StringResources.GetString(41563), StringResources.GetString(40917));
						// Replacement id 40424 is also a replacement id in the first set. Here it
						// is paired with a different search id, so both branches can produce the
						// same text from different inputs.
						path = path.Replace(StringResources.GetString(41574), StringResources.GetString(40424));
						path = path.Replace(StringResources.GetString(41585), StringResources.GetString(40933));
						path = path.Replace(StringResources.GetString(41596), StringResources.GetString(40949));
						path = path.Replace(StringResources.GetString(41607), StringResources.GetString(40965));
						path = path.Replace(StringResources.GetString(41618), StringResources.GetString(40981));
						path = path.Replace(StringResources.GetString(41629), StringResources.GetString(40997));
						path = path.Replace(StringResources.GetString(41640), StringResources.GetString(41013));
						path = path.Replace(StringResources.GetString(41651), StringResources.GetString(41029));
						// The replacement id 41329 is also the replacement in the first step of
						// this set, and a text the first set deletes. Two different search texts
						// in this set therefore end up as the same output.
						path = path.Replace(StringResources.GetString(41662), StringResources.GetString(41329));
						path = path.Replace(StringResources.GetString(41673), StringResources.GetString(41061));
						path = path.Replace(StringResources.GetString(41684), StringResources.GetString(41077));
						path = path.Replace(StringResources.GetString(41695), StringResources.GetString(41093));
						path = path.Replace(StringResources.GetString(41706), StringResources.GetString(41109));
						path = path.Replace(StringResources.GetString(41717), StringResources.GetString(41125));
						path = path.Replace(StringResources.GetString(41728), StringResources.GetString(41141));
						path = path.Replace(StringResources.GetString(41739), "");
						path = path.Replace(StringResources.GetString(41750), StringResources.GetString(41173));
						path = path.Replace(StringResources.GetString(41761), StringResources.GetString(41189));
						path = path.Replace(StringResources.GetString(41772), StringResources.GetString(41205));
						path = path.Replace(StringResources.GetString(41783), StringResources.GetString(41221));
						path = path.Replace(StringResources.GetString(41794), StringResources.GetString(41237));
						path = path.Replace(StringResources.GetString(41805), StringResources.GetString(41285));
						// A long run of deletions with only a few mappings mixed in. Since each
						// deletion shortens the string before the next search, surrounding text
						// can come together and match a later search text that was not present
						// before.
						path = path.Replace(StringResources.GetString(41816), "");
						path = path.Replace(StringResources.GetString(41827), "");
						path = path.Replace(StringResources.GetString(41838), "");
						path = path.Replace(StringResources.GetString(41849), "");
						path = path.Replace(StringResources.GetString(41860), "");
						path = path.Replace(StringResources.GetString(41871), "");
						path = path.Replace(StringResources.GetString(41882), "");
						// Amid the deletions, this step maps onto replacement id 39931, which the
						// first set also produces. The steps that follow see that output.
						path = path.Replace(StringResources.GetString(41893), StringResources.GetString(39931));
						path = path.Replace(StringResources.GetString(41904), "");
						path = path.Replace(StringResources.GetString(41915), "");
						path = path.Replace(StringResources.GetString(41926), StringResources.GetString(14999));
						path = path.Replace(StringResources.GetString(41937), "");
						path = path.Replace(StringResources.GetString(41948), "");
						path = path.Replace(StringResources.GetString(41959), "");
						path = path.Replace(StringResources.GetString(41970), "");
						path = path.Replace(StringResources.GetString(41981), "");
						path = path.Replace(StringResources.GetString(41992), "");
						path = path.Replace(StringResources.GetString(42003), "");
						path = path.Replace(StringResources.GetString(42014), "");
						path = path.Replace(StringResources.GetString(42025), "");
						path = path.Replace(StringResources.GetString(42036), StringResources.GetString(40184));
						path = path.Replace(StringResources.GetString(42047), "");
						path = path.Replace(StringResources.GetString(42058), "");
						path = path.Replace(StringResources.GetString(42069), "");
						// From here the set mostly maps texts onto new replacement ids, several of
						// which are used nowhere else in this method. Later searches in this set
						// may still match text inserted here.
						path = path.Replace(StringResources.GetString(42080), StringResources.GetString(42091));
						path = path.Replace(StringResources.GetString(42094), StringResources.GetString(8256));
						path = path.Replace(StringResources.GetString(42105), StringResources.GetString(42116));
						path = path.Replace(StringResources.GetString(42119), StringResources.GetString(42130));
						// The output id 9732 is the first set's final search text. Because this
						// call is in the second set, that search is not applied to it in the same
						// call.
						path = path.Replace(StringResources.GetString(42133), StringResources.GetString(9732));
						path = path.Replace(StringResources.GetString(42144), StringResources.GetString(42155));
						path = path.Replace(StringResources.GetString(42160), StringResources.GetString(42171));
						path = path.Replace(StringResources.GetString(42174), StringResources.GetString(30183));
						path = path.Replace(StringResources.GetString(42185), StringResources.GetString(42196));
						path = path.Replace(StringResources.GetString(42199), StringResources.GetString(42210));
						path = path.Replace(StringResources.GetString(42213), StringResources.GetString(42224));
						// The output id 35232 is the marker that gated this branch. After this
						// step the marker's text may appear at new positions, which matters if the
						// path goes through this method again.
						path = path.Replace(StringResources.GetString(42227), StringResources.GetString(35232));
						path = path.Replace(StringResources.GetString(42238), StringResources.GetString(37588));
						path = path.Replace(StringResources.GetString(42249), StringResources.GetString(30189));
						path = path.Replace(StringResources.GetString(42260), StringResources.GetString(35332));
						// The output id 39758 is the first set's inner gate marker. A path tidied
						// here may later satisfy that gate, provided one of the outer
						// case-insensitive markers is also present.
						path = path.Replace(StringResources.GetString(42271), StringResources.GetString(39758));
						path = path.Replace(StringResources.GetString(42282), StringResources.GetString(35179));
						path = path.Replace(StringResources.GetString(42293), StringResources.GetString(42304));
						path = path.Replace(StringResources.GetString(42307), StringResources.GetString(42318));
						path = path.Replace(StringResources.GetString(42321), StringResources.GetString(42332));
						path = path.Replace(StringResources.GetString(42335), "");
						path = path.Replace(StringResources.GetString(42346), StringResources.GetString(42357));
						path = path.Replace(StringResources.GetString(42360), StringResources.GetString(42371));
						path = path.Replace(StringResources.GetString(42374), StringResources.GetString(40296));
						path = path.Replace(StringResources.GetString(42385), StringResources.GetString(42396));
						path = path.Replace(StringResources.GetString(42399), StringResources.GetString(42410));
						path = path.Replace(StringResources.GetString(42413), StringResources.GetString(42424));
						path = path.Replace(StringResources.GetString(42427), StringResources.GetString(42438));
						path = path.Replace(StringResources.GetString(42441), StringResources.GetString(42452));
						path = path.Replace(StringResources.GetString(42455), StringResources.GetString(40488));
						// Search id 41629 was already replaced with 40997 earlier in this set, and
						// every occurrence then went. So this call only matches occurrences formed
						// since then by the steps in between.
						path = path.Replace(StringResources.GetString(41629), StringResources.GetString(40997));
						path = path.Replace(StringResources.GetString(42466), StringResources.GetString(42477));
						path = path.Replace(StringResources.GetString(42480), StringResources.GetString(42491));
						path = path.Replace(StringResources.GetString(42494), StringResources.GetString(42505));
						path = path.Replace(StringResources.GetString(42508), StringResources.GetString(42519));
						path = path.Replace(StringResources.GetString(42522), StringResources.GetString(42533));
						path = path.Replace(StringResources.GetString(42536), StringResources.GetString(42547));
						path = path.Replace(StringResources.GetString(42550), StringResources.GetString(42561));
						path = path.Replace(StringResources.GetString(42564), StringResources.GetString(42575));
						path = path.Replace(StringResources.GetString(42578), StringResources.GetString(42589));
						path = path.Replace(StringResources.GetString(42592), StringResources.GetString(42603));
						path = path.Replace(StringResources.GetString(42606), StringResources.GetString(40741));
						path = path.Replace(StringResources.GetString(42617), StringResources.GetString(42628));
						// Repeats an earlier pairing of search id 42346 with replacement id 42357.
						// It can only match text built by the steps between the two calls, because
						// the earlier call already removed every occurrence present at that time.
						path = path.Replace(StringResources.GetString(42346), StringResources.GetString(42357));
					}
				}
			}
			catch (Exception)
			{
			}
		}
	}
}
