/*
 * Holds one calendar entry as five plain strings. Each is exposed through a get/set property that
 * stores and returns the value unchanged, with no checks.
 */
namespace PSTConverterWizard
{
	public class CalendarClass
	{
		private string senderName;

		private string serial;

		private string subject;

		private string startingDate;

		private string endingDate;

		public string SenderName
		{
			get
			{
				return this.senderName;
			}
			set
			{
				this.senderName = value;
			}
		}

		public string Serial
		{
			get
			{
				return this.serial;
			}
			set
			{
				this.serial = value;
			}
		}

		public string Subject
		{
			get
			{
				return this.subject;
			}
			set
			{
				this.subject = value;
			}
		}

		/// <summary>
		/// The start and end dates are kept as text, so nothing here parses them or checks that the
		/// start comes before the end.
		/// </summary>
		public string StartingDate
		{
			get
			{
				return this.startingDate;
			}
			set
			{
				this.startingDate = value;
			}
		}

		public string EndingDate
		{
			get
			{
				return this.endingDate;
			}
			set
			{
				this.endingDate = value;
			}
		}

		public CalendarClass()
		{
		}
	}
}
