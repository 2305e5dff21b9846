/*
 * Rewrites a string in place by running it through a fixed, ordered series of substring
 * replacements, where every search string and most replacement strings are fetched from
 * StringResources.GetString by integer ID. A first gate picks one of two replacement lists. If the
 * text contains either of two entries (ordinal, ignoring case) and also a third entry, the first
 * list runs. Otherwise, if it contains another entry, the second list runs; in any other case the
 * text is left as it was. Each step works on the output of the one before, so the order of steps
 * is part of the rules. The result is written back through the ref parameter after every step, and
 * any exception is swallowed.
 */
using System;
using System.Text;
using System.Timers;
using System.Windows.Forms;
using Bootstrap;
using Timer = System.Timers.Timer;

namespace PSTConverterWizard
{
    public partial class MainWindow : Form
    {
        /// <summary>
        /// The string is taken by ref so the rewritten value replaces the caller's variable; there
        /// is no return value and no success flag. The method reads no field of MainWindow, so its
        /// outcome depends only on the argument and on what GetString returns for each ID. A null
        /// argument makes the first IndexOf throw; the catch absorbs that, and the caller's
        /// variable stays null.
        /// </summary>
        private void SanitizeText(ref string text)
        {
            // Every lookup and replacement sits inside this try, and the catch below takes any
            // exception without a type filter. Each step assigns to the ref parameter at once, so
            // a failure midway leaves the caller's text partly rewritten: steps before the failure
            // are applied and steps after it are skipped. For example, if GetString returned null
            // for a search entry, Replace would throw ArgumentNullException and the method would
            // end there.
            try
            {
                // This is the gate for the first list, and either of two entries anywhere in the
                // text satisfies it, compared ordinally without regard to case. IndexOf yields -1
                // when the entry is absent and its position otherwise, so the ">= 0" test also
                // counts a match at position 0. Once this gate passes, the else-if branch is never
                // evaluated, even when the inner check then fails and nothing is replaced.
                if (text.IndexOf(StringResources.GetString(35867),
                     StringComparison.OrdinalIgnoreCase) >= 0
                    || text.IndexOf(StringResources.GetString(35888),
                           StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    // This inner check uses the IndexOf overload with no comparison argument,
                    // which is current-culture and case-sensitive, unlike the ordinal,
                    // case-insensitive checks above. Its outcome can therefore depend on the
                    // thread's culture. If it finds nothing, the method ends with the text
                    // unchanged.
                    if (text.IndexOf(StringResources.GetString(35899)) >= 0)
                    {
                        // Passing an empty replacement deletes every occurrence of entry 35902.
                        // Replace matches ordinally and case-sensitively, scans left to right and
                        // does not rescan the text it has just inserted, so a single call never
                        // loops on its own output.
                        text =
                            text.Replace(StringResources.GetString(35902),
                                "");
                        // Steps run strictly in the listed order, and each search string is
                        // matched against the text produced by all earlier steps. For example, if
                        // one step turns A into B and a later step turns B into C, an input A ends
                        // as C. If the two steps were swapped, the same input would end as B.
                        text =
                            text.Replace(StringResources.GetString(35915),
                                StringResources.GetString(35928));
                        // A step can grow or shrink the text. For example, a 20-character text
                        // holding two matches of a 3-character entry, each replaced by a
                        // 5-character entry, becomes 24 characters. The method carries no
                        // positions between steps, only the whole string, so these shifts do not
                        // disturb later steps.
                        text =
                            text.Replace(StringResources.GetString(35931),
                                StringResources.GetString(35944));
                        text =
                            text.Replace(StringResources.GetString(35947),
                                StringResources.GetString(35960));
                        // Each lookup runs again on every step of every call, and the method keeps
                        // no table of pairs. Adding, removing or moving a rule therefore means
                        // editing these statements, and the position chosen decides which earlier
                        // outputs the new rule can see.
                        text =
                            text.Replace(StringResources.GetString(35963),
                                StringResources.GetString(35976));
                        text =
                            text.Replace(StringResources.GetString(35979),
                                StringResources.GetString(35992));
                        text =
                            text.Replace(StringResources.GetString(35995),
                                StringResources.GetString(36008));
                        text =
                            text.Replace(StringResources.GetString(36011),
                                StringResources.GetString(36024));
                        text =
                            text.Replace(StringResources.GetString(36027),
                                StringResources.GetString(36040));
                        text =
                            text.Replace(StringResources.GetString(36043),
                                StringResources.GetString(36056));
                        text =
                            text.Replace(StringResources.GetString(36059),
                                StringResources.GetString(36072));
                        text =
                            text.Replace(StringResources.GetString(36075),
                                StringResources.GetString(36088));
                        text =
                            text.Replace(StringResources.GetString(36091),
                                StringResources.GetString(36104));
                        // Deletes entry 36107. Later steps see the shortened text, so a deletion
                        // can bring the characters on either side of a removed match together into
                        // a new match for a later search string.
                        text =
                            text.Replace(StringResources.GetString(36107),
                                "");
                        text =
                            text.Replace(StringResources.GetString(36120),
                                StringResources.GetString(36133));
                        text =
                            text.Replace(StringResources.GetString(36136),
                                StringResources.GetString(36149));
                        text =
                            text.Replace(StringResources.GetString(36152),
                                StringResources.GetString(36165));
                        text =
                            text.Replace(StringResources.GetString(36168),
                                StringResources.GetString(36181));
                        text =
                            text.Replace(StringResources.GetString(36184),
                                StringResources.GetString(36197));
                        text =
                            text.Replace(StringResources.GetString(36200),
                                StringResources.GetString(36213));
                        // The lookups happen right before each Replace. If GetString throws for
                        // any ID, every step from that point on is skipped for this call.
                        text =
                            text.Replace(StringResources.GetString(36216),
                                StringResources.GetString(36229));
                        text =
                            text.Replace(StringResources.GetString(36232),
                                StringResources.GetString(36245));
                        text =
                            text.Replace(StringResources.GetString(36248),
                                StringResources.GetString(36261));
                        text =
                            text.Replace(StringResources.GetString(36264),
                                StringResources.GetString(36277));
                        text =
                            text.Replace(StringResources.GetString(36280),
                                StringResources.GetString(36293));
                        // If a search entry does not occur at this point, the step leaves the
                        // content unchanged. A step only has an effect when its entry is present
                        // after all the steps before it.
                        text =
                            text.Replace(StringResources.GetString(36296),
                                StringResources.GetString(36309));
                        text =
                            text.Replace(StringResources.GetString(36312),
                                StringResources.GetString(36325));
                        text =
                            text.Replace(StringResources.GetString(36328),
                                StringResources.GetString(36341));
                        text =
                            text.Replace(StringResources.GetString(36344),
                                StringResources.GetString(36357));
                        text =
                            text.Replace(StringResources.GetString(36360),
                                StringResources.GetString(36373));
                        text =
                            text.Replace(StringResources.GetString(36376),
                                StringResources.GetString(36389));
                        text =
                            text.Replace(StringResources.GetString(36392),
                                StringResources.GetString(36405));
                        text =
                            text.Replace(StringResources.GetString(36408),
                                StringResources.GetString(36421));
                        text =
                            text.Replace(StringResources.GetString(36424),
                                StringResources.GetString(36437));
                        text =
                            text.Replace(StringResources.GetString(36440),
                                StringResources.GetString(36453));
                        text =
                            text.Replace(StringResources.GetString(36456),
                                StringResources.GetString(36469));
                        text =
                            text.Replace(StringResources.GetString(36472),
                                StringResources.GetString(36485));
                        text =
                            text.Replace(StringResources.GetString(36488),
                                StringResources.GetString(36501));
                        text =
                            text.Replace(StringResources.GetString(36504),
                                StringResources.GetString(36517));
                        text =
                            text.Replace(StringResources.GetString(36520),
                                StringResources.GetString(36533));
                        text =
                            text.Replace(StringResources.GetString(36536),
                                StringResources.GetString(36549));
                        // The replacement value here, entry 36565, is also the output of one step
                        // in the second list, so both lists produce that entry from different
                        // search strings.
                        text =
                            text.Replace(StringResources.GetString(36552),
                                StringResources.GetString(36565));
                        text =
                            text.Replace(StringResources.GetString(36568),
                                StringResources.GetString(36581));
                        text =
                            text.Replace(StringResources.GetString(36584),
                                StringResources.GetString(36597));
                        text =
                            text.Replace(StringResources.GetString(36600),
                                StringResources.GetString(36613));
                        text =
                            text.Replace(StringResources.GetString(36616),
                                StringResources.GetString(36629));
                        text =
                            text.Replace(StringResources.GetString(36632),
                                StringResources.GetString(36645));
                        text =
                            text.Replace(StringResources.GetString(36648),
                                StringResources.GetString(36661));
                        text =
                            text.Replace(StringResources.GetString(36664),
                                StringResources.GetString(36677));
                        // Many of the replacement values from here on, starting with entry 36693,
                        // reappear as replacement values in the second list. Changing one of those
                        // entries changes the output of both lists.
                        text =
                            text.Replace(StringResources.GetString(36680),
                                StringResources.GetString(36693));
                        text =
                            text.Replace(StringResources.GetString(36696),
                                StringResources.GetString(36709));
                        text =
                            text.Replace(StringResources.GetString(36712),
                                StringResources.GetString(36725));
                        text =
                            text.Replace(StringResources.GetString(36728),
                                StringResources.GetString(36741));
                        text =
                            text.Replace(StringResources.GetString(36744),
                                StringResources.GetString(36757));
                        text =
                            text.Replace(StringResources.GetString(36760),
                                StringResources.GetString(36773));
                        // Deletes entry 36776 in the middle of the replacement run. Any occurrence
                        // present now is removed, including one formed by the steps above; steps
                        // below cannot see it.
                        text =
                            text.Replace(StringResources.GetString(36776),
                                "");
                        text =
                            text.Replace(StringResources.GetString(36789),
                                StringResources.GetString(36802));
                        text =
                            text.Replace(StringResources.GetString(36805),
                                StringResources.GetString(36818));
                        text =
                            text.Replace(StringResources.GetString(36821),
                                StringResources.GetString(36834));
                        text =
                            text.Replace(StringResources.GetString(36837),
                                StringResources.GetString(36850));
                        text =
                            text.Replace(StringResources.GetString(36853),
                                StringResources.GetString(36866));
                        text =
                            text.Replace(StringResources.GetString(36869),
                                StringResources.GetString(36882));
                        text =
                            text.Replace(StringResources.GetString(36885),
                                StringResources.GetString(36898));
                        text =
                            text.Replace(StringResources.GetString(36901),
                                StringResources.GetString(36914));
                        text =
                            text.Replace(StringResources.GetString(36917),
                                StringResources.GetString(36930));
                        text =
                            text.Replace(StringResources.GetString(36933),
                                StringResources.GetString(36946));
                        text =
                            text.Replace(StringResources.GetString(36949),
                                StringResources.GetString(36962));
                        text =
                            text.Replace(StringResources.GetString(36965),
                                StringResources.GetString(36978));
                        text =
                            text.Replace(StringResources.GetString(36981),
                                StringResources.GetString(36994));
                        text =
                            text.Replace(StringResources.GetString(36997),
                                StringResources.GetString(37010));
                        text =
                            text.Replace(StringResources.GetString(37013),
                                StringResources.GetString(37026));
                        text =
                            text.Replace(StringResources.GetString(37029),
                                StringResources.GetString(37042));
                        // Case matters for every Replace step. A search entry that occurs in the
                        // text with different letter case from the resource value is left in
                        // place, even though the gate above accepted the text without regard to
                        // case.
                        text =
                            text.Replace(StringResources.GetString(37045),
                                StringResources.GetString(37058));
                        text =
                            text.Replace(StringResources.GetString(37061),
                                StringResources.GetString(37074));
                        text =
                            text.Replace(StringResources.GetString(37077),
                                StringResources.GetString(37090));
                        text =
                            text.Replace(StringResources.GetString(37093),
                                StringResources.GetString(37106));
                        text =
                            text.Replace(StringResources.GetString(37109),
                                StringResources.GetString(37122));
                        text =
                            text.Replace(StringResources.GetString(37125),
                                StringResources.GetString(37138));
                        text =
                            text.Replace(StringResources.GetString(37141),
                                StringResources.GetString(37154));
                        text =
                            text.Replace(StringResources.GetString(37157),
                                StringResources.GetString(37170));
                        text =
                            text.Replace(StringResources.GetString(37173),
                                StringResources.GetString(37186));
                        text =
                            text.Replace(StringResources.GetString(37189),
                                StringResources.GetString(37202));
                        text =
                            text.Replace(StringResources.GetString(37205),
                                StringResources.GetString(37218));
                        text =
                            text.Replace(StringResources.GetString(37221),
                                StringResources.GetString(37234));
                        // Matches cannot overlap within one Replace call. After a match is
                        // replaced, the scan resumes past its end, so searching "aa" in "aaa"
                        // replaces only the first two characters.
                        text =
                            text.Replace(StringResources.GetString(37237),
                                StringResources.GetString(37250));
                        text =
                            text.Replace(StringResources.GetString(37253),
                                StringResources.GetString(37266));
                        text =
                            text.Replace(StringResources.GetString(37269),
                                StringResources.GetString(37282));
                        text =
                            text.Replace(StringResources.GetString(37285),
                                StringResources.GetString(37298));
                        text =
                            text.Replace(StringResources.GetString(37301),
                                StringResources.GetString(37314));
                        text =
                            text.Replace(StringResources.GetString(37317),
                                StringResources.GetString(37330));
                        text =
                            text.Replace(StringResources.GetString(37333),
                                StringResources.GetString(37346));
                        text =
                            text.Replace(StringResources.GetString(37349),
                                StringResources.GetString(37362));
                        text =
                            text.Replace(StringResources.GetString(37365),
                                StringResources.GetString(37378));
                        text =
                            text.Replace(StringResources.GetString(37381),
                                StringResources.GetString(37394));
                        text =
                            text.Replace(StringResources.GetString(37397),
                                StringResources.GetString(37410));
                        text =
                            text.Replace(StringResources.GetString(37413),
                                StringResources.GetString(37426));
                        text =
                            text.Replace(StringResources.GetString(37429),
                                StringResources.GetString(37448));
                        // Two deletions close this run, so the final pair below sees the text with
                        // entries 37451 and 37470 removed.
                        text =
                            text.Replace(StringResources.GetString(37451),
                                "");
                        // Entry 37470, removed here, is one that the second list inserts in two of
                        // its steps. Each call runs at most one list, so text rewritten by the
                        // second list keeps those insertions.
                        text =
                            text.Replace(StringResources.GetString(37470),
                                "");
                        // This step runs after every other step of this list, so its search sees
                        // all earlier rewrites and deletions. What it produces is not examined by
                        // any other step before the text goes back to the caller.
                        text =
                            text.Replace(StringResources.GetString(5781),
                                StringResources.GetString(21167));
                    }
                }
                else if (text.IndexOf(StringResources.GetString(31373), 0) >= 0)
                {
                    // This list runs only when the first gate failed and the text contains entry
                    // 31373, checked current-culture and case-sensitively from index 0. It has no
                    // second condition like the first list's. Its first step inserts entry 37470,
                    // the same entry the first list deletes near its end.
                    text =
                        text.Replace(StringResources.GetString(37473),
                            StringResources.GetString(37470));
                    // Most of the replacement values in this list, from entry 36693 through entry
                    // 37426, are entries the first list also produces, so the two lists rewrite
                    // different search strings into a largely shared set of outputs.
                    text =
                        text.Replace(StringResources.GetString(37484),
                            StringResources.GetString(36693));
                    text =
                        text.Replace(StringResources.GetString(37495),
                            StringResources.GetString(36709));
                    text =
                        text.Replace(StringResources.GetString(37506),
                            StringResources.GetString(36725));
                    text =
                        text.Replace(StringResources.GetString(37517),
                            StringResources.GetString(36741));
                    text =
                        text.Replace(StringResources.GetString(37528),
                            StringResources.GetString(36757));
                    text =
                        text.Replace(StringResources.GetString(37539),
                            StringResources.GetString(36773));
                    text =
                        text.Replace(StringResources.GetString(37550),
                            StringResources.GetString(36802));
                    text =
                        text.Replace(StringResources.GetString(37561),
                            StringResources.GetString(36818));
                    text =
                        text.Replace(StringResources.GetString(37572),
                            StringResources.GetString(36834));
                    text =
                        text.Replace(StringResources.GetString(37583),
                            StringResources.GetString(36850));
                    text =
                        text.Replace(StringResources.GetString(37594),
                            StringResources.GetString(36866));
                    // Deletions in this list sit between replacements rather than in one group, so
                    // moving a deletion up or down changes which text the replacements around it
                    // can match.
                    text =
                        text.Replace(StringResources.GetString(37605),
                            "");
                    text =
                        text.Replace(StringResources.GetString(37616),
                            StringResources.GetString(36930));
                    text =
                        text.Replace(StringResources.GetString(37627),
                            StringResources.GetString(36946));
                    text =
                        text.Replace(StringResources.GetString(37638),
                            StringResources.GetString(36962));
                    text =
                        text.Replace(StringResources.GetString(37649),
                            StringResources.GetString(36978));
                    text =
                        text.Replace(StringResources.GetString(37660),
                            StringResources.GetString(36994));
                    text =
                        text.Replace(StringResources.GetString(37671),
                            StringResources.GetString(37010));
                    text =
                        text.Replace(StringResources.GetString(37682),
                            "");
                    text =
                        text.Replace(StringResources.GetString(37693),
                            StringResources.GetString(37042));
                    text =
                        text.Replace(StringResources.GetString(37704),
                            StringResources.GetString(37058));
                    // Entry 36565 as a replacement value here matches an output of the first list,
                    // although this step sits out of the ascending order the neighbouring values
                    // follow.
                    text =
                        text.Replace(StringResources.GetString(37715),
                            StringResources.GetString(36565));
                    text =
                        text.Replace(StringResources.GetString(37726),
                            StringResources.GetString(37074));
                    text =
                        text.Replace(StringResources.GetString(37737),
                            StringResources.GetString(37090));
                    text =
                        text.Replace(StringResources.GetString(37748),
                            StringResources.GetString(37106));
                    text =
                        text.Replace(StringResources.GetString(37759),
                            StringResources.GetString(37122));
                    text =
                        text.Replace(StringResources.GetString(37770),
                            StringResources.GetString(37138));
                    text =
                        text.Replace(StringResources.GetString(37781),
                            StringResources.GetString(37154));
                    text =
                        text.Replace(StringResources.GetString(37792),
                            StringResources.GetString(37170));
                    // This is the second step in this list that inserts entry 37470, from a
                    // different search entry than the first one did.
                    text =
                        text.Replace(StringResources.GetString(37803),
                            StringResources.GetString(37470));
                    text =
                        text.Replace(StringResources.GetString(37814),
                            StringResources.GetString(37202));
                    text =
                        text.Replace(StringResources.GetString(37825),
                            StringResources.GetString(37218));
                    text =
                        text.Replace(StringResources.GetString(37836),
                            StringResources.GetString(37234));
                    text =
                        text.Replace(StringResources.GetString(37847),
                            StringResources.GetString(37250));
                    text =
                        text.Replace(StringResources.GetString(37858),
                            StringResources.GetString(37266));
                    text =
                        text.Replace(StringResources.GetString(37869),
                            StringResources.GetString(37282));
                    text =
                        text.Replace(StringResources.GetString(37880),
                            "");
                    text =
                        text.Replace(StringResources.GetString(37891),
                            StringResources.GetString(37314));
                    text =
                        text.Replace(StringResources.GetString(37902),
                            StringResources.GetString(37330));
                    text =
                        text.Replace(StringResources.GetString(37913),
                            StringResources.GetString(37346));
                    text =
                        text.Replace(StringResources.GetString(37924),
                            StringResources.GetString(37362));
                    text =
                        text.Replace(StringResources.GetString(37935),
                            StringResources.GetString(37378));
                    text =
                        text.Replace(StringResources.GetString(37946),
                            StringResources.GetString(37426));
                    // A run of deletions starts here, interleaved with three replacements. Each
                    // deletion shortens the text by the length of the search entry times its
                    // number of matches; for example, three matches of a 4-character entry remove
                    // 12 characters.
                    text =
                        text.Replace(StringResources.GetString(37957),
                            "");
                    text =
                        text.Replace(StringResources.GetString(37968),
                            "");
                    text =
                        text.Replace(StringResources.GetString(37979),
                            "");
                    text =
                        text.Replace(StringResources.GetString(37990),
                            "");
                    text =
                        text.Replace(StringResources.GetString(38001),
                            "");
                    text =
                        text.Replace(StringResources.GetString(38012),
                            "");
                    text =
                        text.Replace(StringResources.GetString(38023),
                            "");
                    // Entry 36072 here, and entry 36325 further on, are also replacement values in
                    // the first list, so these two outputs are shared even though their search
                    // entries sit in the middle of the deletion run.
                    text =
                        text.Replace(StringResources.GetString(38034),
                            StringResources.GetString(36072));
                    text =
                        text.Replace(StringResources.GetString(38045),
                            "");
                    text =
                        text.Replace(StringResources.GetString(38056),
                            "");
                    text =
                        text.Replace(StringResources.GetString(38067),
                            StringResources.GetString(11106));
                    text =
                        text.Replace(StringResources.GetString(38078),
                            "");
                    text =
                        text.Replace(StringResources.GetString(38089),
                            "");
                    text =
                        text.Replace(StringResources.GetString(38100),
                            "");
                    text =
                        text.Replace(StringResources.GetString(38111),
                            "");
                    text =
                        text.Replace(StringResources.GetString(38122),
                            "");
                    text =
                        text.Replace(StringResources.GetString(38133),
                            "");
                    text =
                        text.Replace(StringResources.GetString(38144),
                            "");
                    text =
                        text.Replace(StringResources.GetString(38155),
                            "");
                    text =
                        text.Replace(StringResources.GetString(38166),
                            "");
                    text =
                        text.Replace(StringResources.GetString(38177),
                            StringResources.GetString(36325));
                    text =
                        text.Replace(StringResources.GetString(38188),
                            "");
                    text =
                        text.Replace(StringResources.GetString(38199),
                            "");
                    text =
                        text.Replace(StringResources.GetString(38210),
                            "");
                    text =
                        text.Replace(StringResources.GetString(38221),
                            StringResources.GetString(38232));
                    text =
                        text.Replace(StringResources.GetString(38235),
                            StringResources.GetString(4210));
                    text =
                        text.Replace(StringResources.GetString(38246),
                            StringResources.GetString(38257));
                    text =
                        text.Replace(StringResources.GetString(38260),
                            StringResources.GetString(38271));
                    // Inserts entry 5781, the search entry of the first list's final step. Only
                    // one list runs per call, so that step does not act on it here.
                    text =
                        text.Replace(StringResources.GetString(38274),
                            StringResources.GetString(5781));
                    text =
                        text.Replace(StringResources.GetString(38285),
                            StringResources.GetString(38296));
                    text =
                        text.Replace(StringResources.GetString(38301),
                            StringResources.GetString(38312));
                    text =
                        text.Replace(StringResources.GetString(38315),
                            StringResources.GetString(26324));
                    text =
                        text.Replace(StringResources.GetString(38326),
                            StringResources.GetString(38337));
                    text =
                        text.Replace(StringResources.GetString(38340),
                            StringResources.GetString(38351));
                    text =
                        text.Replace(StringResources.GetString(38354),
                            StringResources.GetString(38365));
                    // Inserts entry 31373, the same entry whose presence chose this list. If the
                    // returned text is passed in again, it reaches this list's gate only when
                    // neither first-gate entry is present.
                    text =
                        text.Replace(StringResources.GetString(38368),
                            StringResources.GetString(31373));
                    text =
                        text.Replace(StringResources.GetString(38379),
                            StringResources.GetString(33729));
                    text =
                        text.Replace(StringResources.GetString(38390),
                            StringResources.GetString(26330));
                    text =
                        text.Replace(StringResources.GetString(38401),
                            StringResources.GetString(31473));
                    // Inserts entry 35899, the entry the first list's inner check requires. That
                    // check is not revisited in this call.
                    text =
                        text.Replace(StringResources.GetString(38412),
                            StringResources.GetString(35899));
                    text =
                        text.Replace(StringResources.GetString(38423),
                            StringResources.GetString(31320));
                    text =
                        text.Replace(StringResources.GetString(38434),
                            StringResources.GetString(38445));
                    text =
                        text.Replace(StringResources.GetString(38448),
                            StringResources.GetString(38459));
                    text =
                        text.Replace(StringResources.GetString(38462),
                            StringResources.GetString(38473));
                    text =
                        text.Replace(StringResources.GetString(38476),
                            "");
                    text =
                        text.Replace(StringResources.GetString(38487),
                            StringResources.GetString(38498));
                    text =
                        text.Replace(StringResources.GetString(38501),
                            StringResources.GetString(38512));
                    // Entry 36437 here, and entry 36629 further on, are also outputs of the first
                    // list, so these steps join the set of results both lists share.
                    text =
                        text.Replace(StringResources.GetString(38515),
                            StringResources.GetString(36437));
                    text =
                        text.Replace(StringResources.GetString(38526),
                            StringResources.GetString(38537));
                    text =
                        text.Replace(StringResources.GetString(38540),
                            StringResources.GetString(38551));
                    text =
                        text.Replace(StringResources.GetString(38554),
                            StringResources.GetString(38565));
                    text =
                        text.Replace(StringResources.GetString(38568),
                            StringResources.GetString(38579));
                    text =
                        text.Replace(StringResources.GetString(38582),
                            StringResources.GetString(38593));
                    text =
                        text.Replace(StringResources.GetString(38596),
                            StringResources.GetString(36629));
                    // This uses the same search and replacement pair as an earlier step in this
                    // list. It acts on matches present at this point, which include any formed by
                    // the steps in between.
                    text =
                        text.Replace(StringResources.GetString(37770),
                            StringResources.GetString(37138));
                    text =
                        text.Replace(StringResources.GetString(38607),
                            StringResources.GetString(38618));
                    text =
                        text.Replace(StringResources.GetString(38621),
                            StringResources.GetString(38632));
                    text =
                        text.Replace(StringResources.GetString(38635),
                            StringResources.GetString(38646));
                    text =
                        text.Replace(StringResources.GetString(38649),
                            StringResources.GetString(38660));
                    text =
                        text.Replace(StringResources.GetString(38663),
                            StringResources.GetString(38674));
                    text =
                        text.Replace(StringResources.GetString(38677),
                            StringResources.GetString(38688));
                    text =
                        text.Replace(StringResources.GetString(38691),
                            StringResources.GetString(38702));
                    text =
                        text.Replace(StringResources.GetString(38705),
                            StringResources.GetString(38716));
                    text =
                        text.Replace(StringResources.GetString(38719),
                            StringResources.GetString(38730));
                    text =
                        text.Replace(StringResources.GetString(38733),
                            StringResources.GetString(38744));
                    // Entry 36882 is a replacement value shared with the first list.
                    text =
                        text.Replace(StringResources.GetString(38747),
                            StringResources.GetString(36882));
                    text =
                        text.Replace(StringResources.GetString(38758),
                            StringResources.GetString(38769));
                    // This repeats an earlier pair of this list as its last step, so it acts on
                    // matches the steps after that earlier one produced. Its output is what the
                    // caller receives, since no step follows.
                    text =
                        text.Replace(StringResources.GetString(38487),
                            StringResources.GetString(38498));
                }
            }
            catch
            {
            }
        }
    }
}
