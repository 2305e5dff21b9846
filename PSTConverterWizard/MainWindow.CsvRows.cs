using System;
using System.IO;

namespace PSTConverterWizard
{
	public partial class MainWindow
	{
		public void CheckPstSize(ref Aspose.Email.Storage.Pst.FolderInfo folderInfo_Write, string strTreePath, string strCurrentFolder, Aspose.Email.Storage.Pst.FolderInfo folderInfo)
		{
			try
			{
				long length = new FileInfo(this.ProfileName).Length;
				long num = 2147483648L;
				switch (this.SelectedIndex)
				{
				case 0:
					num = 2147483648L;
					break;
				case 1:
					num = 5368709120L;
					break;
				case 2:
					num = 10737418240L;
					break;
				}
				bool flag = length <= num;
				if (!flag)
				{
					this.IsRegistryKeyFound = true;
					this.ExportedCount++;
					this.PstStorage.Dispose();
					string str = this.DestinationPath;
					str = str.Remove(str.Length - 4, 4);
					str = str + "_" + this.ExportedCount.ToString() + ".pst";
					this.ProfileName = str;
					this.PstStorage = Aspose.Email.Storage.Pst.PersonalStorage.Create(str, Aspose.Email.Storage.Pst.FileFormatVersion.Unicode);
					string displayName = this.ServerName + "_" + this.ExportedCount.ToString();
					this.PstStorage.Store.ChangeDisplayName(displayName);
					string text = string.Empty;
					int num2 = this.currentMboxFile.LastIndexOf('\\');
					flag = num2 != -1;
					if (flag)
					{
						text = this.currentMboxFile.Substring(num2 + 1);
						text = text.Substring(0, text.Length - 4);
					}
					try
					{
						folderInfo_Write = this.PstStorage.RootFolder.AddSubFolder(text);
						this.PstFolder = folderInfo_Write;
					}
					catch
					{
						throw;
					}
					try
					{
						string text2 = strCurrentFolder;
						int num3 = 1;
						while (num3 != -1)
						{
							num3 = text2.IndexOf('\\');
							flag = (num3 != -1);
							Aspose.Email.Storage.Pst.FolderInfo folderInfo2;
							Aspose.Email.Storage.Pst.FolderInfo folderInfo3;
							if (flag)
							{
								string text3 = text2.Substring(0, num3);
								folderInfo2 = folderInfo_Write.GetSubFolder(text3);
								flag = (folderInfo2 == null);
								if (flag)
								{
									folderInfo_Write = folderInfo_Write.AddSubFolder(text3);
								}
								else
								{
									folderInfo_Write = folderInfo2;
								}
								text2 = text2.Remove(0, num3 + 1);
							}
							else
							{
								folderInfo2 = folderInfo_Write.GetSubFolder(text2);
								flag = (folderInfo2 == null);
								if (flag)
								{
									flag = (folderInfo.ContainerClass.IndexOf("IPF.Appointment", 0) == 0);
									if (flag)
									{
										folderInfo3 = folderInfo_Write.AddSubFolder(text2, "IPF.Appointment");
										folderInfo_Write = folderInfo3;
									}
									else
									{
										flag = (folderInfo.ContainerClass == "IPF.Contact");
										if (flag)
										{
											folderInfo3 = folderInfo_Write.AddSubFolder(text2, "IPF.Contact");
											folderInfo_Write = folderInfo3;
										}
										else
										{
											folderInfo3 = folderInfo_Write.AddSubFolder(text2);
											folderInfo_Write = folderInfo3;
										}
									}
								}
								else
								{
									folderInfo_Write = folderInfo2;
								}
							}
						}
					}
					catch
					{
					}
				}
			}
			catch
			{
				throw;
			}
		}

		private string MessageToCsvRow(Aspose.Email.Mapi.MapiMessage message)
		{
			string text = string.Empty;
			string value = "﻿";
			string result;
			try
			{
				char value2 = '"';
				char value3 = ',';
				try
				{
					DateTime deliveryTime = message.DeliveryTime;
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						deliveryTime.ToString(),
						value2.ToString(),
						value3.ToString()
					});
				}
				catch
				{
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						value2.ToString(),
						value3.ToString()
					});
				}
				try
				{
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						message.Subject.Replace(value2.ToString(), this.DoubleCommas),
						value2.ToString(),
						value3.ToString()
					});
				}
				catch
				{
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						value2.ToString(),
						value3.ToString()
					});
				}
				try
				{
					string text2 = message.Body;
					text2 = text2.Replace(this.Comma, "");
					bool flag = text2.Length > 32500;
					if (flag)
					{
						text2 = text2.Remove(32500);
					}
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						text2,
						value2.ToString(),
						value3.ToString()
					});
				}
				catch
				{
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						value2.ToString(),
						value3.ToString()
					});
				}
				try
				{
					string text3 = message.SenderEmailAddress;
					text3 = text3.Replace(this.Comma, "");
					text3 = text3.Replace(value2.ToString(), this.DoubleCommas);
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						text3,
						value2.ToString(),
						value3.ToString()
					});
				}
				catch
				{
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						value2.ToString(),
						value3.ToString()
					});
				}
				try
				{
					string text3 = message.DisplayTo;
					text3 = text3.Replace(this.Comma, "");
					text3 = text3.Replace(value2.ToString(), this.DoubleCommas);
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						text3,
						value2.ToString(),
						value3.ToString()
					});
				}
				catch
				{
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						value2.ToString(),
						value3.ToString()
					});
				}
				try
				{
					string text3 = message.DisplayCc;
					text3 = text3.Replace(this.Comma, "");
					text3 = text3.Replace(value2.ToString(), this.DoubleCommas);
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						text3,
						value2.ToString(),
						value3.ToString()
					});
				}
				catch
				{
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						value2.ToString(),
						value3.ToString()
					});
				}
			}
			catch
			{
			}
			result = text;
			return result;
		}

		private string CalendarToCsvRow(Aspose.Email.Mapi.MapiCalendar message)
		{
			string text = string.Empty;
			string value = "﻿";
			string result;
			try
			{
				char value2 = '"';
				char value3 = ',';
				try
				{
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						message.Subject.Replace(value2.ToString(), this.DoubleCommas),
						value2.ToString(),
						value3.ToString()
					});
				}
				catch
				{
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						value2.ToString(),
						value3.ToString()
					});
				}
				try
				{
					DateTime dateTime = Convert.ToDateTime(message.StartDate);
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						dateTime.ToString(),
						value2.ToString(),
						value3.ToString()
					});
				}
				catch
				{
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						value2.ToString(),
						value3.ToString()
					});
				}
				try
				{
					DateTime dateTime = Convert.ToDateTime(message.EndDate);
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						dateTime.ToString(),
						value2.ToString(),
						value3.ToString()
					});
				}
				catch
				{
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						value2.ToString(),
						value3.ToString()
					});
				}
				try
				{
					bool isAllDay = message.IsAllDay;
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						isAllDay.ToString(),
						value2.ToString(),
						value3.ToString()
					});
				}
				catch
				{
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						value2.ToString(),
						value3.ToString()
					});
				}
				try
				{
					bool reminderSet = message.ReminderSet;
					if (reminderSet)
					{
						text = string.Concat(new string[]
						{
							text,
							value2.ToString(),
							"TRUE",
							value2.ToString(),
							value3.ToString()
						});
					}
					else
					{
						text = string.Concat(new string[]
						{
							text,
							value2.ToString(),
							Bootstrap.StringResources.GetString(26338),
							value2.ToString(),
							value3.ToString()
						});
					}
				}
				catch
				{
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						value2.ToString(),
						value3.ToString()
					});
				}
				try
				{
					string text2 = message.ReminderFileParameter;
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						text2,
						value2.ToString(),
						value3.ToString()
					});
				}
				catch
				{
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						value2.ToString(),
						value3.ToString()
					});
				}
				text += value3.ToString();
				text += value3.ToString();
				try
				{
					string billing = message.Billing;
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						billing,
						value2.ToString(),
						value3.ToString()
					});
				}
				catch
				{
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						value2.ToString(),
						value3.ToString()
					});
				}
				try
				{
					string[] categories = message.Categories;
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						categories[0],
						value2.ToString(),
						value3.ToString()
					});
				}
				catch
				{
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						value2.ToString(),
						value3.ToString()
					});
				}
				try
				{
					string location = message.Location;
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						location,
						value2.ToString(),
						value3.ToString()
					});
				}
				catch
				{
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						value2.ToString(),
						value3.ToString()
					});
				}
				try
				{
					string mileage = message.Mileage;
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						mileage,
						value2.ToString(),
						value3.ToString()
					});
				}
				catch
				{
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						value2.ToString(),
						value3.ToString()
					});
				}
			}
			catch
			{
			}
			result = text;
			return result;
		}

		private string ContactToCsvRow(Aspose.Email.Mapi.MapiContact message)
		{
			string text = string.Empty;
			string value = "﻿";
			string result;
			try
			{
				char value2 = '"';
				char value3 = ',';
				try
				{
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						message.NameInfo.DisplayNamePrefix,
						value2.ToString(),
						value3.ToString()
					});
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						message.NameInfo.GivenName,
						value2.ToString(),
						value3.ToString()
					});
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						message.NameInfo.MiddleName,
						value2.ToString(),
						value3.ToString()
					});
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						message.NameInfo.Surname,
						value2.ToString(),
						value3.ToString()
					});
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						message.NameInfo.Generation,
						value2.ToString(),
						value3.ToString()
					});
				}
				catch
				{
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						value2.ToString(),
						value3.ToString()
					});
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						value2.ToString(),
						value3.ToString()
					});
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						value2.ToString(),
						value3.ToString()
					});
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						value2.ToString(),
						value3.ToString()
					});
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						value2.ToString(),
						value3.ToString()
					});
				}
				try
				{
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						message.ProfessionalInfo.CompanyName,
						value2.ToString(),
						value3.ToString()
					});
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						message.ProfessionalInfo.DepartmentName,
						value2.ToString(),
						value3.ToString()
					});
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						message.ProfessionalInfo.Title,
						value2.ToString(),
						value3.ToString()
					});
				}
				catch
				{
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						value2.ToString(),
						value3.ToString()
					});
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						value2.ToString(),
						value3.ToString()
					});
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						value2.ToString(),
						value3.ToString()
					});
				}
				try
				{
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						message.PhysicalAddresses.WorkAddress.Street,
						value2.ToString(),
						value3.ToString()
					});
				}
				catch
				{
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						value2.ToString(),
						value3.ToString()
					});
				}
				text += value3.ToString();
				text += value3.ToString();
				try
				{
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						message.PhysicalAddresses.WorkAddress.City,
						value2.ToString(),
						value3.ToString()
					});
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						message.PhysicalAddresses.WorkAddress.StateOrProvince,
						value2.ToString(),
						value3.ToString()
					});
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						message.PhysicalAddresses.WorkAddress.PostalCode,
						value2.ToString(),
						value3.ToString()
					});
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						message.PhysicalAddresses.WorkAddress.Country,
						value2.ToString(),
						value3.ToString()
					});
				}
				catch
				{
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						value2.ToString(),
						value3.ToString()
					});
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						value2.ToString(),
						value3.ToString()
					});
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						value2.ToString(),
						value3.ToString()
					});
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						value2.ToString(),
						value3.ToString()
					});
				}
				try
				{
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						message.PhysicalAddresses.HomeAddress.Street,
						value2.ToString(),
						value3.ToString()
					});
				}
				catch
				{
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						value2.ToString(),
						value3.ToString()
					});
				}
				text += value3.ToString();
				text += value3.ToString();
				try
				{
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						message.PhysicalAddresses.HomeAddress.City,
						value2.ToString(),
						value3.ToString()
					});
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						message.PhysicalAddresses.HomeAddress.StateOrProvince,
						value2.ToString(),
						value3.ToString()
					});
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						message.PhysicalAddresses.HomeAddress.PostalCode,
						value2.ToString(),
						value3.ToString()
					});
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						message.PhysicalAddresses.HomeAddress.Country,
						value2.ToString(),
						value3.ToString()
					});
				}
				catch
				{
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						value2.ToString(),
						value3.ToString()
					});
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						value2.ToString(),
						value3.ToString()
					});
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						value2.ToString(),
						value3.ToString()
					});
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						value2.ToString(),
						value3.ToString()
					});
				}
				text += value3.ToString();
				text += value3.ToString();
				text += value3.ToString();
				text += value3.ToString();
				text += value3.ToString();
				text += value3.ToString();
				text += value3.ToString();
				text += value3.ToString();
				try
				{
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						message.ElectronicAddresses.BusinessFax.FaxNumber,
						value2.ToString(),
						value3.ToString()
					});
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						message.Telephones.BusinessTelephoneNumber,
						value2.ToString(),
						value3.ToString()
					});
				}
				catch
				{
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						value2.ToString(),
						value3.ToString()
					});
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						value2.ToString(),
						value3.ToString()
					});
				}
				text += value3.ToString();
				text += value3.ToString();
				text += value3.ToString();
				text += value3.ToString();
				text += value3.ToString();
				try
				{
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						message.Telephones.HomeTelephoneNumber,
						value2.ToString(),
						value3.ToString()
					});
				}
				catch
				{
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						value2.ToString(),
						value3.ToString()
					});
				}
				text += value3.ToString();
				text += value3.ToString();
				try
				{
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						message.Telephones.MobileTelephoneNumber,
						value2.ToString(),
						value3.ToString()
					});
				}
				catch
				{
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						value2.ToString(),
						value3.ToString()
					});
				}
				text += value3.ToString();
				text += value3.ToString();
				text += value3.ToString();
				text += value3.ToString();
				text += value3.ToString();
				text += value3.ToString();
				text += value3.ToString();
				text = string.Concat(new string[]
				{
					text,
					value2.ToString(),
					"",
					value2.ToString(),
					value3.ToString()
				});
				text = string.Concat(new string[]
				{
					text,
					value2.ToString(),
					"FALSE",
					value2.ToString(),
					value3.ToString()
				});
				text += value3.ToString();
				text += value3.ToString();
				text = string.Concat(new string[]
				{
					text,
					value2.ToString(),
					"FALSE",
					value2.ToString(),
					value3.ToString()
				});
				text += value3.ToString();
				text += value3.ToString();
				text += value3.ToString();
				text += value3.ToString();
				try
				{
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						message.ElectronicAddresses.Email1.EmailAddress,
						value2.ToString(),
						value3.ToString()
					});
				}
				catch
				{
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						value2.ToString(),
						value3.ToString()
					});
				}
				text = string.Concat(new string[]
				{
					text,
					value2.ToString(),
					"Email",
					value2.ToString(),
					value3.ToString()
				});
				text = string.Concat(new string[]
				{
					text,
					value2.ToString(),
					"",
					value2.ToString(),
					value3.ToString()
				});
				text += value3.ToString();
				text += value3.ToString();
				text += value3.ToString();
				text += value3.ToString();
				text += value3.ToString();
				text += value3.ToString();
				try
				{
					text = string.Concat(new object[]
					{
						text,
						value2.ToString(),
						message.PersonalInfo.Gender,
						value2.ToString(),
						value3.ToString()
					});
				}
				catch
				{
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						value2.ToString(),
						value3.ToString()
					});
				}
				text += value3.ToString();
				text += value3.ToString();
				text += value3.ToString();
				text += value3.ToString();
				text += value3.ToString();
				text += value3.ToString();
				text += value3.ToString();
				text += value3.ToString();
				text += value3.ToString();
				text += value3.ToString();
				try
				{
					string text2 = message.PersonalInfo.Notes;
					text2 = text2.Replace(this.Comma, "");
					bool flag = text2.Length > 32500;
					if (flag)
					{
						text2 = text2.Remove(32500);
					}
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						text2,
						value2.ToString(),
						value3.ToString()
					});
				}
				catch
				{
					text = string.Concat(new string[]
					{
						text,
						value2.ToString(),
						value2.ToString(),
						value3.ToString()
					});
				}
			}
			catch
			{
			}
			result = text;
			return result;
		}
	}
}
