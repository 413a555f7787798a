/*
 * Builds and holds a merged tree that pairs nodes from two browsable object trees, a first side
 * and a second side, so they can be compared and synchronized. ConsolidateObjects walks both trees
 * recursively, picks one node of each pair as the template, drops nodes excluded by registration
 * type, shadow-object rules or the server version window, copies the template's attributes, and
 * matches children by name. CompareResult is computed lazily and cached, and changing a side or a
 * result resets the cache on every ancestor. CanCheck, CheckCount, HasErrorNotExists and Actions
 * derive selection, error and action state from the pair and from the root's pair.
 * Settings.Project supplies the registration filter and the ignore masks used throughout.
 */
using System;
using System.Collections;
using Quest.Compare.Server.MSSQL.PL.Interfaces;
using Quest.Compare.Server.MSSQL.PL.Enumerators;

namespace Quest.Compare.Server.MSSQL.PL.Components
{
    /// <summary>
    /// Сонсолидированный объект
    /// </summary>
    [Serializable]
    public class ConsolidateObject : GroupObject
    {
        #region Fields

        /// <summary>
        /// Either side may be null, meaning the node exists on one side only; both null is reported
        /// as Error by CompareResult.
        /// </summary>
        private IBrowsableObject m_firstObject;
        private IBrowsableObject m_secondObject;
        /// <summary>
        /// Cached comparison result; the value Unknown means it has not been computed yet, so the
        /// getter recomputes it on the next read.
        /// </summary>
        private CompareResult m_compareResult;

        #endregion

        #region Methods


        /// <summary>
        /// Конструктор класса
        /// </summary>
        /// <param name="parent">Родительский объект</param>
        /// <param name="name">имя объекта</param>
        public ConsolidateObject(GroupObject parent, string name)
            : base(parent, name)
        {
        }

        /// <summary>
        /// Создать консолидированный объект
        /// </summary>
        /// <param name="parent">Родительский объект</param>
        /// <param name="firstObject">Первый объект</param>
        /// <param name="secondObject">Второй объект</param>
        /// <returns>Консолидированный объект либо пустая ссылка если объекты не эквивалентны</returns>
        public static ConsolidateObject ConsolidateObjects(ConsolidateObject parent, IBrowsableObject firstObject, IBrowsableObject secondObject)
        {
            // cloneObject is the template whose name and attributes are copied to the merged node.
            // With one side present it is that side; with both present it is the first side,
            // unless the two parents' child collections differ in case sensitivity.
            IBrowsableObject cloneObject;
            if (firstObject != null && secondObject == null)
            {
                cloneObject = firstObject;
            }
            else if (firstObject == null && secondObject != null)
            {
                cloneObject = secondObject;
            }
            else if (firstObject != null && secondObject != null)
            {
                if (firstObject.Parent != null && secondObject.Parent != null &&
                    firstObject.Parent.ChildObjects.CaseSensitive != secondObject.Parent.ChildObjects.CaseSensitive)
                {
                    // The side from the case-sensitive collection wins, so the merged name keeps
                    // its exact casing; for example, a case-sensitive first parent and an
                    // insensitive second parent select the first object.
                    if (firstObject.Parent.ChildObjects.CaseSensitive)
                        cloneObject = firstObject;
                    else
                        cloneObject = secondObject;
                }
                else
                    cloneObject = firstObject;
            }
            else
            {
                // Both sides are null, so there is nothing to consolidate and the caller adds no
                // child.
                return null;
            }

            // Проверка типа регистрации
            if (cloneObject.RegistrationType != RegistrationType.Unknown &&
                (cloneObject.RegistrationType & Settings.Project.RegistrationTypes) == 0)
            {
                // An Unknown registration type always passes; any other type must share at least
                // one flag with Settings.Project.RegistrationTypes, otherwise this node and its
                // whole subtree are dropped.
                return null;
            }

            // Проверка для теневых объектов
            if (cloneObject.MasterObject != null &&
                cloneObject.ServerObject == cloneObject &&
                cloneObject.MasterObject.RegistrationType != RegistrationType.Unknown &&
                (cloneObject.MasterObject.RegistrationType & Settings.Project.IgnoreNotExists) > RegistrationType.Unknown)
            {
                // For a node that is its own server object under a master whose registration type
                // intersects IgnoreNotExists, a one-sided node is dropped, so such objects appear
                // only when present on both sides.
                if (firstObject == null || secondObject == null)
                    return null;
            }
            // Проверка по версиям серверов
            int fromVersion = 0;
            // The version window starts fully open and is narrowed by the root's server objects:
            // fromVersion takes the highest version and toVersion the lowest. For example,
            // versions 9 and 10 give fromVersion 10 and toVersion 9.
            int toVersion = Int32.MaxValue;

            // For the top-level call parent is null, so no version filtering is applied to the
            // root itself.
            if (parent != null && parent.Root is ConsolidateObject)
            {

                if ((parent.Root as ConsolidateObject).FirstObject is ServerObject)
                {
                    if (((parent.Root as ConsolidateObject).FirstObject as ServerObject).Version > fromVersion)
                        fromVersion = ((parent.Root as ConsolidateObject).FirstObject as ServerObject).Version;
                    if (((parent.Root as ConsolidateObject).FirstObject as ServerObject).Version < toVersion)
                        toVersion = ((parent.Root as ConsolidateObject).FirstObject as ServerObject).Version;
                }
                
                if ((parent.Root as ConsolidateObject).SecondObject is ServerObject)
                {
                    if (((parent.Root as ConsolidateObject).SecondObject as ServerObject).Version > fromVersion)
                        fromVersion = ((parent.Root as ConsolidateObject).SecondObject as ServerObject).Version;
                    if (((parent.Root as ConsolidateObject).SecondObject as ServerObject).Version < toVersion)
                        toVersion = ((parent.Root as ConsolidateObject).SecondObject as ServerObject).Version;
                }
            }

            // The node survives only if its supported range covers the window. With fromVersion 10
            // and toVersion 9, an object supported from 10 passes, one supported from 11 is
            // dropped, and one whose SupportToVersion is below 9 is dropped.
            if (cloneObject.SupportFromVersion > fromVersion ||
                cloneObject.SupportToVersion < toVersion)
            {
                return null;
            }

            // Создаём консолидированный объект
            ConsolidateObject syncObject = new ConsolidateObject(parent, cloneObject.Name);
            // Assigning the fields rather than the properties skips the setters, which would reset
            // CompareResult and push that reset to the parent.
            syncObject.m_firstObject = firstObject;
            syncObject.m_secondObject = secondObject;
            // Selection starts allowed and is withdrawn if either side forbids it; the CanCheck
            // getter adds further conditions on top of this stored flag.
            syncObject.CanCheck = true;
            if (firstObject != null && !firstObject.CanCheck)
                syncObject.CanCheck = false;
            if (secondObject != null && !secondObject.CanCheck)
                syncObject.CanCheck = false;

            // These attributes come from the template alone, not from a merge of both sides.
            syncObject.Type = cloneObject.Type;
            syncObject.RegistrationType = cloneObject.RegistrationType;
            syncObject.PropertyType = cloneObject.PropertyType;
            syncObject.Caption = cloneObject.Caption;
            syncObject.IconType = cloneObject.IconType;
            syncObject.ErrorIfNotExists = cloneObject.ErrorIfNotExists;
            syncObject.ErrorIfNotExistsText = cloneObject.ErrorIfNotExistsText;
            // True when the template is its own server object; IsMasterObject below follows the
            // same rule for the master object.
            syncObject.IsServerObject = cloneObject.ServerObject == cloneObject;
            syncObject.IsMasterObject = cloneObject.MasterObject == cloneObject;
            syncObject.SyncType = cloneObject.SyncType;

            syncObject.ViewerType = cloneObject.ViewerType;
            syncObject.SupportFromVersion = cloneObject.SupportFromVersion;
            syncObject.VisibleInPath = cloneObject.VisibleInPath;
            // The error flag is the OR of both sides' flags, possibly raised further by the
            // missing-object check below.
            syncObject.HasError = false;

            // Определим наличие ошибок в объектах
            if (firstObject != null && firstObject.HasError)
                syncObject.HasError = true;

            if (secondObject != null && secondObject.HasError)
                syncObject.HasError = true;

            // Missing-object error: the template requires existence, the node's server object is
            // either itself or present on both sides, and one side is missing here while the
            // parent has that side; the error text comes from the template. HasErrorNotExists
            // re-evaluates the same rule later.
            if (cloneObject != null && cloneObject.ErrorIfNotExists)
                if (syncObject.ServerObject != null)
                    if (syncObject.IsServerObject || ((syncObject.ServerObject as ConsolidateObject).FirstObject != null && (syncObject.ServerObject as ConsolidateObject).SecondObject != null))
                        if (firstObject == null && (syncObject.Parent as ConsolidateObject).FirstObject != null || secondObject == null && (syncObject.Parent as ConsolidateObject).SecondObject != null)
                        {
                            syncObject.HasError = true;
                            syncObject.ErrorText = cloneObject.ErrorIfNotExistsText;
                        }

            // Encryption is the OR of both sides, so the merged node is marked encrypted if either
            // side is.
            syncObject.IsEncrypt = false;
            if (firstObject != null && firstObject.IsEncrypt)
                syncObject.IsEncrypt = true;

            if (secondObject != null && secondObject.IsEncrypt)
                syncObject.IsEncrypt = true;

            string warning;
            string caseMode;

            // Проверка не различие в чувствительности к регистру
            if (firstObject != null && firstObject is ServerObject && secondObject != null && secondObject is ServerObject &&
                (firstObject as ServerObject).CaseSensitive != (secondObject as ServerObject).CaseSensitive)
            {
                // Both sides are server objects with different identifier case modes, so each gets
                // a warning naming its own mode, for example "Server has the identifier case mode
                // 'case sensitive'"; the Contains check keeps the warning from being added twice
                // if this runs again for the same objects.
                caseMode = (firstObject as ServerObject).CaseSensitive ? "case sensitive" : "case insensitive";
                warning = "Server has the identifier case mode '" + caseMode + "'";
                (firstObject as ServerObject).HasWarnings = true;
                if (!(firstObject as ServerObject).Warnings.Contains(warning))
                    (firstObject as ServerObject).Warnings.Add(warning);

                caseMode = (secondObject as ServerObject).CaseSensitive ? "case sensitive" : "case insensitive";
                warning = "Server has the identifier case mode '" + caseMode + "'";
                (secondObject as ServerObject).HasWarnings = true;
                if (!(secondObject as ServerObject).Warnings.Contains(warning))
                    (secondObject as ServerObject).Warnings.Add(warning);
            }

            // Опеределим можно ли выделить объект
            if (syncObject.IsServerObject)
            {
                // Серверный объект
                if (syncObject.FirstObject != null && syncObject.SecondObject != null)
                {
                    // Присутствует в обоих - не выделяется в случае отсутствия синхронизации типа Alter
                    if ((syncObject.SyncType & SyncType.Alter) == SyncType.None)
                        syncObject.CanCheck = false;
                }
                else
                {
                    // A server object present on one side only can be selected only if its
                    // SyncType includes Create or Drop; one present on both sides needs Alter.
                    if ((syncObject.SyncType & (SyncType.Create | SyncType.Drop)) == SyncType.None)
                        syncObject.CanCheck = false;
                }
            }

            // Создадим коллекцию дочерних объектов
            IBrowsableObjectCollection itemsFromFirst = null;
            // Children are taken only from sides that report HasChildObjects; otherwise that side
            // counts as having no children.
            if (firstObject != null && firstObject.HasChildObjects)
                itemsFromFirst = firstObject.ChildObjects;

            IBrowsableObjectCollection itemsFromSecond = null;
            if (secondObject != null && secondObject.HasChildObjects)
                itemsFromSecond = secondObject.ChildObjects;

            // Neither side has children, so the merged node is a leaf and its value is compared by
            // CompareResult.
            if (itemsFromFirst == null && itemsFromSecond == null)
            {
                // Дочерних объектов нет
                syncObject.HasChildObjects = false;
            }
            else
            {

                // The merged collection is case-sensitive if either source collection is, and
                // needs sorting if either one does.
                syncObject.HasChildObjects = true;
                syncObject.ChildObjects.CaseSensitive =
                    (itemsFromFirst != null && itemsFromFirst.CaseSensitive) ||
                    (itemsFromSecond != null && itemsFromSecond.CaseSensitive);
                syncObject.ChildObjects.SortNeed =
                    (itemsFromFirst != null && itemsFromFirst.SortNeed) ||
                    (itemsFromSecond != null && itemsFromSecond.SortNeed);

                ConsolidateObject syncChild;
                // Сравнительный анализ объектов
                if (itemsFromFirst == null)
                {
                    // В одном из объектов отсутствуют дочерние элементы
                    foreach (IBrowsableObject item in itemsFromSecond)
                    {
                        // Only the second side has children, so each becomes a one-sided merged
                        // node; children rejected by the filters return null and are skipped.
                        syncChild = ConsolidateObjects(syncObject, null, item);
                        if (syncChild != null)
                            syncObject.ChildObjects.Add(syncChild);
                    }
                }
                else if (itemsFromSecond == null)
                {
                    // В одном из объектов отсутствуют дочерние элементы
                    foreach (IBrowsableObject item in itemsFromFirst)
                    {
                        // Mirror of the case above: only the first side has children, each
                        // becoming a first-only merged node.
                        syncChild = ConsolidateObjects(syncObject, item, null);
                        if (syncChild != null)
                            syncObject.ChildObjects.Add(syncChild);
                    }
                }
                else
                {
                    // browsedList records right-side items already consumed, so each right item is
                    // paired or added at most once.
                    ArrayList browsedList = new ArrayList();
                    IBrowsableObjectCollection leftList;
                    IBrowsableObjectCollection rightList;
                    // When case sensitivity differs, the case-sensitive list drives matching as
                    // leftList and names are looked up in the insensitive rightList; only the
                    // driving list is sorted here.
                    if (itemsFromFirst.CaseSensitive != itemsFromSecond.CaseSensitive)
                    {
                        if (itemsFromFirst.CaseSensitive)
                        {
                            leftList = itemsFromFirst;
                            rightList = itemsFromSecond;
                        }
                        else
                        {
                            leftList = itemsFromSecond;
                            rightList = itemsFromFirst;
                        }

                        // Отсортируем, если требуется, список с учётом регистра
                        if (leftList.SortNeed)
                            leftList.Sort();
                    }
                    else
                    {
                        // Чувствительность к регистру одинаковая
                        leftList = itemsFromFirst;
                        // Same case sensitivity: the first side drives and the second is looked
                        // up.
                        rightList = itemsFromSecond;
                    }

                    bool alreadyPaired;
                    // Добавим контейнер
                    foreach ( IBrowsableObject item in leftList)
                    {
                        // Matching runs in four passes: containers from the left, unmatched
                        // containers from the right, leaves from the left, then unmatched leaves
                        // from the right; the merged collection is sorted at the end when
                        // required.
                        if (item.HasChildObjects)
                        {
                            alreadyPaired = false;
                            // Поищем в списке клонов
                            IBrowsableObject itemFind = rightList[item.Name, true];
                            // If the found right item was already paired with an earlier left
                            // item, for example left "Col" and "COL" both finding right "col", the
                            // later left item gets no partner and its merged node is later made
                            // non-selectable.
                            if (browsedList.Contains(itemFind))
                            {
                                alreadyPaired = true;
                                itemFind = null;
                            }

                            // This comparison keeps the argument order first-then-second whichever
                            // list drives the matching.
                            if (leftList == itemsFromFirst)
                                syncChild = ConsolidateObjects(syncObject, item, itemFind);
                            else
                                syncChild = ConsolidateObjects(syncObject, itemFind, item);

                            // When the pair is filtered out and null returns, itemFind is not
                            // recorded, so the right-side pass may still turn it into a one-sided
                            // node.
                            if (syncChild != null)
                            {
                                if (itemFind != null)
                                    browsedList.Add(itemFind);
                                if (alreadyPaired)
                                    syncChild.CanCheck = false;
                                syncObject.ChildObjects.Add(syncChild);
                            }

                        }
                    }

                    foreach (IBrowsableObject item in rightList)
                    {
                        // Right-side containers not consumed by a pairing become one-sided merged
                        // nodes.
                        if (item.HasChildObjects && !browsedList.Contains(item))
                        {
                            if (leftList == itemsFromFirst)
                                syncChild = ConsolidateObjects(syncObject, null, item);
                            else
                                syncChild = ConsolidateObjects(syncObject, item, null);

                            if (syncChild != null)
                            {
                                browsedList.Add(item);
                                syncObject.ChildObjects.Add(syncChild);
                            }
                        }
                    }

                    // Добавим элементы
                    foreach (IBrowsableObject item in leftList)
                    {
                        // Same pairing logic as the container pass, applied to leaf items.
                        if (!item.HasChildObjects)
                        {
                            alreadyPaired = false;
                            // Поищем в списке клонов
                            IBrowsableObject itemFind = rightList[item.Name, true];
                            if (browsedList.Contains(itemFind))
                            {
                                alreadyPaired = true;
                                itemFind = null;
                            }

                            if (leftList == itemsFromFirst)
                                syncChild = ConsolidateObjects(syncObject, item, itemFind);
                            else
                                syncChild = ConsolidateObjects(syncObject, itemFind, item);

                            if (syncChild != null)
                            {
                                if (itemFind != null)
                                    browsedList.Add(itemFind);
                                if (alreadyPaired)
                                    syncChild.CanCheck = false;
                                syncObject.ChildObjects.Add(syncChild);
                            }

                        }
                    }

                    // Right-side leaves not consumed by a pairing become one-sided merged nodes.
                    foreach (IBrowsableObject item in rightList)
                    {
                        if (!item.HasChildObjects && !browsedList.Contains(item))
                        {
                            if (leftList == itemsFromFirst)
                                syncChild = ConsolidateObjects(syncObject, null, item);
                            else
                                syncChild = ConsolidateObjects(syncObject, item, null);

                            if (syncChild != null)
                            {
                                browsedList.Add(item);
                                syncObject.ChildObjects.Add(syncChild);
                            }
                        }
                    }
                   
                }
                // Сортируем дочерние объекты
                if (syncObject.HasChildObjects && syncObject.ChildObjects.SortNeed)
                    syncObject.ChildObjects.Sort();
            }

            // The merged node is attached to parent only by the caller's ChildObjects.Add; the
            // constructor call above just records the parent.
            return syncObject;
        }

        /// <summary>
        /// Найти объект в массиве
        /// </summary>
        /// <param name="array">массив объектов</param>
        /// <param name="type">тип</param>
        /// <param name="name">имя объекта</param>
        /// <returns>Объект, если найден либо пустую ссылку</returns>
        public static ConsolidateObject FindInArray(ConsolidateObject[] array, string type, string name)
        {
            // Linear search that returns the first match or null. The type always compares
            // case-insensitively; the name compares exactly when the element's parent collection
            // is case-sensitive and ignoring case otherwise, so "Orders" matches "ORDERS" only
            // under an insensitive parent.
            for (int i = 0; i < array.Length; i++)
            {
                if (array[i].Parent != null && array[i].Parent.ChildObjects.CaseSensitive)
                {
                    if ((array[i].Type).ToLower() == type.ToLower() &&
                        array[i].Name == name)
                        return array[i];
                }
                else
                {
                    if ((array[i].Type).ToLower() == type.ToLower() &&
                        (array[i].Name).ToLower() == name.ToLower())
                        return array[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Проверить допустимость действия
        /// </summary>
        /// <param name="action">Действие</param>
        /// <returns>Допустимо ли действие хотя бы для одного из объектов</returns>
        public override bool ValidateAction(ObjectAction action)
        {
            // An action is allowed if either side allows it; with both sides null the result is
            // false.
            return (m_firstObject != null && m_firstObject.ValidateAction(action)) ||
                (m_secondObject != null && m_secondObject.ValidateAction(action));
        }

        /// <summary>
        /// Найти консолидированный объект по исходному объекту
        /// </summary>
        /// <param name="member">Исходный объект</param>
        /// <returns>Консолидированный объект либо пустая ссылка</returns>
        public ConsolidateObject FindMember(IBrowsableObject member)
        {
            // Matches by reference against either side, searching depth-first in pre-order, and
            // returns the first merged node found.
            if (FirstObject == member || SecondObject == member)
                return this;

            if (HasChildObjects)
            {
                foreach (ConsolidateObject child in ChildObjects)
                {
                    ConsolidateObject found = child.FindMember(member);
                    if (found != null)
                        return found;
                }
            }
            return null;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Первый объект
        /// </summary>
        public IBrowsableObject FirstObject
        {
            get
            {
                return m_firstObject;
            }
            set
            {
                // Changing a side invalidates the cached result; the CompareResult setter then
                // invalidates every ancestor as well.
                m_firstObject = value;
                CompareResult = CompareResult.Unknown;
            }
        }

        /// <summary>
        /// Второй объект
        /// </summary>
        public IBrowsableObject SecondObject
        {
            get
            {
                return m_secondObject;
            }
            set
            {
                // Same invalidation as for the first side.
                m_secondObject = value;
                CompareResult = CompareResult.Unknown;
            }
        }

        /// <summary>
        /// Результат сравнения
        /// </summary>
        public CompareResult CompareResult
        {
            get
            {
                // Checks in priority order: HasError or both sides null gives Error; a
                // PropertyType in IgnorePropertyTypes gives NonComparable; a missing first side
                // gives Missing; a missing second side gives Addition; then children are
                // aggregated or values compared.
                if (m_compareResult == CompareResult.Unknown)
                {
                    if (HasError)
                        m_compareResult = CompareResult.Error;
                    else if (m_firstObject == null && m_secondObject == null)
                        m_compareResult = CompareResult.Error;
                    else if ((Settings.Project.IgnorePropertyTypes & PropertyType) != 0)
                        m_compareResult = CompareResult.NonComparable;
                    else if (m_firstObject == null)
                        m_compareResult = CompareResult.Missing;
                    else if (m_secondObject == null)
                        m_compareResult = CompareResult.Addition;
                    else if (HasChildObjects)
                    {
                        // Результат определяется дочерними объектами
                        m_compareResult = CompareResult.Identical;
                        // The result is Identical unless some child is neither Identical nor
                        // NonComparable, which makes it Different. A child that is not a
                        // ConsolidateObject leaves the result Unknown, so it is recomputed on the
                        // next read. An empty collection gives Identical.
                        foreach (IBrowsableObject child in ChildObjects)
                        {
                            if (child is ConsolidateObject)
                            {
                                if ((child as ConsolidateObject).CompareResult == CompareResult.Identical ||
                                    (child as ConsolidateObject).CompareResult == CompareResult.NonComparable)
                                    continue;
                                m_compareResult = CompareResult.Different;
                                break;
                            }
                            m_compareResult = CompareResult.Unknown;
                            break;
                        }
                    }
                    else
                    {
                        // Сравнение значений
                        bool caseSensitive = true;
                        // ItemData may wrap its value in a PropertyValue; the value is unwrapped,
                        // and if either side is case-insensitive the whole comparison ignores
                        // case.
                        object firstValue = m_firstObject.ItemData;
                        if (firstValue is PropertyValue)
                        {
                            if (!(firstValue as PropertyValue).CaseSensitive)
                                caseSensitive = false;
                            firstValue = (firstValue as PropertyValue).Value;
                        }

                        object secondValue = m_secondObject.ItemData;
                        if (secondValue is PropertyValue)
                        {
                            if (!(secondValue as PropertyValue).CaseSensitive)
                                caseSensitive = false;
                            secondValue = (secondValue as PropertyValue).Value;
                        }

                        // Values are compared through ToString. Both null gives Identical and one
                        // null gives Different. For example, "dbo" and "DBO" are Identical only
                        // when case is ignored.
                        if (firstValue == null && secondValue == null)
                            m_compareResult = CompareResult.Identical;
                        else if (firstValue == null || secondValue == null)
                            m_compareResult = CompareResult.Different;
                        else if (caseSensitive)
                        {
                            if (firstValue.ToString() != secondValue.ToString())
                                m_compareResult = CompareResult.Different;
                            else
                                m_compareResult = CompareResult.Identical;
                        }
                        else if (firstValue.ToString().ToUpper() != secondValue.ToString().ToUpper())
                            m_compareResult = CompareResult.Different;
                        else
                            m_compareResult = CompareResult.Identical;
                    }
                }
                return m_compareResult;
            }
            set
            {
                // The reset is passed upward only when the value actually changes. Each parent's
                // setter repeats the step, so it cascades to the root and stops at the first
                // ancestor already Unknown.
                if (m_compareResult != value)
                {
                    m_compareResult = value;
                    // Сбросим результат сравнения у родителя
                    if (Parent != null && Parent is ConsolidateObject)
                        (Parent as ConsolidateObject).CompareResult = CompareResult.Unknown;
                }
            }
        }

        /// <summary>
        /// Можно ли выделить объект
        /// </summary>
        public override bool CanCheck
        {
            get
            {
                // Selectable only if the stored flag is set, the computed result is not Identical,
                // and the root has both sides; a one-sided comparison therefore allows no
                // selection.
                if (base.CanCheck)
                {
                    if (CompareResult == CompareResult.Identical)
                        return false;
                    if ((Root as ConsolidateObject).FirstObject == null || (Root as ConsolidateObject).SecondObject == null)
                        return false;
                    return true;
                }
                return false;
            }
            set
            {
                base.CanCheck = value;
            }
        }

        /// <summary>
        /// Количество выделенных серверных объектов
        /// </summary>
        public int CheckCount
        {
            get
            {
                // Counts checked server objects in the subtree. A server-object child counts once
                // if checked and its descendants are not visited; any other child is searched
                // recursively.
                int count = 0;
                if (HasChildObjects)
                {
                    foreach (ConsolidateObject child in ChildObjects)
                    {
                        if (child.IsServerObject)
                        {
                            if (child.Checked)
                                count++;
                        }
                        else
                            count += child.CheckCount;
                    }
                }
                return count;
            }
        }

        /// <summary>
        /// Есть ли ошибка отсутствия объекта
        /// </summary>
        public bool HasErrorNotExists
        {
            get
            {
                // Re-evaluates the missing-object rule used at construction. It applies only when
                // there is no parent or the parent's TestOnError returns false, and only when the
                // root has both sides.
                if (Parent == null || !Parent.TestOnError())
                {
                    if ((Root as ConsolidateObject).FirstObject != null && (Root as ConsolidateObject).SecondObject != null && ErrorIfNotExists)
                    {
                        if (FirstObject == null && (Parent as ConsolidateObject).FirstObject != null ||
                            SecondObject == null && (Parent as ConsolidateObject).SecondObject != null)
                        {
                            if (this.ServerObject != null)
                            {
                                if (IsServerObject ||
                                    ((this.ServerObject as ConsolidateObject).FirstObject != null && (this.ServerObject as ConsolidateObject).SecondObject != null))
                                    return true;
                            }
                        }
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Доступные действия
        /// </summary>
        public override ObjectAction Actions
        {
            get
            {
                // The available actions are the union of this node's own actions and the actions
                // of both sides.
                ObjectAction actions = base.Actions;
                if (FirstObject != null)
                    actions |= FirstObject.Actions;
                if (SecondObject != null)
                    actions |= SecondObject.Actions;
                return actions;
            }
            set
            {
                base.Actions = value;
            }
        }

        #endregion

    }
}
