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
		private void HandleNextClick(object sender, EventArgs e)
		{
			bool flag = currentStep + 1 == 3 && inputTextBox.Text.Length == 0;
			if (flag)
			{
				mainTabControl.SelectedTab.Text = StringResources.GetString(1450);
				string text = StringResources.GetString(1683);
				MessageBoxButtons buttons = MessageBoxButtons.OK;
				MessageBox.Show(text, messageCaption, buttons, MessageBoxIcon.Exclamation);
			}
			else
			{
				flag = currentStep + 1 == 4;
				if (flag)
				{
					fileStatuses.Clear();
					List<string> treeViewSelectedItems = GetCheckedPaths(folderTree.Nodes);
					flag = treeViewSelectedItems.Count == 0;
					if (flag)
					{
						string text2 = StringResources.GetString(1764);
						MessageBoxButtons buttons2 = MessageBoxButtons.OK;
						MessageBox.Show(text2, messageCaption, buttons2, MessageBoxIcon.Exclamation);
						return;
					}
					else
					{
						accountNames.Clear();
						srcMboxFiles.Clear();
						strSourceDirectory = inputTextBox.Text;
						ListSelectedPath = treeViewSelectedItems;
						TotalCount = folderTree.GetNodeCount(true);
						for (int i = 0; i < treeViewSelectedItems.Count; i++)
						{
							srcMboxFiles.Add(treeViewSelectedItems[i].ToString());
							flag = multipleUsersFound;
							if (flag)
							{
								try
								{
									string text2 = treeViewSelectedItems[i].ToString();

									text2 = text2.Substring(strSourceDirectory.Length + 1);

									int num = text2.IndexOf('\\');
									flag = num != -1;
									if (flag)
									{
										text2 = text2.Substring(0, num);
									}
									bool flag2 = false;
									for (int j = 0; j < accountNames.Count; j++)
									{
										try
										{
											flag = string.Equals(text2, accountNames[j], StringComparison.OrdinalIgnoreCase);
											if (flag)
											{
												flag2 = true;
												break;
											}
										}
										catch
										{
										}
									}
									flag = !flag2;
									if (flag)
									{
										accountNames.Add(text2);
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
					flag = currentStep + 1 >= 5;
					if (flag)
					{
						try
						{
							flag = actionButton.Text == StringResources.GetString(1932);
							if (flag)
							{
								flag = workerThread != null;
								if (flag)
								{
									workerThread.Suspend();
								}
								string text3 = StringResources.GetString(1941);
								MessageBoxButtons buttons3 = MessageBoxButtons.YesNo;
								DialogResult dialogResult = MessageBox.Show(text3, messageCaption, buttons3, MessageBoxIcon.Question);
								flag = dialogResult == DialogResult.Yes;
								if (flag)
								{
									abortRequested = true;
								}
								else
								{
									abortRequested = false;
								}
								flag = workerThread != null;
								if (flag)
								{
									workerThread.Resume();
								}
							}
							else
							{
								Directory_SourceDirectory = strSourceDirectory;
								progressBar.Maximum = srcMboxFiles.Count;
								flag = srcMboxFiles.Count == 0;
								if (flag)
								{
									string text4 = StringResources.GetString(2004);
									MessageBoxButtons buttons4 = MessageBoxButtons.OK;
									MessageBox.Show(text4, messageCaption, buttons4, MessageBoxIcon.Exclamation);
									return;
								}
								flag = cbRECOVERYMAILDELETED.Checked;
								if (flag)
								{
									flag = cbProcessACCDBRecover.Checked;
									if (flag)
									{
										flag = textBoxACCDBFilePath.Text.Length == 0;
										if (flag)
										{
											string text5 = StringResources.GetString(2041);
											MessageBoxButtons buttons5 = MessageBoxButtons.OK;
											MessageBox.Show(text5, messageCaption, buttons5, MessageBoxIcon.Exclamation);
											return;
										}
									}
									flag = cbAccessDBHasUsernameValue.Checked;
									if (flag)
									{
										flag = textBoxAccessDBContents.Text.Length == 0;
										if (flag)
										{
											string text6 = StringResources.GetString(2116);
											MessageBoxButtons buttons6 = MessageBoxButtons.OK;
											MessageBox.Show(text6, messageCaption, buttons6, MessageBoxIcon.Exclamation);
											return;
										}
									}
									flag = cbAccessDBCountOnly.Checked;
									if (flag)
									{
										flag = textBox1.Text.Length == 0;
										if (flag)
										{
											string text7 = StringResources.GetString(2185);
											MessageBoxButtons buttons7 = MessageBoxButtons.OK;
											MessageBox.Show(text7, messageCaption, buttons7, MessageBoxIcon.Exclamation);
											return;
										}
									}
									flag = cbFaster.Checked;
									if (flag)
									{
										flag = searchTextBox.Text.Length == 0;
										if (flag)
										{
											string text8 = StringResources.GetString(2250);
											MessageBoxButtons buttons8 = MessageBoxButtons.OK;
											MessageBox.Show(text8, messageCaption, buttons8, MessageBoxIcon.Exclamation);
											return;
										}
									}
								}
								try
								{
									string text9 = strInstallationPath + StringResources.GetString(1406);
									flag = File.Exists(text9);
									if (flag)
									{
										AppendLogLine("");
										AppendLogLine("");
									}
									DateTime now = DateTime.Now;
									string text10 = now.ToString(StringResources.GetString(2341));
									string text11 = StringResources.GetString(2374) + text10;
									AppendLogLine(StringResources.GetString(2415));
									AppendLogLine(text11);
									AppendLogLine(StringResources.GetString(2415));
									bool flag2 = currentMode == StringResources.GetString(2573);
									if (flag2)
									{
										AppendLogLine(StringResources.GetString(2596));
									}
									else
									{
										bool flag3 = currentMode == StringResources.GetString(2647);
										if (flag3)
										{
											AppendLogLine(StringResources.GetString(2654));
										}
										else
										{
											flag3 = currentMode == StringResources.GetString(2689);
											if (flag3)
											{
												AppendLogLine(StringResources.GetString(2696));
											}
											else
											{
												flag3 = currentMode == StringResources.GetString(2731);
												if (flag3)
												{
													AppendLogLine(StringResources.GetString(2740));
												}
												else
												{
													flag3 = currentMode == StringResources.GetString(2777);
													if (flag3)
													{
														AppendLogLine(StringResources.GetString(2784));
													}
													else
													{
														flag3 = currentMode == StringResources.GetString(2819);
														if (flag3)
														{
															AppendLogLine(StringResources.GetString(2828));
														}
														else
														{
															flag3 = currentMode == StringResources.GetString(2865);
															if (flag3)
															{
																AppendLogLine(StringResources.GetString(2874));
															}
															else
															{
																flag3 = currentMode == StringResources.GetString(2911);
																if (flag3)
																{
																	AppendLogLine(StringResources.GetString(2918));
																}
																else
																{
																	flag3 = currentMode == StringResources.GetString(2953);
																	if (flag3)
																	{
																		AppendLogLine(StringResources.GetString(2960));
																	}
																	else
																	{
																		flag3 = currentMode == StringResources.GetString(2995);
																		if (flag3)
																		{
																			AppendLogLine(StringResources.GetString(3002));
																		}
																		else
																		{
																			flag3 = currentMode == StringResources.GetString(3037);
																			if (flag3)
																			{
																				AppendLogLine(StringResources.GetString(3044));
																			}
																			else
																			{
																				flag3 = currentMode == StringResources.GetString(3079);
																				if (flag3)
																				{
																					AppendLogLine(StringResources.GetString(3114));
																				}
																				else
																				{
																					flag3 = currentMode == StringResources.GetString(3177);
																					if (flag3)
																					{
																						AppendLogLine(StringResources.GetString(3184));
																					}
																					else
																					{
																						flag3 = currentMode == StringResources.GetString(3219);
																						if (flag3)
																						{
																							AppendLogLine(StringResources.GetString(3230));
																						}
																						else
																						{
																							flag3 = currentMode == StringResources.GetString(3269);
																							if (flag3)
																							{
																								AppendLogLine(StringResources.GetString(3276));
																							}
																							else
																							{
																								flag3 = currentMode == StringResources.GetString(3311);
																								if (flag3)
																								{
																									AppendLogLine(StringResources.GetString(3318));
																								}
																								else
																								{
																									flag3 = currentMode == StringResources.GetString(3353);
																									if (flag3)
																									{
																										AppendLogLine(StringResources.GetString(3376));
																									}
																									else
																									{
																										flag3 = currentMode == StringResources.GetString(3427);
																										if (flag3)
																										{
																											AppendLogLine(StringResources.GetString(3440));
																										}
																										else
																										{
																											flag3 = currentMode == StringResources.GetString(3481);
																											if (flag3)
																											{
																												AppendLogLine(StringResources.GetString(3496));
																											}
																											else
																											{
																												flag3 = currentMode == StringResources.GetString(3539);
																												if (flag3)
																												{
																													AppendLogLine(StringResources.GetString(3562));
																												}
																												else
																												{
																													flag3 = currentMode == StringResources.GetString(3613);
																													if (flag3)
																													{
																														AppendLogLine(StringResources.GetString(3620));
																													}
																													else
																													{
																														flag3 = currentMode == StringResources.GetString(1569);
																														if (flag3)
																														{
																															AppendLogLine(StringResources.GetString(3655));
																														}
																														else
																														{
																															flag3 = currentMode == StringResources.GetString(3704);
																															if (flag3)
																															{
																																AppendLogLine(StringResources.GetString(3727));
																															}
																															else
																															{
																																flag3 = currentMode == StringResources.GetString(1590);
																																if (flag3)
																																{
																																	AppendLogLine(StringResources.GetString(3778));
																																}
																																else
																																{
																																	flag3 = currentMode == StringResources.GetString(1621);
																																	if (flag3)
																																	{
																																		AppendLogLine(StringResources.GetString(3837));
																																	}
																																	else
																																	{
																																		flag3 = currentMode == StringResources.GetString(3910);
																																		if (flag3)
																																		{
																																			AppendLogLine(StringResources.GetString(3921));
																																		}
																																		else
																																		{
																																			flag3 = currentMode == StringResources.GetString(3960);
																																			if (flag3)
																																			{
																																				AppendLogLine(StringResources.GetString(3975));
																																			}
																																			else
																																			{
																																				flag3 = currentMode == StringResources.GetString(4018);
																																				if (flag3)
																																				{
																																					AppendLogLine(StringResources.GetString(4029));
																																				}
																																				else
																																				{
																																					flag3 = currentMode == StringResources.GetString(4068);
																																					if (flag3)
																																					{
																																						AppendLogLine(StringResources.GetString(4077));
																																					}
																																					else
																																					{
																																						flag3 = currentMode == StringResources.GetString(4114);
																																						if (flag3)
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
								ShowBusyState(-1);
								bool flag4;
								if (!(currentMode == StringResources.GetString(1569)) && !(currentMode == StringResources.GetString(3704)) && !(currentMode == StringResources.GetString(1590)) && !(currentMode == StringResources.GetString(1621)) && !(currentMode == StringResources.GetString(3910)) && !(currentMode == StringResources.GetString(3960)) && !(currentMode == StringResources.GetString(4018)) && !(currentMode == StringResources.GetString(4068)))
								{
									flag4 = currentMode == StringResources.GetString(4114);
								}
								else
								{
									flag4 = true;
								}
								flag = flag4;
								if (flag)
								{
									DateTime now = DateTime.Now;
									string myDocumentsFile = now.ToString(StringResources.GetString(2341));
									outputPathTextBox.Text = myDocumentsFile;
									actionButton.Text = StringResources.GetString(1932);
									userNameBox.Enabled = false;
									passwordTextBox.Enabled = false;
									Client = null;
									try
									{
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
									flag = outputPathTextBox.Text.Trim() != string.Empty;
									if (flag)
									{
										flag = lastAction == StringResources.GetString(4172);
										if (flag)
										{
											flag = !Directory.Exists(outputPathTextBox.Text) && currentMode != StringResources.GetString(3539);
											if (flag)
											{
												DirectoryInfo directoryInfo = Directory.CreateDirectory(outputPathTextBox.Text);
											}
											bool flag5 = currentMode == StringResources.GetString(2689) || currentMode == StringResources.GetString(2731);
											if (flag5)
											{
												workerThread = new Thread(new ThreadStart(ExportFoldersMode2));
											}
											else
											{
												flag5 = currentMode == StringResources.GetString(2647);
												if (flag5)
												{
													workerThread = new Thread(new ThreadStart(ExportFoldersMode1));
												}
												else
												{
													flag5 = currentMode == StringResources.GetString(2777);
													if (flag5)
													{
														workerThread = new Thread(new ThreadStart(ConvertMboxFilesToDocsVariant));
													}
													else
													{
														flag5 = currentMode == StringResources.GetString(2819);
														if (flag5)
														{
															workerThread = new Thread(new ThreadStart(ExportMailboxes));
														}
														else
														{
															flag5 = currentMode == StringResources.GetString(2865) || currentMode == StringResources.GetString(2911);
															if (flag5)
															{
																workerThread = new Thread(new ThreadStart(ExportMboxFolders));
															}
															else
															{
																flag5 = currentMode == StringResources.GetString(2953);
																if (flag5)
																{
																	workerThread = new Thread(new ThreadStart(ExtractMboxFolders));
																}
																else
																{
																	flag5 = currentMode == StringResources.GetString(2995);
																	if (flag5)
																	{
																		workerThread = new Thread(new ThreadStart(ExtractMboxFoldersViaWord));
																	}
																	else
																	{
																		flag5 = currentMode == StringResources.GetString(3037);
																		if (flag5)
																		{
																			workerThread = new Thread(new ThreadStart(ConvertMboxFilesToDocs));
																		}
																	}
																}
															}
														}
													}
												}
											}
											flag5 = currentMode == StringResources.GetString(3079);
											if (flag5)
											{
												workerThread = new Thread(new ThreadStart(ExportFoldersMode2));
											}
											else
											{
												flag5 = currentMode == StringResources.GetString(3177);
												if (flag5)
												{
													workerThread = new Thread(new ThreadStart(ExportMboxFoldersMode17));
												}
												else
												{
													flag5 = currentMode == StringResources.GetString(3219);
													if (flag5)
													{
														workerThread = new Thread(new ThreadStart(ExportMboxFoldersMode18));
													}
													else
													{
														flag5 = currentMode == StringResources.GetString(3269);
														if (flag5)
														{
															workerThread = new Thread(new ThreadStart(ConvertMailboxes));
														}
														else
														{
															flag5 = currentMode == StringResources.GetString(3311);
															if (flag5)
															{
																workerThread = new Thread(new ThreadStart(ExportFoldersMode5));
															}
															else
															{
																flag5 = currentMode == StringResources.GetString(3427);
																if (flag5)
																{
																	DateTime now2 = DateTime.Now;
																	string text12 = now2.ToString(StringResources.GetString(4189));
																	tarOutputPath = outputPathTextBox.Text;
																	tarOutputPath = tarOutputPath + StringResources.GetString(4210) + text12 + StringResources.GetString(4213);
																	outputPathTextBox.Text += StringResources.GetString(4222);
																	DirectoryInfo directoryInfo = Directory.CreateDirectory(outputPathTextBox.Text);
																	workerThread = new Thread(new ThreadStart(ExportMailboxesToTarGz));
																}
																else
																{
																	flag5 = currentMode == StringResources.GetString(3481);
																	if (flag5)
																	{
																		workerThread = new Thread(new ThreadStart(ExportMboxFolders2));
																	}
																	else
																	{
																		flag5 = currentMode == StringResources.GetString(3539);
																		if (flag5)
																		{
																			serviceComboBox.Enabled = false;
																			serviceComboBox.Visible = false;
																			serviceLabel.Visible = false;
																			flag = !Directory.Exists(lastOutputPath);
																			if (flag)
																			{
																				try
																				{
																					Directory.CreateDirectory(lastOutputPath);
																				}
																				catch
																				{
																				}
																			}
																			DateTime now3 = DateTime.Now;
																			string text15 = now3.ToString(StringResources.GetString(2341));
																			currentMboxPath = lastOutputPath + StringResources.GetString(4210) + StringResources.GetString(4237) + text15;
																			File.Create(currentMboxPath).Close();
																			currentMboxPath = lastOutputPath + StringResources.GetString(4210) + StringResources.GetString(4237) + text15 + StringResources.GetString(4256);
																			DirectoryInfo directoryInfo2 = Directory.CreateDirectory(currentMboxPath);
																			outputPathTextBox.Text = currentMboxPath;
																			workerThread = new Thread(new ThreadStart(ExportMboxFoldersToMbox));
																		}
																		else
																		{
																			flag5 = currentMode == StringResources.GetString(3613);
																			if (flag5)
																			{
																				workerThread = new Thread(new ThreadStart(ConvertMailboxesAndCleanUp));
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
											bool flag6 = workerThread != null;
											if (flag6)
											{
												actionButton.Text = StringResources.GetString(1932);
												browseButton2.Enabled = false;
												flag = serviceComboBox.Visible;
												if (flag)
												{
													serviceComboBox.Enabled = false;
													mailboxCombo.Enabled = false;
												}
												workerThread.Start();
											}
										}
										else
										{
											flag = lastAction == StringResources.GetString(4265);
											if (flag)
											{
												bool flag5 = currentMode == StringResources.GetString(2573);
												if (flag5)
												{
													workerThread = new Thread(new ThreadStart(ConvertToPst));
												}
												else
												{
													flag5 = currentMode == StringResources.GetString(3353);
													if (flag5)
													{
														workerThread = new Thread(new ThreadStart(ConvertToNotesDatabase));
													}
												}
												bool flag6 = workerThread != null;
												if (flag6)
												{
													actionButton.Text = StringResources.GetString(1932);
													flag = serviceComboBox.Visible;
													if (flag)
													{
														serviceComboBox.Enabled = false;
														mailboxCombo.Enabled = false;
													}
													workerThread.Start();
												}
											}
										}
									}
									else
									{
										string text14 = StringResources.GetString(4278);
										MessageBoxButtons buttons9 = MessageBoxButtons.OK;
										DialogResult dialogResult2 = MessageBox.Show(text14, messageCaption, buttons9, MessageBoxIcon.Exclamation);
										ResetUi();
										return;
									}
								}
							}
						}
						catch (Exception ex)
						{
							MessageBox.Show(ex.ToString());
						}
						return;
					}
				}
				currentStep++;
				ShowStep(currentStep);
				flag = currentStep == 3;
				if (flag)
				{
					flagNewSearch = false;
					flag = rootNode != null;
					if (flag)
					{
						rootNode.Nodes.Clear();
					}
					flag = folderTree != null;
					if (flag)
					{
						folderTree.Nodes.Clear();
					}
					optionsGroup.Visible = true;
					runButton.Visible = true;
					accountNames.Clear();
					backgroundWorker2.RunWorkerAsync();
				}
			}
		}
	}
}
