/*
 * Converts the collected mbox sources into one or more PST files with Aspose.Email, then reports
 * the outcome to the user. In single-file mode every source goes into one PST at the output path.
 * In folder mode each source path is parsed for a per-user name, and whenever that name changes
 * the current PST is disposed and a new one is created in the output directory. For each source a
 * target PST folder is chosen or built from the path's segments and handed, with the path, to
 * ReadFolderStructure. A failure in one source is logged and counted without stopping the loop,
 * and that count and abortRequested later choose the closing message.
 */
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
    	/// <summary>
    	/// Expects srcMboxFiles, strSourceDirectory and the output path box to be filled before the
    	/// call. It reads and writes the shared fields PstStorage, DestinationPath, currentPstPath,
    	/// pstDisplayName and errorCount, and ends by resetting the UI and opening the log and the
    	/// output folder.
    	/// </summary>
    	private void ConvertToPst()
    	{
		try
		{
			// slashIndex marks the character after which a source path becomes the PST folder
			// path; it starts at -1 and is set from strSourceDirectory.Length or from a later
			// match in the path.
			int slashIndex = (-(1));
			// fname is the user name taken from the current source path and oldfname the last name
			// a PST was created for; a new PST is made only when they differ.
			string fname = string.Empty; string oldfname = string.Empty;
			if ((!folderModeCheckBox.Checked))
			{
				// Single-file mode: one PST at the output path takes every source, shown under the
				// save dialog's file name, and folder paths are cut right after the source
				// directory.
				DestinationPath = outputPathTextBox.Text;
				currentPstPath = DestinationPath;
				pstDisplayName = this.saveDialog.FileName;
				
				PstStorage = PersonalStorage.Create(outputPathTextBox.Text.Trim(), FileFormatVersion.Unicode);
               PstStorage.Store.ChangeDisplayName(pstDisplayName);
				slashIndex = this.strSourceDirectory.Length;
			}
			
			else
			{
				// Folder mode: only the output directory is created here; the PST files inside it
				// are created per user name in the loop.
				System.IO.Directory.CreateDirectory(outputPathTextBox.Text.Trim());
			}
			string sourceFolderName = string.Empty;
			bool firstsave ;
			// oldfilesave stays true while per-user parsing works; once a path yields no user
			// segment it turns false, one PST is created, and the per-user block is skipped for
			// every later file.
			bool oldfilesave = true;
			// Set per file when a deeper match was found, so the folder chain starts at the PST
			// root instead of a folder named after the source directory.
			bool notfullpath = false;
			
			for(int filecnt = 0; filecnt < srcMboxFiles.Count; filecnt ++)
			{
				try
				{
					// An abort stops before the next file; the PST already open is still disposed
					// after the loop.
					if (this.abortRequested == true) { break; }
					notfullpath = false;
					string displayName = string.Empty;
					if ((folderModeCheckBox.Checked == true && oldfilesave == true))
					{
						slashIndex = this.strSourceDirectory.Length;
						firstsave = false;
						int firstslash = (-(1));
						int secondslash;
						// A "4210 match" below is an occurrence of the string from resource 4210.
						// With several users, the user segment is the first one after
						// strSourceDirectory: firstslash starts it and relativeslash ends it, and
						// relativeslash becomes slashIndex, or the path's length when there is
						// none.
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
							
							// Step past the match so firstslash indexes the first character of the
							// user name.
							if (firstslash != (-(1)))
								firstslash ++;
						}
						else
						{
							// Otherwise two marker strings are tried in turn. A path holding
							// resource 25889 and a later 4210 match goes through the firstsave
							// branch. Failing that, resource 25916 is tried, and failing both, the
							// first 4210 match after the source directory is used.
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
										// A further 4210 match after the user segment means the
										// path has its own structure below it, so slashIndex moves
										// there and notfullpath is set.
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
									// No user segment was found, so per-user PSTs are dropped: any
									// open PST is disposed, and one PST at the output path takes
									// this file and every later one, with paths cut after the
									// source directory.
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
								// Only this branch reaches the fixed 8-character step below.
								firstsave = true;
							}
						}
						
						if (firstslash != (-(1)))
						{
							// The user name runs from firstslash to the next 4210 match, or to the
							// end of the path. For example, with firstslash 10 and the next match
							// at 15, fname is the five characters at 10 to 14.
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
								// Moves 8 characters ahead, then takes the segment after the
								// following 4210 match as the user name. When a third match ends
								// that segment, slashIndex becomes the third match, since
								// (secondslash + thirdslash) - secondslash is thirdslash; for
								// example, 12 and 20 give 20.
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
						
						// A changed, non-empty user name closes the current PST and opens one
						// named fname plus resource 13673 in the output directory; consecutive
						// files with the same name keep writing to the same PST.
						if ((!(oldfname == fname)))
						{
							if ((fname.Length > 0))
							{
								if ((!(this.PstStorage == null)))
									PstStorage.Dispose();
								
								string outputstring = string.Empty;
								outputstring = outputPathTextBox.Text;
								outputstring = (outputstring + (StringResources.GetString(4210) + (fname + StringResources.GetString(13673))));
								this.DestinationPath = outputstring;
								this.currentPstPath = this.DestinationPath;
								pstDisplayName = displayName;
								PstStorage = PersonalStorage.Create(outputstring.Trim(), FileFormatVersion.Unicode);
								// The visible store name joins the save dialog's file name,
								// resource 11106 and fname.
								displayName = this.saveDialog.FileName + StringResources.GetString(11106) + fname;
								PstStorage.Store.ChangeDisplayName(displayName);
								oldfname = fname;
							}
							
						}
					}
					
					// pstFolder is the base from which the segment loop below descends.
					FolderInfo pstFolder = null;
					sourceFolderName = string.Empty;
					currentMboxFile = string.Empty;
					int sourceSlashIndex = (-(1));
					
					// With notfullpath the base is the PST root; if reading RootFolder throws,
					// pstFolder stays null and the first path segment becomes a top-level
					// predefined folder instead.
					if ((notfullpath))
					{
						try
						{
							pstFolder = PstStorage.RootFolder;
						}
						catch
						{}
					}
					else
					{
						// Otherwise the base is a top-level folder named after the last backslash
						// segment of strSourceDirectory, with a 5-character resource 5275 ending
						// removed.
						sourceSlashIndex = strSourceDirectory.LastIndexOf('\\');
						if ((sourceSlashIndex != (-(1))))
						{
							sourceFolderName = strSourceDirectory.Substring((sourceSlashIndex + 1));
							try
							{
								if ((sourceFolderName.Length > 5))
								{
									string ending = sourceFolderName.Substring((sourceFolderName.Length - 5), 5);
									if ((ending == StringResources.GetString(5275)))
									sourceFolderName = sourceFolderName.Replace(StringResources.GetString(5275), "");
								}
								
								string localizedName = string.Empty;
								if (enableFormatCheckBox.Checked == true)
								{
									localizedName = LocalizeFolderName(ref sourceFolderName);
								}
								// The unlocalized name decides the folder kind, while the
								// localized name, if there is one, is the name shown in the PST.
								string inputFolderName_old = sourceFolderName;
								if (localizedName.Length > 0)
									sourceFolderName = localizedName;
								
								// Appointments may already exist, so a failed create falls back to
								// the existing predefined folder.
								if ((inputFolderName_old.ToLower().EndsWith(StringResources.GetString(23399))))
								{
									try
									{
										pstFolder = PstStorage.CreatePredefinedFolder(sourceFolderName, StandardIpmFolder.Appointments);
									}
									catch
									{
										pstFolder = PstStorage.GetPredefinedFolder(StandardIpmFolder.Appointments);
									}
								}
								
								else if ((inputFolderName_old.ToLower().EndsWith(StringResources.GetString(23473))
											  || inputFolderName_old.ToLower().EndsWith(StringResources.GetString(23452))))
								{
									pstFolder = PstStorage.CreatePredefinedFolder(sourceFolderName, StandardIpmFolder.DeletedItems);
								}
								
								else if ((inputFolderName_old.ToLower().EndsWith(StringResources.GetString(21737))))
								{
									pstFolder = PstStorage.CreatePredefinedFolder(sourceFolderName, StandardIpmFolder.Outbox);
								}
								
								else if ((inputFolderName_old.ToLower().EndsWith(StringResources.GetString(21726))))
								{
									pstFolder = PstStorage.CreatePredefinedFolder(sourceFolderName, StandardIpmFolder.SentItems);
								}
								
								else if ((inputFolderName_old.ToLower().EndsWith(StringResources.GetString(21496))
											  | inputFolderName_old.ToLower().EndsWith(StringResources.GetString(21513))
											  | inputFolderName_old.ToLower().EndsWith(StringResources.GetString(21532))
											  | inputFolderName_old.ToLower().EndsWith(StringResources.GetString(21571))
											  | inputFolderName_old.ToLower().EndsWith(StringResources.GetString(21612))
											  | (inputFolderName_old.ToLower().EndsWith(StringResources.GetString(21631)) && extraInboxNameMatch == 1)))
								{
									pstFolder = PstStorage.CreatePredefinedFolder(sourceFolderName, StandardIpmFolder.Inbox);
								}
								else
								{
									pstFolder = PstStorage.CreatePredefinedFolder(sourceFolderName, StandardIpmFolder.Unspecified);
								}
							}
							catch
							{
								// Any failure while naming or creating the base folder falls back
								// to the Unspecified predefined folder.
								pstFolder = PstStorage.GetPredefinedFolder(StandardIpmFolder.Unspecified);
							}
						}
						else
						{
							// A source directory with no backslash gets a base folder named by
							// resource 25931.
							pstFolder = PstStorage.CreatePredefinedFolder(StringResources.GetString(25931), StandardIpmFolder.Unspecified);
						}
					}

					string parentFolderPath = string.Empty;
					bool flagInboxFile = false, flagSentItemsFile = false, flagContactsFile = false, flagTrashFile = false;

					try
					{
						// parentFolderPath is the source path after slashIndex. When slashIndex+1
						// passes the end, for example slashIndex 30 on a 30-character path,
						// resource 25942 is used instead, while slashIndex 29 gives an empty
						// string.
						if (slashIndex + 1 > srcMboxFiles[filecnt].ToString().Length)
						{
							parentFolderPath = StringResources.GetString(25942);
						}
						else
						{
							parentFolderPath = srcMboxFiles[filecnt].ToString().Substring(slashIndex + 1);
						}
						
						// Four companion files beside the source are probed; a file that exists
						// forces the last path segment into the matching folder kind even when its
						// name doesn't match.
						string inboxFilePath = srcMboxFiles[filecnt] + StringResources.GetString(4210) + StringResources.GetString(5286);
						if (File.Exists(inboxFilePath))
							flagInboxFile = true;
						string sentItemsFilePath = srcMboxFiles[filecnt] + StringResources.GetString(4210) + StringResources.GetString(5311);
						if (File.Exists(sentItemsFilePath))
							flagSentItemsFile = true;
						string contactsFilePath = srcMboxFiles[filecnt] + StringResources.GetString(4210) + StringResources.GetString(5336);
						if (File.Exists(contactsFilePath))
							flagContactsFile = true;
						string trashFilePath = srcMboxFiles[filecnt] + StringResources.GetString(4210) + StringResources.GetString(5361);
						if (File.Exists(trashFilePath))
							flagTrashFile = true;
						if (parentFolderPath.Length > 5)
						{
							string ending = parentFolderPath.Substring(parentFolderPath.Length - 5, 5);
							if (ending == StringResources.GetString(5275))
								parentFolderPath = parentFolderPath.Replace(StringResources.GetString(5275), "");
						}
					}
					catch
					{
						// Any failure leaves an empty path, so no folders are added below the
						// base.
						parentFolderPath = string.Empty;
					}
					
					SanitizeText(ref parentFolderPath);

					sourceSlashIndex = strSourceDirectory.LastIndexOf('\\');
					if ((sourceSlashIndex != (-(1))))
					{
						// sourceSlashIndex doesn't change inside the loop, so it runs until the
						// break. Each pass takes the text before the first backslash as one
						// folder, moves into it, and removes that text with its backslash; the
						// final segment is handled once and ends the loop.
						while (sourceSlashIndex != (-(1)))
						{
							int tempslashIndex = parentFolderPath.IndexOf('\\');
							if (tempslashIndex != (-(1)))
							{
								string folderName = parentFolderPath.Substring(0, tempslashIndex);
								if (folderName.Length > 5)
								{
									string ending = folderName.Substring((folderName.Length - 5), 5);
									if ((ending == StringResources.GetString(5275)))
									folderName = folderName.Replace(StringResources.GetString(5275), "");
								}
								
								string localizedName = string.Empty;
								if (enableFormatCheckBox.Checked == true)
								{
									localizedName = LocalizeFolderName(ref folderName);
								}
								string folderName_orig = folderName;
								if (localizedName.Length > 0)
									folderName = localizedName;
								
								
								// With no base folder, the first segment becomes a top-level
								// predefined folder.
								if (pstFolder == null)
								{
									
									if (folderName_orig.ToLower().EndsWith(StringResources.GetString(21737)))
									{
										pstFolder = PstStorage.CreatePredefinedFolder(folderName, StandardIpmFolder.Outbox);
									}
									else if (folderName_orig.ToLower().EndsWith(StringResources.GetString(21726)))
									{
										pstFolder = PstStorage.CreatePredefinedFolder(folderName, StandardIpmFolder.SentItems);
									}
									else
									{
										pstFolder = PstStorage.CreatePredefinedFolder(folderName, StandardIpmFolder.Unspecified);
									}
								}
								else
								{
									// An existing subfolder of that name is reused. Otherwise a
									// new one is made: a predefined folder when the current folder
									// is the PST root, or a subfolder with a container-class
									// resource string below it.
									FolderInfo pFolder = pstFolder.GetSubFolder(folderName, true);
									if (pFolder == null)
									{
										
										if (folderName_orig.ToLower().EndsWith(StringResources.GetString(21737)))
										{
											
											if (pstFolder == PstStorage.RootFolder)
												pstFolder = PstStorage.CreatePredefinedFolder(folderName, StandardIpmFolder.Outbox);
											else
												pstFolder = pstFolder.AddSubFolder(folderName, StringResources.GetString(25951));
										}
										else if (folderName_orig.ToLower().EndsWith(StringResources.GetString(21726)))
										{
											if (pstFolder == PstStorage.RootFolder)
												pstFolder = PstStorage.CreatePredefinedFolder(folderName, StandardIpmFolder.SentItems);
											else
												pstFolder = pstFolder.AddSubFolder(folderName, StringResources.GetString(25980));
										}
										else if (folderName_orig.ToLower().EndsWith(StringResources.GetString(4805)))
										{
											if (pstFolder == PstStorage.RootFolder)
												pstFolder = PstStorage.CreatePredefinedFolder(folderName, StandardIpmFolder.Unspecified);
											else
												pstFolder = pstFolder.AddSubFolder(folderName, StringResources.GetString(25997));
										}
										else if (folderName_orig.ToLower().EndsWith(StringResources.GetString(23399)))
										{
											if (pstFolder == PstStorage.RootFolder)
											{
												try
												{
													pstFolder = PstStorage.CreatePredefinedFolder(folderName, StandardIpmFolder.Appointments);
												}
												catch
												{
													pstFolder = PstStorage.GetPredefinedFolder(StandardIpmFolder.Appointments);
												}
											}
											else
												pstFolder = pstFolder.AddSubFolder(folderName, StringResources.GetString(25997));
										}
										else if (folderName_orig.ToLower().EndsWith(StringResources.GetString(23439)))
										{
											if (pstFolder == PstStorage.RootFolder)
												pstFolder = PstStorage.CreatePredefinedFolder(folderName, StandardIpmFolder.Journal);
											else
												pstFolder = pstFolder.AddSubFolder(folderName, StringResources.GetString(25997));
										}
										else if ((folderName_orig.ToLower().EndsWith(StringResources.GetString(23452)) || folderName_orig.ToLower().EndsWith(StringResources.GetString(23473))))
										{
											if (pstFolder == PstStorage.RootFolder)
												pstFolder = PstStorage.CreatePredefinedFolder(folderName, StandardIpmFolder.DeletedItems);
											else
												pstFolder = pstFolder.AddSubFolder(folderName, StringResources.GetString(25997));
										}
										else if (folderName_orig.ToLower().EndsWith(StringResources.GetString(23426)))
										{
											if (pstFolder == PstStorage.RootFolder)
												pstFolder = PstStorage.CreatePredefinedFolder(folderName, StandardIpmFolder.Contacts);
											else
												pstFolder = pstFolder.AddSubFolder(folderName, StringResources.GetString(25997));
										}
										else
										{
											// A name that matches no known ending becomes a plain
											// subfolder.
											pstFolder = pstFolder.AddSubFolder(folderName);
										}
									}
									else
									{
										pstFolder = pFolder;
									}
								}
								
								// For example, with parentFolderPath "a\b\c" and tempslashIndex 1,
								// "a" is handled and "b\c" remains.
								parentFolderPath = parentFolderPath.Remove(0, tempslashIndex + 1);
							}
							else
							{
								string localizedName = string.Empty;
								if (enableFormatCheckBox.Checked == true)
								{
									localizedName = LocalizeFolderName(ref parentFolderPath);
								}
								string parentFolderPath_orig = parentFolderPath;
								if (localizedName.Length > 0)
									parentFolderPath = localizedName;
								
								
								// The last segment adds a folder only when its name or a
								// companion-file flag selects a kind; otherwise pstFolder stays at
								// the parent and the file's messages go there.
								if ((parentFolderPath_orig.ToLower().EndsWith(StringResources.GetString(21496)) | parentFolderPath_orig.ToLower().EndsWith(StringResources.GetString(21513)) | parentFolderPath_orig.ToLower().EndsWith(StringResources.GetString(21532)) | parentFolderPath_orig.ToLower().EndsWith(StringResources.GetString(21571)) | parentFolderPath_orig.ToLower().EndsWith(StringResources.GetString(21612)) | parentFolderPath_orig.ToLower().EndsWith(StringResources.GetString(21631))) || (flagInboxFile))
								{
									FolderInfo pFolder = pstFolder.GetSubFolder(parentFolderPath, true);
									if (pFolder == null)
									{
										pstFolder = pstFolder.AddSubFolder(parentFolderPath, StringResources.GetString(26016));
									}
									else
									{
										// reusing existing folder
										pstFolder = pFolder;
									}
								}
								else if ((parentFolderPath_orig.ToLower().EndsWith(StringResources.GetString(21650)) | parentFolderPath_orig.ToLower().EndsWith(StringResources.GetString(21667)) | parentFolderPath_orig.ToLower().EndsWith(StringResources.GetString(21688)) | parentFolderPath_orig.ToLower().EndsWith(StringResources.GetString(21709))) || (flagSentItemsFile))
								{
									FolderInfo pFolder = pstFolder.GetSubFolder(parentFolderPath, true);
									if (pFolder == null)
									{
										pstFolder = pstFolder.AddSubFolder(parentFolderPath, StringResources.GetString(26039));
									}
									else
									{
										pstFolder = pFolder;
									}
								}
								else if ((parentFolderPath_orig.ToLower().EndsWith(StringResources.GetString(21726))) || (flagContactsFile))
								{
									FolderInfo pFolder = pstFolder.GetSubFolder(parentFolderPath, true);
									if (pFolder == null)
									{
										pstFolder = pstFolder.AddSubFolder(parentFolderPath, StringResources.GetString(25980));
									}
									else
									{
										pstFolder = pFolder;
									}
								}
								else if ((parentFolderPath_orig.ToLower().EndsWith(StringResources.GetString(21737))) || (flagTrashFile))
								{
									FolderInfo pFolder = pstFolder.GetSubFolder(parentFolderPath, true);
									if (pFolder == null)
									{
										pstFolder = pstFolder.AddSubFolder(parentFolderPath, StringResources.GetString(25951));
									}
									else
									{
										pstFolder = pFolder;
									}
								}
								break;
							}
						}
					}
					
					// ReadFolderStructure gets the file index, the chosen target folder and the
					// source path; the remaining arguments are left empty or null.
					ReadFolderStructure(filecnt, 0, null, null, pstFolder, "", srcMboxFiles[filecnt].ToString(), "", null, null, null, null);
				}
				catch (Exception ex)
				{
					// The failure is logged and counted, and the loop goes on with the next file;
					// errorCount later selects the partial-result message.
					errorCount++;
					AppendLogLine(ex.Message);
				}
			}
			// Disposing the last open PST ends the conversion; in folder mode each earlier PST was
			// disposed when the user name changed.
			if ((!(this.PstStorage == null)))
				PstStorage.Dispose();
			string message;
			if ((this.abortRequested == true || this.errorCount > 0))
				message = StringResources.GetString(21748);
			else
				message = StringResources.GetString(21787);
			
			string outputPath = outputPathTextBox.Text.Trim();
			// In folder mode resource 26070 is appended to the reported path.
			if ((this.folderModeCheckBox.Checked == true))
			{
				outputPath = outputPath + StringResources.GetString(26070);
			}
			message += (StringResources.GetString(21856) + outputPath);
			
			// Logging failures are ignored, so the summary still reaches the user.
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
			// Single-file mode opens the directory that holds the PST: in D:\out\mail.pst the last
			// backslash is at 6, and Remove(7) leaves D:\out\. Folder mode opens the output
			// directory itself. With no backslash folderToOpen stays empty and nothing is opened.
			int lastSlashIndex = outputPathTextBox.Text.LastIndexOf('\\');
			if ((lastSlashIndex != (-(1))))
			{
				if ((this.folderModeCheckBox.Checked == true))
				{
					folderToOpen = outputPathTextBox.Text;
				}
				else
				{
					folderToOpen = outputPathTextBox.Text;
					folderToOpen = folderToOpen.Remove(lastSlashIndex + 1);
				}
			}
			
			// The UI is reset before the blocking message boxes; the trial notice follows when
			// showTrialNotice is set, with blFullTrialSaving choosing its text.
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

			// The log file under strInstallationPath and the output folder are each passed to the
			// program named by resource 22612, and only when they exist.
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
			// An error outside the per-file catch ends the whole run with a message box and a UI
			// reset, skipping the summary and the log.
			MessageBox.Show(ex.Message);
			ResetUi();
			return;
		}
    	}
    }
}
