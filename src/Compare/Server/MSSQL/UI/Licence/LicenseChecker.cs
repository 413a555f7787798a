/*
 * Keeps a product license key and site message in an encrypted four-line file under the user's
 * local application data folder, one subfolder per plugin name, and validates them through
 * CPAWrapper. Every static helper and both checking methods first load that file; a missing or
 * unreadable file is rewritten from the current field values. LicenseChecking and LicenseUpdate
 * show FormLicence, whose ValuesChanged handler shows live status and whose Closing handler vetoes
 * an OK that fails validation; only an accepted OK is saved back to the file. Trial keys are
 * further limited by a counter of saved trial entries and, for SysDate30 keys, by a 30-day window
 * counted from the first-load date stored in the file.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Quest.Compare.Server.MSSQL.UI.LicenseCheck;

namespace Quest.Compare.Server.MSSQL.UI.Licence
{
	/// <summary>
	/// Summary description for LicenseChecker.
	/// </summary>
	public class LicenseChecker
	{
		/// <summary>
		/// None makes CheckLicense skip the per-product test; Schema, Data and Server match bits 1,
		/// 2 and 4 of the third key block decoded in GetOptions.
		/// </summary>
		public enum	Product { None = 0, Schema = 1, Data = 2, Server = 3};

		/// <summary>
		/// The plugin name is appended by the constructors, then "\" plus m_sFileName when the file
		/// is opened.
		/// </summary>
		private static String m_sFileBasePath =
			System.Environment.GetFolderPath( System.Environment.SpecialFolder.LocalApplicationData ) + @"\Northwind Labs\";
		private static String m_sFileName	= "license.key";

		/// <summary>
		/// Current key and site message, taken either from the file or from FormLicence while it is
		/// open.
		/// </summary>
		private String m_sKey;
		private String m_sMessage;
		/// <summary>
		/// Key 1 encrypts the key line, key 2 the message line, and key 3 both the first-load date
		/// line and the counter line.
		/// </summary>
		private static string m_sCryptKey1 = "CRYPTKY1";
		private static string m_sCryptKey2 = "CRYPTKY2";
		private static string m_sCryptKey3 = "CRYPTKY3";
		
		/// <summary>
		/// MinValue means not yet known; the first WriteKeyAndMessageToFile replaces it with today,
		/// which fixes the start of the 30-day window.
		/// </summary>
		private DateTime	m_FirstLoadDate = DateTime.MinValue;
		/// <summary>
		/// Number of saved trial entries; once it reaches 5, a trial key is rejected unless the key
		/// sets TrialLimitOverride.
		/// </summary>
		private short m_iCountTrialEntered;
		private uint  m_uiProductNumber;

		/// <summary>
		/// Only LicenseChecking sets this. LicenseUpdate keeps the earlier value, which is false on
		/// a new instance, so the Closing handler then shows no message box.
		/// </summary>
		private bool	m_bShowMessages;

		private	String	m_sFullPath;

		//Added for ExpirationDate:
		private	Product m_enumProductName;
		//--		

		#region Initialisation

		//This constructor is used in Launcher where there is no need for product licensing. Just for using GetVersionName(), GetLicenseNumber(), etc.
		public LicenseChecker( String sPluginName )
		{
			// Product stays None and the product number stays 0, so CheckLicense never rejects
			// this instance for a product mismatch.
			m_sFullPath = m_sFileBasePath	+ sPluginName;			
		}


		public LicenseChecker( String sPluginName, uint uiProductID, Product enumProductName )
		{
			m_sFullPath = m_sFileBasePath	+ sPluginName;
			m_uiProductNumber = uiProductID;
			//Added for ExpirationDate:
			m_enumProductName = enumProductName;			
		}
		#endregion
		
		#region Public static members
		public static String GetLicenseNumber( String sPluginName )
		{
			LicenseChecker lc = new LicenseChecker( sPluginName );
			lc.ReadKeyAndMessageFromFile();
			KeyOptions z = lc.GetOptions();
			return z.LicenseNumber;
		}

		public static String GetVersionName( String sPluginName )
		{
			LicenseChecker lc = new LicenseChecker( sPluginName );
			lc.ReadKeyAndMessageFromFile();
			KeyOptions z = lc.GetOptions();
			// Any one of the three flags is enough to report a trial.
			if( z.Trial || z.SysDate30 || z.TrialLimitOverride )
			{
				return "Trial Version";
			}
			else
			{
				return "Commercial Version";
			}
		}

		public static String GetExpirationDateStatic( String sPluginName )
		{
			uint uiTermDays;
			LicenseChecker lc = new LicenseChecker( sPluginName );

			// A zero day count means the key has no term, and the result is then an empty string,
			// the same as for a key that cannot be read.
			if( lc.GetDaysCount( out uiTermDays ) )			//if Days count is properly read from the Key
			{
				if( uiTermDays != 0 )
				{
					return lc.GetExpirationDateFromDays( uiTermDays );
				}
				else
				{
					return String.Empty;
				}
			}
			else
			{
				return String.Empty;
			}
		}

		public static int GetNumberOfDaysLeftStatic( String sPluginName )
		{
			uint uiTermDays;
			LicenseChecker lc = new LicenseChecker( sPluginName );

			if( lc.GetDaysCount( out uiTermDays ) )			//if Days count is properly read from the Key
			{
				if( uiTermDays != 0 )
				{
					return lc.GetDaysLeftFromDays( uiTermDays );
				}
				else
				{
					// Callers must test for both sentinels before doing any arithmetic on the
					// result.
					return int.MaxValue;					//(literal "Unlimited")
				}
			}
			else
			{
				return int.MinValue;						//(literal "Error. Trial period has expired.")
			}
		}

		public static bool LicenceCheckingStatic( 
			uint iProductID, bool bShowMessages, bool bShowForm, String sPluginName, Product enumProductName )
		{
			LicenseChecker lc = new LicenseChecker( sPluginName, iProductID, enumProductName );
			return lc.LicenseChecking( bShowMessages, bShowForm );  
		}

		public static bool LicenceUpdateStatic( uint iProductID, String sPluginName, Product enumProductName )
		{
			LicenseChecker lc = new LicenseChecker( sPluginName, iProductID, enumProductName );
			return lc.LicenseUpdate( );
		}
		#endregion

		#region Public members
		public String GetSiteMessage( )
		{
			// The file is reread on each call, so the result reflects the latest save.
			ReadKeyAndMessageFromFile( ); 
			return m_sMessage;
		}

		public String GetVersionNameBySiteMessage( String sSiteMessage )
		{
			// The prefix check is ordinal and case-sensitive; null is treated as commercial.
			if( sSiteMessage != null && sSiteMessage.StartsWith( "Trial Version", StringComparison.Ordinal ) )
			{
				return "Trial Version";
			}
			else
			{
				return "Commercial Version";
			}
		}

		public bool GetDaysCount(out uint uiDaysCount )
		{
			uint uiOptions;
			uint uiBase = 0;
			ReadKeyAndMessageFromFile( );

			// Only the day count is passed back out; the options and base values are dropped. The
			// result is true only for LICENSE_OK.
			return ( Quest.Compare.Server.MSSQL.UI.LicenseCheck.CPAWrapper.LicenseInfo(m_sKey, out uiOptions, out uiBase, out uiDaysCount ) == LicenceReturnCode.LICENSE_OK );
		}
		
		//ActionsExchange:
		public bool LicenseUpdate( )
		{
			// The form opens even when the stored license is valid; the result is true only when
			// the user confirms with OK and the file is written.
			ReadKeyAndMessageFromFile( );

			FormLicence fl = new FormLicence( );
			// The handlers are attached before the modal loop and removed after it returns, so
			// they only act while this form is open.
			fl.Closing += new System.ComponentModel.CancelEventHandler(fl_Closing);
			fl.ValuesChanged += new EventHandler( fl_ValuesChanged );
			DialogResult res	= fl.ShowDialog( );
			fl.ValuesChanged -= new EventHandler( fl_ValuesChanged );
			fl.Closing -= new System.ComponentModel.CancelEventHandler(fl_Closing);
			if( res == DialogResult.OK )
			{
				if( ! WriteKeyAndMessageToFile( ) )
				{
					return false;
				}
			}
			else
			{
				return false;
			}
			return true;
		}

		public bool LicenseChecking( bool bShowMessages, bool bShowForm )
		{
			m_bShowMessages = bShowMessages;

			ReadKeyAndMessageFromFile( );
			// The stored license is checked without message boxes; messages can only come from the
			// form's Closing handler.
			if( CheckLicense( m_sKey, m_sMessage, false ) != LicenceReturnCode.LICENSE_OK )
			{
				if( ! bShowForm )
				{
					return false;
				}
				FormLicence fl = new FormLicence( );
				fl.Closing += new System.ComponentModel.CancelEventHandler(fl_Closing);
				fl.ValuesChanged += new EventHandler( fl_ValuesChanged );
				DialogResult res	= fl.ShowDialog( );
				fl.ValuesChanged -= new EventHandler( fl_ValuesChanged );
				fl.Closing -= new System.ComponentModel.CancelEventHandler(fl_Closing);
				if( res == DialogResult.OK )
				{
					if( ! WriteKeyAndMessageToFile( ) )
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}
			GetOptions();
			return true;
		}

		public bool ReadKeyAndMessageFromFile()
		{
			StreamReader sr	= null;
			try
			{
				// The file holds four lines in this order: first-load date, key, site message,
				// trial counter.
				String sFullPath = m_sFullPath + "\\" + m_sFileName;
				sr = new StreamReader( sFullPath );
				
				
				//Reading FirstLoad date:
				m_FirstLoadDate	= Convert.ToDateTime( Quest.DBAdmin.Common.Sys.CryptoHelper.DecryptData( m_sCryptKey3, sr.ReadLine( ) ) );
				//Reading of key and message
				m_sKey		= Quest.DBAdmin.Common.Sys.CryptoHelper.DecryptData( m_sCryptKey1, sr.ReadLine( ) );
				m_sMessage	= Quest.DBAdmin.Common.Sys.CryptoHelper.DecryptData( m_sCryptKey2, sr.ReadLine( ) );
				//Reading of Trial Limitation counter:
				m_iCountTrialEntered	= Convert.ToInt16( Quest.DBAdmin.Common.Sys.CryptoHelper.DecryptData( m_sCryptKey3, sr.ReadLine( ) ) );

			}
			catch  //Some file format problems may occur, so just create a file
			{
				// Fields read before the failing line keep their new values, so the rewritten file
				// mixes freshly read and earlier values. The counter can also rise here if the
				// message already equals "Trial Version".
				WriteKeyAndMessageToFile( );
				return false;
			}
			finally
			{
				if( sr != null )
				{
					sr.Close();
				}
			}

			return true;
		}

		public bool WriteKeyAndMessageToFile()
		{
			StreamWriter sw = null;
			try
			{
				//Insuring that the directory exists, creating it if not.
				if( ! Directory.Exists( m_sFullPath ) )
				{
					Directory.CreateDirectory( m_sFullPath );
				}

				// Overwrites the whole file each time; append is false.
				sw = new StreamWriter( m_sFullPath + "\\" + m_sFileName, false );
				
				//Those fields MUST be saved in this strict order                
				if( m_FirstLoadDate == DateTime.MinValue )
				{
					m_FirstLoadDate	= DateTime.Today;
				}
				// The date is written in the current culture's short format and read back with
				// Convert.ToDateTime, so both sides depend on the same culture.
				sw.WriteLine( Quest.DBAdmin.Common.Sys.CryptoHelper.EncryptData( m_sCryptKey3, m_FirstLoadDate.ToShortDateString( ) ) );					

				sw.WriteLine( Quest.DBAdmin.Common.Sys.CryptoHelper.EncryptData( m_sCryptKey1, m_sKey ) );					
				sw.WriteLine( Quest.DBAdmin.Common.Sys.CryptoHelper.EncryptData( m_sCryptKey2, m_sMessage ) );
				// The counter rises before it is written. For example, if the file holds 4, the
				// Closing check (4 >= 5) passes and 5 is saved; the next trial entry then sees 5
				// and is vetoed. That allows five trial saves in all.
				if( m_sMessage == "Trial Version" )
				{
					if( ! GetOptions().TrialLimitOverride )
					{
						m_iCountTrialEntered ++;
					}
				}
				sw.WriteLine( Quest.DBAdmin.Common.Sys.CryptoHelper.EncryptData( m_sCryptKey3, Convert.ToString( m_iCountTrialEntered ) ) );					
				
			}
			catch
			{
				return false;
			}
			finally
			{
				if( sw != null )
				{
					sw.Close( );
				}
			}
			return true;
		}
		
		//Added for ExpirationDate:
		public string GetExpirationDateFromDays( uint uiDays )
		{
			// SysDate30 keys ignore uiDays and expire 30 days after the stored first-load date.
			if( GetOptions().SysDate30 )
			{
				return m_FirstLoadDate.AddDays( 30 ).ToShortDateString( );
			}
			DateTime result = new DateTime( );
			// The default DateTime is the start of year 1, so the term is counted in days from a
			// fixed base 2001 years later; uiDays = 10 gives that base plus ten days.
			result = result.AddYears( 2001 );
			result = result.AddDays( uiDays );
			return result.ToShortDateString( );
		}

		/// <summary>
		/// Uses the same expiry rule as GetExpirationDateFromDays. Whole days from today: 10 when
		/// expiry is ten days ahead, and negative once expiry has passed (for example -3).
		/// </summary>
		public int GetDaysLeftFromDays( uint uiDays )
		{
			DateTime today = DateTime.Today;
			DateTime expirationdate = new DateTime();

			if( GetOptions().SysDate30 )
			{
				expirationdate = m_FirstLoadDate.AddDays( 30 );
			}
			else
			{
				expirationdate = expirationdate.AddYears( 2001 );
				expirationdate = expirationdate.AddDays( uiDays );
			}
			
			return expirationdate.Subtract( today ).Days;
		}

		public KeyOptions GetOptions()
		{
			int Base, optionsPart1, optionsPart2;
			// Three results are read in turn: GetFirst gives the trial flags and the low half of
			// the license number, the first GetNext gives the high half, and the second GetNext
			// gives the product bits.
			Quest.Compare.Server.MSSQL.UI.LicenseCheck.CPAWrapper.GetFirst(m_sKey, 0, out Base, out optionsPart1, out optionsPart2 );

			KeyOptions options;
			// The lowest four bits hold Trial (1), TrialLimitOverride (2), SysDate30 (4) and Term
			// (8).
			options.Trial				= ( optionsPart1 & 1 ) == 1;
			options.TrialLimitOverride	= ( optionsPart1 & 2 ) == 2;
			options.SysDate30			= ( optionsPart1 & 4 ) == 4;
			options.Term				= ( optionsPart1 & 8 ) == 8;
			const int toShift = 16;
			// The upper 16 bits of the first value become the low half of the packed license
			// number.
			uint licenseNumberPart1 = (uint)(optionsPart1 >> toShift);

			Quest.Compare.Server.MSSQL.UI.LicenseCheck.CPAWrapper.GetNext(m_sKey, 0, out Base, out optionsPart1, out optionsPart2 );
			options.LicenseNumber = getLicenseNumber( licenseNumberPart1, (uint)optionsPart1 );

			Quest.Compare.Server.MSSQL.UI.LicenseCheck.CPAWrapper.GetNext(m_sKey, 0, out Base, out optionsPart1, out optionsPart2 );
			options.Schema		= (optionsPart1 & 1) == 1;
			options.Data		= (optionsPart1 & 2) == 2;
			options.Server		= (optionsPart1 & 4) == 4;

			return options;
		}

		static String getLicenseNumber( ulong part1, ulong part2 )
		{
			const int toShift = 16;
			// Example: part1 = 5 and part2 = 2 give (2 << 16) + 5 = 131077.
			ulong packedNumber = (part2 << toShift) + part1;
			return unpackLicenseNumber( packedNumber );
		}

		/// <summary>
		/// Unpacks the license number packed by the key generator.
		/// </summary>
		/// <param name="packedNumber">Packed number</param>
		/// <returns>Unpacked number</returns>
		static String unpackLicenseNumber( ulong packedNumber )
		{
			StringBuilder number = new StringBuilder( );
			const ulong toShift = 11;
			// Reads base-11 digits from least to most significant and inserts each at the front;
			// digit 10 becomes '-'. Example: 234 gives 3, then 10 (so '-'), then 1, which yields
			// "1-3". A packed value of 0 gives an empty string.
			for( ;packedNumber > 0; packedNumber /= toShift )
			{
				ulong remainder = packedNumber % toShift;
				if( remainder == 10 )
				{
					number.Insert( 0, '-' );
				}
				else
				{
					number.Insert( 0, remainder );
				}
			}
			return number.ToString( );
		}

		//Added for ExpirationDate:
		public Boolean IsKeyOKForPlugin( )
		{
			KeyOptions options = GetOptions();
			// None and any other value fall to the default and return false; CheckLicense avoids
			// calling this for None.
			switch( m_enumProductName )
			{
				case Product.Schema:
					return options.Schema;
				case Product.Data:
					return options.Data;
				case Product.Server:
					return options.Server;
				default:
					return false;
			}
		}
		#endregion

		#region Private members

		private void fl_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{			
			// Only an OK close is checked; setting e.Cancel keeps the form open so the user can
			// correct the entry.
			if( ((FormLicence)sender).DialogResult == DialogResult.OK )
			{
				m_sKey = ((FormLicence)sender).Key;
				m_sMessage = ((FormLicence)sender).Message;
								
				// Rejects a key that fails CheckLicense, or a trial message once five trial
				// entries have been saved without TrialLimitOverride.
				if( ( CheckLicense( m_sKey, m_sMessage, m_bShowMessages ) != LicenceReturnCode.LICENSE_OK ) 
					|| ( ( m_sMessage == "Trial Version" ) 
						&& ( m_iCountTrialEntered >= 5 ) 
						&& ( ! GetOptions().TrialLimitOverride )
						)
				  )
				{					
					e.Cancel = true;
				}
			}
		}

		private void fl_ValuesChanged(object sender, EventArgs e)
		{
			// Runs on every edit in the form, and only updates m_sKey, m_sMessage and the form's
			// VersionInfo text; nothing is saved here.
			m_sKey = ((FormLicence)sender).Key;
			m_sMessage = ((FormLicence)sender).Message;

			if( CheckLicense( m_sKey, m_sMessage, false ) == LicenceReturnCode.LICENSE_OK )
			{
				if( m_sMessage == "Trial Version" )
				{
					if( (m_iCountTrialEntered >= 5) && ( ! GetOptions().TrialLimitOverride ) )
					{
						((FormLicence)sender).VersionInfo = "Trial limit has exceeded.";
					}
					else
					{
					//Here we have to fetch number from the key
									
						uint uiOptions;
						uint uiBase;
						uint uiDaysCount;

						Quest.Compare.Server.MSSQL.UI.LicenseCheck.CPAWrapper.LicenseInfo( m_sKey, out uiOptions, out uiBase, out uiDaysCount );
						
						((FormLicence)sender).VersionInfo = 
							GetVersionNameBySiteMessage( m_sMessage );
						// A zero day count means no term, so no "actual until" date is added.
						if( uiDaysCount != 0 )
						{
							((FormLicence)sender).VersionInfo = ((FormLicence)sender).VersionInfo
								+ ", actual until " + GetExpirationDateFromDays( uiDaysCount ) + ".";
						}
					}
				}
				else
				{
					uint uiOptions;
					uint uiBase;
					uint uiDaysCount;

					Quest.Compare.Server.MSSQL.UI.LicenseCheck.CPAWrapper.LicenseInfo( m_sKey, out uiOptions, out uiBase, out uiDaysCount );
						
					((FormLicence)sender).VersionInfo = 
						GetVersionNameBySiteMessage( m_sMessage );
					if( uiDaysCount != 0 )
					{
						((FormLicence)sender).VersionInfo = ((FormLicence)sender).VersionInfo
							+ ", actual until " + GetExpirationDateFromDays( uiDaysCount ) + ".";
					}

				}
			}
			else
			{
				((FormLicence)sender).VersionInfo = "Wrong license key or trial period is over.";
			}
		}
		
		private LicenceReturnCode CheckLicense( String Key, String Message, bool bShowMessages )
		{
			uint	uiDaysLeft;
			int	iRealProductNumber = 0;
			// Both GetOptions and IsKeyOKForPlugin below decode m_sKey, not Key; every caller sets
			// or passes m_sKey as Key, so the two match.
			LicenceReturnCode LicenseCode = Quest.Compare.Server.MSSQL.UI.LicenseCheck.CPAWrapper.LicenseCheck3( Key, Message, m_uiProductNumber, out uiDaysLeft, ref iRealProductNumber );
			bool bRightPlugin;
			if( m_enumProductName == Product.None )
			{
				bRightPlugin = true;
			}
			else
			{
				bRightPlugin = IsKeyOKForPlugin();
			}

			if( ( LicenseCode != LicenceReturnCode.LICENSE_OK ) || !bRightPlugin )
			{
				// The message box covers only a bad code or a wrong product; failing just the
				// 30-day date check shows no message.
				if( bShowMessages )
				{
					MessageBox.Show("License key or site message is incorrect!");         
				}
			}

			//LicenceCodes:
			if( GetOptions().SysDate30 && DateTime.Today > m_FirstLoadDate.AddDays(30) )
			{
				// This check comes first and wins even over LICENSE_OK. Example: a valid SysDate30
				// key first loaded 31 days ago returns LICENSE_BAD_DATE.
				return LicenceReturnCode.LICENSE_BAD_DATE;
			}

			// A wrong product comes next in priority; otherwise the code from LicenseCheck3 is
			// returned unchanged.
			if( !bRightPlugin )
			{
				return LicenceReturnCode.LICENSE_NO_SUCH_OPTION;
			}
			
			return LicenseCode;
		}

		#endregion

		/// <summary>
		/// Holds the flags and license number decoded by GetOptions from the current key.
		/// </summary>
		public struct KeyOptions
		{
			public bool Trial;
			public bool TrialLimitOverride;
			public bool Schema;
			public bool Data;
			public bool Server;
			public string LicenseNumber;
			public bool SysDate30;
			public bool Term;
		}

	}
}
