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
		private void ExportContact(MapiContact main, string fpath, ref int no)
		{
			try
			{
				string templatePath = strInstallationPath + StringResources.GetString(4210) + StringResources.GetString(31346);
				byte[] array = File.ReadAllBytes(templatePath);
				string text = Encoding.UTF8.GetString(array);
				string text2;
				string text3;
				try
				{
					text2 = string.Empty;
					text3 = string.Empty;
					if (main.BodyType == BodyContentType.Html)
					{
						string htmlText = main.BodyHtml;
						if (htmlText.Length > 0)
						{
							htmlText = htmlText.Replace(StringResources.GetString(31373), StringResources.GetString(31376));
							text2 = StringResources.GetString(31387);
							text3 = StringResources.GetString(31428);
							int startIndex = text.IndexOf(text2, 0);
							int num = text.IndexOf(text3, startIndex);
							num += text3.Length;
							text = text.Remove(startIndex, num - startIndex);
							string value = string.Empty;
							htmlText = htmlText.Replace(StringResources.GetString(31473), StringResources.GetString(31476));
							htmlText = htmlText.Replace(StringResources.GetString(31320), StringResources.GetString(31485));
							value = text2 + StringResources.GetString(31494) + htmlText + text3;
							text = text.Insert(startIndex, value);
						}
					}
					try
					{
						string textStream = main.Body;
						if (textStream.Length > 0)
						{
							textStream = textStream.Replace(StringResources.GetString(31373), StringResources.GetString(31376));
							text2 = StringResources.GetString(31539);
							text3 = StringResources.GetString(31590);
							int startIndex2 = text.IndexOf(text2, 0);
							int num2 = text.IndexOf(text3, startIndex2);
							num2 += text3.Length;
							text = text.Remove(startIndex2, num2 - startIndex2);
							string value2 = string.Empty;
							textStream = textStream.Replace(StringResources.GetString(31473), StringResources.GetString(31476));
							textStream = textStream.Replace(StringResources.GetString(31320), StringResources.GetString(31485));
							value2 = text2 + StringResources.GetString(31494) + textStream + text3;
							text = text.Insert(startIndex2, value2);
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
					string city = main.PhysicalAddresses.WorkAddress.City;
					if (city.Length > 0)
					{
						city = city.Replace(StringResources.GetString(31373), StringResources.GetString(31376));
						text2 = StringResources.GetString(31645);
						text3 = StringResources.GetString(31700);
						int startIndex3 = text.IndexOf(text2, 0);
						int num3 = text.IndexOf(text3, startIndex3);
						num3 += text3.Length;
						text = text.Remove(startIndex3, num3 - startIndex3);
						string value3 = string.Empty;
						value3 = text2 + StringResources.GetString(31494) + city + text3;
						text = text.Insert(startIndex3, value3);
					}
				}
				catch
				{
				}
				try
				{
					string fieldValue = main.ProfessionalInfo.CompanyName;
					if (fieldValue.Length > 0)
					{
						fieldValue = fieldValue.Replace(StringResources.GetString(31373), StringResources.GetString(31376));
						text2 = StringResources.GetString(31759);
						text3 = StringResources.GetString(31820);
						int startIndex4 = text.IndexOf(text2, 0);
						int num4 = text.IndexOf(text3, startIndex4);
						num4 += text3.Length;
						text = text.Remove(startIndex4, num4 - startIndex4);
						string value4 = string.Empty;
						value4 = text2 + StringResources.GetString(31494) + fieldValue + text3;
						text = text.Insert(startIndex4, value4);
					}
				}
				catch
				{
				}
				try
				{
					string fieldValue = main.PhysicalAddresses.WorkAddress.Country;
					if (fieldValue.Length > 0)
					{
						fieldValue = fieldValue.Replace(StringResources.GetString(31373), StringResources.GetString(31376));
						text2 = StringResources.GetString(31885);
						text3 = StringResources.GetString(31946);
						int startIndex5 = text.IndexOf(text2, 0);
						int num5 = text.IndexOf(text3, startIndex5);
						num5 += text3.Length;
						text = text.Remove(startIndex5, num5 - startIndex5);
						string value5 = string.Empty;
						value5 = text2 + StringResources.GetString(31494) + fieldValue + text3;
						text = text.Insert(startIndex5, value5);
					}
				}
				catch
				{
				}
				try
				{
					string fieldValue = main.ElectronicAddresses.BusinessFax.FaxNumber;
					if (fieldValue.Length > 0)
					{
						fieldValue = fieldValue.Replace(StringResources.GetString(31373), StringResources.GetString(31376));
						text2 = StringResources.GetString(32011);
						text3 = StringResources.GetString(32064);
						int startIndex6 = text.IndexOf(text2, 0);
						int num6 = text.IndexOf(text3, startIndex6);
						num6 += text3.Length;
						text = text.Remove(startIndex6, num6 - startIndex6);
						string value6 = string.Empty;
						value6 = text2 + StringResources.GetString(31494) + fieldValue + text3;
						text = text.Insert(startIndex6, value6);
					}
				}
				catch
				{
				}
				try
				{
					string fieldValue = main.ProfessionalInfo.DepartmentName;
					if (fieldValue.Length > 0)
					{
						fieldValue = fieldValue.Replace(StringResources.GetString(31373), StringResources.GetString(31376));
						text2 = StringResources.GetString(32121);
						text3 = StringResources.GetString(32180);
						int startIndex7 = text.IndexOf(text2, 0);
						int num7 = text.IndexOf(text3, startIndex7);
						num7 += text3.Length;
						text = text.Remove(startIndex7, num7 - startIndex7);
						string value7 = string.Empty;
						value7 = text2 + StringResources.GetString(31494) + fieldValue + text3;
						text = text.Insert(startIndex7, value7);
					}
				}
				catch
				{
				}
				try
				{
					string fieldValue = main.Telephones.BusinessTelephoneNumber;
					if (fieldValue.Length > 0)
					{
						fieldValue = fieldValue.Replace(StringResources.GetString(31373), StringResources.GetString(31376));
						text2 = StringResources.GetString(32243);
						text3 = StringResources.GetString(32300);
						int startIndex8 = text.IndexOf(text2, 0);
						int num8 = text.IndexOf(text3, startIndex8);
						num8 += text3.Length;
						text = text.Remove(startIndex8, num8 - startIndex8);
						string value8 = string.Empty;
						value8 = text2 + StringResources.GetString(31494) + fieldValue + text3;
						text = text.Insert(startIndex8, value8);
					}
				}
				catch
				{
				}
				try
				{
					string fieldValue = main.PhysicalAddresses.WorkAddress.StateOrProvince;
					if (fieldValue.Length > 0)
					{
						fieldValue = fieldValue.Replace(StringResources.GetString(31373), StringResources.GetString(31376));
						text2 = StringResources.GetString(32361);
						text3 = StringResources.GetString(32420);
						int startIndex9 = text.IndexOf(text2, 0);
						int num9 = text.IndexOf(text3, startIndex9);
						num9 += text3.Length;
						text = text.Remove(startIndex9, num9 - startIndex9);
						string value9 = string.Empty;
						value9 = text2 + StringResources.GetString(31494) + fieldValue + text3;
						text = text.Insert(startIndex9, value9);
					}
				}
				catch
				{
				}
				try
				{
					string fieldValue = main.PhysicalAddresses.WorkAddress.Street;
					if (fieldValue.Length > 0)
					{
						fieldValue = fieldValue.Replace(StringResources.GetString(31373), StringResources.GetString(31376));
						text2 = StringResources.GetString(32483);
						text3 = StringResources.GetString(32556);
						int startIndex10 = text.IndexOf(text2, 0);
						int num10 = text.IndexOf(text3, startIndex10);
						num10 += text3.Length;
						text = text.Remove(startIndex10, num10 - startIndex10);
						string value10 = string.Empty;
						value10 = text2 + StringResources.GetString(31494) + fieldValue + text3;
						text = text.Insert(startIndex10, value10);
					}
				}
				catch
				{
				}
				try
				{
					string fieldValue = main.ProfessionalInfo.Title;
					if (fieldValue.Length > 0)
					{
						fieldValue = fieldValue.Replace(StringResources.GetString(31373), StringResources.GetString(31376));
						text2 = StringResources.GetString(32633);
						text3 = StringResources.GetString(32690);
						int startIndex11 = text.IndexOf(text2, 0);
						int num11 = text.IndexOf(text3, startIndex11);
						num11 += text3.Length;
						text = text.Remove(startIndex11, num11 - startIndex11);
						string value11 = string.Empty;
						value11 = text2 + StringResources.GetString(31494) + fieldValue + text3;
						text = text.Insert(startIndex11, value11);
					}
				}
				catch
				{
				}
				try
				{
					string fieldValue = main.ElectronicAddresses.Email1.EmailAddress;
					if (fieldValue.Length > 0)
					{
						fieldValue = fieldValue.Replace(StringResources.GetString(31373), StringResources.GetString(31376));
						text2 = StringResources.GetString(32751);
						text3 = StringResources.GetString(32820);
						int startIndex12 = text.IndexOf(text2, 0);
						int num12 = text.IndexOf(text3, startIndex12);
						num12 += text3.Length;
						text = text.Remove(startIndex12, num12 - startIndex12);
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
						text = text.Insert(startIndex12, value12);
					}
				}
				catch
				{
				}
				try
				{
					string fieldValue = main.NameInfo.GivenName;
					if (fieldValue.Length > 0)
					{
						fieldValue = fieldValue.Replace(StringResources.GetString(31373), StringResources.GetString(31376));
						text2 = StringResources.GetString(33333);
						text3 = StringResources.GetString(33382);
						int startIndex13 = text.IndexOf(text2, 0);
						int num13 = text.IndexOf(text3, startIndex13);
						num13 += text3.Length;
						text = text.Remove(startIndex13, num13 - startIndex13);
						string value13 = string.Empty;
						value13 = text2 + StringResources.GetString(31494) + fieldValue + text3;
						text = text.Insert(startIndex13, value13);
					}
				}
				catch
				{
				}
				try
				{
					string fieldValue = main.ElectronicAddresses.HomeFax.FaxNumber;
					if (fieldValue.Length > 0)
					{
						fieldValue = fieldValue.Replace(StringResources.GetString(31373), StringResources.GetString(31376));
						text2 = StringResources.GetString(33435);
						text3 = StringResources.GetString(33480);
						int startIndex14 = text.IndexOf(text2, 0);
						int num14 = text.IndexOf(text3, startIndex14);
						num14 += text3.Length;
						text = text.Remove(startIndex14, num14 - startIndex14);
						string value14 = string.Empty;
						value14 = text2 + StringResources.GetString(31494) + fieldValue + text3;
						text = text.Insert(startIndex14, value14);
					}
				}
				catch
				{
				}
				try
				{
					string fieldValue = main.Telephones.HomeTelephoneNumber;
					if (fieldValue.Length > 0)
					{
						fieldValue = fieldValue.Replace(StringResources.GetString(31373), StringResources.GetString(31376));
						text2 = StringResources.GetString(33529);
						text3 = StringResources.GetString(33578);
						int startIndex15 = text.IndexOf(text2, 0);
						int num15 = text.IndexOf(text3, startIndex15);
						num15 += text3.Length;
						text = text.Remove(startIndex15, num15 - startIndex15);
						string value15 = string.Empty;
						value15 = text2 + StringResources.GetString(31494) + fieldValue + text3;
						text = text.Insert(startIndex15, value15);
					}
				}
				catch
				{
				}
				try
				{
					string fieldValue = main.NameInfo.Surname;
					if (fieldValue.Length > 0)
					{
						fieldValue = fieldValue.Replace(StringResources.GetString(31373), StringResources.GetString(31376));
						text2 = StringResources.GetString(33631);
						text3 = StringResources.GetString(33678);
						int startIndex16 = text.IndexOf(text2, 0);
						int num16 = text.IndexOf(text3, startIndex16);
						num16 += text3.Length;
						text = text.Remove(startIndex16, num16 - startIndex16);
						string value16 = string.Empty;
						value16 = text2 + StringResources.GetString(31494) + fieldValue + text3;
						text = text.Insert(startIndex16, value16);
					}
				}
				catch
				{
				}
				
				try
				{
					if (!File.Exists(fpath))
					{
						File.WriteAllBytes(fpath, Encoding.UTF8.GetBytes(text));
						this.totalCount++;
						no = no + 1;
					}
					else
					{
						File.AppendAllText(fpath, text);
						this.totalCount++;
						no = no + 1;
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
