using System.Reflection;

namespace Quest.DBAdmin.Common.Sys
{
	/// <summary>
	/// An integer setting tied to an assembly (for example whether syntax colouring is on for the
	/// editors of that assembly), with an optional caller-defined tag.
	/// </summary>
	public class AssemblyParameter
	{
		private int m_parameter;
		private readonly Assembly m_linkedAssembly;
		private readonly object m_tag;

		public AssemblyParameter(int parameter, Assembly linkedAssembly, object tag)
		{
			m_parameter = parameter;
			m_linkedAssembly = linkedAssembly;
			m_tag = tag;
		}

		public int Parameter
		{
			get { return m_parameter; }
			set { m_parameter = value; }
		}

		/// <summary>
		/// Null means the setting applies to editors that name no assembly.
		/// </summary>
		public Assembly LinkedAssembly
		{
			get { return m_linkedAssembly; }
		}

		public object Tag
		{
			get { return m_tag; }
		}
	}
}
