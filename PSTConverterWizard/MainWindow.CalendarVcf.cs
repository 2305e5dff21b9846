/*
 * Reads a text stream one line at a time, collects the fields of a single calendar event, writes
 * them out as calendar text, and turns that text into a MapiCalendar. It uses Aspose.Email's
 * Appointment loader and MAPI conversion to do the conversion. The method works as a small state
 * machine over the lines. An event-start line resets every collected value and pulls quoted
 * attributes from that line. A recurrence-block start line switches to rule parsing until its
 * matching end line. Any other line inside the event is matched against a table of field prefixes.
 * The event-end line assembles the output, converts it and returns. Callers call the method again
 * and again on the same open reader. Each call continues from where the previous one stopped, and
 * when the reader runs out it is closed, blEOF is set and null is returned.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.IO;
using System.Resources;

using Aspose.Email.Mapi;

using Bootstrap;

/// <summary>
/// This is the main form of GarviLix-Migrator
/// </summary>
namespace PSTConverterWizard
{
    public partial class MainWindow : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns one converted item for each event-end line it reaches. The result can be null
        /// when the conversion fails, and iTotalItemsFound is still increased in that case. When
        /// there are no lines left, the reader is null, or an abort is requested, it closes the
        /// reader if there is one, sets blEOF to true and returns null. strDirectory is only used
        /// as a base folder for attachment paths that do not exist as given.
        /// </summary>
        public Aspose.Email.Mapi.MapiCalendar CreateCalendarVcfFile(string strDirectory, StreamReader fpRead, int iItemNo, ref int iTotalItemsFound, ref bool blEOF)
        {
            // Stays null unless the full conversion chain at the event end succeeds; a failure
            // inside that chain sets it back to null before it is returned.
            Aspose.Email.Mapi.MapiCalendar p = null;

            // This outer catch swallows any exception, including one from reading the stream.
            // Every failure therefore ends on the same path: blEOF set and null returned.
            try
            {
                string strTemp = string.Empty;

                // A null reader skips all parsing and goes straight to reporting end of file.
                if (fpRead != null)
                {
                    // Becomes true once a description field has begun. While it is true, every
                    // following event line is appended to the description. It turns false when a
                    // line contains any of the second-column markers of the field table, or at
                    // event start or end.
                    bool blRootFields = false;
                    // Together with blVEventEnd, this decides whether a line reaches the field
                    // parser. A fresh call starts with it false, so lines before this call's first
                    // event-start line are never parsed as fields.
                    bool blVEvent = false;
                    bool blVEventEnd = false;

                    // Both default to today and are replaced when the start and end date fields
                    // parse. The recurring-event branch at the event end uses their date and time
                    // parts.
                    System.DateTime dtStartDate = DateTime.Today;
                    System.DateTime dtDueDate = DateTime.Today;

                    string strReminder = string.Empty;
                    string strStampDate = string.Empty;
                    string strDtStart = string.Empty;
                    string strDtEnd = string.Empty;
                    string strSummary = string.Empty;
                    string strDescription = string.Empty;
                    string strLocation = string.Empty;
                    string strSequence = string.Empty;
                    string strPriority = string.Empty;
                    string strDtTimeZone = string.Empty;
                    string strStampTime = string.Empty;
                    string strBusyStatus = string.Empty;
                    string strClass = string.Empty;
                    string strRecurring = string.Empty;
                    // These rule values are filled only from lines inside a recurrence block; they
                    // stay empty otherwise, and an empty strRecurring means no recurrence property
                    // is written at all.
                    string strRRuleUntil = string.Empty;
                    string strRRuleInterval = string.Empty;
                    string strRRuleByDay = string.Empty;

                    // Set by the recurrence-block start line and kept true across lines until the
                    // recurrence-block end line or the event end. While it is true, each line is
                    // scanned for rule attributes, and date prefixes feed the recurrence range
                    // instead of the event start and end.
                    bool blStructProp = false;

                    string strRecurStart = string.Empty;
                    string strRecurEnd = string.Empty;
                    string strRRuleByDayValue = string.Empty;
                    string strRRuleByMonth = string.Empty;

                    // iStartYear and iEndYear come from the event's own start and end fields. The
                    // iYear/iMonth/iDay Start and End values come from the recurrence range. All
                    // of them feed the occurrence count at the event end.
                    int iStartYear = 0;
                    int iEndYear = 0;
                    int iYearStart = 0;
                    int iYearEnd = 0;
                    int iMonthStart = 0;
                    int iMonthEnd = 0;
                    int iDayStart = 0;
                    int iDayEnd = 0;

                    // Attendee strings, attachment paths and attachment names, each appended in
                    // the order their lines appear. Paths and names are paired by index when
                    // attachments are added.
                    System.Collections.ArrayList arlistAddresses = new System.Collections.ArrayList();
                    System.Collections.ArrayList arlistFilesPath = new System.Collections.ArrayList();
                    System.Collections.ArrayList arlistFilesName = new System.Collections.ArrayList();

                    // These start at -1 but are set to zero at every event start, and are
                    // overwritten when the stamp date field parses.
                    int iStampYear = -1;
                    int iStampDay = -1;
                    int iStampMonth = -1;
                    int iStampHour = -1;
                    int iStampMinutes = -1;
                    int iStampSeconds = -1;

                    // Each line passes through every section below in order: start, recurrence
                    // end, recurrence start/attributes, event end, then field parsing. One line
                    // can therefore trigger more than one section; the event-start line itself
                    // also reaches the field parser.
                    while ((strTemp = fpRead.ReadLine()) != null)
                    {
                        try
                        {
                            // The resource fragment is removed from every line before any
                            // comparison, so all markers below are matched against the cleaned
                            // text.
                            strTemp = strTemp.Replace(StringResources.GetString(26367), "");

                            // The abort flag is checked once per line. Breaking out drops any
                            // partly read event, closes the reader and reports end of file.
                            if (abortRequested == true)
                                break;

                            string strDummy = string.Empty;

                            // The first nine characters are the key for the event-start check. A
                            // shorter line is used whole so Substring never runs past the end; for
                            // example, a five-character line is compared in full.
                            if (strTemp.Length >= 9)
                                strDummy = strTemp.Substring(0, 9);
                            else
                                strDummy = strTemp.Substring(0, strTemp.Length);

                            #region Event start
                            try
                            {
                                // The comparison ignores case under the current culture.
                                // Everything collected for an event is reset here, so a second
                                // start line without an end line discards the first event's
                                // values.
                                if (string.Equals(strDummy, StringResources.GetString(26857), StringComparison.CurrentCultureIgnoreCase) == true)
                                {
                                    blRootFields = false;
                                    blStructProp = false;
                                    blVEvent = true;
                                    blVEventEnd = false;

                                    strReminder = string.Empty;
                                    strDtTimeZone = string.Empty;
                                    strPriority = string.Empty;
                                    strStampTime = string.Empty;
                                    strSequence = string.Empty;
                                    strDescription = string.Empty;
                                    strSummary = string.Empty;
                                    strDtEnd = string.Empty;
                                    strDtStart = string.Empty;

                                    strRRuleByDay = string.Empty;
                                    strRRuleInterval = string.Empty;
                                    strRRuleUntil = string.Empty;
                                    strRecurring = string.Empty;
                                    strClass = string.Empty;
                                    strBusyStatus = string.Empty;

                                    strRRuleByMonth = string.Empty;
                                    strRRuleByDayValue = string.Empty;
                                    strRecurEnd = string.Empty;
                                    strRecurStart = string.Empty;

                                    iYearEnd = 0;
                                    iYearStart = 0;
                                    iEndYear = 0;
                                    iStartYear = 0;

                                    iDayEnd = 0;
                                    iDayStart = 0;
                                    iMonthEnd = 0;
                                    iMonthStart = 0;

                                    iStampSeconds = 0;
                                    iStampMinutes = 0;
                                    iStampHour = 0;
                                    iStampMonth = 0;
                                    iStampDay = 0;
                                    iStampYear = 0;

                                    arlistAddresses.Clear();
                                    arlistFilesPath.Clear();
                                    arlistFilesName.Clear();

                                    strDummy = strTemp;
                                    // Attribute extraction pattern used throughout: find the
                                    // marker, drop everything up to the marker start plus a fixed
                                    // offset (10 here), then cut at a terminator. The offset has
                                    // to match the marker text's length. If the marker resource
                                    // changes, the number must change with it.
                                    int itempindex = strDummy.IndexOf(StringResources.GetString(26387), 0);
                                    if (itempindex != -1)
                                    {
                                        strDummy = strDummy.Remove(0, itempindex + 10);
                                        itempindex = strDummy.IndexOf(StringResources.GetString(21167), 0);
                                        if (itempindex != -1)
                                        {
                                            // Cuts one character before the terminator. For
                                            // example, if the terminator is found at index 6, only
                                            // the first five characters are kept. Replace(char,
                                            // char) then swaps any quote character for the null
                                            // character instead of shortening the string.
                                            strDummy = strDummy.Substring(0, itempindex - 1);
                                            strDummy = strDummy.Replace('"', '\0');
                                            strDtTimeZone = strDummy;
                                        }
                                    }

                                    strDummy = strTemp;
                                    // Busy-status attribute: skip 12 characters from the marker
                                    // start, then keep everything up to the next double quote.
                                    itempindex = strDummy.IndexOf(StringResources.GetString(26876), 0);
                                    if (itempindex != -1)
                                    {
                                        strDummy = strDummy.Remove(0, itempindex + 12);
                                        itempindex = strDummy.IndexOf('"', 0);
                                        if (itempindex != -1)
                                        {
                                            strDummy = strDummy.Substring(0, itempindex);
                                            strDummy = strDummy.Replace('"', '\0');
                                            strBusyStatus = strDummy;
                                        }
                                    }

                                    strDummy = strTemp;
                                    // Class attribute: skip 8 characters from the marker start,
                                    // then read up to the next double quote.
                                    itempindex = strDummy.IndexOf(StringResources.GetString(26899), 0);
                                    if (itempindex != -1)
                                    {
                                        strDummy = strDummy.Remove(0, itempindex + 8);
                                        itempindex = strDummy.IndexOf('"', 0);
                                        if (itempindex != -1)
                                        {
                                            strDummy = strDummy.Substring(0, itempindex);
                                            strDummy = strDummy.Replace('"', '\0');
                                            strClass = strDummy;
                                        }
                                    }

                                    strDummy = strTemp;
                                    // Reminder attribute: skip 9 characters, then cut one
                                    // character before the terminator, the same way as the
                                    // time-zone value.
                                    itempindex = strDummy.IndexOf(StringResources.GetString(26914), 0);
                                    if (itempindex != -1)
                                    {
                                        strDummy = strDummy.Remove(0, itempindex + 9);
                                        itempindex = strDummy.IndexOf(StringResources.GetString(21167), 0);
                                        if (itempindex != -1)
                                        {
                                            strDummy = strDummy.Substring(0, itempindex - 1);
                                            strDummy = strDummy.Replace('"', '\0');
                                            strReminder = strDummy;
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                            #endregion

                            #region Recurrence block end
                            try
                            {
                                // Only an exact whole-line match (case-insensitive) ends the
                                // recurrence block. Clearing the flag sends the following lines
                                // back to ordinary event field parsing.
                                if (string.Equals(strTemp, StringResources.GetString(26931), StringComparison.CurrentCultureIgnoreCase) == true)
                                {
                                    blStructProp = false;
                                }
                            }
                            catch
                            {
                            }
                            #endregion

                            #region Recurrence block
                            try
                            {
                                // Sixteen characters are the key for the recurrence-block start.
                                // Once the flag is set, this branch runs for every line until it
                                // is cleared. Each line is scanned for all six attributes, so the
                                // attributes may be spread over several lines, and a later value
                                // overwrites an earlier one.
                                if (strTemp.Length >= 16)
                                    strDummy = strTemp.Substring(0, 16);
                                else
                                    strDummy = strTemp.Substring(0, strTemp.Length);

                                if (string.Equals(strDummy, StringResources.GetString(26958), StringComparison.CurrentCultureIgnoreCase) == true || blStructProp == true)
                                {
                                    blStructProp = true;

                                    strDummy = strTemp;
                                    // Recurrence type: skip 18 characters from the marker start,
                                    // then read to the next double quote. The value is later
                                    // compared against four known resource strings to choose the
                                    // frequency.
                                    int itempindex = strDummy.IndexOf(StringResources.GetString(26991), 0);
                                    if (itempindex != -1)
                                    {
                                        strDummy = strDummy.Remove(0, itempindex + 18);
                                        itempindex = strDummy.IndexOf('"', 0);
                                        if (itempindex != -1)
                                        {
                                            strDummy = strDummy.Substring(0, itempindex);
                                            strDummy = strDummy.Replace('"', '\0');
                                            strRecurring = strDummy;
                                        }
                                    }

                                    strDummy = strTemp;
                                    // Until value: skip 9 characters, read to the next double
                                    // quote. It is collected here but the count below is worked
                                    // out from the recurrence dates instead.
                                    itempindex = strDummy.IndexOf(StringResources.GetString(27026), 0);
                                    if (itempindex != -1)
                                    {
                                        strDummy = strDummy.Remove(0, itempindex + 9);
                                        itempindex = strDummy.IndexOf('"', 0);
                                        if (itempindex != -1)
                                        {
                                            strDummy = strDummy.Substring(0, itempindex);
                                            strDummy = strDummy.Replace('"', '\0');
                                            strRRuleUntil = strDummy;
                                        }
                                    }

                                    strDummy = strTemp;
                                    // Interval: skip 10 characters and read to the next quote.
                                    itempindex = strDummy.IndexOf(StringResources.GetString(27043), 0);
                                    if (itempindex != -1)
                                    {
                                        strDummy = strDummy.Remove(0, itempindex + 10);
                                        itempindex = strDummy.IndexOf('"', 0);
                                        if (itempindex != -1)
                                        {
                                            strDummy = strDummy.Substring(0, itempindex);
                                            strDummy = strDummy.Replace('"', '\0');
                                            strRRuleInterval = strDummy;
                                        }
                                    }

                                    strDummy = strTemp;
                                    // Day-of-week value: skip 15 characters and read to the next
                                    // quote. It is mapped through the seven-way day table at the
                                    // event end.
                                    itempindex = strDummy.IndexOf(StringResources.GetString(27062), 0);
                                    if (itempindex != -1)
                                    {
                                        strDummy = strDummy.Remove(0, itempindex + 15);
                                        itempindex = strDummy.IndexOf('"', 0);
                                        if (itempindex != -1)
                                        {
                                            strDummy = strDummy.Substring(0, itempindex);
                                            strDummy = strDummy.Replace('"', '\0');
                                            strRRuleByDay = strDummy;
                                        }
                                    }

                                    strDummy = strTemp;
                                    // Day value used by the two monthly-style types: skip 12
                                    // characters and read to the next quote.
                                    itempindex = strDummy.IndexOf(StringResources.GetString(27091), 0);
                                    if (itempindex != -1)
                                    {
                                        strDummy = strDummy.Remove(0, itempindex + 12);
                                        itempindex = strDummy.IndexOf('"', 0);
                                        if (itempindex != -1)
                                        {
                                            strDummy = strDummy.Substring(0, itempindex);
                                            strDummy = strDummy.Replace('"', '\0');
                                            strRRuleByDayValue = strDummy;
                                        }
                                    }

                                    strDummy = strTemp;
                                    // Month value: skip 13 characters and read to the next quote.
                                    // It is written only for the type compared against resource
                                    // 27610.
                                    itempindex = strDummy.IndexOf(StringResources.GetString(27114), 0);
                                    if (itempindex != -1)
                                    {
                                        strDummy = strDummy.Remove(0, itempindex + 13);
                                        itempindex = strDummy.IndexOf('"', 0);
                                        if (itempindex != -1)
                                        {
                                            strDummy = strDummy.Substring(0, itempindex);
                                            strDummy = strDummy.Replace('"', '\0');
                                            strRRuleByMonth = strDummy;
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                            #endregion

                            #region Event end
                            try
                            {
                                // An exact whole-line match ends the event. The output text is
                                // built from whatever was collected, written to a file, loaded
                                // back, converted, and the method returns.
                                if (string.Equals(strTemp, StringResources.GetString(27139), StringComparison.CurrentCultureIgnoreCase) == true)
                                {
                                    blRootFields = false;
                                    blStructProp = false;
                                    blVEventEnd = true;

                                    // The output is built by concatenation. Every property is
                                    // followed by the same separator fragment (26421), and each
                                    // optional property is written only when its collected value
                                    // is non-empty.
                                    string strEntry = string.Empty;

                                    // Four fixed header fragments are always written first,
                                    // whatever was collected.
                                    strEntry += StringResources.GetString(27156);
                                    strEntry += StringResources.GetString(26421);

                                    strEntry += StringResources.GetString(27187);
                                    strEntry += StringResources.GetString(26421);

                                    strEntry += StringResources.GetString(27216);
                                    strEntry += StringResources.GetString(26421);

                                    strEntry += StringResources.GetString(27239);
                                    strEntry += StringResources.GetString(26421);

                                    if (strDtStart.Length > 0)
                                    {
                                        strEntry += StringResources.GetString(27264);
                                        strEntry += strDtStart;
                                        strEntry += StringResources.GetString(26421);
                                    }
                                    if (strDtEnd.Length > 0)
                                    {
                                        // For a recurring event, the end value is rebuilt from the
                                        // start's date part (text before 'T') and the end's own
                                        // time part (from 'T' on). For example, start
                                        // "20240105T0900" and end "20240107T1000" give
                                        // "20240105T1000". If the start has no 'T', the date part
                                        // is empty and only the end's time part is kept.
                                        if (strRecurring.Length > 0)
                                        {
                                            // dtDueDate is rebuilt the same way from the
                                            // culture-formatted text of both dates. This assumes
                                            // the current culture puts a space between date and
                                            // time and can parse the joined text back.
                                            string strDatePortion = dtStartDate.ToString();
                                            int itempindex = strDatePortion.IndexOf(' ', 0);
                                            if (itempindex != -1)
                                                strDatePortion = strDatePortion.Substring(0, itempindex);

                                            string strTimePortion = dtDueDate.ToString();
                                            itempindex = strTimePortion.IndexOf(' ', 0);
                                            if (itempindex != -1)
                                                strTimePortion = strTimePortion.Substring(itempindex, strTimePortion.Length - itempindex);

                                            strDatePortion = strDatePortion + strTimePortion;

                                            dtDueDate = System.Convert.ToDateTime(strDatePortion);

                                            string strStartDatePart = string.Empty;
                                            string strEndTimePart = string.Empty;

                                            itempindex = strDtStart.IndexOf('T', 0);
                                            if (itempindex != -1)
                                            {
                                                strStartDatePart = strDtStart.Substring(0, itempindex);
                                            }
                                            strEndTimePart = strDtEnd;
                                            itempindex = strEndTimePart.IndexOf('T', 0);
                                            if (itempindex != -1)
                                            {
                                                strEndTimePart = strEndTimePart.Remove(0, itempindex);
                                            }

                                            strDtEnd = strStartDatePart + strEndTimePart;
                                        }

                                        strEntry += StringResources.GetString(27281);
                                        strEntry += strDtEnd;
                                        strEntry += StringResources.GetString(26421);
                                    }
                                    if (strSummary.Length > 0)
                                    {
                                        strEntry += StringResources.GetString(27294);
                                        strEntry += strSummary;
                                        strEntry += StringResources.GetString(26421);
                                    }
                                    if (strDescription.Length > 0)
                                    {
                                        // Occurrences of one resource fragment in the description
                                        // are replaced with another before it is written.
                                        strDescription = strDescription.Replace(StringResources.GetString(27311), StringResources.GetString(21167));

                                        strEntry += StringResources.GetString(27318);
                                        strEntry += strDescription;
                                        strEntry += StringResources.GetString(26421);
                                    }
                                    if (strPriority.Length > 0)
                                    {
                                        strEntry += StringResources.GetString(27343);
                                        strEntry += strPriority;
                                        strEntry += StringResources.GetString(26421);
                                    }
                                    if (strLocation.Length > 0)
                                    {
                                        strEntry += StringResources.GetString(27362);
                                        strEntry += strLocation;
                                        strEntry += StringResources.GetString(26421);
                                    }
                                    if (strDtTimeZone.Length > 0)
                                    {
                                        strEntry += StringResources.GetString(27383);
                                        strEntry += strDtTimeZone;
                                        strEntry += StringResources.GetString(26421);
                                    }
                                    if (strReminder.Length > 0)
                                    {
                                        // A reminder is written only when the collected value
                                        // equals resource 4871; any other non-empty value adds
                                        // nothing.
                                        if (strReminder == StringResources.GetString(4871))
                                        {
                                            strEntry += StringResources.GetString(27402);
                                            strEntry += StringResources.GetString(27415);
                                            strEntry += StringResources.GetString(26421);
                                        }
                                    }

                                    if (strBusyStatus.Length > 0)
                                    {
                                        // The busy-status prefix is always written once a value
                                        // was collected. Only three known input values add a
                                        // mapped fragment, so an unknown value leaves the prefix
                                        // with nothing after it.
                                        strEntry += StringResources.GetString(27430);

                                        if (strBusyStatus == StringResources.GetString(27485))
                                            strEntry += StringResources.GetString(27488);
                                        else if (strBusyStatus == StringResources.GetString(6497))
                                            strEntry += StringResources.GetString(27497);
                                        else if (strBusyStatus == StringResources.GetString(4871))
                                            strEntry += StringResources.GetString(27506);

                                        strEntry += StringResources.GetString(26421);
                                    }
                                    if (strRecurring.Length > 0)
                                    {
                                        // The recurrence prefix is followed by a frequency
                                        // fragment for four known type values. The same four
                                        // comparison strings are used again below to choose the
                                        // count rule and the extra day and month parts.
                                        strEntry += StringResources.GetString(27525);

                                        if (strRecurring == StringResources.GetString(4871))
                                            strEntry += StringResources.GetString(27538);
                                        else if (strRecurring == StringResources.GetString(27485))
                                            strEntry += StringResources.GetString(27559);
                                        else if (strRecurring == StringResources.GetString(27582))
                                            strEntry += StringResources.GetString(27585);
                                        else if (strRecurring == StringResources.GetString(27610))
                                            strEntry += StringResources.GetString(27613);

                                        if (strRRuleByDay.Length > 0)
                                        {
                                            // The seven ifs are independent, but each compares
                                            // against a different string, so at most one fragment
                                            // is added.
                                            strEntry += StringResources.GetString(27636);

                                            if (strRRuleByDay == StringResources.GetString(4871))
                                                strEntry += StringResources.GetString(27651);
                                            if (strRRuleByDay == StringResources.GetString(27485))
                                                strEntry += StringResources.GetString(27656);
                                            if (strRRuleByDay == StringResources.GetString(27610))
                                                strEntry += StringResources.GetString(27661);
                                            if (strRRuleByDay == StringResources.GetString(27666))
                                                strEntry += StringResources.GetString(27669);
                                            if (strRRuleByDay == StringResources.GetString(27674))
                                                strEntry += StringResources.GetString(27679);
                                            if (strRRuleByDay == StringResources.GetString(27684))
                                                strEntry += StringResources.GetString(27689);
                                            if (strRRuleByDay == StringResources.GetString(27694))
                                                strEntry += StringResources.GetString(27699);
                                        }

                                        // iCount normally starts as the number of years between
                                        // the recurrence start and end years. When iYearEnd equals
                                        // 4500, the event's own start and end years are used
                                        // instead. For example, a range from 2020-03-01 to
                                        // 2023-03-01 gives 3.
                                        int iCount = 0;

                                        if (strRecurring == StringResources.GetString(4871) ||
                                            strRecurring == StringResources.GetString(27485) ||
                                            strRecurring == StringResources.GetString(27582) ||
                                            strRecurring == StringResources.GetString(27610))
                                        {
                                            string strCount = string.Empty;

                                            if (iYearEnd == 4500)
                                                iCount = iEndYear - iStartYear;
                                            else
                                                iCount = iYearEnd - iYearStart;

                                            if (iCount > 0)
                                            {
                                                // For the type compared against 27485, the year
                                                // count is replaced by weeks: days divided by 7,
                                                // plus one, truncated. For example, 2020-03-01 to
                                                // 2023-03-01 is 1095 days, 156.43 weeks, +1 gives
                                                // 157. More than 3400 weeks becomes 500, then 501
                                                // after the increment. A DateTime built from unset
                                                // zero parts throws, and the catch keeps the year
                                                // count.
                                                if (strRecurring == StringResources.GetString(27485))
                                                {
                                                    try
                                                    {
                                                        DateTime dtStart = new DateTime(iYearStart, iMonthStart, iDayStart);
                                                        DateTime dtEnd = new DateTime(iYearEnd, iMonthEnd, iDayEnd);

                                                        double dDaysInterval = (dtEnd - dtStart).TotalDays / 7d;

                                                        if (dDaysInterval > 3400)
                                                            dDaysInterval = 500;

                                                        dDaysInterval++;

                                                        iCount = (int)dDaysInterval;
                                                    }
                                                    catch
                                                    {
                                                    }
                                                }
                                                else if (strRecurring == StringResources.GetString(27582))
                                                {
                                                    // For the type compared against 27582, the year
                                                    // count is multiplied by 12; the 2020 to 2023
                                                    // example gives 36. The fourth type keeps the plain
                                                    // year difference.
                                                    iCount *= 12;
                                                }

                                                strCount = iCount.ToString();

                                                strEntry += StringResources.GetString(27704);
                                                strEntry += strCount;
                                            }
                                            else
                                            {
                                                // With no positive year difference, the type
                                                // compared against 4871 counts days, plus one. For
                                                // example, 2024-01-01 to 2024-01-10 is 9 days and
                                                // gives 10. More than 3400 days becomes 1000, then
                                                // 1001. If the dates cannot be built, the count
                                                // stays non-positive and no count is written.
                                                if (strRecurring == StringResources.GetString(4871))
                                                {
                                                    try
                                                    {
                                                        DateTime dtStart = new DateTime(iYearStart, iMonthStart, iDayStart);
                                                        DateTime dtEnd = new DateTime(iYearEnd, iMonthEnd, iDayEnd);

                                                        double dDaysInterval = (dtEnd - dtStart).TotalDays;

                                                        if (dDaysInterval > 3400)
                                                            dDaysInterval = 1000;

                                                        dDaysInterval++;

                                                        iCount = (int)dDaysInterval;
                                                    }
                                                    catch
                                                    {
                                                    }

                                                    if (iCount > 0)
                                                    {
                                                        strCount = iCount.ToString();

                                                        strEntry += StringResources.GetString(27704);
                                                        strEntry += strCount;
                                                    }
                                                }
                                                else if (strRecurring == StringResources.GetString(27485))
                                                {
                                                    // Same weekly calculation as above for a range
                                                    // inside one year. For example, 2024-01-01 to
                                                    // 2024-01-15 is 2 weeks and gives 3. A zero result
                                                    // is raised to 1. The other two types write no count
                                                    // when the year difference is not positive.
                                                    try
                                                    {
                                                        DateTime dtStart = new DateTime(iYearStart, iMonthStart, iDayStart);
                                                        DateTime dtEnd = new DateTime(iYearEnd, iMonthEnd, iDayEnd);

                                                        double dDaysInterval = (dtEnd - dtStart).TotalDays / 7d;

                                                        if (dDaysInterval > 3400)
                                                            dDaysInterval = 500;

                                                        dDaysInterval++;

                                                        iCount = (int)dDaysInterval;
                                                    }
                                                    catch
                                                    {
                                                    }

                                                    if (iCount == 0)
                                                        iCount = 1;

                                                    strCount = iCount.ToString();

                                                    strEntry += StringResources.GetString(27704);
                                                    strEntry += strCount;
                                                }
                                            }
                                        }

                                        if (strRecurring == StringResources.GetString(27582))
                                        {
                                            // For the type compared against 27582, the collected
                                            // day value goes through the same seven-way day
                                            // mapping and is written with the same day prefix.
                                            if (strRRuleByDayValue.Length > 0)
                                            {
                                                strEntry += StringResources.GetString(27636);

                                                if (strRRuleByDayValue == StringResources.GetString(4871))
                                                    strEntry += StringResources.GetString(27651);
                                                if (strRRuleByDayValue == StringResources.GetString(27485))
                                                    strEntry += StringResources.GetString(27656);
                                                if (strRRuleByDayValue == StringResources.GetString(27610))
                                                    strEntry += StringResources.GetString(27661);
                                                if (strRRuleByDayValue == StringResources.GetString(27666))
                                                    strEntry += StringResources.GetString(27669);
                                                if (strRRuleByDayValue == StringResources.GetString(27674))
                                                    strEntry += StringResources.GetString(27679);
                                                if (strRRuleByDayValue == StringResources.GetString(27684))
                                                    strEntry += StringResources.GetString(27689);
                                                if (strRRuleByDayValue == StringResources.GetString(27694))
                                                    strEntry += StringResources.GetString(27699);
                                            }
                                        }
                                        else if (strRecurring == StringResources.GetString(27610))
                                        {
                                            // For the type compared against 27610, the raw day and
                                            // month values are written after their own prefix
                                            // fragments, without any mapping.
                                            if (strRRuleByDayValue.Length > 0)
                                            {
                                                strEntry += StringResources.GetString(27719);
                                                strEntry += strRRuleByDayValue;
                                            }
                                            if (strRRuleByMonth.Length > 0)
                                            {
                                                strEntry += StringResources.GetString(27744);
                                                strEntry += strRRuleByMonth;
                                            }
                                        }

                                        // Closes the whole recurrence property with the separator,
                                        // after the frequency, the day part, the count and any
                                        // monthly parts.
                                        strEntry += StringResources.GetString(26421);
                                    }

                                    // Two fixed closing fragments are always written last.
                                    strEntry += StringResources.GetString(27763);
                                    strEntry += StringResources.GetString(26421);

                                    strEntry += StringResources.GetString(27784);
                                    strEntry += StringResources.GetString(26421);

                                    // The file path is built from outputFolderPath and two fixed
                                    // fragments. Every event therefore reuses the same file, and
                                    // it is deleted first so no content from the previous event
                                    // remains.
                                    string strVfile = outputFolderPath;

                                    strVfile = strVfile + StringResources.GetString(27811) + StringResources.GetString(27826);

                                    if (File.Exists(strVfile) == true)
                                        File.Delete(strVfile);

                                    try
                                    {
                                        // Encoding.UTF8.GetBytes returns only the encoded
                                        // characters, so the file is written without a byte order
                                        // mark.
                                        File.WriteAllBytes(strVfile, System.Text.Encoding.UTF8.GetBytes(strEntry));

                                        if (File.Exists(strVfile) == true)
                                        {
                                            Aspose.Email.Calendar.AppointmentLoadOptions loadOptions = new Aspose.Email.Calendar.AppointmentLoadOptions();
                                            // Turns off the check that attendee and organizer
                                            // addresses are SMTP addresses, so free-form address
                                            // text from the source can still load.
                                            loadOptions.IgnoreSmtpAddressCheck = true;

                                            Aspose.Email.Calendar.Appointment appt = Aspose.Email.Calendar.Appointment.Load(strVfile, loadOptions);

                                            try
                                            {
                                                // Collected attendee strings replace the loaded
                                                // attendee list only when there is at least one. If
                                                // any Add throws, the assignment is skipped and the
                                                // appointment keeps whatever attendees the loaded
                                                // text gave it.
                                                Aspose.Email.MailAddressCollection ac = new Aspose.Email.MailAddressCollection();

                                                try
                                                {
                                                    for (int ik = 0; ik < arlistAddresses.Count; ik++)
                                                        ac.Add(arlistAddresses[ik].ToString());

                                                    if (arlistAddresses.Count > 0)
                                                    {
                                                        appt.Attendees = ac;
                                                    }
                                                }
                                                catch
                                                {
                                                }
                                            }
                                            catch
                                            {
                                            }

                                            try
                                            {
                                                // Conversion chain: the appointment's request view
                                                // becomes an alternate view of an empty mail
                                                // message. That message is converted to a Unicode
                                                // MapiMessage and then to its typed item. The cast
                                                // to MapiCalendar throws if the item is not a
                                                // calendar, and the outer catch then nulls p.
                                                Aspose.Email.MailMessage msgMail = new Aspose.Email.MailMessage();

                                                msgMail.AddAlternateView(appt.RequestApointment());

                                                Aspose.Email.Mapi.MapiMessage mapimsg = Aspose.Email.Mapi.MapiMessage.FromMailMessage(msgMail, Aspose.Email.Mapi.MapiConversionOptions.UnicodeFormat);

                                                p = (Aspose.Email.Mapi.MapiCalendar)mapimsg.ToMapiMessageItem();

                                                //Attachments
                                                try
                                                {
                                                    for (int ik = 0; ik < arlistFilesPath.Count; ik++)
                                                    {
                                                        try
                                                        {
                                                            // A stored path is tried as given first, then joined
                                                            // to strDirectory with a separator fragment. An
                                                            // attachment is added only if one of the two exists.
                                                            string strAttachFile = arlistFilesPath[ik].ToString();

                                                            if (File.Exists(strAttachFile) == false)
                                                            {
                                                                strAttachFile = strDirectory + StringResources.GetString(27835) + arlistFilesPath[ik].ToString();
                                                            }

                                                            if (File.Exists(strAttachFile) == true)
                                                            {
                                                                string strAttachment = string.Empty;

                                                                try
                                                                {
                                                                    // Names are matched to paths by index. When the
                                                                    // names list is shorter, the index throws and the
                                                                    // full resolved path is used as the attachment name
                                                                    // instead.
                                                                    strAttachment = arlistFilesName[ik].ToString();
                                                                }
                                                                catch
                                                                {
                                                                    strAttachment = strAttachFile;
                                                                }

                                                                // Each attachment sits in its own try, so an
                                                                // unreadable file skips only that attachment and the
                                                                // loop goes on to the next.
                                                                byte[] chFile = File.ReadAllBytes(strAttachFile);
                                                                p.Attachments.Add(strAttachment, chFile);
                                                            }
                                                        }
                                                        catch
                                                        {
                                                        }
                                                    }
                                                }
                                                catch
                                                {
                                                }

                                                try
                                                {
                                                    if (appt != null)
                                                    {
                                                        if (appt.Attendees != null)
                                                        {
                                                            if (appt.Attendees.Count > 0)
                                                            {
                                                                // Each appointment attendee becomes a TO recipient,
                                                                // with the same ToString text used as both display
                                                                // name and address. The recipients are set on the
                                                                // item with ResponseRequested false.
                                                                Aspose.Email.Mapi.MapiRecipientCollection recp = new Aspose.Email.Mapi.MapiRecipientCollection();

                                                                for (int ik = 0; ik < appt.Attendees.Count; ik++)
                                                                    recp.Add(appt.Attendees[ik].ToString(), appt.Attendees[ik].ToString(), Aspose.Email.Mapi.MapiRecipientType.MAPI_TO);

                                                                Aspose.Email.Mapi.MapiCalendarAttendees ati = new Aspose.Email.Mapi.MapiCalendarAttendees();
                                                                ati.AppointmentRecipients = recp;
                                                                ati.ResponseRequested = false;
                                                                p.Attendees = ati;
                                                            }
                                                        }
                                                    }
                                                }
                                                catch
                                                {
                                                }
                                            }
                                            catch
                                            {
                                                // Any failure after loading nulls the result. The
                                                // counter below is still increased, so the caller
                                                // sees a counted but empty item.
                                                p = null;
                                            }
                                        }
                                    }
                                    catch (Exception)
                                    {

                                    }

                                    // Increased at every event end, whether the item was produced
                                    // or the file write and load failed.
                                    iTotalItemsFound = iTotalItemsFound + 1;

                                    // Returning here leaves the reader open and positioned after
                                    // the event-end line, so the next call continues with the
                                    // following event.
                                    return p;
                                }
                            }
                            catch
                            {
                            }
                            #endregion

                            #region Event fields
                            // Field parsing happens only between an event start and its end and
                            // outside a recurrence block. The else branch below handles lines
                            // inside a recurrence block.
                            if (blVEvent == true && blVEventEnd == false && blStructProp == false)
                            {
                                // Each row holds a line prefix and a second marker. The row index
                                // is what the switch below acts on: 0 fills the stamp values, 1
                                // the start, 2 the end, 3 the summary, 4 the description and 5 the
                                // location. Row 6 fills the sequence, 7 the priority, 8 the
                                // attendees, 9 the attachment paths, 10 the attachment names and
                                // 11 a fallback summary. Reordering rows changes which value each
                                // line fills.
                                string[][] strFieldsList = {
                                                        new string[]{ StringResources.GetString(26497), StringResources.GetString(26518) },
                                                        new string[]{ StringResources.GetString(27864), StringResources.GetString(27879) },
                                                        new string[]{ StringResources.GetString(27896), StringResources.GetString(27907) },
                                                        new string[]{ StringResources.GetString(26541), StringResources.GetString(26560) },
                                                        new string[]{ StringResources.GetString(27920), StringResources.GetString(27939) },
                                                        new string[]{ StringResources.GetString(26581), StringResources.GetString(26600) },
                                                        new string[]{ StringResources.GetString(27960), StringResources.GetString(27979) },
                                                        new string[]{ StringResources.GetString(28000), StringResources.GetString(28021) },
                                                        new string[]{ StringResources.GetString(28044), StringResources.GetString(28059) },
                                                        new string[]{ StringResources.GetString(28076), StringResources.GetString(28099) },
                                                        new string[]{ StringResources.GetString(28124), StringResources.GetString(28145) },
                                                        new string[]{ StringResources.GetString(28168), StringResources.GetString(26560) },
                                                    };

                                // A first pass over every row: a line containing any second-column
                                // marker ends description continuation before the second pass
                                // runs.
                                for (int j = 0; j < strFieldsList.Length; j++)
                                {
                                    try
                                    {
                                        string strName = strFieldsList[j][1];

                                        if (strTemp.IndexOf(strName, 0) != -1)
                                        {
                                            blRootFields = false;
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }

                                // The second pass acts on the first row whose prefix starts the
                                // line, then breaks. While description continuation is on, the
                                // first row is taken for any line.
                                for (int j = 0; j < strFieldsList.Length; j++)
                                {
                                    try
                                    {
                                        string strName = strFieldsList[j][0];
                                        string strRepName = strFieldsList[j][1];

                                        if (strTemp.IndexOf(strName, 0) == 0 || blRootFields == true)
                                        {
                                            // Removes every occurrence of the row's prefix and
                                            // marker and two more fragments, leaving only the
                                            // value text.
                                            strTemp = strTemp.Replace(strName, "");
                                            strTemp = strTemp.Replace(strRepName, "");

                                            strTemp = strTemp.Replace(StringResources.GetString(26634), "");
                                            strTemp = strTemp.Replace(StringResources.GetString(26653), "");

                                            // In continuation mode, the cleaned line is appended
                                            // straight onto the description with nothing between
                                            // lines, and no other field is set from this line.
                                            if (blRootFields == true)
                                            {
                                                strDescription += strTemp;
                                                break;
                                            }

                                            switch (j)
                                            {
                                                case 3:
                                                    strSummary = strTemp;
                                                    break;
                                                case 4:
                                                    // Starting a description turns on continuation, so
                                                    // the following lines join it until a line carries
                                                    // one of the markers.
                                                    blRootFields = true;
                                                    strDescription = strTemp;
                                                    break;
                                                case 5:
                                                    strLocation = strTemp;
                                                    break;
                                                case 6:
                                                    strSequence = strTemp;
                                                    break;
                                                case 7:
                                                    strPriority = strTemp;
                                                    break;
                                                case 8:
                                                    // Attendees, attachment paths and attachment names
                                                    // are appended rather than replaced, so repeated
                                                    // lines give several entries.
                                                    arlistAddresses.Add(strTemp);
                                                    break;
                                                case 9:
                                                    arlistFilesPath.Add(strTemp);
                                                    break;
                                                case 10:
                                                    arlistFilesName.Add(strTemp);
                                                    break;
                                                case 11:
                                                    // The fallback summary is used only while no summary
                                                    // has been set, and keeps the text after the first
                                                    // '>'. For example, "x>Meeting" gives "Meeting". A
                                                    // real summary line that comes later still
                                                    // overwrites it.
                                                    if (strSummary.Length == 0)
                                                    {
                                                        strSummary = strTemp;
                                                        int itempindex = strSummary.IndexOf('>');

                                                        if (itempindex != -1)
                                                        {
                                                            strSummary = strSummary.Substring(itempindex + 1);
                                                        }
                                                    }
                                                    break;
                                                case 0:
                                                case 1:
                                                case 2:

                                                    // The value is split into year-month-day, then
                                                    // hour:minute:second. For example, "2024-03-05
                                                    // 14:30:15" gives 2024, 3, 5, 14, 30 and 15. A year
                                                    // longer than four characters keeps its last four,
                                                    // and seconds keep only two characters, so "15.000"
                                                    // becomes "15". Without a second colon, the rest of
                                                    // the text becomes the minutes.
                                                    string strDate = strTemp;

                                                    string strYear = string.Empty;
                                                    string strDay = string.Empty;
                                                    string strMonth = string.Empty;
                                                    string strHour = string.Empty;
                                                    string strMinutes = string.Empty;
                                                    string strSeconds = string.Empty;
                                                    string strDateTemp = strTemp;
                                                    int iIndex = strDateTemp.IndexOf('-', 0);

                                                    if (iIndex != -1)
                                                    {
                                                        strYear = strDateTemp.Substring(0, iIndex);
                                                        if (strYear.Length > 4)
                                                            strYear = strYear.Substring(strYear.Length - 4, 4);
                                                        strDateTemp = strDateTemp.Remove(0, iIndex + 1);
                                                    }
                                                    iIndex = strDateTemp.IndexOf('-', 0);
                                                    if (iIndex != -1)
                                                    {
                                                        strMonth = strDateTemp.Substring(0, iIndex);
                                                        strDateTemp = strDateTemp.Remove(0, iIndex + 1);
                                                    }

                                                    iIndex = strDateTemp.IndexOf(' ', 0);
                                                    if (iIndex != -1)
                                                    {
                                                        strDay = strDateTemp.Substring(0, iIndex);
                                                        strDateTemp = strDateTemp.Remove(0, iIndex + 1);
                                                    }
                                                    iIndex = strDateTemp.IndexOf(':', 0);
                                                    if (iIndex != -1)
                                                    {
                                                        strHour = strDateTemp.Substring(0, iIndex);
                                                        strDateTemp = strDateTemp.Remove(0, iIndex + 1);
                                                    }
                                                    iIndex = strDateTemp.IndexOf(':', 0);
                                                    if (iIndex != -1)
                                                    {
                                                        strMinutes = strDateTemp.Substring(0, iIndex);
                                                        strDateTemp = strDateTemp.Remove(0, iIndex + 1);
                                                        strSeconds = strDateTemp;
                                                        if (strSeconds.Length > 2)
                                                            strSeconds = strSeconds.Substring(0, 2);
                                                    }
                                                    else
                                                        strMinutes = strDateTemp;

                                                    // Any missing part falls back to resource 26660.
                                                    // That is the same fragment that is appended to the
                                                    // start and end text below.
                                                    if (strYear.Length <= 0)
                                                        strYear = StringResources.GetString(26660);

                                                    if (strMonth.Length <= 0)
                                                        strMonth = StringResources.GetString(26660);

                                                    if (strDay.Length <= 0)
                                                        strDay = StringResources.GetString(26660);

                                                    if (strHour.Length <= 0)
                                                        strHour = StringResources.GetString(26660);

                                                    if (strMinutes.Length <= 0)
                                                        strMinutes = StringResources.GetString(26660);

                                                    if (strSeconds.Length <= 0)
                                                        strSeconds = StringResources.GetString(26660);

                                                    // Non-numeric parts or out-of-range values throw
                                                    // here or in the DateTime constructor. The row's
                                                    // catch skips the field, so the stored values stay
                                                    // unchanged and the loop moves on to the next row.
                                                    int iYear = System.Convert.ToInt32(strYear);
                                                    int iMonth = System.Convert.ToInt32(strMonth);
                                                    int iDay = System.Convert.ToInt32(strDay);
                                                    int iHour = System.Convert.ToInt32(strHour);
                                                    int iMinutes = System.Convert.ToInt32(strMinutes);
                                                    int iSeconds = System.Convert.ToInt32(strSeconds);
                                                    DateTime dt = new DateTime(iYear, iMonth, iDay, iHour, iMinutes, iSeconds);

                                                    string strTime = dt.ToString(StringResources.GetString(26665));

                                                    // The start and end text written to the output is
                                                    // built from the original line text with fragments
                                                    // removed and replaced, not from the parsed
                                                    // DateTime.
                                                    string strDateText = strTemp;
                                                    strDateText = strDateText.Replace(StringResources.GetString(11106), "");
                                                    strDateText = strDateText.Replace(StringResources.GetString(26728), "");
                                                    strDateText = strDateText.Replace(StringResources.GetString(21167), StringResources.GetString(26731));

                                                    // Row 0 keeps the stamp text, time and parts. Row 1
                                                    // sets the start date and start year. Row 2 sets the
                                                    // due date and end year. Only rows 1 and 2 produce
                                                    // text that is written to the output.
                                                    if (j == 0)
                                                    {
                                                        strDateText += StringResources.GetString(26854);
                                                        strStampDate = strDateText;
                                                        strStampTime = strTime;

                                                        iStampYear = iYear;
                                                        iStampDay = iDay;
                                                        iStampMonth = iMonth;
                                                        iStampHour = iHour;
                                                        iStampMinutes = iMinutes;
                                                        iStampSeconds = iSeconds;
                                                    }
                                                    else if (j == 1)
                                                    {
                                                        dtStartDate = dt;
                                                        iStartYear = iYear;
                                                        strDateText += StringResources.GetString(26660);
                                                        strDtStart = strDateText;
                                                    }
                                                    else if (j == 2)
                                                    {
                                                        dtDueDate = dt;
                                                        iEndYear = iYear;
                                                        strDateText += StringResources.GetString(26660);
                                                        strDtEnd = strDateText;
                                                    }
                                                    break;
                                            }

                                            break;
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            #endregion

                            #region Recurrence fields
                            else if (blStructProp == true)
                            {
                                // Reuses rows 1 and 2 of the event table, so inside a recurrence
                                // block those same prefixes give the recurrence range instead of
                                // the event start and end.
                                string[][] strFieldsList = {
                                                        new string[]{ StringResources.GetString(27864), StringResources.GetString(27879) },
                                                        new string[]{ StringResources.GetString(27896), StringResources.GetString(27907) }
                                                    };

                                for (int j = 0; j < strFieldsList.Length; j++)
                                {
                                    try
                                    {
                                        string strName = strFieldsList[j][0];
                                        string strRepName = strFieldsList[j][1];

                                        if (strTemp.IndexOf(strName, 0) == 0)
                                        {
                                            strTemp = strTemp.Replace(strName, "");
                                            strTemp = strTemp.Replace(strRepName, "");

                                            strTemp = strTemp.Replace(StringResources.GetString(26634), "");
                                            strTemp = strTemp.Replace(StringResources.GetString(26653), "");

                                            switch (j)
                                            {
                                                case 0:
                                                case 1:

                                                    string strDate = strTemp;

                                                    string strYear = string.Empty;
                                                    string strDay = string.Empty;
                                                    string strMonth = string.Empty;
                                                    string strHour = string.Empty;
                                                    string strMinutes = string.Empty;
                                                    string strSeconds = string.Empty;
                                                    string strDateTemp = strTemp;
                                                    // Same splitting as the event dates, but without
                                                    // trimming the year or seconds and without defaults,
                                                    // so missing parts stay empty strings.
                                                    int iIndex = strDateTemp.IndexOf('-', 0);

                                                    if (iIndex != -1)
                                                    {
                                                        strYear = strDateTemp.Substring(0, iIndex);
                                                        strDateTemp = strDateTemp.Remove(0, iIndex + 1);
                                                    }
                                                    iIndex = strDateTemp.IndexOf('-', 0);
                                                    if (iIndex != -1)
                                                    {
                                                        strMonth = strDateTemp.Substring(0, iIndex);
                                                        strDateTemp = strDateTemp.Remove(0, iIndex + 1);
                                                    }

                                                    iIndex = strDateTemp.IndexOf(' ', 0);
                                                    if (iIndex != -1)
                                                    {
                                                        strDay = strDateTemp.Substring(0, iIndex);
                                                        strDateTemp = strDateTemp.Remove(0, iIndex + 1);
                                                    }
                                                    iIndex = strDateTemp.IndexOf(':', 0);
                                                    if (iIndex != -1)
                                                    {
                                                        strHour = strDateTemp.Substring(0, iIndex);
                                                        strDateTemp = strDateTemp.Remove(0, iIndex + 1);
                                                    }
                                                    iIndex = strDateTemp.IndexOf(':', 0);
                                                    if (iIndex != -1)
                                                    {
                                                        strMinutes = strDateTemp.Substring(0, iIndex);
                                                        strDateTemp = strDateTemp.Remove(0, iIndex + 1);
                                                        strSeconds = strDateTemp;
                                                    }

                                                    string strDateText = strTemp;
                                                    strDateText = strDateText.Replace(StringResources.GetString(11106), "");
                                                    strDateText = strDateText.Replace(StringResources.GetString(26728), "");
                                                    strDateText = strDateText.Replace(StringResources.GetString(21167), StringResources.GetString(26731));

                                                    // Only the first range start is kept, because of the
                                                    // zero check. If the year fails to parse, iYearStart
                                                    // stays zero and a later line can try again. If the
                                                    // month or day fails, the year is kept and those
                                                    // parts stay zero, and building the date later
                                                    // throws and is caught.
                                                    if (j == 0 && iYearStart == 0)
                                                    {
                                                        try
                                                        {
                                                            iYearStart = System.Convert.ToInt32(strYear);
                                                            iMonthStart = System.Convert.ToInt32(strMonth);
                                                            iDayStart = System.Convert.ToInt32(strDay);
                                                        }
                                                        catch
                                                        {
                                                        }

                                                        strDateText += StringResources.GetString(26660);
                                                        strRecurStart = strDateText;
                                                    }
                                                    else if (j == 1 && iYearEnd == 0)
                                                    {
                                                        try
                                                        {
                                                            iYearEnd = System.Convert.ToInt32(strYear);
                                                            iMonthEnd = System.Convert.ToInt32(strMonth);
                                                            iDayEnd = System.Convert.ToInt32(strDay);
                                                        }
                                                        catch
                                                        {
                                                        }

                                                        strDateText += StringResources.GetString(26660);
                                                        strRecurEnd = strDateText;
                                                    }
                                                    break;
                                            }

                                            break;
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            #endregion
                        }
                        catch
                        {
                        }
                    }

                    // Reached when the lines run out or an abort breaks the loop; the reader is
                    // closed here, so it cannot be read again after this call.
                    fpRead.Close();
                }
            }
            catch
            {
            }

            // Every path that does not return at an event end arrives here, including a null
            // reader and swallowed exceptions, and reports end of file to the caller.
            blEOF = true;
            return null;
        }
    }
}
