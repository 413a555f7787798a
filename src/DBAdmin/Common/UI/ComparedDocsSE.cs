using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Quest.DBAdmin.Common;
using Quest.DBAdmin.Common.Repository;

namespace Quest.DBAdmin.Common.UI
{
    /// <summary>
    /// Сравниваемые документы SyntaxEditor
    /// </summary>
    /// <code lang="C#">
    /// <![CDATA[
    ///    ComparedDocsSE AxComparedDocs = new ComparedDocsSE(AxDocFirst, AxDocSecond);
    /// ]]></code>
    /// <seealso cref="ComparedDocs" />
    public class ComparedDocsSE : ComparedDocs, IComparedDocsSE
    {
		/// <summary>
		/// Конструктор
		/// </summary>
		/// <example>
		/// <code lang="VB">
		/// <![CDATA[
		/// Dim comparedDocuments As New ComparedDocsSE()
		/// ]]></code>
		/// <code lang="C#">
		/// <![CDATA[
		/// ComparedDocsSE comparedDocuments = new ComparedDocsSE();
		/// ]]></code>
		/// </example>
		/// <seealso cref="DocFirst" />
		/// <seealso cref="DocSecond" />
		/// <remarks>
        /// Создает экземпляр класса ComparedDocsSE.
		/// </remarks>
		public ComparedDocsSE() 
            : this(null, null, 0)
        {
	    }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="docFirst">Первый документ</param>
        /// <param name="docSecond">Второй документ</param>
        /// <example>
        /// <code lang="VB">
        /// <![CDATA[
        /// Dim comparedDocuments As New ComparedDocsSE(ADocFirst, ADocSecond)
        /// ]]></code>
        /// <code lang="C#">
        /// <![CDATA[
        /// ComparedDocsSE comparedDocuments = new ComparedDocsSE(ADocFirst, ADocSecond);
        /// ]]></code>
        /// </example>
        /// <seealso cref="DocFirst" />
        /// <seealso cref="DocSecond" />
        /// <remarks>
        /// Создает экземпляр класса ComparedDocsSE.
        /// </remarks>
        public ComparedDocsSE(object docFirst, object docSecond) 
            : this(docFirst, docSecond, 0)
        {
        }

        /// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="docFirst">Первый документ</param>
		/// <param name="docSecond">Второй документ</param>
        /// <param name="nInitLength">Начальный размер текста (не используется)</param>
        /// <example>
        /// <code lang="VB">
        /// <![CDATA[
        /// Dim comparedDocuments As New ComparedDocsSE(ADocFirst, ADocSecond, 0)
        /// ]]></code>
        /// <code lang="C#">
        /// <![CDATA[
        /// ComparedDocsSE comparedDocuments = new ComparedDocsSE(ADocFirst, ADocSecond, 0);
        /// ]]></code>
        /// </example>
		/// <seealso cref="DocFirst" />
		/// <seealso cref="DocSecond" />
		/// <remarks>
        /// Создает экземпляр класса ComparedDocsSE.
		/// </remarks>
        public ComparedDocsSE(object docFirst, object docSecond, int nInitLength)
        {
            // The initial-length argument is ignored; only the two documents are stored.
            this.DocFirst = docFirst;
            this.DocSecond = docSecond;
        }

        /// <summary>
        /// Размер текста документа
        /// </summary>
        /// <returns>Размер текста документа</returns>
        /// <remarks>Размер текста документа</remarks>
        /// <param name="oDocument">Документ</param>
        public override int GetTextLength(object oDocument)
        {
            // Each document must implement ITextDocument; any other object throws
            // InvalidCastException, and null throws NullReferenceException.
            return ((ITextDocument)oDocument).GetTextLength();
        }
        
		/// <summary>
		/// Взять текст документа
		/// </summary>
		/// <returns>Текст документа</returns>
		/// <remarks>Текст документа</remarks>
        /// <param name="oDocument">Документ</param>
        public override string GetText(object oDocument)
        {
            return ((ITextDocument)oDocument).GetText();
        }

		/// <summary>
		/// Задать текст документа
		/// </summary>
		/// <returns> Задать текст документа</returns>
		/// <remarks> Задать текст документа</remarks>
        /// <param name="sText">Текст</param>
        /// <param name="oDocument">Документ</param>
        public override bool SetText(object oDocument, string sText)
        {
            return ((ITextDocument)oDocument).SetText(sText);
        }

		/// <summary>
		/// Прибавить текст в документ
		/// </summary>
		/// <param name="sText">Текст</param>
		/// <param name="oDocument">Документ</param>
		/// <returns>
		/// Успешность добавления текста
		/// </returns>
		/// <remarks>
		/// Прибавить текст в документ
		/// </remarks>
        public override bool AddText(object oDocument, ref string sText)
        {
            // Delegates to the document's own AddText instead of the base read-and-rewrite, and
            // leaves sText unchanged despite the ref.
            return ((ITextDocument)oDocument).AddText(sText);
        }

        /// <summary>
        /// Захватывает документ (блокирует для работы)
        /// </summary>
        /// <returns>Счетчик блокировки</returns>
        public override int BeginUpdate() 
        {
            // Both documents are locked before the counts are compared, so on mismatch both have
            // already been incremented when the exception is thrown.
            int nLockCountFirst = ((ITextDocument)this.DocFirst).BeginUpdate();
            int nLockCountSecond = ((ITextDocument)this.DocSecond).BeginUpdate();
            // The two documents must keep equal lock counts; e.g. 1 and 2 means they were locked
            // separately, and the exception is raised.
            if (nLockCountFirst != nLockCountSecond)
                throw new System.ApplicationException("Quest.DBAdmin.Common.UI.ComparedDocsSE.BeginUpdate: Documents locks counts error.");
            // Uses the documents' counts; the base-class counter m_nUpdateLockCount is not changed
            // here.
            return nLockCountFirst;
        }

        /// <summary>
        /// Освобождает документ (разблокирует для работы)
        /// </summary>
        /// <returns>Счетчик блокировки</returns>
        public override int EndUpdate()
        {
            // Both documents are unlocked before comparing, so a mismatch exception still leaves
            // both decremented.
            int nLockCountFirst = ((ITextDocument)this.DocFirst).EndUpdate();
            int nLockCountSecond = ((ITextDocument)this.DocSecond).EndUpdate();
            if (nLockCountFirst != nLockCountSecond)
                throw new System.ApplicationException("Quest.DBAdmin.Common.UI.ComparedDocsSE.EndUpdate: Documents locks counts error.");
            return nLockCountFirst;
        }
   }
}
