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
				long sizeLimit = 2147483648L;
				switch (this.SelectedIndex)
				{
				case 0:
					sizeLimit = 2147483648L;
					break;
				case 1:
					sizeLimit = 5368709120L;
					break;
				case 2:
					sizeLimit = 10737418240L;
					break;
				}
				if (length > sizeLimit)
				{
					this.IsRegistryKeyFound = true;
					this.ExportedCount++;
					this.PstStorage.Dispose();
					string nextPstPath = this.DestinationPath;
					nextPstPath = nextPstPath.Remove(nextPstPath.Length - 4, 4);
					nextPstPath = nextPstPath + "_" + this.ExportedCount.ToString() + ".pst";
					this.ProfileName = nextPstPath;
					this.PstStorage = Aspose.Email.Storage.Pst.PersonalStorage.Create(nextPstPath, Aspose.Email.Storage.Pst.FileFormatVersion.Unicode);
					string displayName = this.ServerName + "_" + this.ExportedCount.ToString();
					this.PstStorage.Store.ChangeDisplayName(displayName);
					string rootFolderName = string.Empty;
					int lastSlashIndex = this.currentMboxFile.LastIndexOf('\\');
					if (lastSlashIndex != -1)
					{
						rootFolderName = this.currentMboxFile.Substring(lastSlashIndex + 1);
						rootFolderName = rootFolderName.Substring(0, rootFolderName.Length - 4);
					}
					try
					{
						folderInfo_Write = this.PstStorage.RootFolder.AddSubFolder(rootFolderName);
						this.PstFolder = folderInfo_Write;
					}
					catch
					{
						throw;
					}
					try
					{
						string remainingPath = strCurrentFolder;
						int slashIndex = 1;
						while (slashIndex != -1)
						{
							slashIndex = remainingPath.IndexOf('\\');
							Aspose.Email.Storage.Pst.FolderInfo existingFolder;
							if (slashIndex != -1)
							{
								string folderName = remainingPath.Substring(0, slashIndex);
								existingFolder = folderInfo_Write.GetSubFolder(folderName);
								if (existingFolder == null)
								{
									folderInfo_Write = folderInfo_Write.AddSubFolder(folderName);
								}
								else
								{
									folderInfo_Write = existingFolder;
								}
								remainingPath = remainingPath.Remove(0, slashIndex + 1);
							}
							else
							{
								existingFolder = folderInfo_Write.GetSubFolder(remainingPath);
								if (existingFolder == null)
								{
									if (folderInfo.ContainerClass.IndexOf("IPF.Appointment", 0) == 0)
									{
										folderInfo_Write = folderInfo_Write.AddSubFolder(remainingPath, "IPF.Appointment");
									}
									else
									{
										if (folderInfo.ContainerClass == "IPF.Contact")
										{
											folderInfo_Write = folderInfo_Write.AddSubFolder(remainingPath, "IPF.Contact");
										}
										else
										{
											folderInfo_Write = folderInfo_Write.AddSubFolder(remainingPath);
										}
									}
								}
								else
								{
									folderInfo_Write = existingFolder;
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
