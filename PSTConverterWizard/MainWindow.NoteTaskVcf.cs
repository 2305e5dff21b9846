/*
 * Reads note and task items one at a time from a line-based text stream and turns each into an
 * Aspose MAPI note or task. Each Create method scans lines until a begin marker starts an item. It
 * then picks field values out of lines whose prefix matches a small table of resource-string
 * pairs, and returns the built item as soon as the end-marker line is seen. The reader is left
 * open at that point, so the next call resumes with the following item. When the stream runs out
 * or abortRequested is set, the reader is closed, blEOF is set and null is returned.
 * FileTimeToBytes is a standalone helper that packs a DateTime as an 8-byte little-endian file
 * time.
 */
#pragma warning disable 0168
#pragma warning disable 0219
using System;
using System.Windows.Forms;

using Aspose.Email.Mapi;

using Bootstrap;

namespace PSTConverterWizard
{
    public partial class MainWindow : Form
    {
        #region Variables

        /// <summary>
        /// Call repeatedly with the same open reader: each call consumes lines up to and including
        /// one item's end-marker line and returns that item, so the reader's position carries the
        /// state between calls. iTotalItemsFound goes up by one per returned item, and blEOF is
        /// only ever set to true here, so the caller has to start it at false.
        /// </summary>
        public MapiNote CreateNoteVcfFile(System.IO.StreamReader fpRead, int iItemNo, ref int iTotalItemsFound, ref bool blEOF)
        {
            string sLines;
            bool blFound;
            bool blItemEnd;
            // dCreateDate stays at today unless a creation-date field replaces it; it is the only
            // date copied onto the returned note.
            DateTime dCreateDate, dLastMod;
            string sDec, sCompany, sUrl, sHost, sNote;
            // blNote stays true while a note value spans more than one line, so the lines that
            // follow are appended to sNote until its closing text appears.
            bool blNote;
            MapiNote oItem;
            try
            {
                oItem = null;
                sLines = string.Empty;
                // With a null reader nothing is read, and the method falls straight through to
                // report end of stream with a null result.
                if (fpRead != null)
                {
                    blFound = false;
                    blItemEnd = false;
                    dCreateDate = DateTime.Today;
                    dLastMod = DateTime.Today;
                    sCompany = string.Empty;
                    sUrl = string.Empty;
                    sHost = string.Empty;
                    sNote = string.Empty;
                    blNote = false;
                    // ReadLine returns null at end of stream, which ends the loop; an item only
                    // counts if its end-marker line is reached before then.
                    while ((sLines = fpRead.ReadLine()) != null)
                    {
                        // Any exception while handling one line is swallowed and the loop moves on
                        // to the next line, so a malformed line is skipped rather than ending the
                        // scan.
                        try
                        {
                            // Every occurrence of resource 26367 is stripped from the line before
                            // any marker test, so all the tests below see the line without it.
                            sLines = sLines.Replace(StringResources.GetString(26367), "");
                            // abortRequested is a flag on the form; once it is set the loop stops,
                            // the reader is closed and the call returns null with blEOF true, just
                            // as at end of stream.
                            if (abortRequested)
                            {
                                break;
                            }
                            sDec = string.Empty;
                            // Only the first eight characters are compared with the begin marker;
                            // shorter lines are used whole, so a 5-character line yields a
                            // 5-character sDec.
                            if (sLines.Length >= 8)
                                sDec = sLines.Substring(0, 8);
                            else
                                sDec = sLines.Substring(0, sLines.Length);

                            try
                            {
                                // A matching begin line starts a new note and clears the note text
                                // and company, so values from an earlier unfinished item are
                                // dropped; the dates keep whatever was last parsed in this call.
                                if (string.Equals(sDec, StringResources.GetString(26370), StringComparison.CurrentCultureIgnoreCase))
                                {
                                    blFound = true;
                                    blItemEnd = false;
                                    blNote = false;
                                    sNote = String.Empty;
                                    sCompany = String.Empty;
                                    sDec = sLines;
                                    // If resource 26387 occurs in the begin line, everything up to
                                    // index iIdx+10 is removed, e.g. a match at index 3 removes
                                    // the first 13 characters; the rest is then cut before
                                    // resource 21167 and stripped of double quotes to give sHost.
                                    int iIdx = sDec.IndexOf(StringResources.GetString(26387), 0);
                                    if (iIdx != -1)
                                    {
                                        sDec = sDec.Remove(0, iIdx + 10);
                                        iIdx = sDec.IndexOf(StringResources.GetString(21167), 0);
                                        if (iIdx != -1)
                                        { 
                                            // iIdx - 1 also drops the character just before the
                                            // 21167 match; if the match is at index 0 the length
                                            // becomes -1, Substring throws, and the catch below
                                            // leaves sHost unchanged.
                                            sDec = sDec.Substring(0, iIdx - 1);
                                            sDec = sDec.Replace("\"", "");
                                            sHost = sDec;
                                        }
                                    }
                                }
                            }
                            catch { }

                            try
                            {
                                // The end marker must equal the whole line, ignoring case, and it
                                // is tested before field parsing, so the end line is never read as
                                // a field. blFound is not checked, so an end line with no begin
                                // line before it still yields a note built from empty values.
                                if (string.Equals(sLines, StringResources.GetString(26406), StringComparison.CurrentCultureIgnoreCase))
                                {
                                    blItemEnd = true;
                                    // With no company field seen, the first piece of the note text
                                    // stands in: everything before the first 26421 separator, or
                                    // the whole note if it has none. For example, a note assembled
                                    // from three lines gives only the first line here.
                                    if (sCompany.Length == 0)
                                    {
                                        int iIdx = sNote.IndexOf(StringResources.GetString(26421));
                                        if (iIdx != -1)
                                        {
                                            sCompany = sNote.Substring(0, iIdx);
                                        }
                                        else
                                        {
                                            sCompany = sNote;
                                        }
                                    }
                                    // sCompany is the first MapiNote constructor argument and the
                                    // accumulated note text the second.
                                    oItem = new MapiNote(sCompany, sNote);
                                    oItem.CreationDate = dCreateDate;
                                    // Counted only once the note is fully built; if the
                                    // constructor or the date assignment throws, the catch
                                    // swallows it, the end line is lost and reading goes on.
                                    iTotalItemsFound++;

                                    // Returning here leaves the reader open and positioned just
                                    // after the end line, so the next call begins with the next
                                    // item.
                                    return oItem;
                                }
                            }
                            catch { }

                            // Continuation of a multi-line note value. This runs before the field
                            // table, so a continuation line that happens to start with a field
                            // prefix is also parsed as that field.
                            if (blNote)
                            {
                                // The 26421 separator goes between pieces only once some text
                                // exists, and it is added before checking for the closing text, so
                                // it also precedes the closing line's piece.
                                if (sNote.Length > 0)
                                    sNote += StringResources.GetString(26421);
                                if (sLines.IndexOf(StringResources.GetString(26426), 0) != -1)
                                {
                                    blNote = false;
                                    int iEnd = sLines.IndexOf(StringResources.GetString(26426), 0);
                                    // The closing line contributes the text before resource 26426,
                                    // less three further characters. Math.Max keeps the length at
                                    // zero when 26426 starts within the first three characters;
                                    // for example iEnd 2 gives an empty piece instead of a
                                    // Substring exception.
                                    string sTemp = sLines.Substring(0, Math.Max(0, iEnd - 3));
                                    sNote += sTemp;
                                }
                                else
                                    sNote += sLines;
                            }
                            // Field lines are only read between a begin line and its end line.
                            if (blFound && !blItemEnd)
                            {
                                // Each row pairs a start prefix with text to strip, and the row
                                // index picks the target in the switch below: 0 creation date, 1
                                // last-modified date, 2 company, 3 URL, 4 note. Rows 1 to 3 use
                                // the same resource pairs as task rows 0, 3 and 4, and row 4's
                                // strip text is the same resource 26426 that closes a multi-line
                                // note.
                                String[][] sData = new string[][]
                                {
                                    new string[]{StringResources.GetString(26441), StringResources.GetString(26468)},
                                    new string[]{StringResources.GetString(26497), StringResources.GetString(26518)},
                                    new string[]{StringResources.GetString(26541), StringResources.GetString(26560)},
                                    new string[]{StringResources.GetString(26581), StringResources.GetString(26600)},
                                    new string[]{StringResources.GetString(26621), StringResources.GetString(26426)}
                                };
                                for (int i = 0; i < sData.GetLength(0); i++)
                                {
                                    try
                                    {
                                        string sStart = sData[i][0];
                                        string sEnd = sData[i][1];
                                        // A row applies only when its start text sits at position
                                        // 0 of the line. The first matching row wins because of
                                        // the break after the switch, so row order matters if one
                                        // prefix begins another.
                                        if (sLines.IndexOf(sStart, 0) == 0)
                                        {
                                            // The untouched line is kept so that case 4 can still
                                            // look for the closing 26426 text after it has been
                                            // stripped from sLines.
                                            string sOrg = sLines;
                                            // Replace removes every occurrence, not just the
                                            // leading one, so the start text, the strip text and
                                            // resources 26634 and 26653 are also dropped from
                                            // inside the value.
                                            sLines = sLines.Replace(sStart, "");
                                            sLines = sLines.Replace(sEnd, "");
                                            sLines = sLines.Replace(StringResources.GetString(26634), "");
                                            sLines = sLines.Replace(StringResources.GetString(26653), "");
                                            switch (i)
                                            {
                                                case 2:
                                                    sCompany = sLines;
                                                    break;
                                                case 3:
                                                    sUrl = sLines;
                                                    break;
                                                case 4:
                                                    sNote = sLines;
                                                    // A note value whose line lacks the closing text is
                                                    // open-ended, so the blNote branch above appends the
                                                    // following lines until one of them contains it.
                                                    if (sOrg.IndexOf(StringResources.GetString(26426), 0) == -1)
                                                        blNote = true;
                                                    break;
                                                case 0:
                                                case 1:
                                                    {
                                                        // The value is split by separators: text before the
                                                        // first '-' is the year, then the month up to the
                                                        // next '-', the day up to a space, the hour up to
                                                        // ':', then the minute and second. Any part whose
                                                        // separator is missing stays empty and falls back to
                                                        // resource 26660 below.
                                                        string sYear = string.Empty;
                                                        string sMonth = string.Empty;
                                                        string sDay = string.Empty;
                                                        string sHour = string.Empty;
                                                        string sMinute = string.Empty;
                                                        string sSecond = string.Empty;
                                                        string sTmp = sLines;

                                                        int iIdx = sTmp.IndexOf('-', 0);
                                                        if (iIdx != -1)
                                                        {
                                                            sYear = sTmp.Substring(0, iIdx);
                                                            if (sYear.Length > 4)
                                                                sYear = sYear.Substring(sYear.Length - 4, 4);
                                                            sTmp = sTmp.Remove(0, iIdx + 1);
                                                        }
                                                        iIdx = sTmp.IndexOf('-', 0);
                                                        if (iIdx != -1)
                                                        {
                                                            sMonth = sTmp.Substring(0, iIdx);
                                                            sTmp = sTmp.Remove(0, iIdx + 1);
                                                        }
                                                        iIdx = sTmp.IndexOf(' ', 0);
                                                        if (iIdx != -1)
                                                        {
                                                            sDay = sTmp.Substring(0, iIdx);
                                                            sTmp = sTmp.Remove(0, iIdx + 1);
                                                        }
                                                        iIdx = sTmp.IndexOf(':', 0);
                                                        if (iIdx != -1)
                                                        {
                                                            sHour = sTmp.Substring(0, iIdx);
                                                            sTmp = sTmp.Remove(0, iIdx + 1);
                                                        }
                                                        iIdx = sTmp.IndexOf(':', 0);
                                                        // With a second ':' the seconds are the rest, cut to
                                                        // two characters, so a 5-character remainder keeps
                                                        // only its first 2. Without it the whole remainder
                                                        // becomes the minute and the seconds default.
                                                        if (iIdx != -1)
                                                        {
                                                            sMinute = sTmp.Substring(0, iIdx);
                                                            sTmp = sTmp.Remove(0, iIdx + 1);
                                                            sSecond = sTmp;
                                                            if (sSecond.Length > 2)
                                                                sSecond = sSecond.Substring(0, 2);
                                                        }
                                                        else
                                                            sMinute = sTmp;

                                                        // The fallbacks apply part by part. A value with no
                                                        // separators at all, such as 45, leaves every part
                                                        // empty except the minute, which takes the whole
                                                        // text, so the minute is 45 and all other parts come
                                                        // from 26660.
                                                        if (sYear.Length <= 0)
                                                            sYear = StringResources.GetString(26660);
                                                        if (sSecond.Length <= 0)
                                                            sSecond = StringResources.GetString(26660);
                                                        if (sMonth.Length <= 0)
                                                            sMonth = StringResources.GetString(26660);
                                                        if (sHour.Length <= 0)
                                                            sHour = StringResources.GetString(26660);
                                                        if (sMinute.Length <= 0)
                                                            sMinute = StringResources.GetString(26660);
                                                        if (sDay.Length <= 0)
                                                            sDay = StringResources.GetString(26660);
                                                        // Convert.ToInt32 throws FormatException on a
                                                        // non-numeric part, and the DateTime constructor
                                                        // throws ArgumentOutOfRangeException on an
                                                        // impossible value such as month 13. Either one is
                                                        // caught by the per-row catch, the break is skipped,
                                                        // and later rows are then tested against the already
                                                        // stripped line.
                                                        int iYear = Convert.ToInt32(sYear);
                                                        int iMonth = Convert.ToInt32(sMonth);
                                                        int iDay = Convert.ToInt32(sDay);
                                                        int iHour = Convert.ToInt32(sHour);
                                                        int iMinute = Convert.ToInt32(sMinute);
                                                        int iSecond = Convert.ToInt32(sSecond);
                                                        // The DateTime is built with no Kind, so the parsed
                                                        // fields are kept exactly as read, with no time-zone
                                                        // conversion.
                                                        DateTime dParam = new DateTime(iYear, iMonth, iDay, iHour, iMinute, iSecond);

                                                        if (i == 0)
                                                        {
                                                            dCreateDate = dParam;
                                                        }
                                                        else if (i == 1)
                                                        {
                                                            dLastMod = dParam;
                                                        }
                                                    }
                                                    break;
                                            }
                                            // Leaves the row loop after the first row that handled
                                            // the line; an exception thrown before this point
                                            // skips it.
                                            break; // Exit the for-loop
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }

                            }

                        }
                        catch
                        {
                        }
                    }
                    // Reached only at end of stream or on abort. A later call with the same closed
                    // reader fails on its first read and lands in the outer catch, which again
                    // reports end of stream.
                    fpRead.Close();
                }
                blEOF = true;
                return null;
            }
            catch
            {
                // Any failure outside the per-line handling, such as a read error, is reported the
                // same way as end of stream: blEOF true and no item.
                blEOF = true;
                return null;
            }
        }

        /// <summary>
        /// Follows the same reader contract as CreateNoteVcfFile: one task per call,
        /// iTotalItemsFound raised once per task, and blEOF set only at end of stream, on abort or
        /// on failure. It differs in its begin and end markers, its field table, and where the date
        /// rows go.
        /// </summary>
        public MapiTask CreateTaskVcfFile(System.IO.StreamReader fpRead, int iItemNo, ref int iTotalItemsFound, ref bool blEOF)
        {
            string sLines;
            bool blFound;
            bool blItemEnd;
            // Start and due dates stay at today when the item supplies none.
            DateTime dStartingDate, dDueDate;
            string sDec, sSummary, sOrganizer, sCreationDate, sHost;
            MapiTask oItem;

            try
            {
                oItem = null;
                sLines = string.Empty;
                if (fpRead != null)
                {
                    blFound = false;
                    blItemEnd = false;
                    dStartingDate = DateTime.Today;
                    dDueDate = DateTime.Today;
                    // sCreationDate receives a reformatted text copy of row 0's value rather than
                    // a DateTime.
                    sCreationDate = string.Empty;
                    sSummary = string.Empty;
                    sOrganizer = string.Empty;
                    sHost = string.Empty;
                    while ((sLines = fpRead.ReadLine()) != null)
                    {
                        try
                        {
                            // The same 26367 stripping and eight-character lead as in the note
                            // reader come before the marker tests.
                            sLines = sLines.Replace(StringResources.GetString(26367), "");
                            if (abortRequested)
                            {
                                break;
                            }
                            sDec = string.Empty;
                            if (sLines.Length >= 8)
                                sDec = sLines.Substring(0, 8);
                            else
                                sDec = sLines.Substring(0, sLines.Length);

                            try
                            {
                                // Unlike the note reader, the begin marker is also accepted
                                // anywhere in the line, not only in its first eight characters,
                                // and both tests ignore case.
                                if (string.Equals(sDec, StringResources.GetString(26734), StringComparison.CurrentCultureIgnoreCase) || sLines.IndexOf(StringResources.GetString(26734), 0, StringComparison.CurrentCultureIgnoreCase) != -1)
                                {
                                    blFound = true;
                                    blItemEnd = false;
                                    // Only the summary is cleared on a new begin line; the
                                    // organizer and the dates keep any values parsed earlier in
                                    // this call.
                                    sSummary = String.Empty;
                                    sDec = sLines;
                                    // Same host extraction as for notes: the text after index
                                    // iIdx+10 and one character short of resource 21167, with
                                    // quotes removed.
                                    int iIdx = sDec.IndexOf(StringResources.GetString(26387), 0);
                                    if (iIdx != -1)
                                    {
                                        sDec = sDec.Remove(0, iIdx+10);
                                        iIdx = sDec.IndexOf(StringResources.GetString(21167), 0);
                                        if (iIdx != -1)
                                        { 
                                            sDec = sDec.Substring(0, iIdx - 1);
                                            sDec = sDec.Replace("\"", "");
                                            sHost = sDec;
                                        }
                                    }
                                }
                            }
                            catch { }

                            try
                            {
                                // As with notes, the end line must match whole and is checked
                                // before any field, and a task is built even if no begin line was
                                // seen.
                                if (string.Equals(sLines, StringResources.GetString(26751), StringComparison.CurrentCultureIgnoreCase))
                                {
                                    blItemEnd = true;
                                    // The summary is the first constructor argument, an empty
                                    // string the second, then the start and due dates; the
                                    // organizer text becomes the task owner.
                                    oItem = new MapiTask(sSummary, string.Empty, dStartingDate, dDueDate);
                                    oItem.Users.Owner = sOrganizer;
                                    // Counted only after the owner is set, so a throw in building
                                    // the task skips the count and discards the end line.
                                    iTotalItemsFound++;

                                    return oItem;
                                }
                            }
                            catch { }

                            if (blFound && !blItemEnd)
                            {
                                // The row index picks the target: 0 creation text, 1 start date, 2
                                // due date, 3 summary, 4 organizer. Rows 0, 3 and 4 reuse the
                                // pairs of note rows 1, 2 and 3, so the prefix that fills the
                                // company of a note fills the summary of a task.
                                String[][] sData = new string[][]
                                {
                                    new string[]{StringResources.GetString(26497), StringResources.GetString(26518)},
                                    new string[]{StringResources.GetString(26766), StringResources.GetString(26789)},
                                    new string[]{StringResources.GetString(26814), StringResources.GetString(26833)},
                                    new string[]{StringResources.GetString(26541), StringResources.GetString(26560)},
                                    new string[]{StringResources.GetString(26581), StringResources.GetString(26600)}
                                };
                                for (int i = 0; i < sData.GetLength(0); i++)
                                {
                                    try
                                    {
                                        string sStart = sData[i][0];
                                        string sEnd = sData[i][1];
                                        // Same rule as for notes: a prefix at position 0 only, and
                                        // the first matching row wins.
                                        if (sLines.IndexOf(sStart, 0) == 0)
                                        {
                                            // All occurrences of these texts are removed from the
                                            // whole line, and what remains is the field value.
                                            sLines = sLines.Replace(sStart, "");
                                            sLines = sLines.Replace(sEnd, "");
                                            sLines = sLines.Replace(StringResources.GetString(26634), "");
                                            sLines = sLines.Replace(StringResources.GetString(26653), "");
                                            switch (i)
                                            {
                                                case 3:
                                                    sSummary = sLines;
                                                    break;
                                                case 4:
                                                    sOrganizer = sLines;
                                                    break;
                                                case 0:
                                                case 1:
                                                case 2:
                                                    {
                                                        // All three date rows are parsed as in the note
                                                        // reader, so row 0 must also hold a parseable date,
                                                        // or the exception skips the assignment of its text
                                                        // form.
                                                        string sYear = string.Empty;
                                                        string sMonth = string.Empty;
                                                        string sDay = string.Empty;
                                                        string sHour = string.Empty;
                                                        string sMinute = string.Empty;
                                                        string sSecond = string.Empty;
                                                        string sTmp = sLines;

                                                        int iIdx = sTmp.IndexOf('-', 0);
                                                        if (iIdx != -1)
                                                        {
                                                            sYear = sTmp.Substring(0, iIdx);
                                                            if (sYear.Length > 4)
                                                                sYear = sYear.Substring(sYear.Length - 4, 4);
                                                            sTmp = sTmp.Remove(0, iIdx + 1);
                                                        }
                                                        iIdx = sTmp.IndexOf('-', 0);
                                                        if (iIdx != -1)
                                                        {
                                                            sMonth = sTmp.Substring(0, iIdx);
                                                            sTmp = sTmp.Remove(0, iIdx + 1);
                                                        }
                                                        iIdx = sTmp.IndexOf(' ', 0);
                                                        if (iIdx != -1)
                                                        {
                                                            sDay = sTmp.Substring(0, iIdx);
                                                            sTmp = sTmp.Remove(0, iIdx + 1);
                                                        }
                                                        iIdx = sTmp.IndexOf(':', 0);
                                                        if (iIdx != -1)
                                                        {
                                                            sHour = sTmp.Substring(0, iIdx);
                                                            sTmp = sTmp.Remove(0, iIdx + 1);
                                                        }
                                                        iIdx = sTmp.IndexOf(':', 0);
                                                        if (iIdx != -1)
                                                        {
                                                            sMinute = sTmp.Substring(0, iIdx);
                                                            sTmp = sTmp.Remove(0, iIdx + 1);
                                                            sSecond = sTmp;
                                                            if (sSecond.Length > 2)
                                                                sSecond = sSecond.Substring(0, 2);
                                                        }
                                                        else
                                                            sMinute = sTmp;

                                                        if (sYear.Length <= 0)
                                                            sYear = StringResources.GetString(26660);
                                                        if (sSecond.Length <= 0)
                                                            sSecond = StringResources.GetString(26660);
                                                        if (sMonth.Length <= 0)
                                                            sMonth = StringResources.GetString(26660);
                                                        if (sHour.Length <= 0)
                                                            sHour = StringResources.GetString(26660);
                                                        if (sMinute.Length <= 0)
                                                            sMinute = StringResources.GetString(26660);
                                                        if (sDay.Length <= 0)
                                                            sDay = StringResources.GetString(26660);
                                                        int iYear = Convert.ToInt32(sYear);
                                                        int iMonth = Convert.ToInt32(sMonth);
                                                        int iDay = Convert.ToInt32(sDay);
                                                        int iHour = Convert.ToInt32(sHour);
                                                        int iMinute = Convert.ToInt32(sMinute);
                                                        int iSecond = Convert.ToInt32(sSecond);
                                                        DateTime dParam = new DateTime(iYear, iMonth, iDay, iHour, iMinute, iSecond);

                                                        // The text form is built from the stripped value by
                                                        // removing resources 11106 and 26728 and replacing
                                                        // each 21167 with 26731. Only row 0 keeps it, after
                                                        // appending 26854.
                                                        String sTmp2 = sLines;
                                                        sTmp2 = sTmp2.Replace(StringResources.GetString(11106), "");
                                                        sTmp2 = sTmp2.Replace(StringResources.GetString(26728), "");
                                                        sTmp2 = sTmp2.Replace(StringResources.GetString(21167), StringResources.GetString(26731));
                                                        if (i == 0)
                                                        {
                                                            sTmp2 += StringResources.GetString(26854);
                                                            sCreationDate = sTmp2;
                                                        }
                                                        else if (i == 1)
                                                        {
                                                            dStartingDate = dParam;
                                                        }
                                                        else if (i == 2)
                                                        {
                                                            dDueDate = dParam;
                                                        }
                                                    }
                                                    break;
                                            }
                                            // Leaves the row loop after the first row that handled
                                            // the line.
                                            break; // Exit the for-loop
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }

                            }

                        }
                        catch
                        {
                        }
                    }
                    // Closed only at end of stream or on abort; later calls with this reader end
                    // in the outer catch with blEOF true.
                    fpRead.Close();
                }
                blEOF = true;
                return null;
            }
            catch
            {
                // Failures outside the per-line handling give blEOF true and no task, the same as
                // end of stream.
                blEOF = true;
                return null;
            }
        }
        // When converting a DateTime into a Unicode char array that can
        // widely be used in Microsoft C++ structures, 
        // write something like this:
        // *((ULONG*) & buffer[0]) = (ULONG) (uTime & 0xFFFFFFFF);
        // *((ULONG*) & buffer[4]) = (ULONG) (uTime >> 32);
        private static byte[] FileTimeToBytes(DateTime dTime)
        {
            // ToFileTime converts to UTC and counts 100-nanosecond intervals from the Windows
            // file-time epoch. It throws ArgumentOutOfRangeException for earlier times, which this
            // method does not catch.
            long lFileTime = dTime.ToFileTime();
            byte[] bytes = new byte[8];
            // Bytes are written least significant first, a fixed little-endian layout that does
            // not depend on the host's byte order; for example 0x0102030405060708 becomes 08 07 06
            // 05 04 03 02 01.
            bytes[0] = (byte)(lFileTime & 0x00000000000000FF);
            bytes[1] = (byte)((lFileTime & 0x000000000000FF00) >> 8);
            bytes[2] = (byte)((lFileTime & 0x0000000000FF0000) >> 16);
            bytes[3] = (byte)((lFileTime & 0x00000000FF000000) >> 24);
            bytes[4] = (byte)((lFileTime & 0x000000FF00000000) >> 32);
            bytes[5] = (byte)((lFileTime & 0x0000FF0000000000) >> 40);
            bytes[6] = (byte)((lFileTime & 0x00FF000000000000) >> 48);
            // The top-byte mask is out of long's range as a literal, so it is cast to long in an
            // unchecked context. Casting the masked value to ulong makes the shift fill with zeros
            // instead of the sign bit, though the byte cast would keep the same low eight bits
            // either way.
            bytes[7] = (byte)((unchecked((ulong)(lFileTime & (long)0xFF00000000000000))) >> 56);
            return bytes;
        }
        #endregion
    }
}
