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
				long length = new FileInfo(this.currentPstPath).Length;
				long sizeLimit = 2147483648L;
				switch (this.splitSizeIndex)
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
					this.currentPstPath = nextPstPath;
					this.PstStorage = Aspose.Email.Storage.Pst.PersonalStorage.Create(nextPstPath, Aspose.Email.Storage.Pst.FileFormatVersion.Unicode);
					string displayName = this.pstDisplayName + "_" + this.ExportedCount.ToString();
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
			string row = string.Empty;
			try
			{
				char quote = '"';
				char comma = ',';
				try
				{
					DateTime deliveryTime = message.DeliveryTime;
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						deliveryTime.ToString(),
						quote.ToString(),
						comma.ToString()
					});
				}
				catch
				{
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						quote.ToString(),
						comma.ToString()
					});
				}
				try
				{
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						message.Subject.Replace(quote.ToString(), this.DoubledQuote),
						quote.ToString(),
						comma.ToString()
					});
				}
				catch
				{
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						quote.ToString(),
						comma.ToString()
					});
				}
				try
				{
					string body = message.Body;
					body = body.Replace(this.Quote, "");
					if (body.Length > 32500)
					{
						body = body.Remove(32500);
					}
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						body,
						quote.ToString(),
						comma.ToString()
					});
				}
				catch
				{
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						quote.ToString(),
						comma.ToString()
					});
				}
				try
				{
					string sender = message.SenderEmailAddress;
					sender = sender.Replace(this.Quote, "");
					sender = sender.Replace(quote.ToString(), this.DoubledQuote);
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						sender,
						quote.ToString(),
						comma.ToString()
					});
				}
				catch
				{
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						quote.ToString(),
						comma.ToString()
					});
				}
				try
				{
					string to = message.DisplayTo;
					to = to.Replace(this.Quote, "");
					to = to.Replace(quote.ToString(), this.DoubledQuote);
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						to,
						quote.ToString(),
						comma.ToString()
					});
				}
				catch
				{
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						quote.ToString(),
						comma.ToString()
					});
				}
				try
				{
					string cc = message.DisplayCc;
					cc = cc.Replace(this.Quote, "");
					cc = cc.Replace(quote.ToString(), this.DoubledQuote);
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						cc,
						quote.ToString(),
						comma.ToString()
					});
				}
				catch
				{
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						quote.ToString(),
						comma.ToString()
					});
				}
			}
			catch
			{
			}
			return row;
		}

		private string CalendarToCsvRow(Aspose.Email.Mapi.MapiCalendar calendar)
		{
			string row = string.Empty;
			try
			{
				char quote = '"';
				char comma = ',';
				try
				{
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						calendar.Subject.Replace(quote.ToString(), this.DoubledQuote),
						quote.ToString(),
						comma.ToString()
					});
				}
				catch
				{
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						quote.ToString(),
						comma.ToString()
					});
				}
				try
				{
					DateTime dateTime = Convert.ToDateTime(calendar.StartDate);
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						dateTime.ToString(),
						quote.ToString(),
						comma.ToString()
					});
				}
				catch
				{
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						quote.ToString(),
						comma.ToString()
					});
				}
				try
				{
					DateTime dateTime = Convert.ToDateTime(calendar.EndDate);
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						dateTime.ToString(),
						quote.ToString(),
						comma.ToString()
					});
				}
				catch
				{
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						quote.ToString(),
						comma.ToString()
					});
				}
				try
				{
					bool isAllDay = calendar.IsAllDay;
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						isAllDay.ToString(),
						quote.ToString(),
						comma.ToString()
					});
				}
				catch
				{
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						quote.ToString(),
						comma.ToString()
					});
				}
				try
				{
					bool reminderSet = calendar.ReminderSet;
					if (reminderSet)
					{
						row = string.Concat(new string[]
						{
							row,
							quote.ToString(),
							"TRUE",
							quote.ToString(),
							comma.ToString()
						});
					}
					else
					{
						row = string.Concat(new string[]
						{
							row,
							quote.ToString(),
							Bootstrap.StringResources.GetString(26338),
							quote.ToString(),
							comma.ToString()
						});
					}
				}
				catch
				{
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						quote.ToString(),
						comma.ToString()
					});
				}
				try
				{
					string reminderFile = calendar.ReminderFileParameter;
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						reminderFile,
						quote.ToString(),
						comma.ToString()
					});
				}
				catch
				{
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						quote.ToString(),
						comma.ToString()
					});
				}
				row += comma.ToString();
				row += comma.ToString();
				try
				{
					string billing = calendar.Billing;
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						billing,
						quote.ToString(),
						comma.ToString()
					});
				}
				catch
				{
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						quote.ToString(),
						comma.ToString()
					});
				}
				try
				{
					string[] categories = calendar.Categories;
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						categories[0],
						quote.ToString(),
						comma.ToString()
					});
				}
				catch
				{
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						quote.ToString(),
						comma.ToString()
					});
				}
				try
				{
					string location = calendar.Location;
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						location,
						quote.ToString(),
						comma.ToString()
					});
				}
				catch
				{
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						quote.ToString(),
						comma.ToString()
					});
				}
				try
				{
					string mileage = calendar.Mileage;
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						mileage,
						quote.ToString(),
						comma.ToString()
					});
				}
				catch
				{
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						quote.ToString(),
						comma.ToString()
					});
				}
			}
			catch
			{
			}
			return row;
		}

		private string ContactToCsvRow(Aspose.Email.Mapi.MapiContact contact)
		{
			string row = string.Empty;
			try
			{
				char quote = '"';
				char comma = ',';
				try
				{
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						contact.NameInfo.DisplayNamePrefix,
						quote.ToString(),
						comma.ToString()
					});
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						contact.NameInfo.GivenName,
						quote.ToString(),
						comma.ToString()
					});
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						contact.NameInfo.MiddleName,
						quote.ToString(),
						comma.ToString()
					});
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						contact.NameInfo.Surname,
						quote.ToString(),
						comma.ToString()
					});
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						contact.NameInfo.Generation,
						quote.ToString(),
						comma.ToString()
					});
				}
				catch
				{
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						quote.ToString(),
						comma.ToString()
					});
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						quote.ToString(),
						comma.ToString()
					});
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						quote.ToString(),
						comma.ToString()
					});
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						quote.ToString(),
						comma.ToString()
					});
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						quote.ToString(),
						comma.ToString()
					});
				}
				try
				{
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						contact.ProfessionalInfo.CompanyName,
						quote.ToString(),
						comma.ToString()
					});
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						contact.ProfessionalInfo.DepartmentName,
						quote.ToString(),
						comma.ToString()
					});
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						contact.ProfessionalInfo.Title,
						quote.ToString(),
						comma.ToString()
					});
				}
				catch
				{
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						quote.ToString(),
						comma.ToString()
					});
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						quote.ToString(),
						comma.ToString()
					});
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						quote.ToString(),
						comma.ToString()
					});
				}
				try
				{
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						contact.PhysicalAddresses.WorkAddress.Street,
						quote.ToString(),
						comma.ToString()
					});
				}
				catch
				{
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						quote.ToString(),
						comma.ToString()
					});
				}
				row += comma.ToString();
				row += comma.ToString();
				try
				{
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						contact.PhysicalAddresses.WorkAddress.City,
						quote.ToString(),
						comma.ToString()
					});
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						contact.PhysicalAddresses.WorkAddress.StateOrProvince,
						quote.ToString(),
						comma.ToString()
					});
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						contact.PhysicalAddresses.WorkAddress.PostalCode,
						quote.ToString(),
						comma.ToString()
					});
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						contact.PhysicalAddresses.WorkAddress.Country,
						quote.ToString(),
						comma.ToString()
					});
				}
				catch
				{
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						quote.ToString(),
						comma.ToString()
					});
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						quote.ToString(),
						comma.ToString()
					});
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						quote.ToString(),
						comma.ToString()
					});
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						quote.ToString(),
						comma.ToString()
					});
				}
				try
				{
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						contact.PhysicalAddresses.HomeAddress.Street,
						quote.ToString(),
						comma.ToString()
					});
				}
				catch
				{
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						quote.ToString(),
						comma.ToString()
					});
				}
				row += comma.ToString();
				row += comma.ToString();
				try
				{
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						contact.PhysicalAddresses.HomeAddress.City,
						quote.ToString(),
						comma.ToString()
					});
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						contact.PhysicalAddresses.HomeAddress.StateOrProvince,
						quote.ToString(),
						comma.ToString()
					});
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						contact.PhysicalAddresses.HomeAddress.PostalCode,
						quote.ToString(),
						comma.ToString()
					});
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						contact.PhysicalAddresses.HomeAddress.Country,
						quote.ToString(),
						comma.ToString()
					});
				}
				catch
				{
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						quote.ToString(),
						comma.ToString()
					});
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						quote.ToString(),
						comma.ToString()
					});
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						quote.ToString(),
						comma.ToString()
					});
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						quote.ToString(),
						comma.ToString()
					});
				}
				row += comma.ToString();
				row += comma.ToString();
				row += comma.ToString();
				row += comma.ToString();
				row += comma.ToString();
				row += comma.ToString();
				row += comma.ToString();
				row += comma.ToString();
				try
				{
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						contact.ElectronicAddresses.BusinessFax.FaxNumber,
						quote.ToString(),
						comma.ToString()
					});
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						contact.Telephones.BusinessTelephoneNumber,
						quote.ToString(),
						comma.ToString()
					});
				}
				catch
				{
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						quote.ToString(),
						comma.ToString()
					});
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						quote.ToString(),
						comma.ToString()
					});
				}
				row += comma.ToString();
				row += comma.ToString();
				row += comma.ToString();
				row += comma.ToString();
				row += comma.ToString();
				try
				{
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						contact.Telephones.HomeTelephoneNumber,
						quote.ToString(),
						comma.ToString()
					});
				}
				catch
				{
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						quote.ToString(),
						comma.ToString()
					});
				}
				row += comma.ToString();
				row += comma.ToString();
				try
				{
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						contact.Telephones.MobileTelephoneNumber,
						quote.ToString(),
						comma.ToString()
					});
				}
				catch
				{
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						quote.ToString(),
						comma.ToString()
					});
				}
				row += comma.ToString();
				row += comma.ToString();
				row += comma.ToString();
				row += comma.ToString();
				row += comma.ToString();
				row += comma.ToString();
				row += comma.ToString();
				row = string.Concat(new string[]
				{
					row,
					quote.ToString(),
					"",
					quote.ToString(),
					comma.ToString()
				});
				row = string.Concat(new string[]
				{
					row,
					quote.ToString(),
					"FALSE",
					quote.ToString(),
					comma.ToString()
				});
				row += comma.ToString();
				row += comma.ToString();
				row = string.Concat(new string[]
				{
					row,
					quote.ToString(),
					"FALSE",
					quote.ToString(),
					comma.ToString()
				});
				row += comma.ToString();
				row += comma.ToString();
				row += comma.ToString();
				row += comma.ToString();
				try
				{
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						contact.ElectronicAddresses.Email1.EmailAddress,
						quote.ToString(),
						comma.ToString()
					});
				}
				catch
				{
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						quote.ToString(),
						comma.ToString()
					});
				}
				row = string.Concat(new string[]
				{
					row,
					quote.ToString(),
					"Email",
					quote.ToString(),
					comma.ToString()
				});
				row = string.Concat(new string[]
				{
					row,
					quote.ToString(),
					"",
					quote.ToString(),
					comma.ToString()
				});
				row += comma.ToString();
				row += comma.ToString();
				row += comma.ToString();
				row += comma.ToString();
				row += comma.ToString();
				row += comma.ToString();
				try
				{
					row = string.Concat(new object[]
					{
						row,
						quote.ToString(),
						contact.PersonalInfo.Gender,
						quote.ToString(),
						comma.ToString()
					});
				}
				catch
				{
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						quote.ToString(),
						comma.ToString()
					});
				}
				row += comma.ToString();
				row += comma.ToString();
				row += comma.ToString();
				row += comma.ToString();
				row += comma.ToString();
				row += comma.ToString();
				row += comma.ToString();
				row += comma.ToString();
				row += comma.ToString();
				row += comma.ToString();
				try
				{
					string notes = contact.PersonalInfo.Notes;
					notes = notes.Replace(this.Quote, "");
					if (notes.Length > 32500)
					{
						notes = notes.Remove(32500);
					}
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						notes,
						quote.ToString(),
						comma.ToString()
					});
				}
				catch
				{
					row = string.Concat(new string[]
					{
						row,
						quote.ToString(),
						quote.ToString(),
						comma.ToString()
					});
				}
			}
			catch
			{
			}
			return row;
		}
	}
}
