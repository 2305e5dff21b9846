using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Aspose.Email.Mapi;
using Bootstrap;

namespace PSTConverterWizard
{
	public partial class MainWindow : Form
	{
		private void ExportContact(MapiContact contact, string filePath, ref int written)
		{
			try
			{
				string templatePath = strInstallationPath + StringResources.GetString(4210) + StringResources.GetString(31346);
				byte[] templateBytes = File.ReadAllBytes(templatePath);
				string page = Encoding.UTF8.GetString(templateBytes);
				string startMarker;
				string endMarker;
				try
				{
					startMarker = string.Empty;
					endMarker = string.Empty;
					if (contact.BodyType == BodyContentType.Html)
					{
						string htmlText = contact.BodyHtml;
						if (htmlText.Length > 0)
						{
							htmlText = htmlText.Replace(StringResources.GetString(31373), StringResources.GetString(31376));
							startMarker = StringResources.GetString(31387);
							endMarker = StringResources.GetString(31428);
							int startIndex = page.IndexOf(startMarker, 0);
							int endIndex = page.IndexOf(endMarker, startIndex);
							endIndex += endMarker.Length;
							page = page.Remove(startIndex, endIndex - startIndex);
							htmlText = htmlText.Replace(StringResources.GetString(31473), StringResources.GetString(31476));
							htmlText = htmlText.Replace(StringResources.GetString(31320), StringResources.GetString(31485));
							page = page.Insert(startIndex, startMarker + StringResources.GetString(31494) + htmlText + endMarker);
						}
					}
					try
					{
						string bodyText = contact.Body;
						if (bodyText.Length > 0)
						{
							bodyText = bodyText.Replace(StringResources.GetString(31373), StringResources.GetString(31376));
							startMarker = StringResources.GetString(31539);
							endMarker = StringResources.GetString(31590);
							int startIndex = page.IndexOf(startMarker, 0);
							int endIndex = page.IndexOf(endMarker, startIndex);
							endIndex += endMarker.Length;
							page = page.Remove(startIndex, endIndex - startIndex);
							bodyText = bodyText.Replace(StringResources.GetString(31473), StringResources.GetString(31476));
							bodyText = bodyText.Replace(StringResources.GetString(31320), StringResources.GetString(31485));
							page = page.Insert(startIndex, startMarker + StringResources.GetString(31494) + bodyText + endMarker);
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
					string city = contact.PhysicalAddresses.WorkAddress.City;
					if (city.Length > 0)
					{
						city = city.Replace(StringResources.GetString(31373), StringResources.GetString(31376));
						startMarker = StringResources.GetString(31645);
						endMarker = StringResources.GetString(31700);
						int startIndex = page.IndexOf(startMarker, 0);
						int endIndex = page.IndexOf(endMarker, startIndex);
						endIndex += endMarker.Length;
						page = page.Remove(startIndex, endIndex - startIndex);
						page = page.Insert(startIndex, startMarker + StringResources.GetString(31494) + city + endMarker);
					}
				}
				catch
				{
				}
				try
				{
					string fieldValue = contact.ProfessionalInfo.CompanyName;
					if (fieldValue.Length > 0)
					{
						fieldValue = fieldValue.Replace(StringResources.GetString(31373), StringResources.GetString(31376));
						startMarker = StringResources.GetString(31759);
						endMarker = StringResources.GetString(31820);
						int startIndex = page.IndexOf(startMarker, 0);
						int endIndex = page.IndexOf(endMarker, startIndex);
						endIndex += endMarker.Length;
						page = page.Remove(startIndex, endIndex - startIndex);
						page = page.Insert(startIndex, startMarker + StringResources.GetString(31494) + fieldValue + endMarker);
					}
				}
				catch
				{
				}
				try
				{
					string fieldValue = contact.PhysicalAddresses.WorkAddress.Country;
					if (fieldValue.Length > 0)
					{
						fieldValue = fieldValue.Replace(StringResources.GetString(31373), StringResources.GetString(31376));
						startMarker = StringResources.GetString(31885);
						endMarker = StringResources.GetString(31946);
						int startIndex = page.IndexOf(startMarker, 0);
						int endIndex = page.IndexOf(endMarker, startIndex);
						endIndex += endMarker.Length;
						page = page.Remove(startIndex, endIndex - startIndex);
						page = page.Insert(startIndex, startMarker + StringResources.GetString(31494) + fieldValue + endMarker);
					}
				}
				catch
				{
				}
				try
				{
					string fieldValue = contact.ElectronicAddresses.BusinessFax.FaxNumber;
					if (fieldValue.Length > 0)
					{
						fieldValue = fieldValue.Replace(StringResources.GetString(31373), StringResources.GetString(31376));
						startMarker = StringResources.GetString(32011);
						endMarker = StringResources.GetString(32064);
						int startIndex = page.IndexOf(startMarker, 0);
						int endIndex = page.IndexOf(endMarker, startIndex);
						endIndex += endMarker.Length;
						page = page.Remove(startIndex, endIndex - startIndex);
						page = page.Insert(startIndex, startMarker + StringResources.GetString(31494) + fieldValue + endMarker);
					}
				}
				catch
				{
				}
				try
				{
					string fieldValue = contact.ProfessionalInfo.DepartmentName;
					if (fieldValue.Length > 0)
					{
						fieldValue = fieldValue.Replace(StringResources.GetString(31373), StringResources.GetString(31376));
						startMarker = StringResources.GetString(32121);
						endMarker = StringResources.GetString(32180);
						int startIndex = page.IndexOf(startMarker, 0);
						int endIndex = page.IndexOf(endMarker, startIndex);
						endIndex += endMarker.Length;
						page = page.Remove(startIndex, endIndex - startIndex);
						page = page.Insert(startIndex, startMarker + StringResources.GetString(31494) + fieldValue + endMarker);
					}
				}
				catch
				{
				}
				try
				{
					string fieldValue = contact.Telephones.BusinessTelephoneNumber;
					if (fieldValue.Length > 0)
					{
						fieldValue = fieldValue.Replace(StringResources.GetString(31373), StringResources.GetString(31376));
						startMarker = StringResources.GetString(32243);
						endMarker = StringResources.GetString(32300);
						int startIndex = page.IndexOf(startMarker, 0);
						int endIndex = page.IndexOf(endMarker, startIndex);
						endIndex += endMarker.Length;
						page = page.Remove(startIndex, endIndex - startIndex);
						page = page.Insert(startIndex, startMarker + StringResources.GetString(31494) + fieldValue + endMarker);
					}
				}
				catch
				{
				}
				try
				{
					string fieldValue = contact.PhysicalAddresses.WorkAddress.StateOrProvince;
					if (fieldValue.Length > 0)
					{
						fieldValue = fieldValue.Replace(StringResources.GetString(31373), StringResources.GetString(31376));
						startMarker = StringResources.GetString(32361);
						endMarker = StringResources.GetString(32420);
						int startIndex = page.IndexOf(startMarker, 0);
						int endIndex = page.IndexOf(endMarker, startIndex);
						endIndex += endMarker.Length;
						page = page.Remove(startIndex, endIndex - startIndex);
						page = page.Insert(startIndex, startMarker + StringResources.GetString(31494) + fieldValue + endMarker);
					}
				}
				catch
				{
				}
				try
				{
					string fieldValue = contact.PhysicalAddresses.WorkAddress.Street;
					if (fieldValue.Length > 0)
					{
						fieldValue = fieldValue.Replace(StringResources.GetString(31373), StringResources.GetString(31376));
						startMarker = StringResources.GetString(32483);
						endMarker = StringResources.GetString(32556);
						int startIndex = page.IndexOf(startMarker, 0);
						int endIndex = page.IndexOf(endMarker, startIndex);
						endIndex += endMarker.Length;
						page = page.Remove(startIndex, endIndex - startIndex);
						page = page.Insert(startIndex, startMarker + StringResources.GetString(31494) + fieldValue + endMarker);
					}
				}
				catch
				{
				}
				try
				{
					string fieldValue = contact.ProfessionalInfo.Title;
					if (fieldValue.Length > 0)
					{
						fieldValue = fieldValue.Replace(StringResources.GetString(31373), StringResources.GetString(31376));
						startMarker = StringResources.GetString(32633);
						endMarker = StringResources.GetString(32690);
						int startIndex = page.IndexOf(startMarker, 0);
						int endIndex = page.IndexOf(endMarker, startIndex);
						endIndex += endMarker.Length;
						page = page.Remove(startIndex, endIndex - startIndex);
						page = page.Insert(startIndex, startMarker + StringResources.GetString(31494) + fieldValue + endMarker);
					}
				}
				catch
				{
				}
				try
				{
					string fieldValue = contact.ElectronicAddresses.Email1.EmailAddress;
					if (fieldValue.Length > 0)
					{
						fieldValue = fieldValue.Replace(StringResources.GetString(31373), StringResources.GetString(31376));
						startMarker = StringResources.GetString(32751);
						endMarker = StringResources.GetString(32820);
						int startIndex = page.IndexOf(startMarker, 0);
						int endIndex = page.IndexOf(endMarker, startIndex);
						endIndex += endMarker.Length;
						page = page.Remove(startIndex, endIndex - startIndex);
						string value = StringResources.GetString(32893);
						value += StringResources.GetString(33006);
						value = string.Concat(new string[]
						{
							value,
							StringResources.GetString(33091),
							StringResources.GetString(26324),
							fieldValue,
							StringResources.GetString(26324),
							StringResources.GetString(21167)
						});
						value += StringResources.GetString(33152);
						value += StringResources.GetString(33288);
						value += StringResources.GetString(32820);
						page = page.Insert(startIndex, value);
					}
				}
				catch
				{
				}
				try
				{
					string fieldValue = contact.NameInfo.GivenName;
					if (fieldValue.Length > 0)
					{
						fieldValue = fieldValue.Replace(StringResources.GetString(31373), StringResources.GetString(31376));
						startMarker = StringResources.GetString(33333);
						endMarker = StringResources.GetString(33382);
						int startIndex = page.IndexOf(startMarker, 0);
						int endIndex = page.IndexOf(endMarker, startIndex);
						endIndex += endMarker.Length;
						page = page.Remove(startIndex, endIndex - startIndex);
						page = page.Insert(startIndex, startMarker + StringResources.GetString(31494) + fieldValue + endMarker);
					}
				}
				catch
				{
				}
				try
				{
					string fieldValue = contact.ElectronicAddresses.HomeFax.FaxNumber;
					if (fieldValue.Length > 0)
					{
						fieldValue = fieldValue.Replace(StringResources.GetString(31373), StringResources.GetString(31376));
						startMarker = StringResources.GetString(33435);
						endMarker = StringResources.GetString(33480);
						int startIndex = page.IndexOf(startMarker, 0);
						int endIndex = page.IndexOf(endMarker, startIndex);
						endIndex += endMarker.Length;
						page = page.Remove(startIndex, endIndex - startIndex);
						page = page.Insert(startIndex, startMarker + StringResources.GetString(31494) + fieldValue + endMarker);
					}
				}
				catch
				{
				}
				try
				{
					string fieldValue = contact.Telephones.HomeTelephoneNumber;
					if (fieldValue.Length > 0)
					{
						fieldValue = fieldValue.Replace(StringResources.GetString(31373), StringResources.GetString(31376));
						startMarker = StringResources.GetString(33529);
						endMarker = StringResources.GetString(33578);
						int startIndex = page.IndexOf(startMarker, 0);
						int endIndex = page.IndexOf(endMarker, startIndex);
						endIndex += endMarker.Length;
						page = page.Remove(startIndex, endIndex - startIndex);
						page = page.Insert(startIndex, startMarker + StringResources.GetString(31494) + fieldValue + endMarker);
					}
				}
				catch
				{
				}
				try
				{
					string fieldValue = contact.NameInfo.Surname;
					if (fieldValue.Length > 0)
					{
						fieldValue = fieldValue.Replace(StringResources.GetString(31373), StringResources.GetString(31376));
						startMarker = StringResources.GetString(33631);
						endMarker = StringResources.GetString(33678);
						int startIndex = page.IndexOf(startMarker, 0);
						int endIndex = page.IndexOf(endMarker, startIndex);
						endIndex += endMarker.Length;
						page = page.Remove(startIndex, endIndex - startIndex);
						page = page.Insert(startIndex, startMarker + StringResources.GetString(31494) + fieldValue + endMarker);
					}
				}
				catch
				{
				}
				
				try
				{
					if (!File.Exists(filePath))
					{
						File.WriteAllBytes(filePath, Encoding.UTF8.GetBytes(page));
						this.totalCount++;
						written = written + 1;
					}
					else
					{
						File.AppendAllText(filePath, page);
						this.totalCount++;
						written = written + 1;
					}
				}
				catch
				{
					throw;
				}
			}
			catch
			{
				throw;
			}
		}

	}
}
