/*
 * Provides the shared state and behaviour of nodes in a tree of database-server objects: parent
 * links, captions, check state, errors, warnings, named properties and saving to and loading from
 * XML. Each node holds a reference to its parent, and most derived values (Root, Server,
 * ServerObject, MasterObject, PathName, TestOnError) are found by walking up that chain. Check
 * state is combined by walking down through ChildObjects. Open, Close and Refresh manage the
 * loaded state and the error flag, and Refresh opens a server connection only when none is open.
 * WriteXML and ReadXML mirror each other: an attribute is written only when it differs from the
 * default ReadXMLBody assumes when it is absent, and child nodes are rebuilt from their recorded
 * type name. Failures while reading or refreshing become HasError and ErrorText instead of
 * escaping to the caller.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Specialized;
using System.Xml;
using Quest.Compare.Server.MSSQL.PL.Components;
using Quest.Compare.Server.MSSQL.PL.Enumerators;
using Quest.Compare.Server.MSSQL.PL.Interfaces;

namespace Quest.Compare.Server.MSSQL.PL.Components
{
    /// <summary>
    /// Базовый класс браузируемого объекта
    /// </summary>
    [Serializable]
    public abstract class BrowsableObjectBase : IBrowsableObject, IComparable
    {
        /// <summary>
        /// Fallback message returned by ErrorIfNotExistsText while no custom text has been set; it
        /// is never written to XML, because WriteXMLBody stores only the raw field.
        /// </summary>
        private const string c_errorIfNotExistsTextDefault = "Property was not found";

        /// <summary>
        /// Null only for the topmost node; Root, Server, ServerObject, MasterObject, PathName and
        /// TestOnError all stop their upward walk there.
        /// </summary>
        private GroupObject m_parent;
        private string m_type = string.Empty;
        private RegistrationType m_regType;
        private PropertyType m_propType = PropertyType.Regular;
        private string m_name = string.Empty;
        private string m_caption = string.Empty;
        /// <summary>
        /// Null means the node has no children at all, which is different from an empty collection.
        /// HasChildObjects creates or discards it, and WriteXML emits a "Childs" element only when
        /// it is non-null.
        /// </summary>
        private IBrowsableObjectCollection m_childObjects;
        private bool m_canCheck;
        private bool m_checked;
        private BrowsableObjectIcons m_iconType;
        private bool m_isOpen;
        private ViewerType m_viewerType;
        private object m_itemData;
        private bool m_hasError;
        private string m_errorText = string.Empty;
        private bool m_errorIfNotExists;
        private string m_errorIfNotExistsText = string.Empty;
        /// <summary>
        /// Null means no warnings; HasWarnings creates or discards the collection.
        /// </summary>
        private StringCollection m_warnings;
        private bool m_isServerObject;
        private bool m_isMasterObject;
        private ObjectAction m_actions;
        /// <summary>
        /// Created on the first non-null SetProperty; keys are stored lower-cased so that lookups
        /// ignore case.
        /// </summary>
        private ListDictionary m_properties;
        private bool m_isEncrypt;
        private SyncType m_syncType;
        private int m_supportFromVersion;
        /// <summary>
        /// Defaults to int.MaxValue so that a node has no upper version limit unless one is set.
        /// </summary>
        private int m_supportToVersion = int.MaxValue;
        /// <summary>
        /// When false, WriteXMLChilds omits this node's own element but still writes its children
        /// in its place.
        /// </summary>
        private bool m_visibleInPath = true;

        //----------------------------------------------------------------------------------
        // Constructor and Destructor
        //----------------------------------------------------------------------------------

        /// <summary>
        /// Конструктор класса
        /// </summary>
        public BrowsableObjectBase(GroupObject parent, string name)
        {
            // An empty name is replaced by a single space, so Name is never the empty string.
            // Caption is trimmed and so becomes empty in that case; unlike the Name setter, the
            // constructor stores the name untrimmed.
            m_parent = parent;

            if (name == string.Empty) name = " "; // чтобы не проверять на null, если вдруг имя какого-нибудь объекта SQLServer равно string.Empty
            m_name = name;
            m_caption = name.Trim();
        }

        //----------------------------------------------------------------------------------
        // Public properties
        //----------------------------------------------------------------------------------

        /// <summary>
        /// Родительский объект
        /// </summary>
        public GroupObject Parent
        {
            get { return m_parent; }
        }

        /// <summary>
        /// Корневой объект
        /// </summary>
        public GroupObject Root
        {
            get
            {
                // Climbs parent links to the topmost node. The result is null if that node is not
                // a GroupObject.
                if (m_parent == null)
                    return this as GroupObject;
                else
                    return m_parent.Root;
            }
        }

        /// <summary>
        /// Имя объекта
        /// </summary>
        public string Name
        {
            get { return m_name; }
            set { m_name = value.Trim(); }
        }

        /// <summary>
        /// Полный путь объекта
        /// </summary>
        public string PathName
        {
            get
            {
                // Server nodes and their direct children start paths. For example, a table whose
                // parent is a database whose parent is a ServerObject gets "DbName.TableName", and
                // the server itself gets an empty string.
                if (this is ServerObject)
                    return string.Empty;
                if (m_parent == null || m_parent is ServerObject)
                    return m_name;
                return m_parent.PathName + '.' + m_name;
            }
        }

        /// <summary>
        /// Тип объекта
        /// </summary>
        public string Type
        {
            get { return m_type; }
            set { m_type = value.Trim(); }
        }

        /// <summary>
        /// Тип регистрации объекта
        /// </summary>
        public RegistrationType RegistrationType
        {
            get { return m_regType; }
            set { m_regType = value; }
        }

        /// <summary>
        /// Тип свойства объекта
        /// </summary>
        public PropertyType PropertyType
        {
            get { return m_propType; }
            set { m_propType = value; }
        }

        /// <summary>
        /// Название объекта
        /// </summary>
        public string Caption
        {
            get { return m_caption; }
            set { m_caption = value.Trim(); }
        }

        /// <summary>
        /// Флаг наличия дочерних объектов
        /// </summary>
        public bool HasChildObjects
        {
            // Reports whether the collection exists, not whether it holds any items; a node that
            // has been closed keeps an empty collection and still answers true.
            get { return m_childObjects != null; }
            set
            {
                // Setting true creates an empty collection only if none exists, so existing
                // children are kept. Setting false clears the collection and drops it.
                if (value && m_childObjects == null)
                {
                    m_childObjects = new BrowsableObjectCollection();
                }
                else if (!value && m_childObjects != null)
                {
                    m_childObjects.Clear();
                    m_childObjects = null;
                }
            }
        }

        /// <summary>
        /// Список дочерних объектов
        /// </summary>
        public IBrowsableObjectCollection ChildObjects
        {
            get { return m_childObjects; }
        }

        /// <summary>
        /// Флаг возможности установки флага проверки
        /// </summary>
        public virtual bool CanCheck
        {
            get
            {
                // A node cannot be checked while it or any ancestor has an error, because
                // TestOnError walks up through the parents.
                if (TestOnError())
                    return false;
                return m_canCheck;
            }
            set { m_canCheck = value; }
        }

        /// <summary>
        /// Состояние флага проверки
        /// </summary>
        public virtual bool Checked
        {
            set
            {
                // A flagged server object stores the value itself. A node above any server object
                // pushes the value down to every child, and those children repeat the rule. A node
                // below a server object ignores the assignment, because its state comes from that
                // ancestor.
                if (CanCheck)
                {
                    if (IsServerObject)
                    {
                        m_checked = value;
                    }
                    else if (ServerObject == null && HasChildObjects)
                    {
                        foreach (IBrowsableObject item in ChildObjects)
                        {
                            item.Checked = value;
                        }
                    }
                }
            }
            get
            {
                // Reads the combined state, so an Indeterminate node reports false.
                CheckState4 state = CheckState;
                if (state == CheckState4.Checked)
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Состояние объекта, соответствующее 3-х состояниям флага проверки
        /// </summary>
        public virtual CheckState4 CheckState
        {
            get
            {
                // Resolves in order: nodes that cannot be checked, flagged server objects that use
                // their own flag, nodes below a server object that take that ancestor's state, and
                // finally grouping nodes that combine their children's states.
                if (!CanCheck)
                {
                    return CheckState4.Uncheckable;
                }
                else if (IsServerObject)
                {
                    if (!m_checked)
                        return CheckState4.Unchecked;
                    else
                        return CheckState4.Checked;
                }
                else if (ServerObject != null)
                {
                    return ServerObject.CheckState;
                }
                else
                {
                    // Children that cannot be checked are skipped. For example, children in states
                    // Checked, Checked and Uncheckable give Checked, while Checked and Unchecked
                    // clear both flags and give Indeterminate.
                    bool all = true;
                    bool none = true;
                    int countCheckable = 0;
                    if (HasChildObjects)
                    {
                        CheckState4 childState;
                        foreach (IBrowsableObject item in ChildObjects)
                        {
                            childState = item.CheckState;
                            if (childState != CheckState4.Uncheckable)
                            {
                                countCheckable++;
                                if (childState == CheckState4.Checked)
                                {
                                    none = false;
                                }
                                else if (childState == CheckState4.Unchecked)
                                {
                                    all = false;
                                }
                                else
                                {
                                    // An Indeterminate child settles the result as Indeterminate,
                                    // so the loop stops early.
                                    all = false;
                                    none = false;
                                    break;
                                }
                            }
                        }
                    }
                    // A grouping node with no children, or with no checkable children, counts as
                    // Uncheckable even if its own CanCheck is true.
                    if (countCheckable == 0)
                        return CheckState4.Uncheckable;
                    if (all)
                        return CheckState4.Checked;
                    else if (none)
                        return CheckState4.Unchecked;
                    else
                        return CheckState4.Indeterminate;
                }
            }
        }

        /// <summary>
        /// Иконка объекта
        /// </summary>
        public BrowsableObjectIcons IconType
        {
            get { return m_iconType; }
            set { m_iconType = value; }
        }

        /// <summary>
        /// Флаг того, был ли объект открыт
        /// </summary>
        public bool IsOpen
        {
            get { return m_isOpen; }
        }

        /// <summary>
        /// Тип объекта, соответствующий виду отображения свойств
        /// </summary>
        public ViewerType ViewerType
        {
            get { return m_viewerType; }
            set { m_viewerType = value; }
        }

        /// <summary>
        /// Данные объекта
        /// </summary>
        public object ItemData
        {
            get { return m_itemData; }
            set { m_itemData = value; }
        }

        /// <summary>
        /// Флаг наличия ошибки
        /// </summary>
        public bool HasError
        {
            get { return m_hasError; }
            set
            {
                // Clearing the flag also erases the stored text, so a later error must set its
                // message again.
                m_hasError = value;
                if (!m_hasError)
                    m_errorText = string.Empty;
            }
        }

        /// <summary>
        /// Информация об ошибке
        /// </summary>
        public string ErrorText
        {
            get
            {
                // The text is visible only while HasError is true.
                if (m_hasError)
                    return m_errorText;
                return string.Empty;
            }
            set
            {
                // Assignments are ignored unless HasError is already true, so callers must set
                // HasError before ErrorText, as Refresh and ReadXMLSafe do.
                if (m_hasError)
                    m_errorText = value;
            }
        }

        /// <summary>
        /// Признак того, что объекта не существует (ошибка) или надо свойство вывести в информации о объекте, но оно не найдено в БД. 
        /// </summary>
        public bool ErrorIfNotExists
        {
            get { return m_errorIfNotExists; }
            set { m_errorIfNotExists = value; }
        }

        public string ErrorIfNotExistsText
        {
            get
            {
                // An empty stored value stands for "use the default message".
                if (m_errorIfNotExistsText == string.Empty)
                    return c_errorIfNotExistsTextDefault;
                else
                    return m_errorIfNotExistsText;
            }
            set { m_errorIfNotExistsText = value; }
        }

        /// <summary>
        /// Признак наличия предупреждений
        /// </summary>
        public bool HasWarnings
        {
            get { return m_warnings != null; }
            set
            {
                // True creates an empty collection if none exists and keeps any warnings already
                // present; false discards all of them.
                if (value)
                {
                    if (m_warnings == null)
                        m_warnings = new StringCollection();
                }
                else
                    m_warnings = null;
            }
        }

        /// <summary>
        /// Список предупреждений
        /// </summary>
        public StringCollection Warnings
        {
            get { return m_warnings; }
        }

        /// <summary>
        /// Корневой объект - SQLServer
        /// </summary>
        public ServerObject Server
        {
            get
            {
                // Finds the nearest node, starting with this one, whose runtime type is
                // ServerObject. This differs from the ServerObject property, which looks for the
                // IsServerObject flag.
                if (this is ServerObject)
                    return this as ServerObject;
                else if (Parent != null)
                    return Parent.Server;
                return null;
            }
        }

        /// <summary>
        /// Родственный SQLServer объект, если объект не SQLServer
        /// </summary>
        public IBrowsableObject ServerObject
        {
            get
            {
                // Returns the nearest node, starting with this one, that has IsServerObject set,
                // or null if no node up the chain has it.
                if (IsServerObject)
                    return this;
                else if (Parent != null)
                    return Parent.ServerObject;
                return null;
            }
        }

        /// <summary>
        /// Признак того, что объект отображается в дереве объектов на верхнем уровне (первый объект для сервера)
        /// </summary>
        public bool IsServerObject
        {
            get { return m_isServerObject; }
            set
            {
                // Each assignment also resets the virtual SyncType: All for server objects and
                // None otherwise. Any SyncType set earlier is therefore overwritten, while
                // ReadXMLBody writes the field directly and keeps the stored SyncType.
                m_isServerObject = value;
                if (m_isServerObject)
                    SyncType = SyncType.All;
                else
                    SyncType = SyncType.None;
            }
        }

        /// <summary>
        /// Родственный мастер-объект
        /// </summary>
        public IBrowsableObject MasterObject
        {
            get
            {
                // Returns the nearest node, starting with this one, that has IsMasterObject set.
                if (IsMasterObject)
                    return this;
                else if (Parent != null)
                    return Parent.MasterObject;
                return null;
            }
        }

        /// <summary>
        /// Признак того что объект обладает свойствами и командами мастер-объекта
        /// </summary>
        public bool IsMasterObject
        {
            get { return m_isMasterObject; }
            set { m_isMasterObject = value; }
        }

        /// <summary>
        /// Способ синхронизации объекта
        /// </summary>
        public virtual SyncType SyncType
        {
            get { return m_syncType; }
            set { m_syncType = value; }
        }

        /// <summary>
        /// Действия, которые возможно выполнить над объектом
        /// </summary>
        public virtual ObjectAction Actions
        {
            get { return m_actions; }
            set { m_actions = value; }
        }

        /// <summary>
        /// Признак того, что объект был зашифрован
        /// </summary>
        public bool IsEncrypt
        {
            get { return m_isEncrypt; }
            set { m_isEncrypt = value; }
        }

        /// <summary>
        /// Версия SQLServer объекта, начиная с которой он поддерживается
        /// </summary>
        public int SupportFromVersion
        {
            get { return m_supportFromVersion; }
            set { m_supportFromVersion = value; }
        }

        /// <summary>
        /// Версия SQLServera объекта, до которой он поддерживается
        /// </summary>
        public int SupportToVersion
        {
            get { return m_supportToVersion; }
            set { m_supportToVersion = value; }
        }

        /// <summary>
        /// Признак того, что объект отображается в дереве объектов
        /// </summary>
        public bool VisibleInPath
        {
            get { return m_visibleInPath; }
            set { m_visibleInPath = value; }
        }

        /// <summary>
        /// Получить все зависимости объекта
        /// </summary>
        public virtual DependenceInfo[] GetDependences()
        {
            // Only a flagged server object that lies under a master object implementing
            // IMasterObject can report dependencies; every other node gets an empty array.
            if ((IsServerObject) && (MasterObject != null)
                && ((MasterObject) is IMasterObject))
                return ((MasterObject) as IMasterObject).GetDependences(this);
            return new DependenceInfo[0];
        }

        //----------------------------------------------------------------------------------
        // Public methods
        //----------------------------------------------------------------------------------

        /// <summary>
        /// Проверяет на возможность выполнения данной операции
        /// </summary>
        public virtual bool ValidateAction(ObjectAction action)
        {
            // Refresh is refused for nodes below a server that has an open snapshot, since their
            // data came from the snapshot and not from a live connection. The ServerObject itself
            // is exempt.
            if (action == ObjectAction.Refresh && !(this is ServerObject))
            {
                if (this.Server != null && this.Server.OpenSnapshot != string.Empty)
                    return false;
            }

            // Actions is treated as a bit set: the action is allowed if any of its bits are also
            // set in Actions. With Actions left at its default, only an action with no overlapping
            // bits can be asked for, and that returns false.
            return ((int)Actions & (int)action) > 0;
        }

        /// <summary>
        /// Получает информацию об объекте и формирует дочерние объекты
        /// </summary>
        public virtual void Open(bool OpenChilds)
        {
            // The base only marks the node as loaded and clears any earlier error; overrides do
            // the actual loading, and Refresh and Refresh(child) rely on this method.
            m_isOpen = true;
            HasError = false;
        }

        public virtual void OpenWithPassword(bool OpenChilds, string password)
        {
            // Without an owning ServerObject the password is not stored and the node is not
            // opened.
            if (this.Server != null)
            {
                this.Server.SetPassword(this, password);
                Open(OpenChilds);
            }
        }

        /// <summary>
        /// Тестирует на наличие ошибок самого объекта и на наличие ошибки вышестоящих объектов
        /// Возвращает флаг наличия ошибки
        /// </summary>
        public bool TestOnError()
        {
            // Returns true if this node or any ancestor has HasError set.
            if (HasError)
                return true;
            if (Parent != null)
                return Parent.TestOnError();
            return false;
        }

        /// <summary>
        /// Закрывает объект - все дочерние объекты уничтожаются
        /// </summary>
        public virtual void Close()
        {
            // Children are cleared but the collection is kept, so HasChildObjects stays true.
            if (m_childObjects != null)
                m_childObjects.Clear();
            m_isOpen = false;
            HasError = false;
        }

        /// <summary>
        /// Обновляет объект и все дочерние
        /// </summary>
        public virtual void Refresh()
        {
            // A node with no ServerObject above it has no connection to use, so it is left
            // unchanged.
            if (this.Server == null)
                return;

            // Records whether this call must open the connection itself, so that only a connection
            // opened here is closed afterwards and a connection the caller already holds stays
            // open.
            bool connectHere =
                (this.Server.Connection == null) ||
                (this.Server.Connection.State == ConnectionState.Closed);

            try
            {
                // The inner finally disconnects even when Open throws; the outer catch then turns
                // the exception into the node's error.
                try
                {
                    if (connectHere)
                        this.Server.Connect(this.Server.ConnectionString);
                    Open(true);
                }
                finally
                {
                    if (connectHere)
                        this.Server.Disconnect();
                }
            }
            catch (Exception e)
            {
                // HasError must be set first, because the ErrorText setter ignores values while
                // there is no error.
                HasError = true;
                ErrorText = e.Message;
            }
        }

        /// <summary>
        /// Обновляет объект и все дочерние
        /// </summary> 
        public virtual void Refresh(IBrowsableObject child)
        {
            // The child argument is not used; the node reopens itself with its children.
            Open(true);
        }

        /// <summary>
        /// Возвращает значение именованного свойства
        /// </summary>
        public virtual object GetProperty(string propertyName)
        {
            // "serverversion", in any case, is answered from the owning server's Version and not
            // from stored properties, so it needs a Server above this node.
            if (propertyName.ToLower() == "serverversion")
            {
                return this.Server.Version;
            }
            if (m_properties == null)
                return null;
            // Keys are lower-cased on both store and lookup, so "Owner" and "owner" name the same
            // entry; a missing key gives null.
            return m_properties[propertyName.ToLower()];
        }

        /// <summary>
        /// Устанавливает значение именованного свойства
        /// </summary>
        public virtual void SetProperty(string propertyName, object value)
        {
            // Storing null removes the entry, so GetProperty cannot tell a property set to null
            // from one never set.
            if (value != null)
            {
                if (m_properties == null)
                    m_properties = new ListDictionary();
                m_properties[propertyName.ToLower()] = value;
            }
            else if (m_properties != null)
                m_properties.Remove(propertyName.ToLower());
        }

        /// <summary>
        /// Найти объект по полному имени относительно текущего
        /// </summary> 
        public IBrowsableObject FindChild(string name)
        {
            // Splits at the first dot. For example, "dbo.Tables.T1" looks up child "dbo" here and
            // passes "Tables.T1" on to that child, so each level consumes one segment.
            int pos = name.IndexOf('.');

            IBrowsableObject result;
            string headName;
            string restPath;
            if (pos >= 0)
            {
                headName = name.Substring(0, pos);
                restPath = name.Substring(pos + 1);
            }
            else
            {
                headName = name;
                restPath = string.Empty;
            }

            // An empty head, as in a leading dot or an empty string, resolves to this node itself,
            // so ".T1" finds child "T1" of this node.
            if (headName == string.Empty)
                result = this;
            else if (HasChildObjects)
                result = ChildObjects[headName];
            else result = null;

            // A missing segment ends the search with null; when nothing is left after the dot, the
            // found node is the result.
            if (result == null || restPath == string.Empty)
                return result;

            return result.FindChild(restPath);
        }

        /// <summary>
        /// Вывод информации об объекте
        /// </summary>
        public override string ToString()
        {
            return Caption;
        }

        /// <summary>
        /// Запись объекта в XML
        /// </summary>
        public virtual void WriteXML(XmlElement node)
        {
            // Writes the node's own attributes and sub-elements first, then its children inside a
            // "Childs" element. That element is added whenever the collection exists, even when it
            // is empty, so ReadXML can restore an empty but present collection.
            WriteXMLBody(node);
            if (m_childObjects != null)
            {
                XmlElement childsNode = node.OwnerDocument.CreateElement("Childs");
                // CaseSensitive and SortNeed are written only when true, matching ReadXML, which
                // treats a missing attribute as false.
                if (m_childObjects.CaseSensitive)
                    childsNode.SetAttribute("CaseSensitive", m_childObjects.CaseSensitive.ToString());
                if (m_childObjects.SortNeed)
                    childsNode.SetAttribute("SortNeed", m_childObjects.SortNeed.ToString());
                WriteXMLChilds(childsNode);
                node.AppendChild(childsNode);
            }
        }

        /// <summary>
        /// Запись тела объекта в XML
        /// </summary>
        protected virtual void WriteXMLBody(XmlElement node)
        {
            // Name and the full runtime type name are always written, and CreateXMLObject needs
            // both to rebuild the node. Every other attribute is written only when it differs from
            // the value ReadXMLBody assigns when the attribute is missing.
            node.SetAttribute("Name", m_name);
            node.SetAttribute("InnerType", this.GetType().FullName);
            node.SetAttribute("Caption", m_caption);
            if (m_regType != default(RegistrationType))
                node.SetAttribute("RegistrationType", m_regType.ToString());
            if (m_propType != PropertyType.Regular)
                node.SetAttribute("PropertyType", m_propType.ToString());
            if (m_iconType != default(BrowsableObjectIcons))
                node.SetAttribute("IconType", m_iconType.ToString());
            if (m_viewerType != default(ViewerType))
                node.SetAttribute("ViewerType", m_viewerType.ToString());
            if (m_syncType != default(SyncType))
                node.SetAttribute("SyncType", m_syncType.ToString());
            if (m_canCheck)
                node.SetAttribute("CanCheck", m_canCheck.ToString());
            // IsOpen and ErrorIfNotExists are written only when false, because ReadXMLBody treats
            // their absence as true.
            if (!m_isOpen)
                node.SetAttribute("IsOpen", m_isOpen.ToString());
            if (!m_errorIfNotExists)
                node.SetAttribute("ErrorIfNotExists", m_errorIfNotExists.ToString());
            if (m_errorIfNotExistsText != string.Empty)
                node.SetAttribute("ErrorIfNotExistsText", m_errorIfNotExistsText);
            if (m_actions != default(ObjectAction))
                node.SetAttribute("Actions", m_actions.ToString());
            if (m_isEncrypt)
                node.SetAttribute("IsEncrypt", m_isEncrypt.ToString());
            if (m_isServerObject)
                node.SetAttribute("IsServerObject", m_isServerObject.ToString());
            if (m_isMasterObject)
                node.SetAttribute("IsMasterObject", m_isMasterObject.ToString());

            // The error text is written as CDATA inside an "Error" element only while HasError is
            // set; ReadXMLBody reads it back from that element's first child.
            if (m_hasError)
            {
                XmlElement errorNode = node.OwnerDocument.CreateElement("Error");
                errorNode.AppendChild(node.OwnerDocument.CreateCDataSection(m_errorText));
                node.AppendChild(errorNode);
            }
            if (m_warnings != null)
            {
                XmlElement warningsNode = node.OwnerDocument.CreateElement("Warnings");
                XmlElement warning;
                foreach (string item in m_warnings)
                {
                    warning = node.OwnerDocument.CreateElement("Warning");
                    warning.AppendChild(node.OwnerDocument.CreateCDataSection(item));
                    warningsNode.AppendChild(warning);
                }
                node.AppendChild(warningsNode);
            }
            if (m_properties != null)
            {
                XmlElement propertiesNode = node.OwnerDocument.CreateElement("Properties");
                XmlElement propertyNode;
                // Each property becomes an element named after its lower-cased key, and
                // XmlConverter stores the value. A key must therefore also be a valid XML element
                // name.
                foreach (string propertyName in m_properties.Keys)
                {
                    propertyNode = node.OwnerDocument.CreateElement(propertyName);
                    XmlConverter.WriteData(propertyNode, m_properties[propertyName]);
                    propertiesNode.AppendChild(propertyNode);
                }
                node.AppendChild(propertiesNode);
            }
            if (m_itemData != null)
            {
                XmlElement dataNode = node.OwnerDocument.CreateElement("Data");
                XmlConverter.WriteData(dataNode, m_itemData);
                node.AppendChild(dataNode);
            }
        }

        /// <summary>
        /// Запись дочерних объектов в XML
        /// </summary>
        protected virtual void WriteXMLChilds(XmlElement node)
        {
            // A hidden child's children are written straight into this same "Childs" element, so
            // when read back they become direct children of this node.
            if (m_childObjects == null)
                return;

            XmlElement newNode;
            foreach (BrowsableObjectBase child in m_childObjects)
            {
                if (child.VisibleInPath)
                {
                    newNode = this.CreateXMLNode(node, child);
                    child.WriteXML(newNode);
                    node.AppendChild(newNode);
                }
                else
                {
                    // The call goes through the child, so any override of WriteXMLChilds in the
                    // child's own class is used.
                    child.WriteXMLChilds(node); //вызывать не родительский, а дочерний класс!
                }
            }
        }

        /// <summary>
        /// Создает узел XML для объекта
        /// </summary>
        protected XmlElement CreateXMLNode(XmlElement parent, BrowsableObjectBase child)
        {
            // The element name is the child's Type, or "Item" when Type is blank. ReadXMLBody
            // takes Type back from the element name, so a blank Type comes back as "Item".
            string childType = child.Type.Trim();
            if (childType == string.Empty)
                childType = "Item";
            return parent.OwnerDocument.CreateElement(childType);
        }

        /// <summary>
        /// Чтение объекта из XML - обертка для ReadXML
        /// </summary>
        public void ReadXMLSafe(XmlElement node)
        {
            // A server version below SupportFromVersion and a missing element are both recorded as
            // errors on the node instead of being read. Any exception from ReadXML is recorded the
            // same way, so one bad node does not stop its siblings from loading.
            if (this.Server != null && SupportFromVersion > this.Server.Version)
            {
                HasError = true;
                ErrorText = string.Format("Does not support in version {0}", this.Server.Version);
            }
            else if (node == null)
            {
                HasError = true;
                ErrorText = "Element '" + Type + "' was not found in snapshot.";
            }
            else
            {
                try
                {
                    this.ReadXML(node);
                }
                catch (Exception e)
                {
                    HasError = true;
                    ErrorText = e.Message;
                }
            }
        }

        /// <summary>
        /// Чтение объекта из XML
        /// </summary>
        public virtual void ReadXML(XmlElement node)
        {
            // Children are read only after the body, so that the node's own flags and type are in
            // place before children are attached.
            ReadXMLBody(node);
            XmlElement childNode = node.SelectSingleNode("Childs") as XmlElement;
            if (childNode != null)
            {
                // Creates the collection if needed and applies the saved CaseSensitive and
                // SortNeed before adding children, so that any lookup or sorting they control
                // applies to every child added.
                HasChildObjects = true;
                if (childNode.GetAttributeNode("CaseSensitive") != null)
                    ChildObjects.CaseSensitive = bool.Parse(childNode.GetAttribute("CaseSensitive"));
                else ChildObjects.CaseSensitive = false;
                if (childNode.GetAttributeNode("SortNeed") != null)
                    ChildObjects.SortNeed = bool.Parse(childNode.GetAttribute("SortNeed"));
                else ChildObjects.SortNeed = false;
                ReadXMLChilds(childNode);
            }
        }

        /// <summary>
        /// Чтение тела объекта из XML
        /// </summary>
        protected virtual void ReadXMLBody(XmlElement node)
        {
            // Fields are assigned directly, so the trimming done by the setters and the SyncType
            // reset done by the IsServerObject setter do not happen. Name is not read here because
            // CreateXMLObject already passed it to the constructor.
            m_type = node.Name;
            m_caption = node.GetAttribute("Caption");
            // Each attribute that is missing resets its field to the same default that
            // WriteXMLBody leaves out. Enum names that are not recognised and text that is not a
            // Boolean make Enum.Parse or bool.Parse throw, and ReadXMLSafe catches that.
            if (node.GetAttributeNode("RegistrationType") != null)
                m_regType = (RegistrationType)Enum.Parse(typeof(RegistrationType), node.GetAttribute("RegistrationType"));
            else m_regType = RegistrationType.Unknown;
            if (node.GetAttributeNode("PropertyType") != null)
                m_propType = (PropertyType)Enum.Parse(typeof(PropertyType), node.GetAttribute("PropertyType"));
            else m_propType = PropertyType.Regular;
            if (node.GetAttributeNode("IconType") != null)
                m_iconType = (BrowsableObjectIcons)Enum.Parse(typeof(BrowsableObjectIcons), node.GetAttribute("IconType"));
            else m_iconType = BrowsableObjectIcons.Unknown;
            if (node.GetAttributeNode("ViewerType") != null)
                m_viewerType = (ViewerType)Enum.Parse(typeof(ViewerType), node.GetAttribute("ViewerType"));
            else m_viewerType = ViewerType.Default;
            if (node.GetAttributeNode("SyncType") != null)
                m_syncType = (SyncType)Enum.Parse(typeof(SyncType), node.GetAttribute("SyncType"));
            else m_syncType = SyncType.None;
            if (node.GetAttributeNode("CanCheck") != null)
                m_canCheck = bool.Parse(node.GetAttribute("CanCheck"));
            else m_canCheck = false;
            // A missing IsOpen attribute means the node was open when saved.
            if (node.GetAttributeNode("IsOpen") != null)
                m_isOpen = bool.Parse(node.GetAttribute("IsOpen"));
            else m_isOpen = true;
            if (node.GetAttributeNode("ErrorIfNotExists") != null)
                m_errorIfNotExists = bool.Parse(node.GetAttribute("ErrorIfNotExists"));
            else m_errorIfNotExists = true;
            if (node.GetAttributeNode("ErrorIfNotExistsText") != null)
                m_errorIfNotExistsText = node.GetAttribute("ErrorIfNotExistsText");
            else m_errorIfNotExistsText = string.Empty;
            if (node.GetAttributeNode("Actions") != null)
                m_actions = (ObjectAction)Enum.Parse(typeof(ObjectAction), node.GetAttribute("Actions"));
            else m_actions = ObjectAction.None;
            if (node.GetAttributeNode("IsEncrypt") != null)
                m_isEncrypt = bool.Parse(node.GetAttribute("IsEncrypt"));
            else m_isEncrypt = false;
            if (node.GetAttributeNode("IsServerObject") != null)
                m_isServerObject = bool.Parse(node.GetAttribute("IsServerObject"));
            else m_isServerObject = false;
            if (node.GetAttributeNode("IsMasterObject") != null)
                m_isMasterObject = bool.Parse(node.GetAttribute("IsMasterObject"));
            else m_isMasterObject = false;

            // Presence of an "Error" element alone sets the error flag. Its text comes from the
            // element's first child node, the CDATA section WriteXMLBody adds.
            XmlElement errorNode = node.SelectSingleNode("Error") as XmlElement;
            if (errorNode != null)
            {
                m_hasError = true;
                m_errorText = errorNode.FirstChild.Value;
            }
            else
            {
                m_hasError = false;
                m_errorText = string.Empty;
            }

            // Collections are rebuilt from scratch or set to null, so warnings, properties and
            // data left over from before the read are discarded.
            XmlElement warningsNode = node.SelectSingleNode("Warnings") as XmlElement;
            if (warningsNode != null)
            {
                m_warnings = new StringCollection();
                foreach (XmlElement warning in warningsNode.ChildNodes)
                {
                    m_warnings.Add(warning.FirstChild.Value);
                }
            }
            else m_warnings = null;

            XmlElement propertiesNode = node.SelectSingleNode("Properties") as XmlElement;
            if (propertiesNode != null)
            {
                m_properties = new ListDictionary();
                foreach (XmlElement propertyNode in propertiesNode.ChildNodes)
                {
                    // Keys are taken from the element names as stored, which WriteXMLBody wrote in
                    // lower case, so GetProperty lookups still match.
                    m_properties[propertyNode.Name] = XmlConverter.ReadData(propertyNode);
                }
            }
            else m_properties = null;

            XmlElement dataNode = node.SelectSingleNode("Data") as XmlElement;
            if (dataNode != null)
                m_itemData = XmlConverter.ReadData(dataNode);
            else
                m_itemData = null;
        }

        /// <summary>
        /// Чтение дочерних объектов из XML
        /// </summary>
        protected virtual void ReadXMLChilds(XmlElement node)
        {
            // Only GroupObject nodes may own children read from XML, because each child is
            // constructed with this node cast to GroupObject as its parent.
            if (!(this is GroupObject))
                throw new Exception("Invalid object ierarhy: " + GetNodeFullPath(node.ParentNode));

            BrowsableObjectBase child;
            foreach (XmlElement childNode in node.ChildNodes)
            {
                // Each child is constructed, fully read with its own subtree, and only then added.
                // An exception from any child escapes to the caller of ReadXML.
                child = CreateXMLObject(childNode);
                child.ReadXML(childNode);
                ChildObjects.Add(child);
            }
        }

        /// <summary>
        /// Создание объекта по XML узлу
        /// </summary>
        protected virtual BrowsableObjectBase CreateXMLObject(XmlElement node)
        {
            string name;
            // Name and InnerType are both required; the error message includes the element's path
            // in the document to locate the faulty node.
            if (node.GetAttributeNode("Name") != null)
                name = node.GetAttribute("Name");
            else
                throw new Exception("Name attribute was not found: " + GetNodeFullPath(node));
            string innerType;
            if (node.GetAttributeNode("InnerType") != null)
                innerType = node.GetAttribute("InnerType");
            else
                throw new Exception("Unknown element type: " + GetNodeFullPath(node));

            // The two built-in group types are constructed directly; any other type is loaded by
            // name.
            if (innerType == typeof(GroupItemObject).FullName)
                return new GroupItemObject(this as GroupObject, name);
            else if (innerType == typeof(GroupObject).FullName)
                return new GroupObject(this as GroupObject, name);
            else
            {
                // GetType is called with throwOnError set, so an unknown type name throws. The
                // type must derive from this class, must not be abstract, and needs a constructor
                // taking a GroupObject and a string.
                Type type = System.Type.GetType(innerType, true);
                if (!typeof(BrowsableObjectBase).IsAssignableFrom(type) || type.IsAbstract)
                    throw new Exception("Cannot create element: " + GetNodeFullPath(node));
                BrowsableObjectBase result = Activator.CreateInstance(type, new object[] { this as GroupObject, name }) as BrowsableObjectBase;
                if (result == null)
                    throw new Exception("Cannot create element: " + GetNodeFullPath(node));
                return result;
            }
        }

        /// <summary>
        /// Получить путь ноды (для вывода сообщения об ошибке)
        /// </summary>
        protected string GetNodeFullPath(XmlNode node)
        {
            // Walks up to the document node and joins names with "/". For a Table element inside
            // Childs inside Snapshot, this gives "#document/Snapshot/Childs/Table", because the
            // document node is named "#document".
            string result = string.Empty;
            while (node != null)
            {
                if (result != string.Empty)
                    result = node.Name + "/" + result;
                else result = node.Name;
                node = node.ParentNode;
            }
            return result;
        }

        //----------------------------------------------------------------------------------
        // IBrowsableObject Members
        //----------------------------------------------------------------------------------

        IBrowsableObject IBrowsableObject.Parent
        {
            get { return Parent; }
        }

        bool IBrowsableObject.IsSystem
        {
            // The base never marks itself as a system object through the interface.
            get { return false; }
        }

        #region IComparable Members

        public int CompareTo(object obj)
        {
            // Any object that is not an IBrowsableObject sorts after this one.
            if (!(obj is IBrowsableObject))
                return -1;

            IBrowsableObject Item = obj as IBrowsableObject;

            // Nodes with a child collection sort before nodes without one, whatever their
            // captions.
            if (HasChildObjects && !Item.HasChildObjects)
                return -1;
            if (!HasChildObjects && Item.HasChildObjects)
                return 1;

            // Captions are compared ignoring case first; equal captions are then ordered
            // case-sensitively, and captions still equal are ordered by Name ignoring case. For
            // example, "Users" and "users" are ordered by the case-sensitive step.
            int result = string.Compare(this.Caption, Item.Caption, true);
            if (result == 0)
                result = string.Compare(this.Caption, Item.Caption, false);
            if (result == 0)
                result = string.Compare(this.Name, Item.Name, true);

            return result;
        }

        #endregion
    }
}
