/*
 * Prepares two token streams for an item-by-item text comparison, and maps syntax languages to
 * editor language definitions. TextsComparerByTokens turns each stream's non-whitespace tokens
 * into integer IDs drawn from one dictionary shared by both sides. It stores the IDs as bytes,
 * with each token's offset and length, in a text adaptor, so equal token texts compare as equal
 * numbers. Compare can refresh those adaptors before running the comparison inherited from
 * TextsComparerByItems. SyntaxLanguages caches languages loaded from XML resources of the
 * executing assembly in a collection keyed by display names, and converts between those names and
 * the Language enum.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Microsoft.Win32;
using Quest.DBAdmin.Common.Sys;
using ActiproSoftware.ComponentModel;
using ActiproSoftware.SyntaxEditor;
using ActiproSoftware.SyntaxEditor.Addons.Dynamic;
using System.IO;
using System.Reflection;

namespace Quest.DBAdmin.Common.UI
{
    // ==============================================================================
    // TextsComparerByTokens class
    // ==============================================================================
    public class TextsComparerByTokens : TextsComparerByItems
    {
        // constructor ----------------------------------------------------------------
        public TextsComparerByTokens(TokenStream tokenstream1, TokenStream tokenstream2)
        {
            // Both streams are read here, so the adaptors are filled before any Compare call made
            // without a refresh.
            RefreshDictionary(tokenstream1, tokenstream2);
        }

        // refresh dictionary ---------------------------------------------------------
        public void RefreshDictionary(TokenStream tokenstream1, TokenStream tokenstream2)
        {
            // A null stream is skipped and leaves that side's adaptor as it was. One side can
            // therefore be reloaded alone, while the shared dictionary keeps the other side's IDs
            // valid.
            if (tokenstream1 != null)
                RefreshDictionary(tokenstream1, m_txtadaptorFirst);
            if (tokenstream2 != null)
                RefreshDictionary(tokenstream2, m_txtadaptorSecond);
        }

        // compare --------------------------------------------------------------------
        public int Compare(TokenStream tokenstream1, TokenStream tokenstream2, bool bRefreshDictionary,
            out int[] anLCSFirst, out int[] anLCSSecond)
        {
            // With bRefreshDictionary false, the streams passed in are not read at all and the
            // comparison uses what the last refresh stored.
            if (bRefreshDictionary)
                RefreshDictionary(tokenstream1, tokenstream2);
            return Compare(out anLCSFirst, out anLCSSecond);
        }

        // refresh dictionary ---------------------------------------------------------
        private void RefreshDictionary(TokenStream tokenstream,
            Quest.DBAdmin.Common.Sys.TextsComparerByItems.TextAdaptor txtadaptor)
        {
            // Reads the stream twice. The first pass counts non-whitespace tokens to size the
            // arrays and the second assigns IDs. Both passes skip whitespace the same way, so the
            // count equals the number of slots filled.
            IToken token = null;
            int nLength = 0;
            // Position is reset before each pass because reading advances the stream; without the
            // reset the second pass would start at the document end.
            tokenstream.Position = 0;
            while (!(token = tokenstream.Read()).IsDocumentEnd)
                if (!token.IsWhitespace)
                    nLength++;

            // The dictionary is created only when absent, then shared by both sides and by later
            // refreshes, so IDs keep growing across calls. Its starting capacity is two thirds of
            // the token count of the stream that created it.
            if (m_htblDictionary == null)
                m_htblDictionary = new Hashtable((nLength * 2) / 3);
            // Starting from Count - 1 and pre-incrementing gives new texts the IDs Count, Count +
            // 1 and so on, so IDs stay dense from 0. Example with an empty dictionary: the tokens
            // SELECT a FROM a get IDs 0, 1, 2, 1.
            int nCode = m_htblDictionary.Count - 1;
            int nPos = -1;

            // Each ID takes Int32Size bytes in m_abyteID, while m_anStart and m_anLength hold one
            // entry per token at the same index nPos.
            txtadaptor.m_abyteID = new byte[nLength * TypeHelper.TypeSizeof.Int32Size];
            txtadaptor.m_anStart = new int[nLength];
            txtadaptor.m_anLength = new int[nLength];
            int nID;
            object objID;
            string s = string.Empty;

            tokenstream.Position = 0;
            while (!(token = tokenstream.Read()).IsDocumentEnd)
                if (!token.IsWhitespace)
                {
                    // The token text is the key, and Hashtable compares string keys exactly and
                    // case-sensitively, so SELECT and select get different IDs.
                    s = tokenstream.Document.GetTokenText(token);
                    objID = m_htblDictionary[s];
                    if (objID == null)
                    {
                        m_htblDictionary.Add(s, ++nCode);
                        nID = nCode;
                    }
                    else
                        nID = (int)objID;
                    ++nPos;
                    // The ID of the token at position nPos is written at byte offset nPos *
                    // Int32Size; for example, the third token (nPos 2) goes at offset 8 if
                    // Int32Size is 4.
                    ConvertHelper.Int32ToByteArray(nID, ref txtadaptor.m_abyteID, nPos * TypeHelper.TypeSizeof.Int32Size);
                    // Keeps each token's place in the document next to its ID.
                    txtadaptor.m_anStart[nPos] = token.StartOffset;
                    txtadaptor.m_anLength[nPos] = token.Length;
                }
        }
    }

    public class SyntaxLanguages
    {
        #region Values

        /// <summary>
        /// Each member is a single distinct bit, but the lookups below accept only single members;
        /// a combined value makes LanguageToKey throw.
        /// </summary>
        [Flags]
        public enum Language : uint
        {
            Plain = 0x0001,
            SQL = 0x0002,
            XML = 0x0004,
            VBScript = 0x0008,
            JScript = 0x0010,
            CSharp = 0x0020,
            SQL_MS = 0x0040,
            SQL_My = 0x0080,
            SQL_DB2 = 0x0100,
            SQL_ORACLE = 0x0200,
            CSharp_General = 0x0400,
            SQL_MS_General = 0x0800,
            SQL_My_General = 0x1000,
            SQL_DB2_General = 0x2000,
            SQL_ORACLE_General = 0x4000,
            TOAD_LANG = 0x8000
        }

        #endregion
        #region Constructors

        public SyntaxLanguages()
        {
            // Plain text is added up front. Plain has no resource, so GetLanguage can only find it
            // among the languages already held.
            m_synlangcol = new SyntaxLanguageCollectionAdv();
            m_synlangcol.Add(SyntaxLanguage.PlainText);
        }
        #endregion

        #region Fields

        private SyntaxLanguageCollectionAdv m_synlangcol;
        private Stream m_ToadLangStream;

        public SyntaxLanguageCollectionAdv Languages
        {
            get { return m_synlangcol; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Finds the key first, so a value LanguageToKey does not know throws before anything is
        /// loaded. A language missing from the collection is read from an embedded resource, added
        /// and returned; one already present is returned by key.
        /// </summary>
        public SyntaxLanguage GetLanguage(Language language, bool bSemanticParsing)
        {
            SyntaxLanguage syntaxLanguage = null;
            string strKey = LanguageToKey(language);

            if (!Languages.Contains(strKey))
            {
                string strLanguageResource = string.Empty;
                // SQL and SQL_MS load the same resource file. TOAD_LANG has no case here and
                // reaches the default unless its key is already in the collection; the stream
                // overloads handle it instead.
                switch (language)
                {
                    case Language.SQL:
                        {
                            strLanguageResource = "Quest.Compare.Server.MSSQL.UI.SyntaxEditor." +
                                "Languages.Language.SQL.SqlServer.xml";
                            break;
                        }
                    case Language.SQL_MS_General:
                        {
                            strLanguageResource = "Quest.Compare.Server.MSSQL.UI.SyntaxEditor." +
                                "Languages.Language.SQL.SqlServer.General.xml";
                            break;
                        }
                    case Language.SQL_MS:
                        {
                            strLanguageResource = "Quest.Compare.Server.MSSQL.UI.SyntaxEditor." +
                                "Languages.Language.SQL.SqlServer.xml";
                            break;
                        }
                    case Language.SQL_My_General:
                        {
                            strLanguageResource = "Quest.Compare.Server.MSSQL.UI.SyntaxEditor." +
                                "Languages.Language.SQL.MySQL.General.xml";
                            break;
                        }
                    case Language.SQL_My:
                        {
                            strLanguageResource = "Quest.Compare.Server.MSSQL.UI.SyntaxEditor." +
                                "Languages.Language.SQL.MySQL.xml";
                            break;
                        }
                    case Language.SQL_DB2_General:
                        {
                            strLanguageResource = "Quest.Compare.Server.MSSQL.UI.SyntaxEditor." +
                                "Languages.Language.SQL.DB2.General.xml";
                            break;
                        }
                    case Language.SQL_DB2:
                        {
                            strLanguageResource = "Quest.Compare.Server.MSSQL.UI.SyntaxEditor." +
                                "Languages.Language.SQL.DB2.xml";
                            break;
                        }
                    case Language.SQL_ORACLE_General:
                        {
                            strLanguageResource = "Quest.Compare.Server.MSSQL.UI.SyntaxEditor." +
                                "Languages.Language.SQL.Oracle.General.xml";
                            break;
                        }
                    case Language.SQL_ORACLE:
                        {
                            strLanguageResource = "Quest.Compare.Server.MSSQL.UI.SyntaxEditor." +
                                "Languages.Language.SQL.Oracle.xml";
                            break;
                        }
                    case Language.XML:
                        {
                            strLanguageResource = "Quest.Compare.Server.MSSQL.UI.SyntaxEditor." +
                                "Languages.Language.XML.xml";
                            break;
                        }
                    case Language.VBScript:
                        {
                            strLanguageResource = "Quest.Compare.Server.MSSQL.UI.SyntaxEditor." +
                                "Languages.Language.VBScript.xml";
                            break;
                        }
                    case Language.CSharp_General:
                        {
                            strLanguageResource = "Quest.Compare.Server.MSSQL.UI.SyntaxEditor." +
                                "Languages.Language.CSharp.General.xml";
                            break;
                        }
                    case Language.CSharp:
                        {
                            strLanguageResource = "Quest.Compare.Server.MSSQL.UI.SyntaxEditor." +
                                "Languages.Language.CSharp.xml";
                            break;
                        }
                    case Language.JScript:
                        {
                            strLanguageResource = "Quest.Compare.Server.MSSQL.UI.SyntaxEditor." +
                                "Languages.Language.JScript.xml";
                            break;
                        }
                    case Language.Plain:
                        break;
                    default:
                        throw new ArgumentOutOfRangeException("language",
                            "Quest.Compare.Server.MSSQL.UI.SyntaxLanguages.GetLanguage() Unknown syntax language key string.");
                }

                // Later calls find the loaded language only under the key its XML defines, so the
                // cache is hit only when that key matches the string from LanguageToKey.
                if (language != Language.Plain)
                {
                    Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(strLanguageResource);
                    syntaxLanguage = DynamicSyntaxLanguage.LoadFromXml(stream, 0);
                    Languages.Add(syntaxLanguage);
                }
            }

            // Reached when the language was already present, or for Plain, which comes from the
            // constructor.
            if (syntaxLanguage == null)
                syntaxLanguage = Languages[strKey];

            return syntaxLanguage;
        }

        public SyntaxLanguage GetLanguage(Language language, bool bSemanticParsing, System.IO.Stream ToadLanguageStream)
        {
            if (language == Language.TOAD_LANG)
            {
                SyntaxLanguage syntaxLanguage = null;
                
                // A stream passed once is kept, so later calls may pass null and still get the
                // TOAD_LANG language.
                if (ToadLanguageStream != null)
                  m_ToadLangStream = ToadLanguageStream;

                if (m_ToadLangStream != null)
                {
                  // The stream is rewound before each read because it is parsed again on every
                  // call. The result is not added to Languages, so each call builds a new language
                  // object.
                  m_ToadLangStream.Seek(0, System.IO.SeekOrigin.Begin);
                  syntaxLanguage = DynamicSyntaxLanguage.LoadFromXml(m_ToadLangStream, 0);
                }
                else
                {
                    // With no stream ever supplied, TOAD_LANG falls back to plain text.
                    return GetLanguage(Language.Plain, bSemanticParsing);
                }

                return syntaxLanguage;
            }
            else
            {
                return GetLanguage(language, bSemanticParsing);
            }
        }
        public SyntaxLanguage GetLanguage(Language language, System.IO.Stream ToadLanguageStream)
        {
          return GetLanguage(language, false, ToadLanguageStream);
        }

        public SyntaxLanguage GetLanguage(Language language)
        {
            return GetLanguage(language, false);
        }

        /// <summary>
        /// These display names are the keys used to look languages up in Languages; KeyToLanguage
        /// maps them back.
        /// </summary>
        public string LanguageToKey(Language language)
        {
            string strKey;

            switch (language)
            {
                case Language.Plain:
                    strKey = "Plain Text";
                    break;
                case Language.SQL:
                    strKey = "SQL (General)";
                    break;
                case Language.SQL_MS_General:
                    strKey = "SQL Common (SQLServer)";
                    break;
                case Language.SQL_MS:
                    strKey = "SQL (SQLServer)";
                    break;
                case Language.SQL_My_General:
                    strKey = "SQL Common (MySQL)";
                    break;
                case Language.SQL_My:
                    strKey = "SQL (MySQL)";
                    break;
                case Language.SQL_DB2_General:
                    strKey = "SQL Common (DB2)";
                    break;
                case Language.SQL_DB2:
                    strKey = "SQL (DB2)";
                    break;
                case Language.SQL_ORACLE_General:
                    strKey = "SQL Common (Oracle)";
                    break;
                case Language.SQL_ORACLE:
                    strKey = "SQL (ORACLE)";
                    break;
                case Language.XML:
                    strKey = "XML (General)";
                    break;
                case Language.VBScript:
                    strKey = "VBScript (General)";
                    break;
                case Language.CSharp_General:
                    strKey = "C# Common";
                    break;
                case Language.CSharp:
                    strKey = "C# (General)";
                    break;
                case Language.JScript:
                    strKey = "JScript (General)";
                    break;
                case Language.TOAD_LANG:
                    strKey = "TOAD_LANG";
                    break;
                default:
                    throw new ArgumentOutOfRangeException("language",
                        "Quest.Compare.Server.MSSQL.UI.SyntaxLanguages.LanguageToKey() Unknown syntax language identificator.");
            }

            return strKey;
        }

        /// <summary>
        /// Reverses LanguageToKey for every member and also accepts the short key SQL for
        /// Language.SQL. Matching is exact and case-sensitive, and any other string throws.
        /// </summary>
        public static Language KeyToLanguage(string key)
        {
            Language language;
            switch (key)
            {
                case "Plain Text":
                    language = Language.Plain;
                    break;
                case "SQL":
                case "SQL (General)":
                    language = Language.SQL;
                    break;
                case "SQL Common (SQLServer)":
                    language = Language.SQL_MS_General;
                    break;
                case "SQL (SQLServer)":
                    language = Language.SQL_MS;
                    break;
                case "SQL Common (MySQL)":
                    language = Language.SQL_My_General;
                    break;
                case "SQL (MySQL)":
                    language = Language.SQL_My;
                    break;
                case "SQL Common (DB2)":
                    language = Language.SQL_DB2_General;
                    break;
                case "SQL (DB2)":
                    language = Language.SQL_DB2;
                    break;
                case "SQL Common (Oracle)":
                    language = Language.SQL_ORACLE_General;
                    break;
                case "SQL (ORACLE)":
                    language = Language.SQL_ORACLE;
                    break;
                case "XML (General)":
                    language = Language.XML;
                    break;
                case "VBScript (General)":
                    language = Language.VBScript;
                    break;
                case "C# Common":
                    language = Language.CSharp_General;
                    break;
                case "C# (General)":
                    language = Language.CSharp;
                    break;
                case "JScript (General)":
                    language = Language.JScript;
                    break;
                case "TOAD_LANG":
                    language = Language.TOAD_LANG;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("key",
                        "Quest.Compare.Server.MSSQL.UI.SyntaxLanguages.KeyToLanguage() " +
                            "Unknown syntax key identificator.");
            }

            return language;
        }
        #endregion
    }
}
