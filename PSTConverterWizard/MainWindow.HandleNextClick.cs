/*
 * Implements the wizard's Next button, whose effect depends on which step comes after currentStep.
 * Before step 3 it requires a source folder. Before step 4 it collects the checked tree paths into
 * srcMboxFiles and, if several users were found, into accountNames. From step 5 on it either asks
 * whether to abort a running job or validates the filters, writes a log header, and starts a job
 * on backgroundWorker1 or on a new workerThread picked by the currentMode string. Steps 3 and 4
 * end by advancing currentStep and calling ShowStep. Steps 5 and above always return without
 * advancing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Bootstrap;


namespace PSTConverterWizard
{
	public partial class MainWindow : Form
	{
		/// <summary>
		/// Every branch compares currentStep + 1, the step being moved to, so currentStep itself
		/// changes only at the bottom of the method. The validation failures return early or skip
		/// that increment, which leaves the wizard on the current page.
		/// </summary>
		private void HandleNextClick(object sender, EventArgs e)
		{
			// Moving to step 3 needs a non-empty inputTextBox. When it is empty, the else block is
			// skipped, so neither currentStep++ nor the step-3 setup runs.
			if (currentStep + 1 == 3 && inputTextBox.Text.Length == 0)
			{
				// The selected tab's caption is changed to resource 1450 before the warning is
				// shown.
				mainTabControl.SelectedTab.Text = StringResources.GetString(1450);
				string message = StringResources.GetString(1683);
				MessageBoxButtons buttons = MessageBoxButtons.OK;
				MessageBox.Show(message, messageCaption, buttons, MessageBoxIcon.Exclamation);
			}
			else
			{
				// Preparing step 4. It rebuilds the selection state from the checked tree nodes.
				// If the list it returns is empty, the method returns without advancing.
				if (currentStep + 1 == 4)
				{
					// fileStatuses is cleared before the empty-selection check. It ends up empty
					// even when the user is sent back.
					fileStatuses.Clear();
					List<string> treeViewSelectedItems = GetCheckedPaths(folderTree.Nodes);
					if (treeViewSelectedItems.Count == 0)
					{
						string message = StringResources.GetString(1764);
						MessageBoxButtons buttons = MessageBoxButtons.OK;
						MessageBox.Show(message, messageCaption, buttons, MessageBoxIcon.Exclamation);
						return;
					}
					else
					{
						// accountNames and srcMboxFiles are cleared only after a non-empty
						// selection is confirmed, so a failed attempt leaves their old contents in
						// place.
						accountNames.Clear();
						srcMboxFiles.Clear();
						strSourceDirectory = inputTextBox.Text;
						// ListSelectedPath gets a reference to the same List object, not a copy.
						ListSelectedPath = treeViewSelectedItems;
						// GetNodeCount(true) counts nodes at every depth, not just the roots.
						treeNodeCount = folderTree.GetNodeCount(true);
						for (int i = 0; i < treeViewSelectedItems.Count; i++)
						{
							// Every selected path goes into srcMboxFiles whether or not an account
							// name can be derived from it.
							srcMboxFiles.Add(treeViewSelectedItems[i]);
							// Account names are derived only when multipleUsersFound is set.
							// Otherwise accountNames stays empty after the clear above.
							if (multipleUsersFound)
							{
								try
								{
									string accountName = treeViewSelectedItems[i];

									accountName = accountName.Substring(strSourceDirectory.Length + 1);

									// Keeps only the first path segment. In "userA\Inbox" the '\\'
									// is at index 5, leaving "userA". A path with no further
									// separator keeps the whole remainder as the name.
									int separatorIndex = accountName.IndexOf('\\');
									if (separatorIndex != -1)
									{
										accountName = accountName.Substring(0, separatorIndex);
									}
									bool alreadyListed = false;
									for (int j = 0; j < accountNames.Count; j++)
									{
										try
										{
											// The comparison is case-insensitive, so "UserA" and
											// "usera" count as one account. The spelling seen
											// first is the one stored.
											if (string.Equals(accountName, accountNames[j], StringComparison.OrdinalIgnoreCase))
											{
												alreadyListed = true;
												break;
											}
										}
										catch
										{
										}
									}
									// A linear scan keeps accountNames free of duplicates in
									// selection order. The cost is quadratic in the number of
									// distinct accounts.
									if (!alreadyListed)
									{
										accountNames.Add(accountName);
									}
								}
								catch
								{
								}
							}
						}
					}
				}
				else
				{
					// Step 5 and beyond is the run/abort page. Everything below runs inside one
					// try, and the block always returns at its end, so currentStep is never
					// incremented here.
					if (currentStep + 1 >= 5)
					{
						try
						{
							// When a job starts, actionButton.Text is set to resource 1932 (in the
							// sign-in, workerThread and lastAction 4265 branches). A click while a
							// job is running therefore lands here instead of starting another job.
							if (actionButton.Text == StringResources.GetString(1932))
							{
								// The worker thread is paused while the Yes/No question is open
								// and resumed afterwards, whatever the answer. The check against
								// null allows for runs that started through backgroundWorker1,
								// where workerThread may be null.
								if (workerThread != null)
								{
									workerThread.Suspend();
								}
								string message = StringResources.GetString(1941);
								MessageBoxButtons buttons = MessageBoxButtons.YesNo;
								DialogResult dialogResult = MessageBox.Show(message, messageCaption, buttons, MessageBoxIcon.Question);
								if (dialogResult == DialogResult.Yes)
								{
									// The answer only sets abortRequested. This handler does not
									// stop or join the thread itself.
									abortRequested = true;
								}
								else
								{
									abortRequested = false;
								}
								if (workerThread != null)
								{
									workerThread.Resume();
								}
							}
							else
							{
								// Start path. The source directory saved at step 4 is copied into
								// Directory_SourceDirectory before any further checks.
								Directory_SourceDirectory = strSourceDirectory;
								// progressBar.Maximum is set to one unit per selected path. It is
								// assigned before the zero check, so it can be left at 0 when the
								// method returns.
								progressBar.Maximum = srcMboxFiles.Count;
								// srcMboxFiles was filled at step 4. An empty list stops the run
								// with a warning.
								if (srcMboxFiles.Count == 0)
								{
									string message = StringResources.GetString(2004);
									MessageBoxButtons buttons = MessageBoxButtons.OK;
									MessageBox.Show(message, messageCaption, buttons, MessageBoxIcon.Exclamation);
									return;
								}
								// The four filter text checks apply only when filtersCheckBox is
								// checked. Each enabled sub-filter with empty text stops at the
								// first failing one, in the order sender, recipient, subject, then
								// text.
								if (filtersCheckBox.Checked)
								{
									if (senderFilterCheckBox.Checked)
									{
										if (senderFilterTextBox.Text.Length == 0)
										{
											string message = StringResources.GetString(2041);
											MessageBoxButtons buttons = MessageBoxButtons.OK;
											MessageBox.Show(message, messageCaption, buttons, MessageBoxIcon.Exclamation);
											return;
										}
									}
									if (recipientFilterCheckBox.Checked)
									{
										if (recipientFilterTextBox.Text.Length == 0)
										{
											string message = StringResources.GetString(2116);
											MessageBoxButtons buttons = MessageBoxButtons.OK;
											MessageBox.Show(message, messageCaption, buttons, MessageBoxIcon.Exclamation);
											return;
										}
									}
									if (subjectFilterCheckBox.Checked)
									{
										if (subjectFilterTextBox.Text.Length == 0)
										{
											string message = StringResources.GetString(2185);
											MessageBoxButtons buttons = MessageBoxButtons.OK;
											MessageBox.Show(message, messageCaption, buttons, MessageBoxIcon.Exclamation);
											return;
										}
									}
									if (textFilterCheckBox.Checked)
									{
										if (searchTextBox.Text.Length == 0)
										{
											string message = StringResources.GetString(2250);
											MessageBoxButtons buttons = MessageBoxButtons.OK;
											MessageBox.Show(message, messageCaption, buttons, MessageBoxIcon.Exclamation);
											return;
										}
									}
								}
								// The whole log header is written inside a try with an empty
								// catch, so a logging failure never stops the job from starting.
								try
								{
									string logFilePath = strInstallationPath + StringResources.GetString(1406);
									// When the log file at strInstallationPath + resource 1406
									// already exists, two blank lines go in first, separating this
									// run's header from earlier entries.
									if (File.Exists(logFilePath))
									{
										AppendLogLine("");
										AppendLogLine("");
									}
									// The timestamp uses the format string at resource 2341. The
									// header line is framed above and below by the line at
									// resource 2415.
									DateTime now = DateTime.Now;
									string timeStamp = now.ToString(StringResources.GetString(2341));
									string headerLine = StringResources.GetString(2374) + timeStamp;
									AppendLogLine(StringResources.GetString(2415));
									AppendLogLine(headerLine);
									AppendLogLine(StringResources.GetString(2415));
									// Writes one extra line naming the chosen mode. Each mode
									// string is paired with its own message id, for example 2573
									// with 2596. When currentMode matches none of them, no mode
									// line is written.
									if (currentMode == StringResources.GetString(2573))
									{
										AppendLogLine(StringResources.GetString(2596));
									}
									else
									{
										if (currentMode == StringResources.GetString(2647))
										{
											AppendLogLine(StringResources.GetString(2654));
										}
										else
										{
											if (currentMode == StringResources.GetString(2689))
											{
												AppendLogLine(StringResources.GetString(2696));
											}
											else
											{
												if (currentMode == StringResources.GetString(2731))
												{
													AppendLogLine(StringResources.GetString(2740));
												}
												else
												{
													if (currentMode == StringResources.GetString(2777))
													{
														AppendLogLine(StringResources.GetString(2784));
													}
													else
													{
														if (currentMode == StringResources.GetString(2819))
														{
															AppendLogLine(StringResources.GetString(2828));
														}
														else
														{
															if (currentMode == StringResources.GetString(2865))
															{
																AppendLogLine(StringResources.GetString(2874));
															}
															else
															{
																if (currentMode == StringResources.GetString(2911))
																{
																	AppendLogLine(StringResources.GetString(2918));
																}
																else
																{
																	if (currentMode == StringResources.GetString(2953))
																	{
																		AppendLogLine(StringResources.GetString(2960));
																	}
																	else
																	{
																		if (currentMode == StringResources.GetString(2995))
																		{
																			AppendLogLine(StringResources.GetString(3002));
																		}
																		else
																		{
																			if (currentMode == StringResources.GetString(3037))
																			{
																				AppendLogLine(StringResources.GetString(3044));
																			}
																			else
																			{
																				if (currentMode == StringResources.GetString(3079))
																				{
																					AppendLogLine(StringResources.GetString(3114));
																				}
																				else
																				{
																					if (currentMode == StringResources.GetString(3177))
																					{
																						AppendLogLine(StringResources.GetString(3184));
																					}
																					else
																					{
																						if (currentMode == StringResources.GetString(3219))
																						{
																							AppendLogLine(StringResources.GetString(3230));
																						}
																						else
																						{
																							if (currentMode == StringResources.GetString(3269))
																							{
																								AppendLogLine(StringResources.GetString(3276));
																							}
																							else
																							{
																								if (currentMode == StringResources.GetString(3311))
																								{
																									AppendLogLine(StringResources.GetString(3318));
																								}
																								else
																								{
																									if (currentMode == StringResources.GetString(3353))
																									{
																										AppendLogLine(StringResources.GetString(3376));
																									}
																									else
																									{
																										if (currentMode == StringResources.GetString(3427))
																										{
																											AppendLogLine(StringResources.GetString(3440));
																										}
																										else
																										{
																											if (currentMode == StringResources.GetString(3481))
																											{
																												AppendLogLine(StringResources.GetString(3496));
																											}
																											else
																											{
																												if (currentMode == StringResources.GetString(3539))
																												{
																													AppendLogLine(StringResources.GetString(3562));
																												}
																												else
																												{
																													if (currentMode == StringResources.GetString(3613))
																													{
																														AppendLogLine(StringResources.GetString(3620));
																													}
																													else
																													{
																														if (currentMode == StringResources.GetString(1569))
																														{
																															AppendLogLine(StringResources.GetString(3655));
																														}
																														else
																														{
																															if (currentMode == StringResources.GetString(3704))
																															{
																																AppendLogLine(StringResources.GetString(3727));
																															}
																															else
																															{
																																if (currentMode == StringResources.GetString(1590))
																																{
																																	AppendLogLine(StringResources.GetString(3778));
																																}
																																else
																																{
																																	if (currentMode == StringResources.GetString(1621))
																																	{
																																		AppendLogLine(StringResources.GetString(3837));
																																	}
																																	else
																																	{
																																		if (currentMode == StringResources.GetString(3910))
																																		{
																																			AppendLogLine(StringResources.GetString(3921));
																																		}
																																		else
																																		{
																																			if (currentMode == StringResources.GetString(3960))
																																			{
																																				AppendLogLine(StringResources.GetString(3975));
																																			}
																																			else
																																			{
																																				if (currentMode == StringResources.GetString(4018))
																																				{
																																					AppendLogLine(StringResources.GetString(4029));
																																				}
																																				else
																																				{
																																					if (currentMode == StringResources.GetString(4068))
																																					{
																																						AppendLogLine(StringResources.GetString(4077));
																																					}
																																					else
																																					{
																																						if (currentMode == StringResources.GetString(4114))
																																						{
																																							AppendLogLine(StringResources.GetString(4129));
																																						}
																																					}
																																				}
																																			}
																																		}
																																	}
																																}
																															}
																														}
																													}
																												}
																											}
																										}
																									}
																								}
																							}
																						}
																					}
																				}
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
								catch
								{
								}
								// Called with -1 before the job is launched, on every start path
								// that reaches this point.
								ShowBusyState(-1);
								bool needsSignIn;
								// needsSignIn is true when currentMode equals the resource string
								// at any of 1569, 3704, 1590, 1621, 3910, 3960, 4018, 4068 or
								// 4114. Those modes run on backgroundWorker1. Every other mode
								// runs on a dedicated workerThread.
								if (!(currentMode == StringResources.GetString(1569)) && !(currentMode == StringResources.GetString(3704)) && !(currentMode == StringResources.GetString(1590)) && !(currentMode == StringResources.GetString(1621)) && !(currentMode == StringResources.GetString(3910)) && !(currentMode == StringResources.GetString(3960)) && !(currentMode == StringResources.GetString(4018)) && !(currentMode == StringResources.GetString(4068)))
								{
									needsSignIn = currentMode == StringResources.GetString(4114);
								}
								else
								{
									needsSignIn = true;
								}
								if (needsSignIn)
								{
									// In the sign-in modes, outputPathTextBox is overwritten with
									// a timestamp in the 2341 format instead of a folder chosen by
									// the user.
									DateTime now = DateTime.Now;
									string timeStamp = now.ToString(StringResources.GetString(2341));
									outputPathTextBox.Text = timeStamp;
									actionButton.Text = StringResources.GetString(1932);
									// The credential fields are locked and Client is cleared
									// before the background worker starts. The worker then begins
									// from a null Client.
									userNameBox.Enabled = false;
									passwordTextBox.Enabled = false;
									Client = null;
									try
									{
										// Reassigning the trimmed text changes what the boxes
										// show. This happens only after they have been disabled.
										userNameBox.Text = userNameBox.Text.Trim();
										passwordTextBox.Text = passwordTextBox.Text.Trim();
									}
									catch
									{
									}
									backgroundWorker1.RunWorkerAsync();
								}
								else
								{
									// Non-sign-in modes need an output path. An empty or
									// whitespace-only path shows a warning, calls ResetUi and
									// returns.
									if (outputPathTextBox.Text.Trim() != string.Empty)
									{
										// lastAction selects between two groups. The 4172 group
										// uses the export modes and the 4265 group uses
										// ConvertToPst and ConvertToNotesDatabase. Any other
										// lastAction value starts nothing.
										if (lastAction == StringResources.GetString(4172))
										{
											// The output folder is created on demand, except in
											// mode 3539, which builds its own folder under
											// lastOutputPath further down.
											if (!Directory.Exists(outputPathTextBox.Text) && currentMode != StringResources.GetString(3539))
											{
												Directory.CreateDirectory(outputPathTextBox.Text);
											}
											// The first chain covers modes 2647 to 3037.
											// ExportToMessageFiles is shared by 2689 and 2731, and
											// ExportToMsgOrText by 2865 and 2911.
											if (currentMode == StringResources.GetString(2689) || currentMode == StringResources.GetString(2731))
											{
												workerThread = new Thread(new ThreadStart(ExportToMessageFiles));
											}
											else
											{
												if (currentMode == StringResources.GetString(2647))
												{
													workerThread = new Thread(new ThreadStart(ExportToMboxPerMessage));
												}
												else
												{
													if (currentMode == StringResources.GetString(2777))
													{
														workerThread = new Thread(new ThreadStart(ConvertToRtf));
													}
													else
													{
														if (currentMode == StringResources.GetString(2819))
														{
															workerThread = new Thread(new ThreadStart(ExportToMboxPerFolder));
														}
														else
														{
															if (currentMode == StringResources.GetString(2865) || currentMode == StringResources.GetString(2911))
															{
																workerThread = new Thread(new ThreadStart(ExportToMsgOrText));
															}
															else
															{
																if (currentMode == StringResources.GetString(2953))
																{
																	workerThread = new Thread(new ThreadStart(ExportToHtml));
																}
																else
																{
																	if (currentMode == StringResources.GetString(2995))
																	{
																		workerThread = new Thread(new ThreadStart(ConvertToDoc));
																	}
																	else
																	{
																		if (currentMode == StringResources.GetString(3037))
																		{
																			workerThread = new Thread(new ThreadStart(ConvertToDocx));
																		}
																	}
																}
															}
														}
													}
												}
											}
											// A second, separate chain is checked afterwards for
											// modes 3079 to 3613. Both chains compare with ==, so
											// if neither matches, workerThread keeps the value it
											// had before this click.
											if (currentMode == StringResources.GetString(3079))
											{
												workerThread = new Thread(new ThreadStart(ExportToMessageFiles));
											}
											else
											{
												if (currentMode == StringResources.GetString(3177))
												{
													workerThread = new Thread(new ThreadStart(ExportContactsToVcf));
												}
												else
												{
													if (currentMode == StringResources.GetString(3219))
													{
														workerThread = new Thread(new ThreadStart(ExportToMaildir));
													}
													else
													{
														if (currentMode == StringResources.GetString(3269))
														{
															workerThread = new Thread(new ThreadStart(ExportToCsv));
														}
														else
														{
															if (currentMode == StringResources.GetString(3311))
															{
																workerThread = new Thread(new ThreadStart(ExportToPdf));
															}
															else
															{
																if (currentMode == StringResources.GetString(3427))
																{
																	// The tar path is outputPathTextBox + resource 4210
																	// + a timestamp in format 4189 + resource 4213. It
																	// is built from the path before 4222 is appended to
																	// the text box on the next lines.
																	DateTime now = DateTime.Now;
																	string timeStamp = now.ToString(StringResources.GetString(4189));
																	tarOutputPath = outputPathTextBox.Text;
																	tarOutputPath = tarOutputPath + StringResources.GetString(4210) + timeStamp + StringResources.GetString(4213);
																	outputPathTextBox.Text += StringResources.GetString(4222);
																	// CreateDirectory also succeeds when the folder
																	// already exists, so repeating a run with the same
																	// folder does not fail here.
																	Directory.CreateDirectory(outputPathTextBox.Text);
																	workerThread = new Thread(new ThreadStart(ExportMailboxesToTarGz));
																}
																else
																{
																	if (currentMode == StringResources.GetString(3481))
																	{
																		workerThread = new Thread(new ThreadStart(ExportToPdfWithAttachments));
																	}
																	else
																	{
																		if (currentMode == StringResources.GetString(3539))
																		{
																			// Mode 3539 hides and disables the service selector
																			// before deriving its paths from lastOutputPath, not
																			// from the text box.
																			serviceComboBox.Enabled = false;
																			serviceComboBox.Visible = false;
																			serviceLabel.Visible = false;
																			// A failure to create lastOutputPath is ignored
																			// here. The File.Create below would then throw into
																			// the outer catch.
																			if (!Directory.Exists(lastOutputPath))
																			{
																				try
																				{
																					Directory.CreateDirectory(lastOutputPath);
																				}
																				catch
																				{
																				}
																			}
																			DateTime now = DateTime.Now;
																			string timeStamp = now.ToString(StringResources.GetString(2341));
																			// An empty file is created and closed at
																			// lastOutputPath + 4210 + 4237 + timestamp. A
																			// directory named with that same path + 4256 is then
																			// created, and it becomes the new output path. The
																			// file must be closed first so the handle is
																			// released.
																			currentMboxPath = lastOutputPath + StringResources.GetString(4210) + StringResources.GetString(4237) + timeStamp;
																			File.Create(currentMboxPath).Close();
																			currentMboxPath = lastOutputPath + StringResources.GetString(4210) + StringResources.GetString(4237) + timeStamp + StringResources.GetString(4256);
																			Directory.CreateDirectory(currentMboxPath);
																			outputPathTextBox.Text = currentMboxPath;
																			workerThread = new Thread(new ThreadStart(ExportToMailClientProfile));
																		}
																		else
																		{
																			if (currentMode == StringResources.GetString(3613))
																			{
																				workerThread = new Thread(new ThreadStart(ExportToZip));
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
											// The action button changes to its running text
											// (resource 1932) and the inputs are locked only when
											// a thread was chosen. serviceComboBox and
											// modeComboBox are disabled only while serviceComboBox
											// is visible.
											if (workerThread != null)
											{
												actionButton.Text = StringResources.GetString(1932);
												browseButton2.Enabled = false;
												if (serviceComboBox.Visible)
												{
													serviceComboBox.Enabled = false;
													modeComboBox.Enabled = false;
												}
												// The button text is changed before Start, so a
												// quick second click already goes to the abort
												// branch.
												workerThread.Start();
											}
										}
										else
										{
											if (lastAction == StringResources.GetString(4265))
											{
												if (currentMode == StringResources.GetString(2573))
												{
													workerThread = new Thread(new ThreadStart(ConvertToPst));
												}
												else
												{
													if (currentMode == StringResources.GetString(3353))
													{
														workerThread = new Thread(new ThreadStart(ConvertToNotesDatabase));
													}
												}
												// This mirrors the launch block above for the 4265
												// group, without disabling browseButton2.
												if (workerThread != null)
												{
													actionButton.Text = StringResources.GetString(1932);
													if (serviceComboBox.Visible)
													{
														serviceComboBox.Enabled = false;
														modeComboBox.Enabled = false;
													}
													workerThread.Start();
												}
											}
										}
									}
									else
									{
										string message = StringResources.GetString(4278);
										MessageBoxButtons buttons = MessageBoxButtons.OK;
										MessageBox.Show(message, messageCaption, buttons, MessageBoxIcon.Exclamation);
										ResetUi();
										return;
									}
								}
							}
						}
						catch (Exception ex)
						{
							// Any exception from validation, directory or file creation, or thread
							// setup is shown with its full ToString text. Control then reaches the
							// return below, so the wizard stays on this step.
							MessageBox.Show(ex.ToString());
						}
						return;
					}
				}
				// Reached only from the step-3 and step-4 paths after they passed validation.
				// ShowStep is called with the already incremented value.
				currentStep++;
				ShowStep(currentStep);
				// Entering step 3 resets the folder browsing state. flagNewSearch is cleared, both
				// node collections are emptied, and the options group and run button are shown.
				if (currentStep == 3)
				{
					flagNewSearch = false;
					if (rootNode != null)
					{
						// Null checks guard both trees. rootNode's children are cleared separately
						// from folderTree's root collection.
						rootNode.Nodes.Clear();
					}
					if (folderTree != null)
					{
						folderTree.Nodes.Clear();
					}
					optionsGroup.Visible = true;
					runButton.Visible = true;
					accountNames.Clear();
					// accountNames is cleared again here, before RunWorkerAsync, so the list is
					// empty when backgroundWorker2 starts. Calling RunWorkerAsync while that
					// worker is still busy throws InvalidOperationException.
					backgroundWorker2.RunWorkerAsync();
				}
			}
		}
	}
}
