using System;

using System.IO;
using System.Text;
using System.Reflection;
using System.Security.Principal;
using System.Windows.Forms;

namespace Quest.DBAdmin.Common.Sys
{
	/// <summary>
	/// QSSqlAdmin log file management
	/// </summary>
	public class Logger
	{
		private string m_appName;
		private string m_LogPath;
		private string m_LogFileName;
		private bool m_isSeparated;
		/// <summary>
		/// Level 0 logs nothing, 1 only Error, 2 only Information, and any other value logs
		/// everything.
		/// </summary>
		private int m_level = 3;
		/// <summary>
		/// A value of -1 or less disables truncation in the finalizer.
		/// </summary>
		private int m_nMaxSizeKb = -1;
		private static string[] m_sevLevelsNames = new String[3] {"Information", "Warning", "Error"};

		/// <summary>
		/// Initializes a new instance of the <see cref="Logger"/> class.
		/// </summary>
		/// <param name="ApplicationName">Name of the application.</param>
		public Logger( string ApplicationName )
		{
			m_appName = ApplicationName;
			InitializeSettings();
		}


		/// <summary>
		/// Finalizes an instance of the <see cref="Logger"/> class.
		/// </summary>
		~Logger()
		{
			// Runs on the finalizer thread at an undetermined time, and only if a positive size
			// was set.
			if(m_nMaxSizeKb > 0)
			{
				TruncateLogFile(m_nMaxSizeKb);
			}
		}

		/// <summary>
		/// Gets or sets the log path.
		/// </summary>
		/// <value>The log path.</value>
		public String LogPath
		{
			get
			{
				return m_LogPath;
			}
			set
			{
				m_LogPath = value;
				//Assembly.GetEntryAssembly() returns Null in installed version launched 
				//from Start menu
				Assembly entryAssembly = Assembly.GetEntryAssembly();
				if (entryAssembly != null)
				    m_LogFileName = m_LogPath + entryAssembly.GetName().Name + ".log";
				else
					m_LogFileName = m_LogPath + Application.ProductName.Replace(" ","") + ".log";
			}
		}

		/// <summary>
		/// Gets or sets the name of the log file.
		/// </summary>
		/// <value>The name of the log file.</value>
		public string LogFileName
		{
			get
			{
				return m_LogFileName;
			}
			set
			{
				m_LogFileName = value;
			}
		}



		/// <summary>
		/// Gets a value indicating whether each applicaiton has own log file.
		/// </summary>
		/// <value><c>true</c> if this instance is separated; otherwise, <c>false</c>.</value>
		public bool IsSeparated
		{
			get
			{
				return m_isSeparated;
			}
		}


		/// <summary>
		/// Gets or sets the logging level.
		/// </summary>
		/// <value>The logging level.</value>
		public int LoggingLevel
		{
			get
			{
				return m_level;
			}
			set
			{
				m_level = value;
			}
		}


		/// <summary>
		/// Initializes the settings.
		/// </summary>
		public void InitializeSettings()
		{
			// The trailing backslash is needed because LogPath concatenates file names directly.
			LogPath = Application.StartupPath + "\\";
			m_isSeparated = false;
		}
		/// <summary>
		/// Writes to file.
		/// </summary>
		/// <param name="Message">The message to Write</param>
		/// <param name="Level">The particular level for the message to be Written</param>
		/// <param name="UnitName">Unit Name ( e.g QSDB.Imex.Export</param>
		public void Write( string Message, SeverityLevels Level, string UnitName)
		{
			WriteToFile(Message, Level, UnitName);
		}

		/// <summary>
		/// Writes to file.
		/// </summary>
		/// <param name="Message">The message to Write</param>
		/// <param name="Level">The particular level for the message to be Written</param>
		public void Write( string  Message, SeverityLevels Level)
		{
			WriteToFile( Message, Level, string.Empty );
		}

		/// <summary>
		/// Wrires to
		/// </summary>
		/// <param name="Message">The message to Write</param>
		/// <param name="Level">The particular level for the message to be Written</param>
		/// <param name="UnitName">Unit Name ( e.g QSDB.Imex.Export</param>
		private void WriteToFile( string Message, SeverityLevels Level, string UnitName )
		{
			switch( m_level )
			{
				case 0 :
					return;
				case 1 :
					if( Level != SeverityLevels.Error ) 
						return;
					break;
				case 2 :
					if( Level != SeverityLevels.Information )
						return;
					break;
				default:
					break;
			}

			if( UnitName == null )
				UnitName = " ";

			string LogFileName = string.Empty;

			if( IsSeparated == false )
				LogFileName = this.LogFileName;
			else
				LogFileName = LogPath + m_appName + ".log";

			FileStream logfile = null;
			StreamWriter log = null;
			try
			{
				// Opened per write in Append mode with ReadWrite sharing, so other processes can
				// read or append at the same time.
				logfile = File.Open(LogFileName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
				log = new StreamWriter(logfile, Encoding.Unicode);
				// An empty message writes a bare blank line with no timestamp or fields.
				if( Message.Length == 0 )
				{
					log.WriteLine( string.Empty );
				}
				else
				{
					// Fields are separated by "; ", so semicolons become commas and line breaks
					// become spaces to keep one record per line. Level must cast to 0..2 or the
					// lookup throws and the line is dropped.
					string text = DateTime.Now + "; " + m_appName + "; " + UnitName.Replace( ';', ',' ).Replace( "\n", " " ) 
						+ "; " + m_sevLevelsNames[ (int)Level ] + "; " + Message.Replace( ';', ',' ).Replace( "\n", " " ).Replace( "\r", " " );
					log.WriteLine( text );
				}
			}
			catch
			{
			}
			finally
			{
				if (log != null)
					log.Close();
				if (logfile !=null)
					logfile.Close();
			}
		}

		/// <summary>
		/// Sets the size of the max logfile.
		/// </summary>
		/// <param name="nMaxSizeKb">The max size kb.</param>
		public void SetMaxLogfileSize( int nMaxSizeKb )
		{
			m_nMaxSizeKb = nMaxSizeKb;
		}

		/// <summary>
		/// Truncates the log file.
		/// </summary>
		/// <param name="nMaxSizeKb">The max size kb.</param>
		public void TruncateLogFile( int nMaxSizeKb )
		{
			// For example, 100 KB gives 102400 bytes.
			int nMaxSizeBytes = nMaxSizeKb*1024;
			string strLogFileName = this.LogFileName;
			string strTtruncatedFileName = this.LogFileName + ".cut";

			if (!File.Exists( strLogFileName ) )
				return;

			FileStream logFile = null;
			FileStream cutFile = null;
			
			StreamReader reader = null;
			StreamWriter writer = null;
			try 
			{
				logFile = File.Open( strLogFileName, FileMode.Open, FileAccess.Read, FileShare.Read  );
				
				if( logFile.Length <= nMaxSizeBytes )
				{
					logFile.Close();
					return;
				}
					


				// Keeps only the last nMaxSizeBytes bytes of the file.
				logFile.Seek( logFile.Length - nMaxSizeBytes, SeekOrigin.Begin );
				reader = new StreamReader( logFile, Encoding.Unicode );
				
				cutFile = File.Open( strTtruncatedFileName, FileMode.Create, 
									 FileAccess.Write, FileShare.None );
				writer = new StreamWriter( cutFile, Encoding.Unicode );

				writer.Write( reader.ReadToEnd() );

				reader.Close();
				writer.Close();
				
				logFile.Close();
				cutFile.Close();

				// Overwrites the original with the cut copy; the temporary file is removed in
				// finally.
				File.Copy( strTtruncatedFileName, strLogFileName, true );
			}
			catch
			{
				if( reader != null )
					reader.Close();
				if( writer != null )
					writer.Close();
				
				if( logFile != null )
					logFile.Close();
				if( cutFile != null )
					cutFile.Close();
			}
			finally
			{
				// Also runs on the early return; File.Delete does not throw when the file is
				// absent.
				File.Delete( strTtruncatedFileName );
			}
		}

	}
}
