/*
 * Checks mailbox items against the filter controls on the form, appends text lines to a log file
 * under the installation path, and moves a file by wrapping its bytes in a header and footer. Both
 * filter methods use the same counting scheme. One counter tallies the enabled filters and another
 * tallies the filters that matched. An item passes when no filter is enabled, or when every
 * enabled filter matched. Any exception while checking a filter is swallowed after that filter has
 * been counted, so the error makes the item fail.
 */
#region Using Directives

using Aspose.Email.Mapi;
using Bootstrap;
using System;

#endregion

namespace PSTConverterWizard
{
    public partial class MainWindow : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns whether a calendar item's start and end days both fall in the picker range. Only
        /// time-of-day is ignored.
        /// </summary>
        private bool MatchesCalendarDateFilter(MapiCalendar calendar)
        {
            DateTime startDate = calendar.StartDate;
            DateTime endDate = calendar.EndDate;
            // enabledCount counts the date checks that were run and matchedCount counts those that
            // passed. Both checks depend on dateFilterCheckBox, so enabledCount ends as either 0 or 2.
            int enabledCount = 0;
            int matchedCount = 0;
            try
            {
                if (this.dateFilterCheckBox.Checked)
                {
                    ++enabledCount;
                    DateTime fromValue = this.fromDatePicker.Value;
                    DateTime toValue = this.toDatePicker.Value;
                    DateTime fromDay = new DateTime(fromValue.Year, fromValue.Month, fromValue.Day);
                    DateTime itemDay = new DateTime(startDate.Year, startDate.Month, startDate.Day);
                    // A day passes if it is on or after fromDatePicker's day and on or before
                    // toDatePicker's day. With pickers of 10 and 12 March, 12 March passes and
                    // 13 March fails.
                    if ((DateTime.Compare(itemDay, fromDay) >= 0) && (DateTime.Compare(itemDay, new DateTime(toValue.Year, toValue.Month, toValue.Day)) <= 0))
                    {
                        ++matchedCount;
                    }
                }
            }
            catch { }
            // This block repeats the same test on the end date. It is its own try block so that a
            // failure here does not undo the start-date result.
            try
            {
                if (this.dateFilterCheckBox.Checked)
                {
                    ++enabledCount;
                    DateTime fromValue = this.fromDatePicker.Value;
                    DateTime toValue = this.toDatePicker.Value;
                    DateTime fromDay = new DateTime(fromValue.Year, fromValue.Month, fromValue.Day);
                    DateTime itemDay = new DateTime(endDate.Year, endDate.Month, endDate.Day);
                    if ((DateTime.Compare(itemDay, fromDay) >= 0) && (DateTime.Compare(itemDay, new DateTime(toValue.Year, toValue.Month, toValue.Day)) <= 0))
                    {
                        ++matchedCount;
                    }
                }
            }
            catch { }
            // With no check enabled, every item passes.
            if (enabledCount == 0)
            {
                return true;
            }
            if (matchedCount > 0)
            {
                // Requiring enabledCount == matchedCount makes this an AND of the checks. If the start
                // date passes and the end date fails, the counts are 2 and 1 and the item is rejected.
                if (enabledCount == matchedCount)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Tests a message against up to four filters: subject text, the sender string passed in,
        /// the recipient display text, and the delivery day. The message passes only if every
        /// enabled filter matches.
        /// </summary>
        private bool MatchesMessageFilter(MapiMessage message, string sender, DateTime dt)
        {
            string subject = message.Subject;
            string senderText = sender;
            string recipientText = string.Empty;
            try
            {
                recipientText = message.DisplayTo;
            }
            catch { }
            DateTime deliveryTime = dt;
            // When dt's text equals resource string 31190, the message's own DeliveryTime date is
            // used in place of dt. Otherwise the caller's dt is used.
            if (dt.ToString() != StringResources.GetString(31190))
                deliveryTime = dt;
            else
                deliveryTime = message.DeliveryTime.Date;
            int enabledCount = 0;
            int matchedCount = 0;
            try
            {
                // subjectFilterCheckBox controls the subject text match in this method.
                if (this.subjectFilterCheckBox.Checked)
                {
                    ++enabledCount;
                    // Eleven characters (":*?><|\"\\/", tab and newline) become '_' in the subject
                    // before the search. A search term that contains one of them therefore never
                    // matches. For example, subject "Re: Plan" becomes "Re_ Plan", so the term
                    // "re:" fails.
                    if (subject.Length > 0)
                    {
                        subject = subject.Replace(':', '_');
                        subject = subject.Replace('*', '_');
                        subject = subject.Replace('?', '_');
                        subject = subject.Replace('>', '_');
                        subject = subject.Replace('<', '_');
                        subject = subject.Replace('|', '_');
                        subject = subject.Replace('"', '_');
                        subject = subject.Replace('\\', '_');
                        subject = subject.Replace('/', '_');
                        subject = subject.Replace('\t', '_');
                        subject = subject.Replace('\n', '_');
                    }
                    string searchText = this.subjectFilterTextBox.Text;
                    // An empty subject or an empty search box leaves the filter counted but
                    // unmatched, so the message fails.
                    if ((subject.Length > 0) && (searchText.Length > 0))
                    {
                        // This is a case-insensitive substring test. The match can fall anywhere
                        // in the subject.
                        if (subject.ToLower().IndexOf(searchText.ToLower(), 0) != -1)
                        {
                            ++matchedCount;
                        }
                    }
                }
            }
            catch { }
            try
            {
                // senderFilterCheckBox controls the match against the sender argument. It uses the
                // same character replacement and substring rules as the subject filter.
                if (this.senderFilterCheckBox.Checked)
                {
                    ++enabledCount;
                    if (senderText.Length > 0)
                    {
                        senderText = senderText.Replace(':', '_');
                        senderText = senderText.Replace('*', '_');
                        senderText = senderText.Replace('?', '_');
                        senderText = senderText.Replace('>', '_');
                        senderText = senderText.Replace('<', '_');
                        senderText = senderText.Replace('|', '_');
                        senderText = senderText.Replace('"', '_');
                        senderText = senderText.Replace('\\', '_');
                        senderText = senderText.Replace('/', '_');
                        senderText = senderText.Replace('\t', '_');
                        senderText = senderText.Replace('\n', '_');
                    }
                    string searchText = this.senderFilterTextBox.Text;
                    if ((senderText.Length > 0) && (searchText.Length > 0))
                    {
                        if (senderText.ToLower().IndexOf(searchText.ToLower(), 0) != -1)
                        {
                            ++matchedCount;
                        }
                    }
                }
            }
            catch { }
            try
            {
                // recipientFilterCheckBox matches against message.DisplayTo, which was read earlier
                // in its own try block. If that read threw, the value stays empty and the filter
                // fails.
                if (this.recipientFilterCheckBox.Checked)
                {
                    ++enabledCount;
                    if (recipientText.Length > 0)
                    {
                        recipientText = recipientText.Replace(':', '_');
                        recipientText = recipientText.Replace('*', '_');
                        recipientText = recipientText.Replace('?', '_');
                        recipientText = recipientText.Replace('>', '_');
                        recipientText = recipientText.Replace('<', '_');
                        recipientText = recipientText.Replace('|', '_');
                        recipientText = recipientText.Replace('"', '_');
                        recipientText = recipientText.Replace('\\', '_');
                        recipientText = recipientText.Replace('/', '_');
                        recipientText = recipientText.Replace('\t', '_');
                        recipientText = recipientText.Replace('\n', '_');
                    }
                    string searchText = this.recipientFilterTextBox.Text;
                    if ((recipientText.Length > 0) && (searchText.Length > 0))
                    {
                        if (recipientText.ToLower().IndexOf(searchText.ToLower(), 0) != -1)
                        {
                            ++matchedCount;
                        }
                    }
                }
            }
            catch { }
            // dateFilterCheckBox controls the date-range filter here. The day test is the same as
            // in MatchesCalendarDateFilter.
            try
            {
                if (this.dateFilterCheckBox.Checked)
                {
                    ++enabledCount;
                    DateTime fromValue = this.fromDatePicker.Value;
                    DateTime toValue = this.toDatePicker.Value;
                    DateTime fromDay = new DateTime(fromValue.Year, fromValue.Month, fromValue.Day);
                    DateTime itemDay = new DateTime(deliveryTime.Year, deliveryTime.Month, deliveryTime.Day);
                    if ((DateTime.Compare(itemDay, fromDay) >= 0) && (DateTime.Compare(itemDay, new DateTime(toValue.Year, toValue.Month, toValue.Day)) <= 0))
                    {
                        ++matchedCount;
                    }
                }
            }
            catch { }
            if (enabledCount == 0)
            {
                return true;
            }
            // For example, if three filters are enabled and two match, enabledCount is 3 and
            // matchedCount is 2, so the message is rejected.
            if (matchedCount > 0)
            {
                if (enabledCount == matchedCount)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Appends one line of text to the log file. Every error is swallowed, so a failed write
        /// returns without notice.
        /// </summary>
        private void AppendLogLine(string text)
        {
            try
            {
                // SanitizeText receives text by reference, and the line written is whatever text
                // holds after the call.
                this.SanitizeText(ref text);
                System.IO.StreamWriter streamWriter;
                System.IO.FileStream fileStream = null;
                // The log path is strInstallationPath joined directly with resource string 1406.
                // No separator is added here.
                string path = this.strInstallationPath + StringResources.GetString(1406);
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(path);
                // The first call creates the file and later calls open it in Append mode, so
                // earlier lines are kept.
                if (!fileInfo.Exists)
                {
                    fileStream = fileInfo.Create();
                }
                else
                {
                    fileStream = new System.IO.FileStream(path, System.IO.FileMode.Append);
                }
                streamWriter = new System.IO.StreamWriter(fileStream);
                streamWriter.WriteLine(text);
                // Closing the writer flushes the line to disk.
                streamWriter.Close();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Copies source into a new destination file and then deletes source. The header is written
        /// before the copied bytes and the footer after them.
        /// </summary>
        public void FMove(string source, string destination)
        {
            // 2^19 gives a 524288-byte buffer, used both as the stream buffer size and as the copy
            // chunk size.
            int bufferSize = (int)System.Math.Pow(2, 19);
            byte[] buffer = new byte[bufferSize];

            // FileShare.None locks both files while copying. FileMode.Create replaces any existing
            // destination file.
            using (System.IO.FileStream sourceStream = new System.IO.FileStream(source, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.None, bufferSize))
            using (System.IO.BinaryReader reader = new System.IO.BinaryReader(sourceStream))
            using (System.IO.FileStream destinationStream = new System.IO.FileStream(destination, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None, bufferSize))
            using (System.IO.BinaryWriter writer = new System.IO.BinaryWriter(destinationStream))
            {

                // The header is built from resource strings around the current totalCount field
                // and written as UTF-8 bytes ahead of the content.
                string header = StringResources.GetString(31229) + totalCount + StringResources.GetString(26324) + StringResources.GetString(31320);
                writer.Write(System.Text.Encoding.UTF8.GetBytes(header));
                // Each pass copies up to one buffer's worth of bytes unchanged. The loop ends when
                // Read returns 0 at end of file.
                while (true)
                {
                    int readBytes = reader.Read(buffer, 0, bufferSize);
                    if (0 == readBytes) break;
                    writer.Write(buffer, 0, readBytes);
                }
                string mailEnd = StringResources.GetString(31323);
                writer.Write(System.Text.Encoding.UTF8.GetBytes(mailEnd));
            }
            // The source is deleted only after all four streams are disposed. If anything above
            // throws, this line is never reached and the source stays in place.
            System.IO.File.Delete(source);
        }
    }
}
