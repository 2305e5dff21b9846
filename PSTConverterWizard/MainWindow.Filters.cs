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
            DateTime dateTime = calendar.EndDate;
            // num1 counts the date checks that were run and num2 counts those that passed. Both
            // checks depend on cbResumeProcess, so num1 ends as either 0 or 2.
            int num1 = 0;
            int num2 = 0;
            try
            {
                if (this.cbResumeProcess.Checked)
                {
                    ++num1;
                    DateTime dateTime1 = this.dateTimePicker2.Value;
                    DateTime dateTime2 = this.dateTimePicker1.Value;
                    DateTime d = new DateTime(dateTime1.Year, dateTime1.Month, dateTime1.Day);
                    DateTime d2 = new DateTime(startDate.Year, startDate.Month, startDate.Day);
                    // A day passes if it is on or after dateTimePicker2's day and on or before
                    // dateTimePicker1's day. With pickers of 10 and 12 March, 12 March passes and
                    // 13 March fails.
                    if ((DateTime.Compare(d2, d) >= 0) && (DateTime.Compare(d2, new DateTime(dateTime2.Year, dateTime2.Month, dateTime2.Day)) <= 0))
                    {
                        ++num2;
                    }
                }
            }
            catch { }
            // This block repeats the same test on the end date. It is its own try block so that a
            // failure here does not undo the start-date result.
            try
            {
                if (this.cbResumeProcess.Checked)
                {
                    ++num1;
                    DateTime dateTime1 = this.dateTimePicker2.Value;
                    DateTime dateTime2 = this.dateTimePicker1.Value;
                    DateTime d = new DateTime(dateTime1.Year, dateTime1.Month, dateTime1.Day);
                    DateTime d2 = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day);
                    if ((DateTime.Compare(d2, d) >= 0) && (DateTime.Compare(d2, new DateTime(dateTime2.Year, dateTime2.Month, dateTime2.Day)) <= 0))
                    {
                        ++num2;
                    }
                }
            }
            catch { }
            // With no check enabled, every item passes.
            if (num1 == 0)
            {
                return true;
            }
            if (num2 > 0)
            {
                // Requiring num1 == num2 makes this an AND of the checks. If the start date passes
                // and the end date fails, the counts are 2 and 1 and the item is rejected.
                if (num1 == num2)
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
            string displayTo = string.Empty;
            try
            {
                displayTo = sender;
            }
            catch { }
            string displayRcv = string.Empty;
            try
            {
                displayRcv = message.DisplayTo;
            }
            catch { }
            DateTime deliveryTime = dt;
            // When dt's text equals resource string 31190, the message's own DeliveryTime date is
            // used in place of dt. Otherwise the caller's dt is used.
            if (dt.ToString() != StringResources.GetString(31190))
                deliveryTime = dt;
            else
                deliveryTime = message.DeliveryTime.Date;
            int num1 = 0;
            int num2 = 0;
            try
            {
                // cbAccessDBCountOnly controls the subject text match in this method.
                if (this.cbAccessDBCountOnly.Checked)
                {
                    ++num1;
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
                    string oldValue = this.textBox1.Text.ToString();
                    // An empty subject or an empty search box leaves the filter counted but
                    // unmatched, so the message fails.
                    if ((subject.Length > 0) && (oldValue.Length > 0))
                    {
                        // This is a case-insensitive substring test. The match can fall anywhere
                        // in the subject.
                        int num3 = subject.ToLower().IndexOf(oldValue.ToLower(), 0);
                        if (num3 != -1)
                        {
                            ++num2;
                        }
                    }
                }
            }
            catch { }
            try
            {
                // cbProcessACCDBRecover controls the match against the sender argument. It uses the
                // same character replacement and substring rules as the subject filter.
                if (this.cbProcessACCDBRecover.Checked)
                {
                    ++num1;
                    if (displayTo.Length > 0)
                    {
                        displayTo = displayTo.Replace(':', '_');
                        displayTo = displayTo.Replace('*', '_');
                        displayTo = displayTo.Replace('?', '_');
                        displayTo = displayTo.Replace('>', '_');
                        displayTo = displayTo.Replace('<', '_');
                        displayTo = displayTo.Replace('|', '_');
                        displayTo = displayTo.Replace('"', '_');
                        displayTo = displayTo.Replace('\\', '_');
                        displayTo = displayTo.Replace('/', '_');
                        displayTo = displayTo.Replace('\t', '_');
                        displayTo = displayTo.Replace('\n', '_');
                    }
                    string oldValue = this.textBoxACCDBFilePath.Text.ToString();
                    if ((displayTo.Length > 0) && (oldValue.Length > 0))
                    {
                        int num3 = displayTo.ToLower().IndexOf(oldValue.ToLower(), 0);
                        if (num3 != -1)
                        {
                            ++num2;
                        }
                    }
                }
            }
            catch { }
            try
            {
                // cbAccessDBHasUsernameValue matches against message.DisplayTo, which was read earlier
                // in its own try block. If that read threw, the value stays empty and the filter
                // fails.
                if (this.cbAccessDBHasUsernameValue.Checked)
                {
                    ++num1;
                    if (displayRcv.Length > 0)
                    {
                        displayRcv = displayRcv.Replace(':', '_');
                        displayRcv = displayRcv.Replace('*', '_');
                        displayRcv = displayRcv.Replace('?', '_');
                        displayRcv = displayRcv.Replace('>', '_');
                        displayRcv = displayRcv.Replace('<', '_');
                        displayRcv = displayRcv.Replace('|', '_');
                        displayRcv = displayRcv.Replace('"', '_');
                        displayRcv = displayRcv.Replace('\\', '_');
                        displayRcv = displayRcv.Replace('/', '_');
                        displayRcv = displayRcv.Replace('\t', '_');
                        displayRcv = displayRcv.Replace('\n', '_');
                    }
                    string oldValue = this.textBoxAccessDBContents.Text.ToString();
                    if ((displayRcv.Length > 0) && (oldValue.Length > 0))
                    {
                        int num3 = displayRcv.ToLower().IndexOf(oldValue.ToLower(), 0);
                        if (num3 != -1)
                        {
                            ++num2;
                        }
                    }
                }
            }
            catch { }
            // cbResumeProcess controls the date-range filter here. The day test is the same as
            // in MatchesCalendarDateFilter.
            try
            {
                if (this.cbResumeProcess.Checked)
                {
                    ++num1;
                    DateTime dateTime1 = this.dateTimePicker2.Value;
                    DateTime dateTime2 = this.dateTimePicker1.Value;
                    DateTime d = new DateTime(dateTime1.Year, dateTime1.Month, dateTime1.Day);
                    DateTime d2 = new DateTime(deliveryTime.Year, deliveryTime.Month, deliveryTime.Day);
                    if ((DateTime.Compare(d2, d) >= 0) && (DateTime.Compare(d2, new DateTime(dateTime2.Year, dateTime2.Month, dateTime2.Day)) <= 0))
                    {
                        ++num2;
                    }
                }
            }
            catch { }
            if (num1 == 0)
            {
                return true;
            }
            // For example, if three filters are enabled and two match, num1 is 3 and num2 is 2, so
            // the message is rejected.
            if (num2 > 0)
            {
                if (num1 == num2)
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
