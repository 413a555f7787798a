using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Quest.DBAdmin.Common;
using Quest.DBAdmin.Common.Repository;

namespace Quest.DBAdmin.Common.UI
{
	/// <summary>
    /// Сравниваемые документы
	/// </summary>
    /// <code lang="C#">
    /// <![CDATA[
    ///    ComparedDocsSE AxComparedDocs = new ComparedDocsSE(AxDocFirst, AxDocSecond);
    /// ]]></code>
    /// <seealso cref="ComparedDocsSE" />
	public class ComparedDocs : IComparedDocs, IDisposable
	{
		/// <summary>
		/// Первый документ
		/// </summary>
		/// <returns>Первый документ</returns>
		/// <value>Первый документ</value>
		/// <remarks>
		/// Первый документ
		/// </remarks>
		public virtual object DocFirst
		{
			get
			{
				return m_docDocFirst;
			}
			set
			{
				m_docDocFirst = value;
			}
		}
		/// <summary>
		/// Второй документ
		/// </summary>
		/// <returns>Второй документ</returns>
		/// <value>Второй документ</value>
		/// <remarks> Второй документ </remarks>
		public virtual object DocSecond
		{
			get
			{
				return m_docDocSecond;
			}
			set
			{
				m_docDocSecond = value;
			}
		}
		/// <summary>
		/// Размер текста первого документа
		/// </summary>
		/// <returns>Размер текста первого документа</returns>
		/// <remarks>Размер текста первого документа</remarks>
		public virtual int GetTextLengthFirst()
		{
			return this.GetTextLength(DocFirst);
		}
		/// <summary>
		/// Размер текста второго документа
		/// </summary>
		/// <returns>Размер текста второго документа</returns>
		/// <remarks>Размер текста второго документа</remarks>
		public virtual int GetTextLengthSecond()
		{
			return this.GetTextLength(DocSecond);
		}
		/// <summary>
		/// Размер текста документа
		/// </summary>
		/// <returns>Размер текста документа</returns>
		/// <remarks>Размер текста документа</remarks>
        /// <param name="oDocument">Документ</param>
		public virtual int GetTextLength(object oDocument)
		{
			// Base placeholder: always 0, because no document type is known here; subclasses
			// override with real access.
			return string.Empty.Length;
		}
		/// <summary>
		/// Взять текст первого документа
		/// </summary>
		/// <returns>Текст первого документа</returns>
		/// <remarks>Текст первого документа</remarks>
		public virtual string GetTextFirst()
		{
			return this.GetText(DocFirst);
		}
		/// <summary>
		/// Взять текст второго документов
		/// </summary>
		/// <returns>Текст второго документа</returns>
		/// <remarks>Текст второго документа</remarks>
		public virtual string GetTextSecond()
		{
			return this.GetText(DocSecond);
		}
		/// <summary>
		/// Взять текст документа
		/// </summary>
		/// <returns>Текст документа</returns>
		/// <remarks>Текст документа</remarks>
        /// <param name="oDocument">Документ</param>
		public virtual string GetText(object oDocument)
		{
			// Base placeholder: always an empty string, so AddText here returns only the appended
			// text.
			return string.Empty;
		}
		/// <summary>
		/// Задать текст в первом документов
		/// </summary>
		/// <returns>
		/// Успешность установки
		/// </returns>
        /// <param name="sText">Текст</param>
		/// <remarks> Задает текст в первом документов</remarks>
		public virtual bool SetTextFirst(string sText)
		{
			return this.SetText(DocFirst, sText);
		}
		/// <summary>
		/// Задать текст в второй документах
		/// </summary>
		/// <returns>
		/// Успешность установки
		/// </returns>
        /// <param name="sText">Текст</param>
		/// <remarks> Задает текст в второй документах</remarks>
		public virtual bool SetTextSecond(string sText)
		{
			return this.SetText(DocSecond, sText);
		}
		/// <summary>
		/// Задать текст документа
		/// </summary>
		/// <returns>Задать текст документа</returns>
        /// <param name="sText">Текст</param>
        /// <param name="oDocument">Документ</param>
		/// <remarks>Задать текст документа</remarks>
		public virtual bool SetText(object oDocument, string sText)
		{
			// Base placeholder: reports success without storing anything, so ClearText and AddText
			// have no effect in this class.
			return true;
		}
		/// <summary>
		/// Прибавить текст в первый документ
		/// </summary>
		/// <param name="sText">Текст</param>
		/// <returns>
		/// Успешность добавления текста
		/// </returns>
		/// <remarks>
		/// Прибавить текст в первый документ
		/// </remarks>
		public virtual bool AddTextFirst(ref string sText)
		{
			return this.AddText(DocFirst, ref sText);
		}
		/// <summary>
		/// Прибавить текст во второй документ
		/// </summary>
		/// <param name="sText">Текст</param>
		/// <returns>
		/// Успешность добавления текста
		/// </returns>
		/// <remarks>
		/// Прибавить текст во второй документ
		/// </remarks>
		public virtual bool AddTextSecond(ref string sText)
		{
			return this.AddText(DocSecond, ref sText);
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
		public virtual bool AddText(object oDocument, ref string sText)
		{
			// Appends by reading the whole text and writing it back, so cost grows with document
			// size; subclasses that override GetText and SetText change what this does.
			return this.SetText(oDocument, this.GetText(oDocument) + sText);
		}
		/// <summary>
		///  Очищает первый текстовый документ
		/// </summary>
		/// <remarks>
		///  Очищает первый текстовый документ
		/// </remarks>
		public virtual void ClearTextFirst()
		{
			this.ClearText(DocFirst);
		}

        /// <summary>
        ///  Очищает второй текстовый документ
        /// </summary>
        /// <remarks>
        ///  Очищает второй текстовый документ
        /// </remarks>
        public virtual void ClearTextSecond()
        {
            this.ClearText(DocSecond);
        }

        /// <summary>
        /// Очищает текстовый документ
        /// </summary>
        /// <param name="oDocument">Документ</param>
        /// <remarks>
        /// Очищает текстовый документ
        /// </remarks>
        public virtual void ClearText(object oDocument)
        {
            // Clearing is SetText with an empty string, so an override of SetText also decides how
            // clearing behaves.
            this.SetText(oDocument, string.Empty);
        }

        /// <summary>
        /// Очищает текстовые документы
        /// </summary>
        /// <remarks>
        /// Очищает текстовые документы
        /// </remarks>
		public virtual void ClearTexts()
		{
			// First document is cleared before the second; an exception from the first leaves the
			// second untouched.
			this.ClearTextFirst();
			this.ClearTextSecond();
		}
        /// <summary>
        /// Захватывает документ (блокирует для работы)
        /// </summary>
        /// <returns>Счетчик блокировки</returns>
        public virtual int BeginUpdate() 
        {
            // Returns the count after the increment, e.g. 0 becomes 1 on the first call.
            return m_nUpdateLockCount += 1;
        }

        /// <summary>
        /// Освобождает документ (разблокирует для работы)
        /// </summary>
        /// <returns>Счетчик блокировки</returns>
        public virtual int EndUpdate()
        {
            // Not guarded against going below zero; an unmatched EndUpdate makes the count
            // negative.
            --m_nUpdateLockCount;
            return m_nUpdateLockCount;
        }
        
        /// <summary>
        /// Счетчик блокировки
        /// </summary>
        /// <returns>Счетчик блокировки</returns>
        public virtual int UpdateLockCount
        {
            get
            {
                return m_nUpdateLockCount;
            }
        }
		///<summary>
		///Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
		///</summary>
		///<filterpriority>2</filterpriority>
		public virtual void Dispose() 
        {
            // Only calls Dispose(bool) with true; there is no finalizer, so the false path is
            // never taken by this class.
            Dispose(true);
        }
		/// <summary>Освобождает ресурсы, используемые объектом.</summary>
		/// <param name="disposing">true для освобождения управляемых и неуправляемых ресурсов, false для освобождения только неуправляемых ресурсов.</param>
        protected virtual void Dispose(bool disposing) 
        {
        
        }
		private object m_docDocFirst;
		private object m_docDocSecond;
		private int m_nUpdateLockCount;
	}
}
