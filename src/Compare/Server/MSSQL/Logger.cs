using System;
using System.IO;
using System.Windows.Forms;

namespace Quest.Compare.Server.MSSQL
{
    /// <summary>
    /// Event Log service support class. Contains information about log levels and path.
    /// Prepares and writes messages to the log file
    /// </summary>
    public class Logger
    {
        #region -- Private internal's --
        /// <summary>
        /// Name of calling application (or class)
        /// </summary>
        private string m_appName;
        /// <summary>
        /// Path to the log file
        /// </summary>
        private string m_LogPath;
        /// <summary>
        /// Log file name
        /// </summary>
        private string m_LogFileName;
        /// <summary>
        /// If "true" - separate log files are supported for each executable file name
        /// Otherwise - all messages are written to common log file
        /// </summary>
        private bool m_isSeparated;
        /// <summary>
        /// Logging detail level:
        /// 0 - nothing, 1 - errors only, 2 - warnings and errors, 3 - all messages
        /// </summary>
        private int m_level = 3;
        /// <summary>
        /// Maximum size for log file (in kilobytes)
        /// Must be above 0 for truncation to take effect.
        /// </summary>
        private int m_nMaxSizeKb = -1;

        /// <summary>
        /// Severity levels names. Sequence is important!
        /// </summary>
        private static string[] m_sevLevelsNames = new string[] {
            "Information", "Warning", "Error" };
        #endregion

        #region -- Constructor and destructor --
        /// <summary>
        /// Class constructor. Added as "public" because the class is used
        /// outside the assembly.
        /// </summary>
        /// <param name="ApplicationName"></param>
        public Logger( string ApplicationName )
        {
            m_appName = ApplicationName;

            InitializeSettings();
        }


        /// <summary>
        /// Class destructor
        /// </summary>
        ~Logger()
        {
            // The limit defaults to -1, so the log is trimmed here only after SetMaxLogfileSize
            // has set a positive value.
            if( m_nMaxSizeKb > 0 )
                TruncateLogFile( m_nMaxSizeKb );
        }
        #endregion

        #region -- Public properties --
        /// <summary>
        /// Get/Set log path
        /// </summary>
        public string LogPath
        {
            get
            {
                return m_LogPath;
            }
            set
            {
                m_LogPath = value;
                // The file name comes from the entry assembly, or from the product name with
                // spaces removed when there is none, e.g. "C:\App\" + "Tool" gives
                // "C:\App\Tool.log".
                System.Reflection.Assembly assembly = System.Reflection.Assembly.GetEntryAssembly();

                // The path is concatenated directly, so LogPath must end with a separator.
                if( assembly != null )
                    m_LogFileName = m_LogPath + assembly.GetName().Name + ".log";
                else
                    m_LogFileName = m_LogPath + Application.ProductName.Replace( " ", "" ) + ".log";
            }
        }


        /// <summary>
        /// Get/Set log file name
        /// </summary>
        public string LogFileName
        {
            get
            {
                return m_LogFileName;
            }
            set
            {
                // A later LogPath assignment replaces a name set here.
                m_LogFileName = value;
            }
        }


        /// <summary>
        /// Get separation flag
        /// </summary>
        public bool IsSeparated
        {
            get
            {
                return m_isSeparated;
            }
        }


        /// <summary>
        /// Get/Set logging level
        /// </summary>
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
        #endregion

        #region -- Settings initialization --
        /// <summary>
        /// Initialize settings, if it is necessary
        /// </summary>
        public void InitializeSettings()
        {
            // The trailing backslash is required because the LogPath setter appends the file name
            // without one.
            LogPath = Application.StartupPath + '\\';

            m_isSeparated = false;                  // We do not support separated files for now
        }
        #endregion

        #region -- Logging support --
        /// <summary>
        /// Write a message to log. This method is used for external classes.
        /// </summary>
        /// <param name="Message"></param>
        /// <param name="Level"></param>
        /// <param name="UnitName"></param>
        public void Write( string Message, SeverityLevels Level, string UnitName )
        {
            WriteToFile( Message, Level, UnitName );
        }


        /// <summary>
        /// Write a message to log. This method is used for internal classes.
        /// Prepare UnitName as a blank string.
        /// </summary>
        /// <param name="Message"></param>
        /// <param name="Level"></param>
        public void Write( string Message, SeverityLevels Level )
        {
            WriteToFile( Message, Level, string.Empty );
        }


        /// <summary>
        /// Write a message to the log file.
        /// </summary>
        /// <param name="Message"></param>
        /// <param name="Level"></param>
        /// <param name="UnitName"></param>
        private void WriteToFile( string Message, SeverityLevels Level, string UnitName )
        {
            // Levels 0, 1 and 2 filter messages; any other value, including negatives, writes
            // everything.
            switch( m_level )
            {
                case 0:
                    return;                     // No reason to write messages

                case 1:
                    if( Level != SeverityLevels.Error )
                        return;

                    break;

                case 2:
                    if( Level == SeverityLevels.Information )
                        return;

                    break;

            }


            // A null unit name becomes a single space so the Replace calls below do not throw.
            if( UnitName == null ) UnitName = " ";

            string logFileName = string.Empty;

            if( !IsSeparated )
                logFileName = LogFileName;
            else
                logFileName = LogPath + m_appName + ".log";

            try
            {
                // Append creates the file if it does not exist. ReadWrite sharing lets other
                // handles keep the log open meanwhile.
                FileStream fs = File.Open( logFileName, FileMode.Append,
            System.IO.FileAccess.Write, FileShare.ReadWrite );

                // TruncateLogFile reads with the same UTF-16 encoding, so the two must match.
                StreamWriter lWriter = new StreamWriter( fs, System.Text.Encoding.Unicode );

                // An empty message writes a blank line with no timestamp or fields.
                if( Message.Length == 0 )
                    lWriter.WriteLine( string.Empty );
                else
                {
                    // Fields are separated by "; ", so semicolons become commas and line breaks
                    // become spaces to keep each entry on one line. The level name is indexed by
                    // the enum value, so SeverityLevels must follow the order of m_sevLevelsNames.
                    string lMessage = DateTime.Now.ToString() + "; " +
                             m_appName + "; " + UnitName.Replace( ';', ',' ).Replace( "\n", " " ) +
                             "; " + m_sevLevelsNames[ (int)Level ] + "; " +
                             Message.Replace( ';', ',' ).Replace( "\n", " " ).Replace( "\r", " " );
                    lWriter.WriteLine( lMessage );
                }

                // Closing the writer flushes it and closes the file stream. Any failure above is
                // swallowed, so logging never throws to the caller.
                lWriter.Close();
            }
            catch
            {
            }
        }
        #endregion

        #region ---- Log Maintenance ----
        /// <summary>
        /// Log will be truncated to keep this maximum size.
        /// This value is specified in Kilobytes for more fine-grained control.
        /// </summary>
        /// <param name="nMaxSizeKb">Maximum size (in KB).</param>
        public void SetMaxLogfileSize( int nMaxSizeKb )
        {
            m_nMaxSizeKb = nMaxSizeKb;
        }

        /// <summary>
        /// Keep only last nMaxSizeKb. 
        /// This value is specified in Kilobytes for more fine-grained control.
        /// </summary>
        public void TruncateLogFile( int nMaxSizeKb )
        {
            // For example, 100 KB gives 102400 bytes.
            int nMaxSize = nMaxSizeKb * 1024;       // convert to bytes

            string logfile = LogFileName;
            string logTemp = LogFileName + ".cut";

            if( !( File.Exists( logfile ) ) )
                return;

            FileStream f = null;
            FileStream fw = null;
            StreamReader sr = null;
            StreamWriter sw = null;

            try
            {
                f = File.Open( logfile, FileMode.Open, System.IO.FileAccess.Read, FileShare.Read );

                if( f.Length > nMaxSize )
                {
                    // This keeps only the last nMaxSize bytes, e.g. a 150000-byte file is read
                    // from offset 47600. The first kept line may start mid-entry.
                    f.Seek( f.Length - nMaxSize, SeekOrigin.Begin );

                    sr = new StreamReader( f, System.Text.Encoding.Unicode );

                    fw = File.Open( logTemp, FileMode.Create, FileAccess.Write, FileShare.None );

                    sw = new StreamWriter( fw, System.Text.Encoding.Unicode );
                    sw.Write( sr.ReadToEnd() );

                    // Every stream is closed before the copy, because the temp file was opened
                    // without sharing.
                    sr.Close();
                    sw.Close();
                    f.Close();
                    fw.Close();

                    // The trimmed copy overwrites the original log.
                    File.Copy( logTemp, logfile, true );
                }
                else
                    f.Close();
            }
            catch
            {
                // Only streams that were actually opened are closed. The error is then swallowed.
                if( sr != null )
                    sr.Close();

                if( sw != null )
                    sw.Close();

                if( f != null )
                    f.Close();

                if( fw != null )
                    fw.Close();
            }
            finally
            {
                // The temp file is removed on every path.
                File.Delete( logTemp );
            }
        }
        #endregion
    }
}
