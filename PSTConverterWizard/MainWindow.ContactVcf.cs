/*
 * Reads vCard-style text records line by line from a shared reader and either returns one
 * assembled contact text or adds members to the form's distribution-list collections. Each call
 * starts at the reader's current position, so repeated calls with the same reader work through the
 * stream. Field values are captured by matching each line against 46 resource-defined start/end
 * marker pairs. A line that exactly equals a resource-defined marker either records a list member
 * or builds and returns the contact text. Otherwise the call returns null at END:VCARD, at end of
 * stream, on abort or after an unhandled error, and sets blEOF in all but the END:VCARD case.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Data.OleDb;
using Microsoft.Win32;
using SautinSoft;
using Bootstrap;

namespace PSTConverterWizard
{
    public partial class MainWindow : System.Windows.Forms.Form
    {
        #region Method CreateVcfFile 

        /// <summary>
        /// Returns the assembled contact string, or null. Null comes back when an END:VCARD line is
        /// read, when the stream ends, when an abort is requested or when an exception escapes the
        /// per-line handling. blEOF is set true in the last three cases and left untouched on
        /// END:VCARD. iTotalItemsFound is incremented once for each END:VCARD line and once for
        /// each returned contact. The reader is never rewound, so the next call with the same
        /// reader resumes after the line that ended this one.
        /// </summary>
        public string CreateVcfFile(StreamReader fpRead, int iItemNo, ref int iTotalItemsFound, ref bool blEOF)
        {
            string strLineRead;

            // Set only on the END:VCARD path, which returns at once, so inside the loop this flag
            // is always false and the !bContact test always passes.
            bool bContact;
            // Becomes true on a BEGIN:VCARD line and stays true until the END:VCARD return. While
            // it is true, field capture runs regardless of blNameFound, and the category marker
            // line feeds the distribution-list collections instead of producing contact text.
            bool bDistList;
            // Flips to true on the first line containing FN: or N: and is never cleared within a
            // call, so the field reset it triggers happens at most once per call.
            bool blNameFound;
            bool blValidCategoryStr;
            string strNamePrefix;
            string strFullName;
            string strGivenName;
            string strMiddleName;
            string strFamilyName;
            string strNameSuffix;
            string strTelWork;
            string strTelWorkFax;
            string strTelHome;
            string strTelHomeFax;
            string strTelCell;
            string strTelPager;
            string strEmailInternetWork;
            string strEmailInternetHome;
            string strEmailInternetOther;
            string strNote;
            string strLabelHome;
            string strLabelWork;
            string strLabelOther;
            string strMailer;
            string strDepartment;
            string strUrl;
            string strNickName;
            string strRevision;
            string strAnniversary;
            string strBirthday;
            string strOrgName;
            string strTitle;
            string strAddressOtherStreet;
            string strAddressOtherCity;
            string strAddressOtherState;
            string strAddressOtherZip;
            string strAddressOtherCountry;
            string strAddressHomeStreet;
            string strAddressHomeCity;
            string strAddressHomeState;
            string strAddressHomeZip;
            string strAddressHomeCountry;
            string strTelOther;
            string strContactUID;
            string strAddressWorkStreet;
            string strAddressWorkCity;
            string strAddressWorkExtended;
            string strAddressWorkState;
            string strAddressWorkZip;
            string strAddressWorkCountry;
            // Set only from the line handled by marker index 37. It is written into the contact
            // text even when empty.
            string strCategories_ShouldBeEntireString;

            try
            {
                // The start message is shown before the null check, so it appears even when there
                // is no reader to read.
                SetInfoText(Messages.HLS_CreateVCardFile, false);

                strLineRead = string.Empty;
                // With a null reader the loop is skipped and control falls through to the
                // end-of-stream handling: blEOF is set, status is cleared and null is returned.
                if (fpRead != null)
                {
                    bContact = false;
                    bDistList = false;
                    blNameFound = false;
                    blValidCategoryStr = false;

                    // Every field starts empty, so the Length > 0 checks in the output assembly
                    // emit only values actually read during this call.
                    strNamePrefix = string.Empty;
                    strFullName = string.Empty;
                    strGivenName = string.Empty;
                    strMiddleName = string.Empty;
                    strFamilyName = string.Empty;
                    strNameSuffix = string.Empty;
                    strTelWork = string.Empty;
                    strTelWorkFax = string.Empty;
                    strTelHome = string.Empty;
                    strTelHomeFax = string.Empty;
                    strTelCell = string.Empty;
                    strTelPager = string.Empty;
                    strEmailInternetWork = string.Empty;
                    strEmailInternetHome = string.Empty;
                    strEmailInternetOther = string.Empty;
                    strNote = string.Empty;
                    strLabelHome = string.Empty;
                    strLabelWork = string.Empty;
                    strLabelOther = string.Empty;
                    strMailer = string.Empty;
                    strDepartment = string.Empty;
                    strUrl = string.Empty;
                    strNickName = string.Empty;
                    strRevision = string.Empty;
                    strAnniversary = string.Empty;
                    strBirthday = string.Empty;
                    strOrgName = string.Empty;
                    strTitle = string.Empty;
                    strAddressOtherStreet = string.Empty;
                    strAddressOtherCity = string.Empty;
                    strAddressOtherState = string.Empty;
                    strAddressOtherZip = string.Empty;
                    strAddressOtherCountry = string.Empty;
                    strAddressHomeStreet = string.Empty;
                    strAddressHomeCity = string.Empty;
                    strAddressHomeState = string.Empty;
                    strAddressHomeZip = string.Empty;
                    strAddressHomeCountry = string.Empty;
                    strTelOther = string.Empty;
                    strContactUID = string.Empty;
                    strAddressWorkStreet = string.Empty;
                    strAddressWorkCity = string.Empty;
                    strAddressWorkExtended = string.Empty;
                    strAddressWorkState = string.Empty;
                    strAddressWorkZip = string.Empty;
                    strAddressWorkCountry = string.Empty;
                    strCategories_ShouldBeEntireString = string.Empty;


                    // ReadLine advances the caller's reader. The loop ends when it returns null,
                    // and the method then reports end of stream.
                    while ((strLineRead = fpRead.ReadLine()) != null)
                    {
                        // An exception while handling one line, such as an unparsable date, is
                        // swallowed by the empty catch that closes this block. That line is
                        // dropped and reading continues with the next one.
                        try
                        {
                            // NUL characters are removed first so that exact whole-line
                            // comparisons, such as the END:VCARD test, still match a line padded
                            // with them.
                            strLineRead = strLineRead.Replace("\0", "");
                            // The abort flag is checked once per line. Breaking out leads to the
                            // end-of-stream path, so the caller sees an abort as blEOF = true and
                            // a null result.
                            if (abortRequested)
                                break;

                            if (!bContact)
                            {
                                // This is a substring test, so a line with other text around
                                // BEGIN:VCARD also counts. It switches to list mode and empties
                                // the three shared distribution-list fields, so members of an
                                // earlier record are not carried over.
                                if (strLineRead.IndexOf("BEGIN:VCARD", 0, StringComparison.CurrentCultureIgnoreCase) != -1)
                                {
                                    bDistList = true;
                                    _vlstDistListEmail.Clear();
                                    _vlstDistListEmailDisplay.Clear();
                                    _strDistListDisplayName = string.Empty;
                                }
                                else if (string.Equals(strLineRead, "END:VCARD", StringComparison.CurrentCultureIgnoreCase))
                                {
                                    // Only an exact, case-insensitive match of the whole line ends
                                    // the record; trailing spaces or other text prevent the match.
                                    bContact = true;
                                    bDistList = false;

                                    // The status shows the count before it is incremented, so the
                                    // first record reads 0 and the counter then becomes 1.
                                    // Returning null here tells the caller that a record ended
                                    // without contact text.
                                    SetInfoText(StringResources.GetString(28272) + iTotalItemsFound.ToString(), false);
                                    iTotalItemsFound++;
                                    return null;
                                }

                                // Both are substring tests, and N: occurs inside many property
                                // lines. BEGIN:VCARD itself contains N:, so this usually fires on
                                // the first such line a call reads.
                                if (!blNameFound && (strLineRead.IndexOf("FN:", 0, StringComparison.CurrentCultureIgnoreCase) != -1 ||
                                    strLineRead.IndexOf("N:", 0, StringComparison.CurrentCultureIgnoreCase) != -1))
                                {
                                    // A full name captured before this point becomes the list's
                                    // display name before the reset below erases it. An existing
                                    // display name is never overwritten, so the first one kept
                                    // wins.
                                    if (bDistList && (_strDistListDisplayName.Length == 0))
                                    {
                                        if (strFullName.Length > 0)
                                            _strDistListDisplayName = strFullName;
                                    }

                                    // Marks that the name line has been seen, which enables field
                                    // capture for records outside list mode.
                                    blNameFound = true;
                                    blValidCategoryStr = false;

                                    // Clears everything captured so far so that only values read
                                    // after the name line contribute. Because blNameFound is never
                                    // reset, this runs at most once per call.
                                    strNamePrefix = string.Empty;
                                    strFullName = string.Empty;
                                    strGivenName = string.Empty;
                                    strMiddleName = string.Empty;
                                    strFamilyName = string.Empty;
                                    strNameSuffix = string.Empty;
                                    strTelWork = string.Empty;
                                    strTelWorkFax = string.Empty;
                                    strTelHome = string.Empty;
                                    strTelHomeFax = string.Empty;
                                    strTelCell = string.Empty;
                                    strTelPager = string.Empty;
                                    strEmailInternetWork = string.Empty;
                                    strEmailInternetHome = string.Empty;
                                    strEmailInternetOther = string.Empty;
                                    strNote = string.Empty;
                                    strLabelHome = string.Empty;
                                    strLabelWork = string.Empty;
                                    strLabelOther = string.Empty;
                                    strMailer = string.Empty;
                                    strDepartment = string.Empty;
                                    strUrl = string.Empty;
                                    strNickName = string.Empty;
                                    strRevision = string.Empty;
                                    strAnniversary = string.Empty;
                                    strBirthday = string.Empty;
                                    strOrgName = string.Empty;
                                    strTitle = string.Empty;
                                    strAddressOtherStreet = string.Empty;
                                    strAddressOtherCity = string.Empty;
                                    strAddressOtherState = string.Empty;
                                    strAddressOtherZip = string.Empty;
                                    strAddressOtherCountry = string.Empty;
                                    strAddressHomeStreet = string.Empty;
                                    strAddressHomeCity = string.Empty;
                                    strAddressHomeState = string.Empty;
                                    strAddressHomeZip = string.Empty;
                                    strAddressHomeCountry = string.Empty;
                                    strTelOther = string.Empty;
                                    strContactUID = string.Empty;
                                    strAddressWorkStreet = string.Empty;
                                    strAddressWorkCity = string.Empty;
                                    strAddressWorkExtended = string.Empty;
                                    strAddressWorkState = string.Empty;
                                    strAddressWorkZip = string.Empty;
                                    strAddressWorkCountry = string.Empty;
                                    strCategories_ShouldBeEntireString = string.Empty;
                                }


                                // Exact, case-insensitive whole-line match against a
                                // resource-defined marker. This line is where a list member is
                                // recorded or a contact is emitted.
                                if (string.Equals(strLineRead, StringResources.GetString(28349), StringComparison.CurrentCultureIgnoreCase))
                                {
                                    blValidCategoryStr = true;
                                    // bDistList stays true from BEGIN:VCARD until END:VCARD, so
                                    // the contact-output branch below is taken only when no
                                    // BEGIN:VCARD line has been read in this call.
                                    if (bDistList)
                                    {
                                        // The full name goes into the email list, and its display
                                        // entry is the work email when present or the name again
                                        // otherwise. Example: name "Team A" with work email "a@x"
                                        // adds "Team A" to the email list and "a@x" to the display
                                        // list.
                                        if (strFullName.Length > 0)
                                        {
                                            _vlstDistListEmail.Add(strFullName);

                                            if ((strEmailInternetWork.Length > 0))
                                            {
                                                _vlstDistListEmailDisplay.Add(strEmailInternetWork);
                                            }
                                            else
                                            {
                                                _vlstDistListEmailDisplay.Add(strFullName);
                                            }
                                        }
                                        else if ((strEmailInternetWork.Length > 0))
                                        {
                                            // With no full name, the work email fills both lists.
                                            // When both are empty nothing is added, so the two
                                            // lists always grow together and stay index-aligned.
                                            _vlstDistListEmail.Add(strEmailInternetWork);
                                            _vlstDistListEmailDisplay.Add(strEmailInternetWork);
                                        }
                                    }
                                    else
                                    {
                                        // The contact is built as newline-separated lines: two
                                        // fixed resource lines, the name lines, each non-empty
                                        // field with its resource prefix, and finally the
                                        // categories line and a closing resource line.
                                        string strBasicContactInfoAndCategories = StringResources.GetString(28370);
                                        strBasicContactInfoAndCategories = strBasicContactInfoAndCategories + "\n";
                                        strBasicContactInfoAndCategories = strBasicContactInfoAndCategories + StringResources.GetString(27216) + "\n";

                                        // The structured name is used when any of the five parts
                                        // is present. It is joined in
                                        // family;given;middle;prefix;suffix order with empty parts
                                        // kept, so family "Doe" and given "Jane" give
                                        // "Doe;Jane;;;". The full name is used only when all five
                                        // parts are empty.
                                        if (strFamilyName.Length > 0 || strGivenName.Length > 0 || strMiddleName.Length > 0 || strNamePrefix.Length > 0 || strNameSuffix.Length > 0)
                                        {
                                            strBasicContactInfoAndCategories = strBasicContactInfoAndCategories + StringResources.GetString(28393) + strFamilyName + ";" + strGivenName + ";" + strMiddleName + ";" + strNamePrefix + ";" + strNameSuffix + "\n";
                                        }
                                        else if (strFullName.Length > 0)
                                        {
                                            // This changes strFullName itself, so the display-name
                                            // fallback below also uses the stripped value.
                                            strFullName = strFullName.Replace(StringResources.GetString(28398), "");
                                            strBasicContactInfoAndCategories = strBasicContactInfoAndCategories + StringResources.GetString(28393) + strFullName + "\n";
                                        }

                                        // The composed display name needs given, middle and family
                                        // all present. Prefix and suffix may be empty, which
                                        // leaves the result starting and ending with the separator
                                        // string. Otherwise the full name is used, and the line is
                                        // omitted when that is empty too.
                                        if (strGivenName.Length != 0 && strMiddleName.Length != 0 && strFamilyName.Length != 0)
                                        {
                                            strBasicContactInfoAndCategories = strBasicContactInfoAndCategories + StringResources.GetString(28401) + strNamePrefix + StringResources.GetString(21167) + strGivenName + StringResources.GetString(21167) + strMiddleName + StringResources.GetString(21167) + strFamilyName + StringResources.GetString(21167) + strNameSuffix + "\n";
                                        }
                                        else if (strFullName.Length > 0)
                                        {
                                            strBasicContactInfoAndCategories = strBasicContactInfoAndCategories + StringResources.GetString(28401) + strFullName + "\n";
                                        }

                                        // Each phone line is written only when its value is
                                        // non-empty. Output order follows these checks, not the
                                        // order of lines in the input.
                                        if (strTelWork.Length > 0)
                                            strBasicContactInfoAndCategories = strBasicContactInfoAndCategories + StringResources.GetString(28408) + strTelWork + "\n";
                                        if (strTelWorkFax.Length > 0)
                                            strBasicContactInfoAndCategories = strBasicContactInfoAndCategories + StringResources.GetString(28417) + strTelWorkFax + "\n";
                                        if (strTelHome.Length > 0)
                                            strBasicContactInfoAndCategories = strBasicContactInfoAndCategories + StringResources.GetString(28430) + strTelHome + "\n";
                                        if (strTelHomeFax.Length > 0)
                                            strBasicContactInfoAndCategories = strBasicContactInfoAndCategories + StringResources.GetString(28461) + strTelHomeFax + "\n";
                                        if (strTelCell.Length > 0)
                                            strBasicContactInfoAndCategories = strBasicContactInfoAndCategories + StringResources.GetString(28492) + strTelCell + "\n";
                                        if (strTelPager.Length > 0)
                                            strBasicContactInfoAndCategories = strBasicContactInfoAndCategories + StringResources.GetString(28523) + strTelPager + "\n";

                                        // An address line is written when any one of its five
                                        // parts is present.
                                        if (strAddressWorkStreet.Length > 0 || strAddressWorkCity.Length > 0 || strAddressWorkState.Length > 0 || strAddressWorkZip.Length > 0 || strAddressWorkCountry.Length > 0)
                                        {
                                            // The parts are joined street;city;state;zip;country
                                            // with a trailing semicolon. Example: only city "Oslo"
                                            // and country "Norway" give ";Oslo;;;Norway;" after
                                            // the prefix.
                                            strBasicContactInfoAndCategories = strBasicContactInfoAndCategories + StringResources.GetString(28556) + strAddressWorkStreet + ";" + strAddressWorkCity + ";" + strAddressWorkState + ";" + strAddressWorkZip + ";" + strAddressWorkCountry + ";" + "\n";
                                        }

                                        if (strAddressHomeStreet.Length > 0 || strAddressHomeCity.Length > 0 || strAddressHomeState.Length > 0 || strAddressHomeZip.Length > 0 || strAddressHomeCountry.Length > 0)
                                        {
                                            strBasicContactInfoAndCategories = strBasicContactInfoAndCategories + StringResources.GetString(28589) + strAddressHomeStreet + ";" + strAddressHomeCity + ";" + strAddressHomeState + ";" + strAddressHomeZip + ";" + strAddressHomeCountry + ";" + "\n";
                                        }

                                        if (strAddressOtherStreet.Length > 0 || strAddressOtherCity.Length > 0 || strAddressOtherState.Length > 0 || strAddressOtherZip.Length > 0 || strAddressOtherCountry.Length > 0)
                                        {
                                            strBasicContactInfoAndCategories = strBasicContactInfoAndCategories + StringResources.GetString(28612) + strAddressOtherStreet + ";" + strAddressOtherCity + ";" + strAddressOtherState + ";" + strAddressOtherZip + ";" + strAddressOtherCountry + ";" + "\n";
                                        }

                                        // The remaining single-value fields follow the same rule:
                                        // a prefixed line only when the value is non-empty, in
                                        // this fixed order.
                                        if (strTelOther.Length > 0)
                                            strBasicContactInfoAndCategories = strBasicContactInfoAndCategories + StringResources.GetString(28637) + strTelOther + "\n";
                                        if (strOrgName.Length > 0)
                                            strBasicContactInfoAndCategories = strBasicContactInfoAndCategories + StringResources.GetString(28656) + strOrgName + "\n";
                                        if (strTitle.Length > 0)
                                            strBasicContactInfoAndCategories = strBasicContactInfoAndCategories + StringResources.GetString(28675) + strTitle + "\n";
                                        if (strDepartment.Length > 0)
                                            strBasicContactInfoAndCategories = strBasicContactInfoAndCategories + StringResources.GetString(28706) + strDepartment + "\n";
                                        if (strEmailInternetWork.Length > 0)
                                            strBasicContactInfoAndCategories = strBasicContactInfoAndCategories + StringResources.GetString(28725) + strEmailInternetWork + "\n";
                                        if (strEmailInternetHome.Length > 0)
                                            strBasicContactInfoAndCategories = strBasicContactInfoAndCategories + StringResources.GetString(28776) + strEmailInternetHome + "\n";
                                        if (strEmailInternetOther.Length > 0)
                                            strBasicContactInfoAndCategories = strBasicContactInfoAndCategories + StringResources.GetString(28776) + strEmailInternetOther + "\n";
                                        if (strNickName.Length > 0)
                                            strBasicContactInfoAndCategories = strBasicContactInfoAndCategories + StringResources.GetString(28817) + strNickName + "\n";
                                        if (strNote.Length > 0)
                                            strBasicContactInfoAndCategories = strBasicContactInfoAndCategories + StringResources.GetString(28828) + strNote + "\n";
                                        if (strUrl.Length > 0)
                                            strBasicContactInfoAndCategories = strBasicContactInfoAndCategories + StringResources.GetString(28851) + strUrl + "\n";
                                        if (strRevision.Length > 0)
                                            strBasicContactInfoAndCategories = strBasicContactInfoAndCategories + StringResources.GetString(28870) + strRevision + "\n";
                                        if (strContactUID.Length > 0)
                                            strBasicContactInfoAndCategories = strBasicContactInfoAndCategories + StringResources.GetString(28899) + strContactUID + "\n";

                                        // Unlike every other field, the categories line is always
                                        // written, with an empty value when nothing was captured.
                                        strBasicContactInfoAndCategories = strBasicContactInfoAndCategories + StringResources.GetString(28910) + strCategories_ShouldBeEntireString + "\n";
                                        // The closing resource line ends the block, so every
                                        // returned string ends with a newline.
                                        strBasicContactInfoAndCategories = strBasicContactInfoAndCategories + StringResources.GetString(28919) + "\n";

                                        // The counter is handled as on the END:VCARD path: the
                                        // status shows the current count, the counter is
                                        // incremented, and the text is returned with the reader
                                        // positioned just after the marker line.
                                        SetInfoText(StringResources.GetString(28272) + iTotalItemsFound.ToString(), false);
                                        iTotalItemsFound++;
                                        return strBasicContactInfoAndCategories;
                                    }
                                }

                                // In list mode capture always runs. Otherwise it runs only after a
                                // name line has been seen and while blValidCategoryStr is false.
                                // Lines already handled above, including BEGIN:VCARD, still reach
                                // this test.
                                if ((blNameFound && !blValidCategoryStr) || bDistList)
                                {
                                    string strFieldStart = string.Empty;
                                    string strFieldEnd = string.Empty;
                                    // The 46 start/end pairs come from the resource table and are
                                    // rebuilt for every line read. Each index ties its pair to one
                                    // field in the switch below, and index 37 is handled
                                    // separately as a date-time.
                                    string[][] csFieldMarker = new string[46][];

                                    csFieldMarker[0] = new string[2] { StringResources.GetString(28938), StringResources.GetString(28953) };
                                    csFieldMarker[1] = new string[2] { StringResources.GetString(28970), StringResources.GetString(28993) };
                                    csFieldMarker[2] = new string[2] { StringResources.GetString(29018), StringResources.GetString(29043) };
                                    csFieldMarker[3] = new string[2] { StringResources.GetString(29070), StringResources.GetString(29091) };
                                    csFieldMarker[4] = new string[2] { StringResources.GetString(29114), StringResources.GetString(29135) };
                                    csFieldMarker[5] = new string[2] { StringResources.GetString(29158), StringResources.GetString(29175) };
                                    csFieldMarker[6] = new string[2] { StringResources.GetString(29194), StringResources.GetString(29209) };
                                    csFieldMarker[7] = new string[2] { StringResources.GetString(29226), StringResources.GetString(29243) };
                                    csFieldMarker[8] = new string[2] { StringResources.GetString(29262), StringResources.GetString(29279) };
                                    csFieldMarker[9] = new string[2] { StringResources.GetString(29298), StringResources.GetString(29323) };
                                    csFieldMarker[10] = new string[2] { StringResources.GetString(29350), StringResources.GetString(29371) };
                                    csFieldMarker[11] = new string[2] { StringResources.GetString(29394), StringResources.GetString(29415) };
                                    csFieldMarker[12] = new string[2] { StringResources.GetString(29438), StringResources.GetString(29469) };
                                    csFieldMarker[13] = new string[2] { StringResources.GetString(29502), StringResources.GetString(29525) };
                                    csFieldMarker[14] = new string[2] { StringResources.GetString(29550), StringResources.GetString(29575) };
                                    csFieldMarker[15] = new string[2] { StringResources.GetString(29602), StringResources.GetString(29635) };
                                    csFieldMarker[16] = new string[2] { StringResources.GetString(29670), StringResources.GetString(29693) };
                                    csFieldMarker[17] = new string[2] { StringResources.GetString(29718), StringResources.GetString(29743) };
                                    csFieldMarker[18] = new string[2] { StringResources.GetString(29770), StringResources.GetString(29797) };
                                    csFieldMarker[19] = new string[2] { StringResources.GetString(29826), StringResources.GetString(29847) };
                                    csFieldMarker[20] = new string[2] { StringResources.GetString(29870), StringResources.GetString(29893) };
                                    csFieldMarker[21] = new string[2] { StringResources.GetString(29918), StringResources.GetString(29945) };
                                    csFieldMarker[22] = new string[2] { StringResources.GetString(29974), StringResources.GetString(30001) };
                                    csFieldMarker[23] = new string[2] { StringResources.GetString(30030), StringResources.GetString(30055) };
                                    csFieldMarker[24] = new string[2] { StringResources.GetString(30082), StringResources.GetString(30101) };
                                    csFieldMarker[25] = new string[2] { StringResources.GetString(30122), StringResources.GetString(30143) };
                                    csFieldMarker[26] = new string[2] { StringResources.GetString(30166), StringResources.GetString(30191) };
                                    csFieldMarker[27] = new string[2] { StringResources.GetString(30218), StringResources.GetString(30243) };
                                    csFieldMarker[28] = new string[2] { StringResources.GetString(30270), StringResources.GetString(30301) };
                                    csFieldMarker[29] = new string[2] { StringResources.GetString(30334), StringResources.GetString(30357) };
                                    csFieldMarker[30] = new string[2] { StringResources.GetString(30382), StringResources.GetString(30407) };
                                    csFieldMarker[31] = new string[2] { StringResources.GetString(30434), StringResources.GetString(30463) };
                                    csFieldMarker[32] = new string[2] { StringResources.GetString(30494), StringResources.GetString(30515) };
                                    csFieldMarker[33] = new string[2] { StringResources.GetString(30538), StringResources.GetString(30555) };
                                    csFieldMarker[34] = new string[2] { StringResources.GetString(30574), StringResources.GetString(30593) };
                                    csFieldMarker[35] = new string[2] { StringResources.GetString(30614), StringResources.GetString(30637) };
                                    csFieldMarker[36] = new string[2] { StringResources.GetString(30662), StringResources.GetString(30687) };
                                    csFieldMarker[37] = new string[2] { StringResources.GetString(30714), StringResources.GetString(30735) };
                                    csFieldMarker[38] = new string[2] { StringResources.GetString(30758), StringResources.GetString(30785) };
                                    csFieldMarker[39] = new string[2] { StringResources.GetString(30814), StringResources.GetString(30835) };
                                    csFieldMarker[40] = new string[2] { StringResources.GetString(30858), StringResources.GetString(30883) };
                                    csFieldMarker[41] = new string[2] { StringResources.GetString(30910), StringResources.GetString(30939) };
                                    csFieldMarker[42] = new string[2] { StringResources.GetString(30970), StringResources.GetString(30993) };
                                    csFieldMarker[43] = new string[2] { StringResources.GetString(31018), StringResources.GetString(31043) };
                                    csFieldMarker[44] = new string[2] { StringResources.GetString(31070), StringResources.GetString(31099) };
                                    csFieldMarker[45] = new string[2] { StringResources.GetString(31130), StringResources.GetString(31159) };

                                    // The pairs are tested in index order and the loop stops at
                                    // the first match. When one start marker is itself a prefix of
                                    // another, the lower index wins.
                                    for (int iCount = 0, iTotalCount = 46; iCount < iTotalCount; iCount++)
                                    {
                                        strFieldStart = csFieldMarker[iCount][0];
                                        strFieldEnd = csFieldMarker[iCount][1];

                                        // A match requires the start marker at position 0,
                                        // compared case-insensitively under the current culture.
                                        if (strLineRead.IndexOf(strFieldStart, 0, StringComparison.CurrentCultureIgnoreCase) == 0)
                                        {
                                            // string.Replace is case-sensitive and removes every
                                            // occurrence, not just the leading one. An end marker
                                            // is stripped wherever it appears in the value, and a
                                            // start marker matched in different case stays in the
                                            // value.
                                            strLineRead = strLineRead.Replace(strFieldStart, "");
                                            strLineRead = strLineRead.Replace(strFieldEnd, "");
                                            // Index 37 carries a date-time that is split by '-',
                                            // '-', ' ', ':' and ':' in that order, each part cut
                                            // from the front of the remaining text.
                                            if (iCount == 37)
                                            {
                                                string strYear = "";
                                                string strMonth = "";
                                                string strDay = "";
                                                string strHour = "";
                                                string strMinutes = "";
                                                string strSeconds = "";
                                                string strTempString = strLineRead;
                                                int iTempIndex = strTempString.IndexOf('-', 0);
                                                if (iTempIndex != -1)
                                                {
                                                    // Example input "2001-05-17 08:30:45": the year is
                                                    // "2001", and the remainder after the removal below
                                                    // is "05-17 08:30:45".
                                                    strYear = strTempString.Substring(0, iTempIndex);
                                                    // Only the last four characters are kept when more
                                                    // precede the first '-', so "x2001" becomes "2001".
                                                    if (strYear.Length > 4)
                                                        strYear = strYear.Substring(strYear.Length - 4, 4);

                                                    strTempString = strTempString.Remove(0, iTempIndex + 1);
                                                }

                                                iTempIndex = strTempString.IndexOf('-', 0);
                                                if (iTempIndex != -1)
                                                {
                                                    // The month is whatever precedes the next '-', cut
                                                    // to its first two characters: "05" in the example,
                                                    // leaving "17 08:30:45".
                                                    strMonth = strTempString.Substring(0, iTempIndex);

                                                    if (strMonth.Length > 2)
                                                        strMonth = strMonth.Substring(0, 2);

                                                    strTempString = strTempString.Remove(0, iTempIndex + 1);
                                                }

                                                iTempIndex = strTempString.IndexOf(' ', 0);
                                                if (iTempIndex != -1)
                                                {
                                                    // The day is the text before the first space: "17",
                                                    // leaving "08:30:45". Without a space the day stays
                                                    // empty.
                                                    strDay = strTempString.Substring(0, iTempIndex);
                                                    if (strDay.Length > 2)
                                                        strDay = strDay.Substring(0, 2);

                                                    strTempString = strTempString.Remove(0, iTempIndex + 1);
                                                }

                                                iTempIndex = strTempString.IndexOf(':', 0);
                                                if (iTempIndex != -1)
                                                {
                                                    // The hour is taken up to the first ':': "08",
                                                    // leaving "30:45".
                                                    strHour = strTempString.Substring(0, iTempIndex);
                                                    if (strHour.Length > 2)
                                                        strHour = strHour.Substring(0, 2);

                                                    strTempString = strTempString.Remove(0, iTempIndex + 1);
                                                }

                                                iTempIndex = strTempString.IndexOf(':', 0);
                                                if (iTempIndex != -1)
                                                {
                                                    // The minutes need a second ':', so for "30:45"
                                                    // nothing is found and minutes and seconds stay
                                                    // empty. With "30:45:00" left, minutes would be
                                                    // "30".
                                                    strMinutes = strTempString.Substring(0, iTempIndex);
                                                    if (strMinutes.Length > 2)
                                                        strMinutes = strMinutes.Substring(0, 2);

                                                    strTempString = strTempString.Remove(0, iTempIndex + 1);
                                                    // The seconds are everything after the second ':',
                                                    // cut to two characters.
                                                    strSeconds = strTempString;
                                                    if (strSeconds.Length > 2)
                                                        strSeconds = strSeconds.Substring(0, 2);
                                                }

                                                // Convert.ToInt32 throws FormatException on an empty
                                                // or non-numeric part. Any missing separator
                                                // therefore makes the whole line fail and be dropped
                                                // by the per-line catch, leaving strBirthday
                                                // unchanged.
                                                int iYear = Convert.ToInt32(strYear);
                                                int iMonth = Convert.ToInt32(strMonth);
                                                int iDay = Convert.ToInt32(strDay);
                                                int iHour = Convert.ToInt32(strHour);
                                                int iMinutes = Convert.ToInt32(strMinutes);
                                                int iSeconds = Convert.ToInt32(strSeconds);

                                                // The DateTime constructor throws for out-of-range
                                                // values such as month 13 or hour 24, with the same
                                                // effect. A well-formed value such as "2001-05-17
                                                // 08:30:45:00" gives 2001-05-17 08:30:45.
                                                DateTime birthDate = new DateTime(iYear, iMonth, iDay, iHour, iMinutes, iSeconds);
                                                // Only the date is kept, in yyyyMMdd form, so that
                                                // example gives "20010517". The time parts affect
                                                // only whether the constructor accepts the value.
                                                strBirthday = birthDate.ToString("yyyyMMdd");
                                                // This same date line's text, with CATEGORIES:,
                                                // SOURCE:, UID: and newlines removed, becomes the
                                                // categories value and replaces any earlier one.
                                                strLineRead = strLineRead.Replace("CATEGORIES:", "");
                                                strLineRead = strLineRead.Replace("SOURCE:", "");
                                                strCategories_ShouldBeEntireString = strLineRead;
                                                strCategories_ShouldBeEntireString = strCategories_ShouldBeEntireString.Replace(System.Environment.NewLine, "");
                                                strCategories_ShouldBeEntireString = strCategories_ShouldBeEntireString.Replace("UID:", "");
                                                // Every occurrence of the separator string used in
                                                // the composed display name is replaced by another
                                                // resource string, and a resource suffix is
                                                // appended.
                                                strCategories_ShouldBeEntireString = strCategories_ShouldBeEntireString.Replace(StringResources.GetString(21167), StringResources.GetString(26731));
                                                strCategories_ShouldBeEntireString = strCategories_ShouldBeEntireString + StringResources.GetString(26854);
                                                // Leaves the marker loop, so the switch is skipped
                                                // and no other marker is tested for this line.
                                                break;
                                            }

                                            // These two literal texts are removed anywhere in the
                                            // value, case-sensitively, before the value is stored.
                                            strLineRead = strLineRead.Replace("CATEGORIES:", "");
                                            strLineRead = strLineRead.Replace("SOURCE:", "");

                                            // Each index assigns exactly one field and overwrites
                                            // any earlier value, so a repeated property keeps its
                                            // last occurrence. Index 37 has no case because it is
                                            // handled above.
                                            switch (iCount)
                                            {
                                                case 0: strNamePrefix = strLineRead; break;
                                                case 1: strGivenName = strLineRead; break;
                                                case 2: strMiddleName = strLineRead; break;
                                                case 3: strFamilyName = strLineRead; break;
                                                case 4: strFullName = strLineRead; break;
                                                case 5: strNameSuffix = strLineRead; break;
                                                case 6: strEmailInternetWork = strLineRead; break;
                                                case 7: strEmailInternetHome = strLineRead; break;
                                                case 8: strEmailInternetOther = strLineRead; break;
                                                case 9: strTelWork = strLineRead; break;
                                                case 10: strTelWorkFax = strLineRead; break;
                                                case 11: strTelHome = strLineRead; break;
                                                case 12: strTelOther = strLineRead; break;
                                                case 13: strTelHomeFax = strLineRead; break;
                                                case 14: strTelCell = strLineRead; break;
                                                case 15: strOrgName = strLineRead; break;
                                                case 16: strTitle = strLineRead; break;
                                                case 17: strNote = strLineRead; break;
                                                case 18: strAddressHomeStreet = strLineRead; break;
                                                case 19: strAddressHomeCity = strLineRead; break;
                                                case 20: strAddressHomeState = strLineRead; break;
                                                case 21: strAddressHomeZip = strLineRead; break;
                                                case 22: strAddressHomeCountry = strLineRead; break;
                                                case 23: strAddressWorkStreet = strLineRead; break;
                                                case 24: strAddressWorkCity = strLineRead; break;
                                                case 25: strAddressWorkExtended = strLineRead; break;
                                                case 26: strAddressWorkZip = strLineRead; break;
                                                case 27: strAddressWorkCountry = strLineRead; break;
                                                case 28: strLabelHome = strLineRead; break;
                                                case 29: strLabelWork = strLineRead; break;
                                                case 30: strLabelOther = strLineRead; break;
                                                case 31: strMailer = strLineRead; break;
                                                case 32: strDepartment = strLineRead; break;
                                                case 33: strUrl = strLineRead; break;
                                                case 34: strNickName = strLineRead; break;
                                                case 35: strAddressWorkState = strLineRead; break;
                                                case 36: strAnniversary = strLineRead; break;
                                                case 38: strRevision = strLineRead; break;
                                                case 39: strContactUID = strLineRead; break;
                                                case 40: strTelPager = strLineRead; break;
                                                case 41: strAddressOtherStreet = strLineRead; break;
                                                case 42: strAddressOtherCity = strLineRead; break;
                                                case 43: strAddressOtherState = strLineRead; break;
                                                case 44: strAddressOtherZip = strLineRead; break;
                                                case 45: strAddressOtherCountry = strLineRead; break;
                                            }
                                            // Stops after the first matching marker so a line
                                            // fills at most one field.
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        { }
                    }
                }
                // Reached at end of stream, after an abort or with a null reader. blEOF tells the
                // caller that no further record follows.
                blEOF = true;
                try
                {
                    // The status clear is wrapped so a failure there cannot prevent the return.
                    SetInfoText("", true);
                }
                catch { }

                return null;
            }
            catch
            {
                // An exception outside the per-line handling, such as one from the first
                // SetInfoText call, gets the same result as end of stream: blEOF true, status
                // cleared and null returned.
                blEOF = true;
                try
                {
                    SetInfoText("", true);
                }
                catch
                {

                }
                return null;
            }
        }
        #endregion
    }
}
