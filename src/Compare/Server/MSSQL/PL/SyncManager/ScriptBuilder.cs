/*
 * Expands line-based templates into a SQL synchronization script that builds up in a
 * StringBuilder. AddTemplate loads a template's lines and hands them to processCommands. That
 * method treats lines starting with "##" (after leading blanks) as commands: if/else/endif,
 * foreach/endfor, text/endtext, include, define/undefine, remark, region and endregion. It passes
 * every other line to addWithParams, which replaces each "<% ... %>" parameter with the SQL
 * literal that getString builds. Parameter paths and conditions walk a ConsolidateObject tree
 * through getObject, and the "old" and "new" prefixes pick FirstObject or SecondObject according
 * to Direction, which is read during expansion and so must be set before AddTemplate. The output
 * buffer, the indentation, the line counter and the options table passed in are shared by all
 * nested blocks and included templates.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Text;
using System.Collections;
using System.Collections.Specialized;

using Quest.Compare.Server.MSSQL.PL.Components;
using Quest.Compare.Server.MSSQL.PL.Interfaces;
using Quest.Compare.Server.MSSQL.PL.Enumerators;

namespace Quest.Compare.Server.MSSQL.PL.SyncManager
{
	/// <summary>
	/// Builds a synchronization script from templates.
	/// </summary>
	public class ScriptBuilder
	{
		/// <summary>
		/// Each IndentInc adds one of these to m_indent, and IndentDec strips one, so the
		/// indentation depth equals the length of m_indent.
		/// </summary>
		private const char c_indentChar = '\t';

		/// <summary>
		/// Name of regions in the template file
		/// </summary>
		private const string c_region_beg = "--region";
		/// <summary>
		/// BeginRegion writes "--region caption", and EndRegion writes this marker only while
		/// m_regions still holds an open caption.
		/// </summary>
		private const string c_region_end = "--endregion";

		/// <summary>
		/// Path prefixes: "old" and "new" select one side of a compared pair through
		/// getOldObject/getNewObject, while "all" takes children whatever sides they have.
		/// </summary>
		private const string c_prefix_old = "old";
		private const string c_prefix_new = "new";
		private const string c_prefix_all = "all";

		/// <summary>
		/// Parameter delimiters inside template lines, e.g. "&lt;% old.name %&gt;"; the text
		/// between them is trimmed and lowercased before evaluation.
		/// </summary>
		private const string c_param_beg = "<%";
		private const string c_param_end = "%>";
		/// <summary>
		/// Text that the remark command substitutes for "##remark" in the template line.
		/// </summary>
		private const string c_remark_beg = "-- ";
		private const string c_remark_end = "";

		/// <summary>
		/// Once SyncManager.PreviewMode is set, every counted line beyond this many is dropped
		/// without notice.
		/// </summary>
		private const int c_previewLinesMax = 200;

		/// <summary>
		/// With FirstToSecond, "new" resolves to FirstObject and "old" to SecondObject; with any
		/// other value the two are swapped.
		/// </summary>
		private SyncDirection m_direction;

		/// <summary>
		/// Counts every line requested through AppendLine, NewLine and addWithParams, including
		/// lines dropped in preview, and it is only compared against c_previewLinesMax.
		/// </summary>
		private int m_lineNumber;

		private StringBuilder m_script = new StringBuilder();
		/// <summary>
		/// Holds region captions only so that EndRegion can tell whether a BeginRegion is still
		/// open; an unmatched EndRegion writes nothing.
		/// </summary>
		private Stack m_regions = new Stack();
		private string m_indent = string.Empty;

		/// <summary>
		/// Only the remark, region and endregion template commands consult this flag; AppendRemark,
		/// BeginRegion and EndRegion write their lines regardless.
		/// </summary>
		private bool m_includeComments = true;

		public ScriptBuilder()
		{
		}

		public SyncDirection Direction
		{
			get { return m_direction; }
			set { m_direction = value; }
		}

		/// <summary>
		/// Gets the script
		/// </summary>
		public string Script
		{
			// Builds a new string on each call, so the result is a snapshot that does not follow
			// later appends.
			get	{ return m_script.ToString(); }
		}

		/// <summary>
		/// Gets or sets flag indicating whether comments should be included into generated script
		/// </summary>
		public bool IncludeComments
		{
			get { return m_includeComments; }
			set { m_includeComments = value; }
		}

		/// <summary>
		/// Clear the script
		/// </summary>
		public void Clear()
		{
			// Replaces the buffer and empties the region stack; the indentation and the Direction
			// setting are left as they are.
			m_script = new StringBuilder();
			m_regions.Clear();
		}

		/// <summary>
		/// Begin script region
		/// </summary>
		/// <param name="caption">Region name</param>
		public void BeginRegion(string caption)
		{
			m_regions.Push(caption);
			// The caption is pushed before the line is written, so even when preview truncation
			// drops the line, a later EndRegion still finds an open region.
			AppendLine(c_region_beg + ' ' + caption);
		}

		/// <summary>
		/// End script region
		/// </summary>
		public void EndRegion()
		{
			if (m_regions.Count > 0)
			{
				m_regions.Pop();
				AppendLine(c_region_end);
			}
		}

		/// <summary>
		/// Place a remark line in a script buffer
		/// </summary>
		/// <param name="text">Remark text</param>
		public void AppendRemark(string text)
		{
			// Example: AppendRemark("Tables") writes "-- Tables" after the current indentation.
			AppendLine(c_remark_beg+text);
		}

		/// <summary>
		/// Place a text line in a script buffer
		/// </summary>
		/// <param name="text">Line text</param>
		public void AppendLine(string text)
		{
			// The counter advances before the preview check, so lines past the cap keep
			// incrementing it.
			m_lineNumber++;
			if ( SyncManager.PreviewMode && m_lineNumber > c_previewLinesMax )
				return;

			m_script.Append(m_indent + text + Environment.NewLine);
		}

		/// <summary>
		/// Place an empty line in a script buffer
		/// </summary>
		public void NewLine()
		{
			// An empty line counts toward the preview cap too, but it gets no indentation.
			m_lineNumber++;
			if ( SyncManager.PreviewMode && m_lineNumber > c_previewLinesMax )
				return;

			m_script.Append(Environment.NewLine);
		}

		/// <summary>
		/// Increase indentation for the next line
		/// </summary>
		public void IndentInc()
		{
			m_indent += c_indentChar;
		}

		/// <summary>
		/// Decrease indentation for the next line
		/// </summary>
		public void IndentDec()
		{
			// Calling this at zero indentation has no effect, so the length never drops below
			// zero.
			if ( m_indent.Length > 0 )
				m_indent = m_indent.Substring(0, m_indent.Length-1);
		}

		/// <summary>
		/// Place an template from disk in a script buffer
		/// </summary>
		/// <param name="syncObject">Source comparing object</param>
		/// <param name="options">Options hashtable</param>
		/// <param name="templateFile">Template file name</param>
		public void AddTemplate(ConsolidateObject syncObject, Hashtable options, string templateFile)
		{
			// Starts from an empty list, so includeFile puts the template at position zero; if
			// FileCache returns null for the file, the method writes nothing.
			StringCollection template = new StringCollection();

			includeFile(template, 0, templateFile);
			processCommands(template, syncObject, options);
		}

		/// <summary>
		/// Process commands embedded into template
		/// </summary>
		/// <param name="lines">Template text</param>
		/// <param name="syncObject">Source comparing object</param>
		/// <param name="options">Options hashtable</param>
		private void processCommands(StringCollection lines, ConsolidateObject syncObject, Hashtable options)
		{
			// Block commands set i to their closing line so that the loop increment steps past it;
			// the lines inside a block are handled only by the recursive call.
			for ( int i = 0; i < lines.Count; i++ )
			{
				string line = lines[i];

				if ( ProcessorCommand.IsCommand(line) )
				{
					ProcessorCommand cmd = new ProcessorCommand(line);

					switch ( cmd.Command )
					{
						// ReplaceCommand swaps "##remark" for "-- " and keeps the surrounding
						// text, then parameters are substituted; e.g. "##remark Table <%name%>"
						// becomes "--  Table " followed by the value.
						case "remark": 
							// Skipping with continue here means the line is not counted toward the
							// preview cap either.
							if ( !IncludeComments ) continue;
							addWithParams(cmd.ReplaceCommand(c_remark_beg), syncObject);
							break;

						case "region":
							if ( !IncludeComments ) continue;
							addWithParams(cmd.ReplaceCommand(c_region_beg), syncObject);
							break;

						case "endregion": 
							if ( !IncludeComments ) continue;
							addWithParams(cmd.ReplaceCommand(c_region_end), syncObject);
							break;

						// ##if old.exists...
						// ##  command1
						// ##else
						// ##  command2
						// ##endif
						//
						case "if":
						{
							// findElse returns the matching endif's index when there is no else at
							// this nesting level, so else_index < end_index holds only when this
							// if has its own else.
							int	end_index = findEndIf(lines, i);
							int	else_index = findElse(lines, i);
							StringCollection	block = null;

							if ( parseIfParam(cmd.Param.ToLower(), syncObject, options) )
							{
								// The true branch is the lines strictly between the if and its
								// else (or its endif when there is no else).
								block = extractBlock(lines, i, ((else_index < end_index) ? else_index : end_index));
							}
							else
							{
								// When there is no else, the false case produces no block, and the
								// whole if/endif range is skipped.
								if ( else_index < end_index )
									block = extractBlock(lines, else_index, end_index);
							}

							if ( block != null )
								processCommands(block, syncObject, options);

							// When no endif is found, end_index equals lines.Count, and the rest
							// of the template is consumed by this if.
							i = end_index;	// skip to ##endif
						}

						break;
						
						// ##foreach new:Tables
						// ##  command1
						// ##endfor
						//
						case "foreach":
						{
							int	end_index = findEndFor(lines, i);
							StringCollection	block = extractBlock(lines, i, end_index);
							string	param = string.Empty;
							string	parent = string.Empty;

							// Example: "##foreach old.columns" gives param "old" and parent
							// "columns", so children of the "columns" object that have no old side
							// are skipped. "all.x" and a bare "x" apply no side filter, and a bare
							// prefix iterates the current object's own children.
							if ( cmd.Param.ToLower().StartsWith(c_prefix_all+'.') )
							{
								param = string.Empty;
								parent = cmd.Param.ToLower().Substring(c_prefix_all.Length + 1);
							}
							else
							{
								if ( cmd.Param.ToLower() == c_prefix_all )
								{
									param = string.Empty;
									parent = string.Empty;
								}
								else if ( cmd.Param.ToLower().StartsWith(c_prefix_old+'.') )
								{
									param = c_prefix_old;
									parent = cmd.Param.ToLower().Substring(c_prefix_old.Length + 1);
								}
								else if ( cmd.Param.ToLower() == c_prefix_old )
								{
									param = c_prefix_old;
									parent = string.Empty;
								}
								else if ( cmd.Param.ToLower().StartsWith(c_prefix_new+'.') )
								{
									param = c_prefix_new;
									parent = cmd.Param.ToLower().Substring(c_prefix_new.Length + 1);
								}
								else if ( cmd.Param.ToLower() == c_prefix_new )
								{
									param = c_prefix_new;
									parent = string.Empty;
								}
								else
								{
									param = string.Empty;
									parent = cmd.Param.ToLower();
								}
							}

							// If the path does not resolve or the object has no children, the
							// block is emitted zero times but is still skipped.
							ConsolidateObject	parentObject = getObject(parent, syncObject);

							if ( parentObject != null && parentObject.HasChildObjects )
							{
								foreach ( ConsolidateObject childObject in parentObject.ChildObjects )
								{
									if ( param == c_prefix_old && getOldObject(childObject) == null )
										continue;

									if ( param == c_prefix_new && getNewObject(childObject) == null )
										continue;

									// Each child becomes the current object for the block, so
									// paths inside the loop body resolve relative to that child.
									processCommands(block, childObject, options);
								}
							}

							i = end_index;
						}
						break;

						// ##include foldername/fileame.template
						//
						case "include":
							// The included template expands in place, sharing this object, the
							// options table and the output buffer; includes can nest because
							// AddTemplate calls back into processCommands.
							if ( cmd.Param != string.Empty )
							{
								AddTemplate(syncObject, options, cmd.Param);
							}
							break;

						// ##define MY_COMMENT
						//
						case "define":
							// Keys are lowercased and stored with a null value, because the
							// "defined" condition tests only whether the key is present; defining
							// an existing key changes nothing.
							if ( cmd.Param != string.Empty && !options.ContainsKey(cmd.Param.ToLower()) )
								options[cmd.Param.ToLower()] = null;
							break;

						// ##undefine MY_COMMENT
						//
						case "undefine":
							if ( cmd.Param != string.Empty && options.ContainsKey(cmd.Param.ToLower()) )
								options.Remove(cmd.Param.ToLower());
							break;

						// ##text
						//  some text to put to a SQL variable
						// ##endtext
						//
						case "text":
						{
							// Renders the enclosed lines, with their commands and parameters, into
							// a temporary buffer, then re-emits the output as N'...' literals
							// chained with '+', forming a single string expression.
							int	end_index = findEndText(lines, i);
							StringCollection	block = extractBlock(lines, i, end_index);

							// create new string buffer
							StringBuilder old_buffer = m_script;
							// Swapping the field redirects every append made by the nested
							// processCommands into the temporary buffer; the outer buffer is
							// restored right after, before anything else is written.
							m_script = new StringBuilder();

							// dump block to new buffer
							processCommands(block, syncObject, options);

							// get data from new buffer
							StringBuilder new_buffer = m_script;

							// restore old buffer
							m_script = old_buffer;

							// split text to lines
							string[]	lines_array = new_buffer.ToString().Replace("\r","").Split(new char [] {'\n'});
							// Carriage returns are removed before splitting on '\n', and the
							// trailing blank entries, including the empty one after the final
							// newline, are then dropped.
							int	lines_count = lines_array.Length;

							// remove empty tail
							while ( lines_count > 0 && lines_array[lines_count-1].Trim() == string.Empty )
								lines_count--;

							// add text line by line
							for ( int l = 0; l < lines_count; l++ )
							{
								int pos = 0;	
								string	str;

								// Each line is cut into fragments of at most 256 characters. A
								// 600-character line yields fragments of 256, 256 and 88; the
								// first two end with "'+", and the last ends with " '+", or with
								// "'" if it is the block's final line. An empty line still emits
								// "N' '+".
								do
								{
									// text cannot be more than 256 chars
									// so break longer lines
									if ( pos + 256 > lines_array[l].Length )
										str = lines_array[l].Substring(pos);
									else
										str = lines_array[l].Substring(pos, 256);

									// pos advances by the raw fragment length before quotes are
									// doubled, so escaping never shifts the cut points.
									pos += str.Length;

									// escape single quotes
									str = "N'" + str.Replace("'", "''");
									
									if ( pos >= lines_array[l].Length )
									{
										// last fragment of the line
										if ( l == lines_count-1 )	// last line in the block
										{
											str += '\'';
										}
										else
										{
											str += " \'+";
										}
									}
									else
									{
										// not the last fragment of the line
										str += "\'+";
									}

									// add text fragment
									AppendLine(str);
								} while ( pos < lines_array[l].Length );
							}
							
							// Leaving i at the endtext line makes the loop continue after the
							// block.
							i = end_index;	// skip to ##endtext
						}
						break;
					}
				}
				else
				{
					// Ordinary lines get the current indentation and parameter substitution; there
					// is no IncludeComments check on this path.
					addWithParams(line, syncObject);
				}
			}
		}

		/// <summary>
		/// Choose object to show according to assigned options
		/// </summary>
		/// <param name="syncObject">Source comparing object</param>
		/// <returns>Old object or <c>null</c></returns>
		private IBrowsableObject getOldObject(ConsolidateObject syncObject)
		{
			// Returns the side treated as the source being replaced: SecondObject under
			// FirstToSecond, otherwise FirstObject. A null pair gives null, so callers can chain
			// it after a failed getObject.
			if (syncObject == null)
				return null;

			if (m_direction == SyncDirection.FirstToSecond)
				return syncObject.SecondObject;
			else
				return syncObject.FirstObject;
		}

		/// <summary>
		/// Choose object to show according to assigned options
		/// </summary>
		/// <param name="syncObject">Source comparing object</param>
		/// <returns>New object or <c>null</c></returns>
		private IBrowsableObject getNewObject(ConsolidateObject syncObject)
		{
			// Mirror of getOldObject: FirstObject under FirstToSecond, otherwise SecondObject.
			if (syncObject == null)
				return null;

			if (m_direction == SyncDirection.FirstToSecond)
				return syncObject.FirstObject;
			else
				return syncObject.SecondObject;
		}

		/// <summary>
		/// Append a text line to file, replacing parameters to output text
		/// </summary>
		/// <param name="line">Text from file </param>
		/// <param name="syncObject">Source comparing object</param>
		private void addWithParams(string line, ConsolidateObject syncObject)
		{
			// Copies the literal text between "<%" and "%>" pairs and appends getString's result
			// for each one. Example: "DROP TABLE <%old.name%>" becomes "DROP TABLE " followed by
			// the quoted old name. A line with no parameter is written unchanged.
			m_lineNumber++;
			if ( SyncManager.PreviewMode && m_lineNumber > c_previewLinesMax )
				return;

			m_script.Append(m_indent);

			int	beg = 0;
			int	end = 0;

			while ( true )
			{
				beg = line.IndexOf(c_param_beg, beg);

				if ( beg < 0 )
				{
					if ( end == 0 )
					{
						m_script.Append(line + Environment.NewLine);
						return;
					}
					else
					{
						m_script.Append(line.Substring(end));
						break;
					}
				}

				m_script.Append(line.Substring(end, beg-end));

				beg += c_param_beg.Length;

				end = line.IndexOf(c_param_end, beg);

				if ( end < 0 )
				{
					// An opening "<%" with no closing "%>" is copied verbatim from the "<%" to the
					// end of the line.
					m_script.Append(line.Substring(beg-c_param_beg.Length));
					break;
				}

				// walk parameters
				string	param = line.Substring(beg, end-beg).Trim().ToLower();
				end += c_param_end.Length;

				m_script.Append(getString(param, syncObject));
			}

			m_script.Append(Environment.NewLine);
		}

		/// <summary>
		/// Replace parameters in the text by evaulated values
		/// </summary>
		/// <param name="line">Source text</param>
		/// <param name="syncObject">Source comparing object</param>
		/// <returns>Text with parameters replaced by their values</returns>
		private string setParams(string line, ConsolidateObject syncObject)
		{
			// Same scanning as addWithParams, but the result is returned instead of written;
			// parseIfCondition uses it to substitute parameters in comparison operands.
			string	result = string.Empty;
			int	beg = 0;
			int	end = 0;

			while ( true )
			{
				beg = line.IndexOf(c_param_beg, beg);

				if ( beg < 0 )
				{
					if ( end == 0 )
					{
						return line;
					}
					else
					{
						result += line.Substring(end);
						break;
					}
				}

				result += line.Substring(end, beg-end);

				beg += c_param_beg.Length;

				end = line.IndexOf(c_param_end, beg);

				if ( end < 0 )
				{
					result += line.Substring(beg-c_param_beg.Length);
					break;
				}

				// walk parameters
				string	param = line.Substring(beg, end-beg).Trim().ToLower();
				end += c_param_end.Length;

				result += getString(param, syncObject);
			}

			return result;
		}

		/// <summary>
		/// Gets sub-object of specified object accroding with its path
		/// </summary>
		/// <param name="name">Path relative to source object</param>
		/// <param name="syncObject">Source object</param>
		/// <param name="priority">Name of branch to proritize in case of common property</param>
		/// <returns><see cref="IBrowsableObject"/> specified</returns>
		private IBrowsableObject getObjectMember(string name, ConsolidateObject syncObject, string priority)
		{
			// Strips an "old"/"new" prefix, resolves the rest of the path with getObject, then
			// picks a side. Without a prefix, the priority side wins if it exists; otherwise
			// whichever single side exists. When both or neither exist, the new side is returned,
			// which is null in the neither case.
			string	direction;
			string	memberName;

			if ( name.StartsWith(c_prefix_old+'.') )
			{
				direction = c_prefix_old;
				memberName = name.Substring(c_prefix_old.Length + 1);
			}
			else if ( name == c_prefix_old )
			{
				direction = c_prefix_old;
				memberName = string.Empty;
			}
			else if ( name.StartsWith(c_prefix_new+'.') )
			{
				direction = c_prefix_new;
				memberName = name.Substring(c_prefix_new.Length + 1);
			}
			else if ( name == c_prefix_new )
			{
				direction = c_prefix_new;
				memberName = string.Empty;
			}
			else
			{
				direction = string.Empty;
				memberName = name;
			}

			ConsolidateObject	consolidateObject = getObject(memberName, syncObject);

			if ( direction == c_prefix_old )
			{
				return getOldObject(consolidateObject);
			}
			else if ( direction == c_prefix_new )
			{
				return getNewObject(consolidateObject);
			}
			else
			{
				if ( priority == c_prefix_old && getOldObject(consolidateObject) != null )
					return getOldObject(consolidateObject);
				else if ( priority == c_prefix_new && getNewObject(consolidateObject) != null )
					return getNewObject(consolidateObject);
				else if ( getOldObject(consolidateObject) == null && getNewObject(consolidateObject) != null )
					return getNewObject(consolidateObject);
				else if ( getOldObject(consolidateObject) != null && getNewObject(consolidateObject) == null )
					return getOldObject(consolidateObject);
				else
					return getNewObject(consolidateObject);
			}
		}

		/// <summary>
		/// Gets sub-object of object accroding with path
		/// </summary>
		/// <param name="name">Path relative to source object</param>
		/// <param name="obj">Sourcse object</param>
		/// <returns>SyncObject specified</returns>
		private ConsolidateObject getObject(string name, ConsolidateObject obj)
		{
			// Walks a dot-separated path one segment at a time, recursing on the rest. Example:
			// "parent.columns.id" goes to obj.Parent, then its child "columns", then that child's
			// "id". An empty path returns obj itself, and any step that does not yield a
			// ConsolidateObject ends the walk with null.
			if ( obj == null )
				return null;

			if ( name == string.Empty )
				return obj;

			string	member;
			string	memberName;

			// path delimiter position
			int	i = name.IndexOf('.');

			if ( i < 0 )
			{
				member = name;
				memberName = string.Empty;
			}
			else
			{
				member = name.Substring(0,i).Trim();
				memberName = name.Substring(i+1).Trim();
			}

			// find object according to path
			if ( member == "parent" )
			{
				return getObject(memberName, obj.Parent as ConsolidateObject);
			}
			else if ( member == "root" )
			{
				return getObject(memberName, obj.Root as ConsolidateObject);
			}
			else if ( member == "serverobject" )
			{
				return getObject(memberName, obj.ServerObject as ConsolidateObject);
			}
			else if ( obj.HasChildObjects )
			{
				return getObject(memberName, obj.ChildObjects[member] as ConsolidateObject);
			}

			// A named segment on an object without children cannot be resolved.
			return null;
		}

		/// <summary>
		/// Gets the value of specified object and its property
		/// </summary>
		/// <param name="name">Object name and property name</param>
		/// <param name="syncObject">Source object</param>
		/// <returns>Property value</returns>
		private object getValue(string name, ConsolidateObject syncObject)
		{
			// name.xxx
			// #propertyName#
			// name#propertyName#
			// name
			
			bool gettingName = false;
			
			// Three kinds of value: a ".name" suffix or a bare "name" returns the object's Name,
			// preferring the old side; "path#prop#" returns GetProperty("prop"); anything else
			// returns ItemData, unwrapped when it is a PropertyValue. Example: "old#type#" gives
			// propertyName "type" and path "old".
			if ( name.EndsWith(".name") )
			{
				gettingName = true;
				name = name.Substring(0,name.LastIndexOf('.'));
			}
			else if ( name == "name" )
			{
				gettingName = true;
				name = string.Empty;
			}

			bool gettingProperty = false;
			string propertyName = string.Empty;
			
			if( name.EndsWith("#") )
			{
				gettingProperty = true;
				propertyName = name.Substring(name.IndexOf('#')+1,name.LastIndexOf('#')-name.IndexOf('#')-1);
				name = name.Substring(0,name.IndexOf('#'));
			}
			
			IBrowsableObject	obj = getObjectMember(name, syncObject, (gettingName ? c_prefix_old : string.Empty));
			
			// A missing path or side yields null here, which getString renders as NULL.
			if ( obj == null )
				return null;

			// get desired value
			if ( gettingName )
			{
				return obj.Name;
			}
			if ( gettingProperty )
			{
				return obj.GetProperty(propertyName);
			}
			else
			{
				if ( obj.ItemData == null )
					return null;

				if ( obj.ItemData is PropertyValue )
				{
					return (obj.ItemData as PropertyValue).Value;
				}
				else
				{
					return obj.ItemData;
				}
			}
		}

		/// <summary>
		/// Converts as specified object to SQL string
		/// </summary>
		/// <param name="name">Name of object or property to convert</param>
		/// <param name="syncObject">Source object</param>
		/// <returns>SQL string representation as stored in target database</returns>
		private string getString(string name, ConsolidateObject syncObject)
		{
			// &[pfx.]path.property[.:&:]
			if ( name.StartsWith("&") )
			{
				// List form "&path:expr:delim": each child of path is evaluated with the second
				// part (held in separator) and the results are joined by the third part (default "
				// "). Example: "&old.columns:!name:," lists the unquoted names of the columns that
				// have an old side, separated by commas.
				name = name.Substring(1).ToLower();

				string	delimiter = " ";
				string	fieldName = string.Empty;
				string	separator = string.Empty;

				// With a single part, that part is the per-child expression and the children of
				// the current object are iterated.
				string[] parts  = name.Split(':');

				if ( parts.Length == 0 )
					return string.Empty;

				if ( parts.Length == 1 )
				{
					fieldName = string.Empty;
					separator = parts[0];
					delimiter = " ";
				}
				else if ( parts.Length == 2 )
				{
					fieldName = parts[0];
					separator = parts[1];
					delimiter = " ";
				}
				else
				{
					fieldName = parts[0];
					separator = parts[1];
					delimiter = parts[2];
				}

				string	direction;
			
				if ( fieldName.StartsWith(c_prefix_old+'.') )
				{
					direction = c_prefix_old;
					fieldName = fieldName.Substring(c_prefix_old.Length + 1);
				}
				else if ( fieldName.StartsWith(c_prefix_new + '.') )
				{
					direction = c_prefix_new;
					fieldName = fieldName.Substring(c_prefix_new.Length + 1);
				}
				else if ( fieldName.StartsWith(c_prefix_all + '.') )
				{
					direction = c_prefix_all;
					fieldName = fieldName.Substring(c_prefix_all.Length + 1);
				}
				else
				{
					// Without a recognized prefix, or with "all.", children are not filtered by
					// side.
					direction = c_prefix_all;
				}

				ConsolidateObject	obj = getObject(fieldName, syncObject);

				if ( obj == null )
					return string.Empty;

				// iterate 
				string	joined = string.Empty;
				bool	nothing = true;

				foreach ( ConsolidateObject childObj in obj.ChildObjects )
				{
					if ( direction == c_prefix_new && getNewObject(childObj) == null )
						continue;

					if ( direction == c_prefix_old && getOldObject(childObj) == null )
						continue;

					// separator
					if ( !nothing ) joined += delimiter;

					// Each child is rendered by a recursive getString, so the per-child expression
					// can use any prefix or flag, including a nested "&".
					joined += getString(separator, childObj);
					nothing = false;
				}

				return joined;
			}

			// Flags are stripped only in this order: "!" (no quotes), "+" (allow multi-line CHAR
			// concatenation), "~" (raw string), "^" (password handling). "!^x" applies both flags,
			// but "^!x" applies "^" and then looks up "!x".
			bool	addQoutes = true;

			bool	forceMultiline = false;
			bool	forcePlain = false;
			bool	protectPassword = false;

			if ( name.StartsWith("!") )
			{
				addQoutes = false;
				name = name.Substring(1);
			}

			if ( name.StartsWith("+") )
			{
				forceMultiline = true;
				name = name.Substring(1);
			}

			if ( name.StartsWith("~") )
			{
				forcePlain = true;
				name = name.Substring(1);
			}

			if ( name.StartsWith("^") )
			{
				protectPassword = true;
				name = name.Substring(1);
			}

			object	value = getValue(name, syncObject);

			string	result;

			// A missing value and DBNull both produce the unquoted NULL keyword.
			if ( value == null )
			{
				result = "NULL";
			}
			else if ( value is DBNull )
			{
				result = "NULL";
			}
			else if ( value is string && forcePlain == true )
			{
				result = (string)value;
			}
			else if ( value is string )
			{
				result = prepareString(value.ToString(), forceMultiline, addQoutes);
			}
			else if ( value is DateTime )
			{
				// DateTime values are written in "yyyyMMdd HH:mm:ss.fff" form and quoted unless
				// "!" was given.
				result = prepareString(((DateTime)value).ToString("yyyyMMdd HH:mm:ss.fff"), false, addQoutes);
			}
			else if ( value is Enum )
			{
				// Enums are written as their numeric value, not their name.
				result = ((int)value).ToString();
			}
			else if ( value is Guid )
			{
				result = prepareString(value.ToString(), false, addQoutes);
			}
			else if ( value is byte[] )
			{
				// An empty array becomes NULL; otherwise the value is "0x" followed by two
				// uppercase hex digits per byte, high nibble first, e.g. {0x1F, 0xA0} gives
				// "0x1FA0" in an array of length 2n+2.
				byte[]	binary = (byte[])value;
				
				if ( binary.Length == 0 )
				{
					result = "NULL";
				}
				else
				{
					char[]	hex = new char[binary.Length*2+2];
					hex[0] = '0';
					hex[1] = 'x';
					
					for ( int i = 0; i < binary.Length; i++ )
					{
						switch ( binary[i] >> 4 )
						{
							case 0: hex[i*2+2] = '0'; break;
							case 1: hex[i*2+2] = '1'; break;
							case 2: hex[i*2+2] = '2'; break;
							case 3: hex[i*2+2] = '3'; break;
							case 4: hex[i*2+2] = '4'; break;
							case 5: hex[i*2+2] = '5'; break;
							case 6: hex[i*2+2] = '6'; break;
							case 7: hex[i*2+2] = '7'; break;
							case 8: hex[i*2+2] = '8'; break;
							case 9: hex[i*2+2] = '9'; break;
							case 10: hex[i*2+2] = 'A'; break;
							case 11: hex[i*2+2] = 'B'; break;
							case 12: hex[i*2+2] = 'C'; break;
							case 13: hex[i*2+2] = 'D'; break;
							case 14: hex[i*2+2] = 'E'; break;
							case 15: hex[i*2+2] = 'F'; break;
						}

						switch ( binary[i] & (byte)15 )
						{
							case 0: hex[i*2+3] = '0'; break;
							case 1: hex[i*2+3] = '1'; break;
							case 2: hex[i*2+3] = '2'; break;
							case 3: hex[i*2+3] = '3'; break;
							case 4: hex[i*2+3] = '4'; break;
							case 5: hex[i*2+3] = '5'; break;
							case 6: hex[i*2+3] = '6'; break;
							case 7: hex[i*2+3] = '7'; break;
							case 8: hex[i*2+3] = '8'; break;
							case 9: hex[i*2+3] = '9'; break;
							case 10: hex[i*2+3] = 'A'; break;
							case 11: hex[i*2+3] = 'B'; break;
							case 12: hex[i*2+3] = 'C'; break;
							case 13: hex[i*2+3] = 'D'; break;
							case 14: hex[i*2+3] = 'E'; break;
							case 15: hex[i*2+3] = 'F'; break;
						}
					}

					result = new string(hex);
				}
			}
			else
			{
				result = value.ToString();
			}

			// The password flag applies after formatting, so in preview mode the whole literal is
			// replaced by SyncManager.PasswordHideString; otherwise the formatted literal goes
			// through SyncManager.PasswordRegister, and its return value is used.
			if (protectPassword)
			{
				if (SyncManager.PreviewMode)
					return SyncManager.PasswordHideString;
				else
					return SyncManager.PasswordRegister(result);
			}
			else
				return result;
		}

		/// <summary>
		/// Converts string value to SQL string using chars concatenation if neccessary
		/// </summary>
		/// <param name="text">source text</param>
		/// <param name="canCombine"><c>true</c> - concatenation is allowed</param>
		/// <param name="addQuotes"><c>true</c> - quote marks are required</param>
		/// <returns>SQL string</returns>
		private string prepareString(string text, bool canCombine, bool addQuotes)
		{
			// Single-line form: "\r\n" is replaced first so that a pair becomes one space, lone CR
			// or LF become spaces, and quotes are doubled inside N'...'.
			if ( ! canCombine )
			{
				// You cannot use CR or LF in string
				text = text.Replace( "\r\n", " " );
				text = text.Replace( "\r", " " );
				text = text.Replace( "\n", " " );

				// escape single quotes
				return ((addQuotes) ? "N'" : string.Empty) + text.Replace("'","''") + ((addQuotes) ? "'" : string.Empty);
			}

			// convert to ascii characters
			// combine from small chunks
			// quote character by character

			StringCollection	chars = new StringCollection();

			// Splits the text into runs and single CR or LF chunks. Example: "a'b\r\nc" gives
			// "a'b", "\r", "\n", "c", rendered as N'a''b'+CHAR(13)+CHAR(10)+N'c'.
			int	last = 0;
			int i;

			for ( i = 0; i < text.Length; i++ )
			{
				if ( text[i] == '\r' || text[i] == '\n' )
				{
					if ( i > last )
						chars.Add(text.Substring(last, i-last));

					chars.Add(text[i].ToString());
					last = i + 1;
				}
			}

			if ( last < text.Length )
				chars.Add(text.Substring(last, text.Length-last));

			// Empty text still yields one chunk, so the result is N'' (or an empty string without
			// quotes) rather than nothing.
			if ( chars.Count == 0 )
				chars.Add(string.Empty);

			string	result = string.Empty;

			int	line_chars = 0;

			bool	followsNewLine = false;

			foreach (string chunk in chars)
			{
				string	charexpr;

				// break lines
				if ( chunk == "\r" || chunk == "\n" )
				{
					// The CHAR argument is the chunk's ASCII code, 13 for CR and 10 for LF.
					charexpr = "CHAR(" + Convert.ToInt32(Encoding.ASCII.GetBytes(chunk)[0]) + ")";
				}
				else
				{
					charexpr = ((addQuotes) ? "N'" : string.Empty) + (chunk.Replace("'","''")) + ( (addQuotes) ? "'" : string.Empty);
				}

				if ( result != string.Empty ) result += '+';

				// The output breaks onto a new line only right after an LF chunk, and only when
				// the current output line would exceed 256 characters; the '+' stays at the end of
				// the previous line.
				if ( followsNewLine && line_chars + charexpr.Length > 256 )
				{
					result += Environment.NewLine;
					line_chars = 0;
				}

				result += charexpr;
				line_chars += charexpr.Length;

				followsNewLine = ( chunk == "\n" );
			}

			return result;
		}

		/// <summary>
		/// Evaluates a condition line: bracketed groups are reduced to true/false first; then the
		/// text is split at the first " or " with both sides recursed, otherwise at the first " and
		/// ". Example: "exists old and not exists new or defined drop" splits into "exists old and
		/// not exists new" or "defined drop", so "and" binds tighter.
		/// </summary>
		private bool parseIfParam(string param, ConsolidateObject syncObject, Hashtable options)
		{
			int	and_expr_pos, or_expr_pos;

			// march lowercase
			param = param.ToLower().Replace('\t',' ').Trim();

			// &test
			// &(exists old.column and not exists new.coolumn)
			// &(old.exists and new.exists) and (old.name != new.name and old.data != new.data) or old.script == new.script

			// check if there are brackets
			param = parseIfBrackets(param, syncObject, options);

			and_expr_pos = param.IndexOf(" and ");
			or_expr_pos = param.IndexOf(" or ");

			if ( and_expr_pos < 0 && or_expr_pos < 0 )
			{
				// no boolean expressions
				return parseIfCondition(param, syncObject, options);
			}

			string	left;
			string	right;

			// and binds tighter than or
			if ( or_expr_pos < 0 )
			{
				left = param.Substring(0, and_expr_pos).Trim();
				right = param.Substring(and_expr_pos+5).Trim();
				// Without " or ", the text before the first " and " is a single condition, and the
				// remainder may hold further " and " terms, so it is recursed.
				return parseIfCondition(left, syncObject, options) && parseIfParam(right, syncObject, options);
			}
			else
			{
				left = param.Substring(0, or_expr_pos).Trim();
				right = param.Substring(or_expr_pos+4).Trim();
				return parseIfParam(left, syncObject, options) || parseIfParam(right, syncObject, options);
			}
		}

		/// <summary>
		/// For each '(' the matching ')' is found by depth counting, the inside is evaluated
		/// recursively, and the bracketed span is replaced by " true " or " false ". These words
		/// parseIfCondition then reads as literals.
		/// </summary>
		private string parseIfBrackets(string param, ConsolidateObject syncObject, Hashtable options)
		{
			for ( int i = 0; i < param.Length; i++ )
			{
				if ( param[i] == '(' )
				{
					// look for closing bracket
					int	j = i + 1;
					int	cnt = 1;
					while ( j < param.Length )
					{
						if ( ')' == param[j] )
						{
							cnt--;

							if ( cnt == 0 )
								break;
						}

						if ( '(' == param[j] )
							cnt++;

						j++;
					}

					// j - position of closure bracket

					// evaluate and replace the text with "true" or "false"
					bool	expr_val = parseIfParam(param.Substring(i+1, j-i-1), syncObject, options);

					param = param.Remove(i, j-i+1);
					param = param.Insert(i, ' ' + expr_val.ToString().ToLower() + ' ');
				}
			}

			return param;
		}

		/// <summary>
		/// The first word selects the test: "exists path", "defined key", "equal path" and the
		/// literals true/false. Any other first word is a value path, and the rest of the text then
		/// holds in_names/in_values, a comparison operator, or a string to match.
		/// </summary>
		private bool parseIfCondition(string param, ConsolidateObject syncObject, Hashtable options)
		{
			bool	not_expr = false;

			// check if there is NOT keyword
			if ( param.StartsWith("not ") )
			{
				// The "not " prefix only flips the final result, so it negates exactly one
				// condition, not a whole and/or chain.
				not_expr = true;
				param = param.Substring(3).Trim();
			}

			string	name;
			bool	result;

			// find property name
			if ( param.IndexOfAny(new char[]{' ', '\t'}) > 0 )
			{
				name = param.Substring(0, param.IndexOfAny(new char[]{' ', '\t'}));
				param = param.Substring(param.IndexOfAny(new char[]{' ', '\t'})+1).Trim();
			}
			else
			{
				name = param;
				param = string.Empty;
			}

			switch ( name )
			{
				// old.exists
				case "exists":
					// True when the path resolves and the selected side exists; without a prefix,
					// the side-choosing rules of getObjectMember apply.
					result = ( getObjectMember(param, syncObject, string.Empty) != null );
					break;

				// old.defined
				case "defined":
					// Only the key's presence counts; define stores null values, and options
					// passed in may carry other values that are ignored here.
					result = ( options.ContainsKey(param) );
					break;

				// old.equal new
				case "equal":
				{
					ConsolidateObject	obj = getObject(param, syncObject);

					if ( obj == null )
						result = false;
					else
						result = ( obj.CompareResult == CompareResult.Identical );
				}
					break;

				case "true":
					result = true;
					break;

				case "false":
					result = false;
					break;

				default:
					// Membership tests: the left value from getString is stripped of its N'...'
					// wrapper, and an empty value is false. IN_NAMES looks up a child by that
					// name; IN_VALUES compares the value case-insensitively with each child's
					// value. Example: "old.name in_names new.columns" is true when "columns" has a
					// child with that name and the child's new side exists.
					if ( param.ToUpper().StartsWith("IN_NAMES ") || param.ToUpper().StartsWith("IN_VALUES ") )
					{
						string	proposed = getString(name, syncObject);

						if ( proposed.StartsWith("N'") )
							proposed = proposed.Substring(2, proposed.Length-3);

						if ( proposed == string.Empty )
						{
							result = false;
							break;
						}

						if ( param.ToUpper().StartsWith("IN_NAMES ") )
							name = "IN_NAMES";
						else
							name = "IN_VALUES";

						// The parent path follows the keyword and one space; its optional prefix
						// filters the children by side, and "all." only strips the prefix.
						string	parent = param.Substring(name.Length + 1).Trim();
						string	srcType = string.Empty;

						if ( parent.StartsWith("new.") )
						{
							srcType = c_prefix_new;
							parent = parent.Substring(c_prefix_new.Length + 1);
						}
						else if ( parent.StartsWith("old.") )
						{
							srcType = c_prefix_old;
							parent = parent.Substring(c_prefix_old.Length + 1);
						}
						else if ( parent.StartsWith("all.") )
						{
							parent = parent.Substring(c_prefix_all.Length + 1);
						}

						ConsolidateObject	obj = getObject(parent, syncObject);

						if ( obj == null || ! obj.HasChildObjects )
							result = false;
						else if ( name == "IN_NAMES" )
						{
							// check names

							ConsolidateObject	childObj = (ConsolidateObject)obj.ChildObjects[proposed];

							if ( childObj == null )
								result = false;
							else if ( srcType == c_prefix_new && getNewObject(childObj) == null )
								result = false;
							else if ( srcType == c_prefix_old && getOldObject(childObj) == null )
								result = false;
							else
								result = true;
						}
						else
						{
							// check values
							result = false;

							foreach ( ConsolidateObject childObj in obj.ChildObjects )
							{
								if ( srcType == c_prefix_new && getNewObject(childObj) == null )
									continue;

								if ( srcType == c_prefix_old && getOldObject(childObj) == null )
									continue;

								// srcType is "old", "new" or empty, so this renders the child's
								// own value for the chosen side, or the default side when no
								// prefix was given.
								string	chvalue = getString(srcType, childObj);

								if ( chvalue.StartsWith("N'") )
									chvalue = chvalue.Substring(2, chvalue.Length-3);

								if ( chvalue == string.Empty )
									continue;

								if ( proposed.ToLower() == chvalue.ToLower() )
								{
									result = true;
									break;
								}
							}
						}
					}
					else if ( param.StartsWith("< ") ||
						      param.StartsWith("<= ") ||
							  param.StartsWith("> ") ||
							  param.StartsWith(">= ") ||
							  param.StartsWith("= ") ||
							  param.StartsWith("<> ") ||
							  param.ToUpper().StartsWith("IN ") ||
							  param.ToUpper().StartsWith("LIKE ")
						 )
					{
						// .old < 100
						// .new IN ( 100, 2000 )
						// .old LIKE 'menu.exe'
						// serverobject.operatingsystem = 'winnt' and old.exists and new.existss and old.name != new.name

						// get the name property of the object
						object	objValue = getValue(name, syncObject);

						// For a null or DBNull value, only "= null" (after substitution,
						// case-insensitive) is true, and every other comparison is false.
						if ( objValue == null || objValue == DBNull.Value )
							if ( param.StartsWith("= ") && setParams(param.Substring(2), syncObject).Trim().ToLower() == "null" )
								result = true;
							else
								result = false;
						else
						{
							try
							{
								// create fake table and column and row
								DataTable	fake = new DataTable();
								DataColumn	objCol = fake.Columns.Add("param", objValue.GetType());
								string	expr = "[param] " + setParams(param, syncObject);
								fake.Columns.Add("result", typeof(bool), expr);

								DataRow		fakeRow = fake.NewRow();
								fakeRow[objCol] = objValue;

								fake.Rows.Add(fakeRow);

								result = (bool)fakeRow["result"];
							}
							catch
							{
								// Any exception from building or evaluating the expression, such
								// as a type mismatch or bad syntax, makes the condition false.
								result = false;
							}
						}
					}
					else
					{
						// a string
						string	parsedString = getString(name, syncObject);

						// Dropping only the N lets a template operand written as 'abc' match a
						// value rendered as N'abc'; both sides are then compared
						// case-insensitively.
						if ( parsedString.StartsWith("N'") && ! param.StartsWith("N'") )
							parsedString = parsedString.Substring(1);

						result = (parsedString.ToLower() == param.ToLower());
					}
					break;
			}

			if ( not_expr )
				return ! result;
			else
				return result;
		}

		/// <summary>
		/// The if line at start_index counts as depth one; the method returns the index where the
		/// depth returns to zero, or lines.Count when no matching endif exists.
		/// </summary>
		private int findEndIf(StringCollection lines, int start_index)
		{
			int	cnt = 0;

			for ( int i = start_index; i < lines.Count; i++ )
			{
				string	line = lines[i];

				if ( ProcessorCommand.IsCommand(line) )
				{
					ProcessorCommand cmd = new ProcessorCommand(line);

					switch ( cmd.Command )
					{
						case "if":
							cnt++;
							break;

						case "endif":
							cnt--;
							break;
					}

					if ( cnt == 0 )
						return i;
				}
			}

			return lines.Count;
		}

		/// <summary>
		/// Returns the first else at depth one; when none exists, the matching endif's index, since
		/// the depth check stops there; and lines.Count if the block is unterminated.
		/// </summary>
		private int findElse(StringCollection lines, int start_index)
		{
			int	cnt = 0;

			for ( int i = start_index; i < lines.Count; i++ )
			{
				string	line = lines[i];

				if ( ProcessorCommand.IsCommand(line) )
				{
					ProcessorCommand cmd = new ProcessorCommand(line);

					switch ( cmd.Command )
					{
						case "if":
							cnt++;
							break;

						case "else":
							if ( cnt == 1 )
								return i;
							break;

						case "endif":
							cnt--;
							break;
					}

					if ( cnt == 0 )
						return i;
				}
			}

			return lines.Count;
		}

		/// <summary>
		/// Same depth counting as findEndIf, with foreach/endfor pairs, so nested loops are skipped
		/// whole.
		/// </summary>
		private int findEndFor(StringCollection lines, int start_index)
		{
			int	cnt = 0;

			for ( int i = start_index; i < lines.Count; i++ )
			{
				string	line = lines[i];

				if ( ProcessorCommand.IsCommand(line) )
				{
					ProcessorCommand cmd = new ProcessorCommand(line);

					switch ( cmd.Command )
					{
						case "foreach":
							cnt++;
							break;

						case "endfor":
							cnt--;
							break;
					}

					if ( cnt == 0 )
						return i;
				}
			}

			return lines.Count;
		}

		/// <summary>
		/// Text blocks nest by counting text/endtext pairs in the same way.
		/// </summary>
		private int findEndText(StringCollection lines, int start_index)
		{
			int	cnt = 0;

			for ( int i = start_index; i < lines.Count; i++ )
			{
				string	line = lines[i];

				if ( ProcessorCommand.IsCommand(line) )
				{
					ProcessorCommand cmd = new ProcessorCommand(line);

					switch ( cmd.Command )
					{
						case "text":
							cnt++;
							break;

						case "endtext":
							cnt--;
							break;
					}

					if ( cnt == 0 )
						return i;
				}
			}

			return lines.Count;
		}

		/// <summary>
		/// Both boundary lines are excluded, and the upper bound is clamped to the list size, so an
		/// end index of lines.Count takes everything after beg_index.
		/// </summary>
		private StringCollection extractBlock(StringCollection lines, int beg_index, int end_index)
		{
			StringCollection	block = new StringCollection();

			for ( int i = beg_index+1; i < lines.Count && i < end_index; i++ )
			{
				block.Add(lines[i]);
			}

			return block;
		}

		private void includeFile(StringCollection lines, int index, string fileName)
		{
			// Lines are inserted in file order starting at index; a null result from FileCache
			// adds nothing.
			StringCollection	file = FileCache.OpenFile(fileName);

			if ( file != null )
			{
				for ( int i = 0; i < file.Count; i++ )
				{
					lines.Insert(index+i, file[i]);
				}
			}
		}

		/// <summary>
		/// Parses a "##name param" line after leading blanks. Command is lowercased, while Param is
		/// trimmed but keeps its case, so callers lowercase it where needed. Both stay null when
		/// the line is not a command, so callers check IsCommand first.
		/// </summary>
		private class ProcessorCommand
		{
			// ##foreach
			private const string c_commandPrefix = "##";

			public readonly string Command;
			public readonly string Param;
			public readonly string Line;

			public ProcessorCommand(string line)
			{
				Line = line;
				line = line.TrimStart(new char[]{' ','\t'});

				if ( line.StartsWith(c_commandPrefix) )
				{
					// The first blank after the prefix separates name from parameter: "##if exists
					// old" gives Command "if" and Param "exists old", and "##endif" has no blank,
					// so Param is empty.
					int x = line.IndexOfAny(new char[]{' ', '\t'});

					if ( x < 0 )
					{
						Command = line.Substring(c_commandPrefix.Length).Trim().ToLower();
						Param = string.Empty;
					}
					else
					{
						Command = line.Substring(c_commandPrefix.Length, x-c_commandPrefix.Length).Trim().ToLower();
						Param = line.Substring(x + 1).Trim();
					}
				}
			}

			public static bool IsCommand(string line)
			{
				return line.TrimStart(new char[]{' ','\t'}).StartsWith(c_commandPrefix);
			}

			public string ReplaceCommand(string newText)
			{
				// preserve text after command :
				//
				// --## remark some line of text
				//
				// we need to be able to find this text and replace it with '-- '
				//
				
				int	i = Line.IndexOf(c_commandPrefix);
				// Keeps everything before "##" and after the command word, and lowercasing does
				// not change the word's length. Example: "\t##region Tables" with "--region"
				// becomes "\t--region Tables".
				return Line.Substring(0, i) + newText + Line.Substring(i + c_commandPrefix.Length + Command.Length);
			}
		}
	}

}
