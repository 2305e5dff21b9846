using System;
using System.Diagnostics;
using System.Text;
using System.IO;
using System.Windows.Forms;
using Aspose.Email.Storage.Pst;
using AsposeEmail = Aspose.Email;
using Bootstrap;
namespace PSTConverterWizard
{
    public partial class MainWindow : System.Windows.Forms.Form
    {
    	private void ConvertToPst()
    	{
		try
		{
			int slashIndex = (-(1));
			string fname = string.Empty; string oldfname = string.Empty;
			if ((!folderModeCheckBox.Checked))
			{
				DestinationPath = outputPathTextBox.Text;
				ProfileName = DestinationPath;
				ServerName = this.saveDialog.FileName;
				
				PstStorage = PersonalStorage.Create(outputPathTextBox.Text.Trim(), FileFormatVersion.Unicode);
               PstStorage.Store.ChangeDisplayName(ServerName);
				slashIndex = this.strSourceDirectory.Length;
			}
			
			else
			{
				System.IO.Directory.CreateDirectory(outputPathTextBox.Text.Trim());
			}
			string namefolder = string.Empty;
			bool firstsave ;
			bool oldfilesave = true;
			bool notfullpath = false;
			
			for(int filecnt = 0; filecnt < srcMboxFiles.Count; filecnt ++)
			{
				try
				{
					if (this.abortRequested == true) { break; }
					notfullpath = false;
					string displayName = string.Empty;
					if ((folderModeCheckBox.Checked == true && oldfilesave == true))
					{
						slashIndex = this.strSourceDirectory.Length;
						firstsave = false;
						int firstslash = (-(1));
						int secondslash;
						if (multipleUsersFound)
						{
							firstslash = srcMboxFiles[filecnt].ToString().IndexOf(StringResources.GetString(4210), this.strSourceDirectory.Length, System.StringComparison.CurrentCultureIgnoreCase);
							int relativeslash = srcMboxFiles[filecnt].ToString().IndexOf(StringResources.GetString(4210), firstslash + 1, System.StringComparison.CurrentCultureIgnoreCase);
							if ((relativeslash != (-(1))))
							{
								notfullpath = true;
								slashIndex = relativeslash;
							}
							else
							{
								notfullpath = true;
								slashIndex = srcMboxFiles[filecnt].ToString().Length;
							}
							
							if (firstslash != (-(1)))
								firstslash ++;
						}
						else
						{
							firstslash = srcMboxFiles[filecnt].ToString().IndexOf(StringResources.GetString(25889), 0, System.StringComparison.CurrentCultureIgnoreCase);
							
							if (firstslash != (-(1)))
							{
								firstslash = srcMboxFiles[filecnt].ToString().IndexOf(StringResources.GetString(4210), firstslash, System.StringComparison.CurrentCultureIgnoreCase);
							}
							if (!(firstslash != (-(1))))
							{
								firstslash = srcMboxFiles[filecnt].ToString().IndexOf(StringResources.GetString(25916), 0, System.StringComparison.CurrentCultureIgnoreCase);
								
								if ((firstslash == (-(1))))
									firstslash = srcMboxFiles[filecnt].ToString().IndexOf(StringResources.GetString(4210), this.strSourceDirectory.Length, System.StringComparison.CurrentCultureIgnoreCase);
								else
								{
									firstslash = srcMboxFiles[filecnt].ToString().IndexOf(StringResources.GetString(4210), firstslash, System.StringComparison.CurrentCultureIgnoreCase);
									
									if (firstslash != (-(1)))
									{
										int relativeslash = srcMboxFiles[filecnt].ToString().IndexOf(StringResources.GetString(4210), firstslash + 1, System.StringComparison.CurrentCultureIgnoreCase);
										if ((relativeslash != (-(1))))
										{
											// found a structure w.r.t. input dir
											notfullpath = true;
											slashIndex = relativeslash;
										}
									}
								}
								
								if (firstslash != (-(1)))
									firstslash ++;
								else
								{
									oldfilesave = false;
									if ((!(this.PstStorage == null)))
										PstStorage.Dispose();
									PstStorage = PersonalStorage.Create(outputPathTextBox.Text.Trim(), FileFormatVersion.Unicode);
                    				PstStorage.Store.ChangeDisplayName(this.saveDialog.FileName);
									slashIndex = this.strSourceDirectory.Length;
								}
							}
							else
							{
								firstsave = true;
							}
						}
						
						if (firstslash != (-(1)))
						{
							if ((!firstsave))
							{
								secondslash = srcMboxFiles[filecnt].ToString().IndexOf(StringResources.GetString(4210), firstslash);
								if ((secondslash != (-(1))))
									fname = srcMboxFiles[filecnt].ToString().Substring(firstslash, secondslash - firstslash);
								else
									fname = srcMboxFiles[filecnt].ToString().Substring(firstslash, srcMboxFiles[filecnt].ToString().Length - firstslash);
							}
							else
							{
								firstslash = firstslash + 8;
								secondslash = srcMboxFiles[filecnt].ToString().IndexOf(StringResources.GetString(4210), firstslash);
								if ((secondslash != (-(1))))
								{
									secondslash ++;
									int thirdslash = srcMboxFiles[filecnt].ToString().IndexOf(StringResources.GetString(4210), secondslash);
									if ((thirdslash != (-(1))))
									{
										notfullpath = true;
										fname = srcMboxFiles[filecnt].ToString().Substring(secondslash, thirdslash - secondslash);
										slashIndex = (secondslash + thirdslash) - secondslash;
									}
									else
									{
										fname = srcMboxFiles[filecnt].ToString().Substring(secondslash, srcMboxFiles[filecnt].ToString().Length - secondslash);
									}
								}
							}
						}
						
						if ((!(oldfname == fname)))
						{
							if ((fname.Length > 0))
							{
								if ((!(this.PstStorage == null)))
									PstStorage.Dispose();
								
								string outputstring = string.Empty;
								outputstring = outputPathTextBox.Text.Substring(0, outputPathTextBox.Text.Length);
								outputstring = (outputstring + (StringResources.GetString(4210) + (fname + StringResources.GetString(13673))));
								this.DestinationPath = outputstring;
								this.ProfileName = this.DestinationPath;
								ServerName = displayName;
								PstStorage = PersonalStorage.Create(outputstring.Trim(), FileFormatVersion.Unicode);
								displayName = this.saveDialog.FileName + StringResources.GetString(11106) + fname;
								PstStorage.Store.ChangeDisplayName(displayName);
								oldfname = fname;
							}
							
						}
					}
					
					FolderInfo nfolder = null;
					namefolder = string.Empty;
					currentMboxFile = string.Empty;
					int sourceSlashIndex = (-(1));
					
					if ((notfullpath))
					{
						try
						{
							nfolder = PstStorage.RootFolder;
						}
						catch
						{}
					}
					else
					{
						sourceSlashIndex = strSourceDirectory.LastIndexOf('\\');
						if ((sourceSlashIndex != (-(1))))
						{
							namefolder = strSourceDirectory.Substring((sourceSlashIndex + 1));
							try
							{
								if ((namefolder.Length > 5))
								{
									string lastvalue = namefolder.Substring((namefolder.Length - 5), 5);
									if ((lastvalue == StringResources.GetString(5275)))
									namefolder = namefolder.Replace(StringResources.GetString(5275), "");
								}
								
								string emailreplaced = string.Empty;
								if (enableFormatCheckBox.Checked == true)
								{
									emailreplaced = ResolveFileExtension(ref namefolder);
								}
								string inputFolderName_old = namefolder;
								if (emailreplaced.Length > 0)
									namefolder = emailreplaced;
								
								if ((inputFolderName_old.ToLower().EndsWith(StringResources.GetString(23399))))
								{
									try
									{
										nfolder = PstStorage.CreatePredefinedFolder(namefolder, StandardIpmFolder.Appointments);
									}
									catch
									{
										nfolder = PstStorage.GetPredefinedFolder(StandardIpmFolder.Appointments);
									}
								}
								
								else if ((inputFolderName_old.ToLower().EndsWith(StringResources.GetString(23473))
											  || inputFolderName_old.ToLower().EndsWith(StringResources.GetString(23452))))
								{
									nfolder = PstStorage.CreatePredefinedFolder(namefolder, StandardIpmFolder.DeletedItems);
								}
								
								else if ((inputFolderName_old.ToLower().EndsWith(StringResources.GetString(21737))))
								{
									nfolder = PstStorage.CreatePredefinedFolder(namefolder, StandardIpmFolder.Outbox);
								}
								
								else if ((inputFolderName_old.ToLower().EndsWith(StringResources.GetString(21726))))
								{
									nfolder = PstStorage.CreatePredefinedFolder(namefolder, StandardIpmFolder.SentItems);
								}
								
								else if ((inputFolderName_old.ToLower().EndsWith(StringResources.GetString(21496))
											  | inputFolderName_old.ToLower().EndsWith(StringResources.GetString(21513))
											  | inputFolderName_old.ToLower().EndsWith(StringResources.GetString(21532))
											  | inputFolderName_old.ToLower().EndsWith(StringResources.GetString(21571))
											  | inputFolderName_old.ToLower().EndsWith(StringResources.GetString(21612))
											  | (inputFolderName_old.ToLower().EndsWith(StringResources.GetString(21631)) && extraInboxNameMatch == 1)))
								{
									nfolder = PstStorage.CreatePredefinedFolder(namefolder, StandardIpmFolder.Inbox);
								}
								else
								{
									nfolder = PstStorage.CreatePredefinedFolder(namefolder, StandardIpmFolder.Unspecified);
								}
							}
							catch
							{
								nfolder = PstStorage.GetPredefinedFolder(StandardIpmFolder.Unspecified);
							}
						}
						else
						{
							nfolder = PstStorage.CreatePredefinedFolder(StringResources.GetString(25931), StandardIpmFolder.Unspecified);
						}
					}

					string parentFolderPath = string.Empty;
					bool flagInboxFile = false, flagSentItemsFile = false, flagContactsFile = false, flagTrashFile = false;

					try
					{
						if (slashIndex + 1 > srcMboxFiles[filecnt].ToString().Length)
						{
							parentFolderPath = StringResources.GetString(25942);
						}
						else
						{
							parentFolderPath = srcMboxFiles[filecnt].ToString().Substring(slashIndex + 1);
						}
						
						string temp1 = srcMboxFiles[filecnt] + StringResources.GetString(4210) + StringResources.GetString(5286);
						if (File.Exists(temp1))
							flagInboxFile = true;
						string temp2 = srcMboxFiles[filecnt] + StringResources.GetString(4210) + StringResources.GetString(5311);
						if (File.Exists(temp2))
							flagSentItemsFile = true;
						string temp3 = srcMboxFiles[filecnt] + StringResources.GetString(4210) + StringResources.GetString(5336);
						if (File.Exists(temp3))
							flagContactsFile = true;
						temp3 = srcMboxFiles[filecnt] + StringResources.GetString(4210) + StringResources.GetString(5361);
						if (File.Exists(temp3))
							flagTrashFile = true;
						if (parentFolderPath.Length > 5)
						{
							string lastvalue = parentFolderPath.Substring(parentFolderPath.Length - 5, 5);
							if (lastvalue == StringResources.GetString(5275))
								parentFolderPath = parentFolderPath.Replace(StringResources.GetString(5275), "");
						}
					}
					catch
					{
						parentFolderPath = string.Empty;
					}
					
					SanitizeText(ref parentFolderPath);

					sourceSlashIndex = strSourceDirectory.LastIndexOf('\\');
					if ((sourceSlashIndex != (-(1))))
					{
						while (sourceSlashIndex != (-(1)))
						{
							int tempslashIndex = parentFolderPath.IndexOf('\\');
							if (tempslashIndex != (-(1)))
							{
								string Model_folder = parentFolderPath.Substring(0, tempslashIndex);
								if (Model_folder.Length > 5)
								{
									string lastvalue = Model_folder.Substring((Model_folder.Length - 5), 5);
									if ((lastvalue == StringResources.GetString(5275)))
									Model_folder = Model_folder.Replace(StringResources.GetString(5275), "");
								}
								
								string emailreplaced = string.Empty;
								if (enableFormatCheckBox.Checked == true)
								{
									emailreplaced = ResolveFileExtension(ref Model_folder);
								}
								string Model_folder_orig = Model_folder;
								if (emailreplaced.Length > 0)
									Model_folder = emailreplaced;
								
								
								if (nfolder == null)
								{
									
									if (Model_folder_orig.ToLower().EndsWith(StringResources.GetString(21737)))
									{
										nfolder = PstStorage.CreatePredefinedFolder(Model_folder, StandardIpmFolder.Outbox);
									}
									else if (Model_folder_orig.ToLower().EndsWith(StringResources.GetString(21726)))
									{
										nfolder = PstStorage.CreatePredefinedFolder(Model_folder, StandardIpmFolder.SentItems);
									}
									else
									{
										nfolder = PstStorage.CreatePredefinedFolder(Model_folder, StandardIpmFolder.Unspecified);
									}
								}
								else
								{
									FolderInfo pFolder = nfolder.GetSubFolder(Model_folder, true);
									if (pFolder == null)
									{
										
										if (Model_folder_orig.ToLower().EndsWith(StringResources.GetString(21737)))
										{
											
											if (nfolder == PstStorage.RootFolder)
												nfolder = PstStorage.CreatePredefinedFolder(Model_folder, StandardIpmFolder.Outbox);
											else
												nfolder = nfolder.AddSubFolder(Model_folder, StringResources.GetString(25951));
										}
										else if (Model_folder_orig.ToLower().EndsWith(StringResources.GetString(21726)))
										{
											if (nfolder == PstStorage.RootFolder)
												nfolder = PstStorage.CreatePredefinedFolder(Model_folder, StandardIpmFolder.SentItems);
											else
												nfolder = nfolder.AddSubFolder(Model_folder, StringResources.GetString(25980));
										}
										else if (Model_folder_orig.ToLower().EndsWith(StringResources.GetString(4805)))
										{
											if (nfolder == PstStorage.RootFolder)
												nfolder = PstStorage.CreatePredefinedFolder(Model_folder, StandardIpmFolder.Unspecified);
											else
												nfolder = nfolder.AddSubFolder(Model_folder, StringResources.GetString(25997));
										}
										else if (Model_folder_orig.ToLower().EndsWith(StringResources.GetString(23399)))
										{
											if (nfolder == PstStorage.RootFolder)
											{
												try
												{
													nfolder = PstStorage.CreatePredefinedFolder(Model_folder, StandardIpmFolder.Appointments);
												}
												catch
												{
													nfolder = PstStorage.GetPredefinedFolder(StandardIpmFolder.Appointments);
												}
											}
											else
												nfolder = nfolder.AddSubFolder(Model_folder, StringResources.GetString(25997));
										}
										else if (Model_folder_orig.ToLower().EndsWith(StringResources.GetString(23439)))
										{
											if (nfolder == PstStorage.RootFolder)
												nfolder = PstStorage.CreatePredefinedFolder(Model_folder, StandardIpmFolder.Journal);
											else
												nfolder = nfolder.AddSubFolder(Model_folder, StringResources.GetString(25997));
										}
										else if ((Model_folder_orig.ToLower().EndsWith(StringResources.GetString(23452)) || Model_folder_orig.ToLower().EndsWith(StringResources.GetString(23473))))
										{
											if (nfolder == PstStorage.RootFolder)
												nfolder = PstStorage.CreatePredefinedFolder(Model_folder, StandardIpmFolder.DeletedItems);
											else
												nfolder = nfolder.AddSubFolder(Model_folder, StringResources.GetString(25997));
										}
										else if (Model_folder_orig.ToLower().EndsWith(StringResources.GetString(23426)))
										{
											if (nfolder == PstStorage.RootFolder)
												nfolder = PstStorage.CreatePredefinedFolder(Model_folder, StandardIpmFolder.Contacts);
											else
												nfolder = nfolder.AddSubFolder(Model_folder, StringResources.GetString(25997));
										}
										else
										{
											nfolder = nfolder.AddSubFolder(Model_folder);
										}
									}
									else
									{
										nfolder = pFolder;
									}
								}
								
								parentFolderPath = parentFolderPath.Remove(0, tempslashIndex + 1);
							}
							else
							{
								string emailreplaced = string.Empty;
								if (enableFormatCheckBox.Checked == true)
								{
									emailreplaced = ResolveFileExtension(ref parentFolderPath);
								}
								string parentFolderPath_orig = parentFolderPath;
								if (emailreplaced.Length > 0)
									parentFolderPath = emailreplaced;
								
								
								if ((parentFolderPath_orig.ToLower().EndsWith(StringResources.GetString(21496)) | parentFolderPath_orig.ToLower().EndsWith(StringResources.GetString(21513)) | parentFolderPath_orig.ToLower().EndsWith(StringResources.GetString(21532)) | parentFolderPath_orig.ToLower().EndsWith(StringResources.GetString(21571)) | parentFolderPath_orig.ToLower().EndsWith(StringResources.GetString(21612)) | parentFolderPath_orig.ToLower().EndsWith(StringResources.GetString(21631))) || (flagInboxFile))
								{
									FolderInfo pFolder = nfolder.GetSubFolder(parentFolderPath, true);
									if (pFolder == null)
									{
										nfolder = nfolder.AddSubFolder(parentFolderPath, StringResources.GetString(26016));
									}
									else
									{
										// reusing existing folder
										nfolder = pFolder;
									}
								}
								else if ((parentFolderPath_orig.ToLower().EndsWith(StringResources.GetString(21650)) | parentFolderPath_orig.ToLower().EndsWith(StringResources.GetString(21667)) | parentFolderPath_orig.ToLower().EndsWith(StringResources.GetString(21688)) | parentFolderPath_orig.ToLower().EndsWith(StringResources.GetString(21709))) || (flagSentItemsFile))
								{
									FolderInfo pFolder = nfolder.GetSubFolder(parentFolderPath, true);
									if (pFolder == null)
									{
										nfolder = nfolder.AddSubFolder(parentFolderPath, StringResources.GetString(26039));
									}
									else
									{
										nfolder = pFolder;
									}
								}
								else if ((parentFolderPath_orig.ToLower().EndsWith(StringResources.GetString(21726))) || (flagContactsFile))
								{
									FolderInfo pFolder = nfolder.GetSubFolder(parentFolderPath, true);
									if (pFolder == null)
									{
										nfolder = nfolder.AddSubFolder(parentFolderPath, StringResources.GetString(25980));
									}
									else
									{
										nfolder = pFolder;
									}
								}
								else if ((parentFolderPath_orig.ToLower().EndsWith(StringResources.GetString(21737))) || (flagTrashFile))
								{
									FolderInfo pFolder = nfolder.GetSubFolder(parentFolderPath, true);
									if (pFolder == null)
									{
										nfolder = nfolder.AddSubFolder(parentFolderPath, StringResources.GetString(25951));
									}
									else
									{
										nfolder = pFolder;
									}
								}
								break;
							}
						}
					}
					
					ReadFolderStructure(filecnt, 0, null, null, nfolder, "", srcMboxFiles[filecnt].ToString(), "", null, null, null, null);
				}
				catch (Exception ex)
				{
					errorCount++;
					AppendLogLine(ex.Message);
				}
			}
			if ((!(this.PstStorage == null)))
				PstStorage.Dispose();
			string message;
			if ((this.abortRequested == true || this.errorCount > 0))
				message = StringResources.GetString(21748);
			else
				message = StringResources.GetString(21787);
			
			string outputPath = outputPathTextBox.Text.Trim();
			if ((this.folderModeCheckBox.Checked == true))
			{
				outputPath = outputPath.Substring(0, outputPath.Length);
				outputPath = outputPath + StringResources.GetString(26070);
			}
			message += (StringResources.GetString(21856) + outputPath);
			
			try
			{
				string logpath = StringResources.GetString(21923) + outputPath;
                AppendLogLine(logpath);
				if ((this.abortRequested == true))
				{
					AppendLogLine(StringResources.GetString(21962));
				}
				else
				{
					AppendLogLine(StringResources.GetString(22017));
				}
			}
			catch
			{}
			
			string folderToOpen = string.Empty;
			int lastSlashIndex = outputPathTextBox.Text.LastIndexOf('\\');
			if ((lastSlashIndex != (-(1))))
			{
				if ((this.folderModeCheckBox.Checked == true))
				{
					folderToOpen = outputPathTextBox.Text.Substring(0);
				}
				else
				{
					folderToOpen = outputPathTextBox.Text.Substring(0);
					folderToOpen = folderToOpen.Remove(lastSlashIndex + 1);
				}
			}
			
			ResetUi();
			MainWindow.TopMostMessageBox.Show(message, messageCaption);
			if ((showTrialNotice == true))
			{
				string fullsavingmessgae;
				if ((blFullTrialSaving == true))
					fullsavingmessgae = StringResources.GetString(22102);
				else
					fullsavingmessgae = StringResources.GetString(26087);
				System.Windows.Forms.DialogResult result = MainWindow.TopMostMessageBox.Show(fullsavingmessgae, messageCaption);
			}

			string defaultpath4log = (strInstallationPath + StringResources.GetString(1406));
			if ((System.IO.File.Exists(defaultpath4log)))
			{
				System.Diagnostics.Process.Start(StringResources.GetString(22612), defaultpath4log);
			}
			
			if ((System.IO.Directory.Exists(folderToOpen)))
			{
				System.Diagnostics.Process.Start(StringResources.GetString(22612), folderToOpen);
			}
			
			return;
		}
				
		catch (System.Exception ex)
		{
			MessageBox.Show(ex.Message);
			ResetUi();
			return;
		}
    	}
    }
}
