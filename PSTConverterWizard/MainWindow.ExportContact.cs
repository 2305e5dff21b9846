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
							int num = page.IndexOf(endMarker, startIndex);
							num += endMarker.Length;
							page = page.Remove(startIndex, num - startIndex);
							string value = string.Empty;
							htmlText = htmlText.Replace(StringResources.GetString(31473), StringResources.GetString(31476));
							htmlText = htmlText.Replace(StringResources.GetString(31320), StringResources.GetString(31485));
							value = startMarker + StringResources.GetString(31494) + htmlText + endMarker;
							page = page.Insert(startIndex, value);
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
							int startIndex2 = page.IndexOf(startMarker, 0);
							int num2 = page.IndexOf(endMarker, startIndex2);
							num2 += endMarker.Length;
							page = page.Remove(startIndex2, num2 - startIndex2);
							string value2 = string.Empty;
							bodyText = bodyText.Replace(StringResources.GetString(31473), StringResources.GetString(31476));
							bodyText = bodyText.Replace(StringResources.GetString(31320), StringResources.GetString(31485));
							value2 = startMarker + StringResources.GetString(31494) + bodyText + endMarker;
							page = page.Insert(startIndex2, value2);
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
						int startIndex3 = page.IndexOf(startMarker, 0);
						int num3 = page.IndexOf(endMarker, startIndex3);
						num3 += endMarker.Length;
						page = page.Remove(startIndex3, num3 - startIndex3);
						string value3 = string.Empty;
						value3 = startMarker + StringResources.GetString(31494) + city + endMarker;
						page = page.Insert(startIndex3, value3);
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
						int startIndex4 = page.IndexOf(startMarker, 0);
						int num4 = page.IndexOf(endMarker, startIndex4);
						num4 += endMarker.Length;
						page = page.Remove(startIndex4, num4 - startIndex4);
						string value4 = string.Empty;
						value4 = startMarker + StringResources.GetString(31494) + fieldValue + endMarker;
						page = page.Insert(startIndex4, value4);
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
						int startIndex5 = page.IndexOf(startMarker, 0);
						int num5 = page.IndexOf(endMarker, startIndex5);
						num5 += endMarker.Length;
						page = page.Remove(startIndex5, num5 - startIndex5);
						string value5 = string.Empty;
						value5 = startMarker + StringResources.GetString(31494) + fieldValue + endMarker;
						page = page.Insert(startIndex5, value5);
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
						int startIndex6 = page.IndexOf(startMarker, 0);
						int num6 = page.IndexOf(endMarker, startIndex6);
						num6 += endMarker.Length;
						page = page.Remove(startIndex6, num6 - startIndex6);
						string value6 = string.Empty;
						value6 = startMarker + StringResources.GetString(31494) + fieldValue + endMarker;
						page = page.Insert(startIndex6, value6);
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
						int startIndex7 = page.IndexOf(startMarker, 0);
						int num7 = page.IndexOf(endMarker, startIndex7);
						num7 += endMarker.Length;
						page = page.Remove(startIndex7, num7 - startIndex7);
						string value7 = string.Empty;
						value7 = startMarker + StringResources.GetString(31494) + fieldValue + endMarker;
						page = page.Insert(startIndex7, value7);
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
						int startIndex8 = page.IndexOf(startMarker, 0);
						int num8 = page.IndexOf(endMarker, startIndex8);
						num8 += endMarker.Length;
						page = page.Remove(startIndex8, num8 - startIndex8);
						string value8 = string.Empty;
						value8 = startMarker + StringResources.GetString(31494) + fieldValue + endMarker;
						page = page.Insert(startIndex8, value8);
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
						int startIndex9 = page.IndexOf(startMarker, 0);
						int num9 = page.IndexOf(endMarker, startIndex9);
						num9 += endMarker.Length;
						page = page.Remove(startIndex9, num9 - startIndex9);
						string value9 = string.Empty;
						value9 = startMarker + StringResources.GetString(31494) + fieldValue + endMarker;
						page = page.Insert(startIndex9, value9);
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
						int startIndex10 = page.IndexOf(startMarker, 0);
						int num10 = page.IndexOf(endMarker, startIndex10);
						num10 += endMarker.Length;
						page = page.Remove(startIndex10, num10 - startIndex10);
						string value10 = string.Empty;
						value10 = startMarker + StringResources.GetString(31494) + fieldValue + endMarker;
						page = page.Insert(startIndex10, value10);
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
						int startIndex11 = page.IndexOf(startMarker, 0);
						int num11 = page.IndexOf(endMarker, startIndex11);
						num11 += endMarker.Length;
						page = page.Remove(startIndex11, num11 - startIndex11);
						string value11 = string.Empty;
						value11 = startMarker + StringResources.GetString(31494) + fieldValue + endMarker;
						page = page.Insert(startIndex11, value11);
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
						int startIndex12 = page.IndexOf(startMarker, 0);
						int num12 = page.IndexOf(endMarker, startIndex12);
						num12 += endMarker.Length;
						page = page.Remove(startIndex12, num12 - startIndex12);
						string value12 = string.Empty;
						string emailAddress = string.Empty;
						value12 = StringResources.GetString(32893);
						emailAddress = fieldValue;
						value12 += StringResources.GetString(33006);
						value12 = string.Concat(new string[]
						{
							value12,
							StringResources.GetString(33091),
							StringResources.GetString(26324),
							emailAddress,
							StringResources.GetString(26324),
							StringResources.GetString(21167)
						});
						value12 += StringResources.GetString(33152);
						value12 += StringResources.GetString(33288);
						value12 += StringResources.GetString(32820);
						page = page.Insert(startIndex12, value12);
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
						int startIndex13 = page.IndexOf(startMarker, 0);
						int num13 = page.IndexOf(endMarker, startIndex13);
						num13 += endMarker.Length;
						page = page.Remove(startIndex13, num13 - startIndex13);
						string value13 = string.Empty;
						value13 = startMarker + StringResources.GetString(31494) + fieldValue + endMarker;
						page = page.Insert(startIndex13, value13);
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
						int startIndex14 = page.IndexOf(startMarker, 0);
						int num14 = page.IndexOf(endMarker, startIndex14);
						num14 += endMarker.Length;
						page = page.Remove(startIndex14, num14 - startIndex14);
						string value14 = string.Empty;
						value14 = startMarker + StringResources.GetString(31494) + fieldValue + endMarker;
						page = page.Insert(startIndex14, value14);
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
						int startIndex15 = page.IndexOf(startMarker, 0);
						int num15 = page.IndexOf(endMarker, startIndex15);
						num15 += endMarker.Length;
						page = page.Remove(startIndex15, num15 - startIndex15);
						string value15 = string.Empty;
						value15 = startMarker + StringResources.GetString(31494) + fieldValue + endMarker;
						page = page.Insert(startIndex15, value15);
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
						int startIndex16 = page.IndexOf(startMarker, 0);
						int num16 = page.IndexOf(endMarker, startIndex16);
						num16 += endMarker.Length;
						page = page.Remove(startIndex16, num16 - startIndex16);
						string value16 = string.Empty;
						value16 = startMarker + StringResources.GetString(31494) + fieldValue + endMarker;
						page = page.Insert(startIndex16, value16);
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
