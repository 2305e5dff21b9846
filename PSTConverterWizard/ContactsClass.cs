/*
 * Holds one contact's details as twelve strings, each behind a property that stores and returns
 * the value unchanged. Nothing is validated or formatted, so phone numbers, addresses and the
 * email keep whatever text the caller sets.
 */
namespace PSTConverterWizard
{
	public class ContactsClass
	{
		private string businessAddress;

		private string businessFaxNo;

		private string businessPhoneNo;

		private string company;

		private string email;

		private string fullName;

		private string homeAddress;

		private string homePhoneNo;

		private string jobTitle;

		private string mobilePhoneNo;

		/// <summary>
		/// Backing field for the SNo property, the only property whose name differs from that of
		/// its field.
		/// </summary>
		private string serialNo;

		private string webPageAddress;

		public string BusinessAddress
		{
			get
			{
				return this.businessAddress;
			}
			set
			{
				this.businessAddress = value;
			}
		}

		public string BusinessFaxNo
		{
			get
			{
				return this.businessFaxNo;
			}
			set
			{
				this.businessFaxNo = value;
			}
		}

		public string BusinessPhoneNo
		{
			get
			{
				return this.businessPhoneNo;
			}
			set
			{
				this.businessPhoneNo = value;
			}
		}

		public string Company
		{
			get
			{
				return this.company;
			}
			set
			{
				this.company = value;
			}
		}

		public string Email
		{
			get
			{
				return this.email;
			}
			set
			{
				this.email = value;
			}
		}

		public string FullName
		{
			get
			{
				return this.fullName;
			}
			set
			{
				this.fullName = value;
			}
		}

		public string HomeAddress
		{
			get
			{
				return this.homeAddress;
			}
			set
			{
				this.homeAddress = value;
			}
		}

		public string HomePhoneNo
		{
			get
			{
				return this.homePhoneNo;
			}
			set
			{
				this.homePhoneNo = value;
			}
		}

		public string JobTitle
		{
			get
			{
				return this.jobTitle;
			}
			set
			{
				this.jobTitle = value;
			}
		}

		public string MobilePhoneNo
		{
			get
			{
				return this.mobilePhoneNo;
			}
			set
			{
				this.mobilePhoneNo = value;
			}
		}

		/// <summary>
		/// Reads and writes serialNo; callers reach that field only through SNo.
		/// </summary>
		public string SNo
		{
			get
			{
				return this.serialNo;
			}
			set
			{
				this.serialNo = value;
			}
		}

		public string WebPageAddress
		{
			get
			{
				return this.webPageAddress;
			}
			set
			{
				this.webPageAddress = value;
			}
		}

		/// <summary>
		/// Every field stays null until set, so any property read for a detail never assigned
		/// returns null.
		/// </summary>
		public ContactsClass()
		{
		}
	}
}
