/*
 * Runs one profile's background cycle on its own worker thread: optional report generation, then
 * file transfer, then an optional SQL job, then a sleep for the configured interval, repeating
 * until stopped. The outgoing step finds mails in status eNew and writes their stored attachments
 * into a folder per subject under the share named by F_SMTPServer. The incoming step moves every
 * file found in the F_POP3Server share into a subfolder and stores it in the database as a
 * received mail with one attachment. Stop sets a flag that the worker checks between steps, and a
 * helper thread waits for the worker to end. After a stop, the settings are cleared, and Start
 * reloads them by profile ID.
 */
using System;
using System.Threading;
using System.Net.Mail;
using System.Net;
using System.IO;
using Bramero.Messenger.Data;
using Bramero.Base.Data;

namespace Bramero.Messenger.Lib
{
	/// <summary>
	/// to jest wersja do obsługi poczty, czy plików
	/// </summary>
	/// <remarks></remarks>
	class clsFileClient
	{

		public string MyProfileID;
		/// <summary>
		/// Written by the worker thread and by checkStop, and read from outside to see which step
		/// of the cycle is running.
		/// </summary>
		public eStatus MyStatus = eStatus.Stoped;

		/// <summary>
		/// Null between the end of a stop and the next Start, which reloads it from the database by
		/// MyProfileID.
		/// </summary>
		private dtNL_MailsProfiles pSettings;
		private System.Timers.Timer myTimer;
		private bool pFileInProgress;

		/// <summary>
		/// Set by Stop and read by the worker only between steps, so a running step finishes before
		/// the loop ends.
		/// </summary>
		private bool stopInProgres = false;
		private NetworkCredential fileCredentials;

		#region "Wątki"
		Thread myThread;
		#endregion


		/// <summary>
		/// Each Working value matches one step of the worker cycle; Waiting covers the interval
		/// sleep.
		/// </summary>
		public enum eStatus
		{
			Stoped = 0,
			Waiting = 1,
			WorkingFile = 2,
			WorkingRPT = 3,
			WorkingSQLJOB = 4
		}

		public clsFileClient( dtNL_MailsProfiles rSettings )
		{
			pSettings = rSettings;
			MyProfileID = pSettings.F_ProfileID;
			fileCredentials = new System.Net.NetworkCredential( pSettings.F_UserName, pSettings.F_Password );
			// This thread is never started; Start replaces it with a fresh one.
			myThread = new Thread( mainProcess );
			MyStatus = eStatus.Stoped;
		}

		/// <summary>
		/// A new worker thread is created on every Start, because a Thread can be started only
		/// once.
		/// </summary>
		public void Start()
		{
			if( pSettings == null )
			{
				// After checkStop has set pSettings to null, this reload lets a stopped client
				// start again.
				pSettings = dtNL_MailsProfiles.DB_GetByID( MyProfileID );
			}
			toLog( "Uruchamianie..." );
			if( !pSettings.F_EnabLeSQLJOB )
			{
				toLog( "SQLJOB wyłączone", Shareds.eMsgType.eWarning );
			}
			MyStatus = eStatus.Waiting;
			stopInProgres = false;
			myThread = new Thread( mainProcess );
			myThread.Start();
			toLog( "Uruchomiony." );
		}

		public void Stop()
		{
			toLog( "Zatrzymywanie..." );
			stopInProgres = true;
			// The wait runs on a separate thread so that Stop returns at once, while the worker
			// may still be inside a step.
			Thread myTh = new Thread( checkStop );
			myTh.Start();
		}


		private void checkStop()
		{
			// Only a worker that is blocked, which in practice means the interval sleep, is
			// interrupted; the worker catches ThreadInterruptedException and ends its loop.
			if( myThread != null
				&& myThread.ThreadState == ThreadState.WaitSleepJoin )
			{
				myThread.Interrupt();
				toLog( "Wymuszenie zatrzymania...", Shareds.eMsgType.eDebug );
			}
			if( MyStatus == eStatus.WorkingFile )
			{
				toLog( "Oczekiwanie na zakończenie obsługi pliku..." );
			}
			toLog( "oczekiwanie na zatrzymanie wątku...", Shareds.eMsgType.eDebug );
			if( myThread != null
				&& myThread.ThreadState != ThreadState.Stopped )
			{
				// Polls every 500 ms until the worker has ended, so the status moves to Stoped
				// only after the last step is done.
				do
				{
					Thread.Sleep( 500 );
				} while( myThread.ThreadState != ThreadState.Stopped );
			}
			pSettings = null;
			toLog( "Zatrzymany" );
			MyStatus = eStatus.Stoped;
		}

		/// <summary>
		/// udostępnia pliki oczekujące wg stanu 0-oczekujący, 2-retry
		/// </summary>
		/// <remarks></remarks>
		private void copyFile()
		{
			dtNL_Mails[] crntMails = null;
			dtNL_Mails crntMail = null;
			dtSYFiles file = null;

			string target;
			string pdir;
			NetworkConnection nc = null;
			string mailid = "";
			string key = "";
			try
			{
				#region "SMTP"
				if( pSettings.F_SMTPEnabled )
				{
					// A null result (any database error) or an empty array skips the outgoing part
					// for this pass.
					crntMails = getDataToSend();
					if( crntMails != null && crntMails.Length > 0 )
					{
						// Trailing backslash is trimmed because paths are built below as pdir +
						// "\\" + name.
						if( pSettings.F_SMTPServer.EndsWith( "\\" ) )
						{
							pdir = pSettings.F_SMTPServer.Substring( 0, pSettings.F_SMTPServer.Length - 1 );
						}
						else
						{
							pdir = pSettings.F_SMTPServer;
						}
						try
						{
							// A failed connection is only logged, because the share may already be
							// reachable with the current login; nc is disposed in the outer
							// finally.
							if( pSettings.F_Authentication )
							{
								nc = new NetworkConnection( pdir,
									new System.Net.NetworkCredential( pSettings.F_UserName, pSettings.F_Password ) );
							}

						}
						catch( Exception ex )
						{
							toLog( string.Format( "[zapis] błąd dla danych dostępowych. Jeżeli zasób jest zautentykowany, to powinno udać się dalej bez problemów \n{0}", ex.ToString() ),
								Shareds.eMsgType.eException );
						}
						if( crntMails.Length > 0 )
						{
							toLog( string.Format( "[copyFile] Pobrano {0} z bazy", crntMails.Length ), Shareds.eMsgType.eDebug );
						}
						// Each mail is handled in its own try, so one failing mail does not stop
						// the rest of the batch.
						for( int i = 0; i < crntMails.Length; i++ )
						{
							crntMail = crntMails[ i ];
							try
							{
								//get file
								foreach( dtNL_MailsAttach att in dtNL_MailsAttach.DB_GetByMailID( crntMail.F_MailID ) )
								{
									file = dtSYFiles.DB_GetByID2( att.F_FileID2 );
									if( file != null )
									{
										//dump file
										System.IO.MemoryStream filem = new MemoryStream();
										filem.Write( file.F_img, 0, file.F_img.Length );
										// Each mail gets a folder named after its subject.
										// checkTargetPath throws if the subject resolves outside
										// pdir (for example "..\\x"), and that counts as a failure
										// for this mail.
										target = pdir + "\\" + crntMail.F_Subject;
										checkTargetPath( pdir, target );
										if( !Directory.Exists( target ) )
										{
											Directory.CreateDirectory( target );
										}
										target = System.IO.Path.Combine( crntMail.F_Subject, file.F_FileName );
										target = pdir + "\\" + target;
										checkTargetPath( pdir, target );
										// Deleting first makes the write a full replacement, since
										// File.OpenWrite does not truncate an existing file and a
										// shorter new file would leave old bytes at the end.
										if( File.Exists( target ) )
										{
											File.Delete( target );
										}
										FileStream fs = File.OpenWrite( target );
										filem.WriteTo( fs );
										filem.Close();
										fs.Flush();
										fs.Close();
									}
								}

								//update rcd
								crntMail.F_Status = dtNL_Mails.Status.eSent.ToString();
								// The mail is marked eSent only after all its attachments are
								// written; a throw on any attachment goes to the catch instead.
								crntMail.F_SendDate = DateTime.Now;
								crntMail.F_DeliveryReport = "";
								crntMail.F_UPDDATE = System.DateTime.Now;
								crntMail.DB_Update();
							}
							catch( Exception ex )
							{
								toLog( "[copyFile_global] " + ex.Message, Shareds.eMsgType.eException );
								//'set error status  
								if( crntMail.F_ErrorCount + 1 == 3 )
								{
									crntMail.F_Status = dtNL_Mails.Status.eError.ToString();
								}
								crntMail.F_ErrorCount += 1;
								crntMail.F_ErrorMessage = ex.Message;
								crntMail.F_UPDDATE = System.DateTime.Now;
								crntMail.DB_Update();
							}
						}

					}
				}
				#endregion

				#region "POP"
				if( pSettings.F_POP3Enabled )
				{
					if( !string.IsNullOrEmpty( pSettings.F_POP3Server ) )
					{
						if( pSettings.F_POP3Server.EndsWith( "\\" ) )
						{
							pdir = pSettings.F_POP3Server.Substring( 0, pSettings.F_POP3Server.Length - 1 );
						}
						else
						{
							pdir = pSettings.F_POP3Server;
						}
						try
						{
							if( pSettings.F_Authentication )
							{
								nc = new NetworkConnection( pdir,
									new System.Net.NetworkCredential( pSettings.F_UserName, pSettings.F_Password ) );
							}

						}
						catch( Exception ex )
						{
							toLog( string.Format( "[odczyt] błąd dla danych dostępowych. Jeżeli zasób jest zautentykowany, to powinno udać się dalej bez problemów \n{0}", ex.ToString() ),
								Shareds.eMsgType.eException );
						}
						if( System.IO.Directory.Exists( pdir ) )
						{
							//read from shared
							var files = Directory.GetFiles( pdir );
							// Suffix appended after the full file name, so "a.csv" is stored as
							// "a.csv_" followed by 14 timestamp digits, which keeps repeated names
							// apart inside the subfolder.
							string date = "_" + System.DateTime.Now.ToString( "yyyyMMddHHmmss" );
							string rejectdir = Path.Combine( pdir, pSettings.F_FromEmail );
							target = rejectdir;
							if( !Directory.Exists( rejectdir ) )
							{
								try
								{
									Directory.CreateDirectory( rejectdir );
								}
								catch( Exception ex )
								{
									toLog( string.Format( "błąd utworzenia katalogu \n{0}", ex.ToString() ),
										Shareds.eMsgType.eException );
									// Without the subfolder no file can be moved, so the incoming
									// pass ends here; the finally still disposes nc.
									return;
								}
							}
							foreach( var rcdFile in files )
							{
								toLog( string.Format( "znaleziono plik {0}", rcdFile ), Shareds.eMsgType.eDebug );
								try
								{
									//get target path  
									target = System.IO.Path.Combine( rejectdir, Path.GetFileName( rcdFile ) );
									target = target + date;
									// move files
									File.Move( rcdFile, target );
									//create email rcd
									mailid = System.Guid.NewGuid().ToString();
									key = mailid + "_1";
									var fileInfo = new System.IO.FileInfo( target );
									// serverid to nazwa+data edycji pliku
									string nsrvid = string.Format( "{0}_{1}", Path.GetFileName( rcdFile ), fileInfo.LastWriteTime.ToString().Replace( ':', '_' ) );

									using( System.IO.Stream fstream = System.IO.File.OpenRead( target ) )
									{
										try
										{
											byte[] buffer = new byte[ 8192 ];
											byte[] store = null;
											int read = 0;
											long size = 0;
											//copy stream to mem
											System.IO.Stream inmem = new MemoryStream();
											while( ( read = fstream.Read( buffer, 0, buffer.Length ) ) > 0 )
											{
												// store grows by exactly the bytes read: a
												// 20000-byte file is read as 8192, 8192 and 3616
												// bytes, giving lengths 8192, 16384 and 20000. For
												// an empty file the loop never runs and store stays
												// null.
												Array.Resize( ref store, int.Parse( size.ToString() ) + read );
												inmem.Write( buffer, 0, read );
												Array.Copy( buffer, 0, store, size, read );
												size += read;
											}
											inmem.Close();
											//store to db
											file = new dtSYFiles();
											file.F_FileID2 = key;
											file.F_FileName = Path.GetFileName( rcdFile );
											// The cast assumes the file is smaller than 2 GB.
											file.F_FileSize = (int)fileInfo.Length;
											file.F_img = store;
											file.F_TableName = "";
											file.F_Alt = "";
											file.F_ID = "";
											file.F_CreateDate = DateTime.Now;
											file.F_CREUSER = string.Format( "VC.{0}", MyProfileID );
											file.DB_Update2();
										}
										catch( Exception ex )
										{
											toLog( string.Format( "błąd \n{0}", ex.ToString() ) );
										}
										finally
										{
											fstream.Close();
										}
									}
									// The link is written even if storing the file failed above,
									// because that error is only logged.
									dtNL_MailsAttach.DB_Update( mailid, key );

									//rcd to mails
									crntMail = new dtNL_Mails();
									crntMail.F_MailID = mailid;
									crntMail.F_ServerMailID = nsrvid;
									crntMail.F_Recipient = "";
									crntMail.F_CC = "";
									crntMail.F_BCC = "";
									crntMail.F_Subject = Path.GetFileName( rcdFile );
									crntMail.F_HtmlBody = "";
									crntMail.F_Status = dtNL_Mails.Status.eReceived.ToString();
									crntMail.F_ReplyTo = "";
									crntMail.F_Options = "*1";
									crntMail.F_isSMS = false;
									crntMail.F_ErrorCount = 0;
									crntMail.F_ErrorMessage = "";
									crntMail.F_DeliveryReport = "";
									crntMail.F_ProfileID = MyProfileID;
									crntMail.F_CREDATE = System.DateTime.Now;
									crntMail.F_CREUSER = "";
									crntMail.F_UPDDATE = System.DateTime.Now;
									crntMail.F_UPDUSER = "";
									crntMail.F_DepartmentID = "";
									// The sent date is the file's last-write time after the move.
									crntMail.F_SendDate = fileInfo.LastWriteTime;
									crntMail.F_SendReport = "";
									// A failure to save the mail record is logged, and the moved
									// file and attachment rows are left as they are.
									try
									{
										crntMail.DB_Update();
									}
									catch( Exception ex )
									{
										toLog( "[" + MyProfileID + ".downloadFile.ex] " + ex.Message, Shareds.eMsgType.eException );
									}
								}
								catch( Exception ex )
								{
									toLog( string.Format( "błąd obsługi pliku {0} \n{1}", rcdFile, ex.ToString() ),
										Shareds.eMsgType.eException );
								}

							}
						}
						else
						{
							toLog( string.Format( "Brak katalogu {0}", pdir ), Shareds.eMsgType.eWarning );
						}
					}
				}
				#endregion
			}
			catch( Exception ex )
			{
				// Only errors outside the per-mail and per-file handlers reach this point; they
				// end the current pass but not the worker loop.
				Shareds.Error( ex );
			}
			finally
			{
				if( nc != null ) nc.Dispose();
				nc = null;
			}

		}
		/// <summary>
		/// Wywołuje procedurę generowania raportów
		/// </summary>
		/// <remarks></remarks>
		private void genReports()
		{
			// A new Tools object is built on every call, from the settings as they are at that
			// moment.
			var ssh = new Tools( pSettings );
			ssh.genReports();
		}

		private static void checkTargetPath( string baseDir, string path )
		{
			// The root is normalised to end with a separator, so base "C:\\in" does not accept
			// "C:\\in2\\x" through a plain prefix match; the comparison ignores case.
			string root = Path.GetFullPath( baseDir + "\\" );
			if( !root.EndsWith( Path.DirectorySeparatorChar.ToString() ) )
			{
				root += Path.DirectorySeparatorChar;
			}
			string full = Path.GetFullPath( path );
			if( !full.StartsWith( root, StringComparison.OrdinalIgnoreCase ) )
			{
				throw new IOException( string.Format( "Ścieżka {0} wychodzi poza katalog {1}", path, baseDir ) );
			}
		}

		private void runSQLJOB()
		{
			//run store
			var ssh = new Tools( pSettings );
			ssh.runSQLJOB();
		}

		private void toLog( string vText )
		{
			toLog( vText, Shareds.eMsgType.eInformation );
		}

		private void toLog( string vText, Shareds.eMsgType MsgType )
		{
			// Locking on the Shareds type object serialises log calls from the worker, checkStop
			// and the caller's thread, for every client instance in the process.
			lock( typeof( Shareds ) )
			{
				Shareds.ToLog( string.Format( "[{0}] {1}", MyProfileID, vText ), MsgType );
			}
		}

		/// <summary>
		/// Selects only eNew mails of this profile; any exception is turned into null.
		/// </summary>
		private dtNL_Mails[] getDataToSend()
		{
			try
			{
				dtNL_Mails.Status cstatus = dtNL_Mails.Status.eNew;
				return dtNL_Mails.DB_GetByStatus( cstatus.ToString(), MyProfileID );
			}
			catch
			{
				return null;
			}
		}


		/// <summary>
		/// Runs the same step order as mainProcess, but re-arms myTimer instead of sleeping.
		/// </summary>
		[Obsolete( "Używać wątka mainProcess!" )]
		private void myTimer_Elapsed( object sender, System.Timers.ElapsedEventArgs e )
		{
			myTimer.Enabled = false;
			if( pSettings.F_RPTEnabled )
			{
				MyStatus = eStatus.WorkingRPT;
				genReports();
				if( stopInProgres )
				{
					toLog( "RPT zakończone" );
					MyStatus = eStatus.Stoped;
					return;
				}
			}
			MyStatus = eStatus.WorkingFile;
			copyFile();
			if( stopInProgres )
			{
				toLog( " FILE zakończone" );
				MyStatus = eStatus.Stoped;
				return;
			}
			if( pSettings.F_EnabLeSQLJOB )
			{

				MyStatus = eStatus.WorkingSQLJOB;
				//store
				runSQLJOB();
				if( stopInProgres )
				{
					toLog( "SQLJOB zakończone" );
					MyStatus = eStatus.Stoped;
					return;
				}
			}
			myTimer.Interval = pSettings.IntervalInMilliseconds();
			myTimer.Enabled = true;
			MyStatus = eStatus.Waiting;
		}

		private void mainProcess()
		{
			// The loop ends only through this flag: after a step that saw stopInProgres, or after
			// the sleep is interrupted.
			bool stop = false;
			do
			{
				try
				{
					if( pSettings.F_RPTEnabled )
					{
						MyStatus = eStatus.WorkingRPT;
						genReports();
						if( stopInProgres )
						{
							toLog( "RPT zakończone" );
							MyStatus = eStatus.Stoped;
							stop = true;
						}
					}
					if( !stopInProgres )
					{
						MyStatus = eStatus.WorkingFile;
						copyFile();
						if( stopInProgres )
						{
							toLog( "FILE zakończone" );
							MyStatus = eStatus.Stoped;
							stop = true;
						}
					}
					// Skipped once a stop is requested, so a stop seen after copyFile prevents the
					// SQL job from starting.
					if( pSettings.F_EnabLeSQLJOB && !stopInProgres )
					{
						MyStatus = eStatus.WorkingSQLJOB;
						//store
						runSQLJOB();
						if( stopInProgres )
						{
							toLog( "SQLJOB zakończone" );
							MyStatus = eStatus.Stoped;
							stop = true;
						}
					}
					if( !stopInProgres )
					{
						try
						{
							MyStatus = eStatus.Waiting;
							// The sleep length is read from the settings on every pass.
							Thread.Sleep( pSettings.IntervalInMilliseconds() );
						}
						catch( ThreadInterruptedException )
						{
							toLog( "wątek przerwany", Shareds.eMsgType.eDebug );
							MyStatus = eStatus.Stoped;
							stop = true;
						}
					}
					else
					{
						MyStatus = eStatus.Stoped;
						stop = true;
					}
				}
				catch( Exception ex )
				{
					// Any other error is logged and the loop starts its next pass at once, without
					// the interval sleep.
					toLog( string.Format( "błąd: {0}", ex.Message ), Shareds.eMsgType.eException );
				}

			} while( !stop );
		}
	}

}
