/*
 * Pools reusable objects made from a template. Build clones or keeps the template and fills the
 * pool, or adopts a given list or array. Generate hands out the first free item and grows or
 * reclaims when none is free, Collect and CollectAll return items, and Clear destroys everything.
 * New items are instantiated for Unity objects (the whole GameObject for components), shared for
 * value types, and copied by Assistant.RuntimeHelper.CloneInstance otherwise. A builder function,
 * when given, is used only for the template. m_ResidueCount counts free items.
 */
using System.Collections.Generic;
using System;


[Serializable]
internal class PoolGenerator<T> where T : class
{
    /// <summary>
    /// Compared with the PoolGrowMode values Add, Multiple and Stop; any other value is added to
    /// the capacity when the pool runs out.
    /// </summary>
    public int growStep = 0;
    public object appendData = null;

    protected int m_ResidueCount = 0;
    /// <summary>
    /// Build and the Capacity setter raise smaller sizes to this, e.g. a requested capacity of 1
    /// yields 2 items.
    /// </summary>
    protected int m_MinCapacity = 2;
    /// <summary>
    /// The size the pool was built with; Add mode grows by this amount.
    /// </summary>
    protected int m_OriginCount = -1;
    /// <summary>
    /// Round-robin position of the next item that Stop mode reclaims.
    /// </summary>
    protected int m_StopIndex = 0;
    protected bool m_IsCloneTemplate = false;

    protected T m_TemplateValue = default(T);
    protected List<PoolItem> m_ItemPool = null;
    protected Type m_UnityObjectType = typeof(UnityEngine.Object);
    protected Func<T, T> m_Builder = null;

    public event Action<T> TemplateEvent;
    public event Action<T> BuildEvent;
    public event Action<bool> BuildCompletedEvent;
    public event Action<T> GenerateEvent;
    public event Action<T> CollectEvent;
    public event Func<T, bool> DestroyEvent;

    public PoolGenerator()
    {
        m_Builder = null;
    }

    public PoolGenerator(Func<T, T> builder)
    {
        m_Builder = builder;
    }

    /// <summary>
    /// Clones the template by default.
    /// </summary>
    public bool Build(T value, int capacity)
    {
        return Build(value, capacity, true);
    }

    /// <summary>
    /// A null value or a capacity of 0 logs an error and returns false.
    /// </summary>
    public bool Build(T value, int capacity, bool cloneTemplate)
    {
        if (value == null || capacity == 0)
        {
            UnityEngine.Debug.LogException(new ArgumentNullException("value or capacity"));
            return false;
        }

        if (capacity < m_MinCapacity)
            capacity = m_MinCapacity;

        m_OriginCount = capacity;
        m_IsCloneTemplate = cloneTemplate;

        // A kept, uncloned template stays owned by the caller; Clear destroys the template only
        // when it was cloned.
        if (cloneTemplate)
            m_TemplateValue = Clone(value);
        else
            m_TemplateValue = value;

        if (TemplateEvent != null)
            TemplateEvent(Template);

        m_ItemPool = new List<PoolItem>(capacity);
        BuildPool(capacity);

        return true;
    }

    /// <summary>
    /// The list's non-null items become the pool items themselves, and the template is a clone of
    /// the first non-null one. m_OriginCount counts nulls too.
    /// </summary>
    public bool Build(List<T> collection)
    {
        if (collection == null || collection.Count == 0)
        {
            UnityEngine.Debug.LogException(new ArgumentNullException("collection"));
            return false;
        }


        m_TemplateValue = null;

        for (int i = 0; i < collection.Count; ++i)
        {
            if (collection[i] != null)
            {
                m_TemplateValue = Clone(collection[i]);
                break;
            }
        }

        if (m_TemplateValue == null)
        {
            UnityEngine.Debug.LogWarning("Build pool failed, Need at least one valid value.");
            return false;
        }


        m_IsCloneTemplate = true;

        m_OriginCount = collection.Count;

        if (TemplateEvent != null)
            TemplateEvent(Template);

        m_ItemPool = new List<PoolItem>(collection.Count);
        for (int i = 0; i < collection.Count; ++i)
        {
            if (collection[i] == null)
                continue;

            PoolItem item = new PoolItem();
            item.used = false;
            item.itemObject = collection[i];

            if (BuildEvent != null)
                BuildEvent(item.itemObject);


            ++m_ResidueCount;

            m_ItemPool.Add(item);
        }

        // With a single element, setting Capacity to 2 builds one more item from the template, and
        // BuildPool then raises BuildCompletedEvent(false) instead of true.
        if (collection.Count <= 1)
        {
            m_OriginCount = 2;
            Capacity = 2;
        }
        else if (BuildCompletedEvent != null)
            BuildCompletedEvent(true);

        return true;
    }

    /// <summary>
    /// Same as the list overload, except that an all-null array returns false without logging.
    /// </summary>
    public bool Build(T[] array)
    {
        if (array == null || array.Length == 0)
        {
            UnityEngine.Debug.LogException(new ArgumentNullException("collection"));
            return false;
        }


        m_TemplateValue = null;

        for (int i = 0; i < array.Length; ++i)
        {
            if (array[i] != null)
            {
                m_TemplateValue = Clone(array[i]);
                break;
            }
        }

        if (m_TemplateValue == null)
            return false;


        m_IsCloneTemplate = true;

        m_OriginCount = array.Length;

        if (TemplateEvent != null)
            TemplateEvent(Template);

        m_ItemPool = new List<PoolItem>(array.Length);
        for (int i = 0; i < array.Length; ++i)
        {
            if (array[i] == null)
                continue;

            PoolItem item = new PoolItem();
            item.used = false;
            item.itemObject = array[i];

            if (BuildEvent != null)
                BuildEvent(item.itemObject);


            ++m_ResidueCount;

            m_ItemPool.Add(item);
        }

        if (array.Length <= 1)
        {
            m_OriginCount = 2;
            Capacity = 2;
        }
        else if (BuildCompletedEvent != null)
            BuildCompletedEvent(true);

        return true;
    }

    /// <summary>
    /// The getter reports the list's allocated capacity, which exceeds the item count when an
    /// adopted collection held nulls. The setter only grows: e.g. from 4 to 10, BuildPool appends 6
    /// free items.
    /// </summary>
    public int Capacity
    {
        get { return m_ItemPool == null ? 0 : m_ItemPool.Capacity; }

        set
        {
            if (m_ItemPool == null)
            { UnityEngine.Debug.LogException(new NullReferenceException("m_ItemPool")); return; }
            if (m_TemplateValue == null)
            { UnityEngine.Debug.LogException(new NullReferenceException("m_TemplateValue")); return; }


            int capa = System.Math.Max(m_MinCapacity, value);
            int count = capa - m_ItemPool.Capacity;
            if (count <= 0)
                return;

            m_ItemPool.Capacity = capa;
            BuildPool(capa);
        }
    }

    /// <summary>
    /// Scans for the first free item. When none is free, the pool grows according to growStep and
    /// the method recurses to hand out a newly added item.
    /// </summary>
    public T Generate()
    {
        if (m_TemplateValue == null || m_ItemPool == null)
            return null;

        for (int i = 0; i < m_ItemPool.Count; ++i)
        {
            PoolItem item = m_ItemPool[i];
            if (!item.used)
            {
                --m_ResidueCount;
                item.used = true;

                if (GenerateEvent != null)
                    GenerateEvent(item.itemObject);

                return item.itemObject;
            }
        }


        // Example for Add: built with 5 items and all 5 in use, Capacity becomes 10.
        if (growStep == (int)PoolGrowMode.Add)
            Capacity += m_OriginCount;
        else if (growStep == (int)PoolGrowMode.Multiple)
            Capacity *= 2;
        else if (growStep == (int)PoolGrowMode.Stop)
        {
            // Stop mode never grows; it forcibly frees the item at m_StopIndex, and the recursive
            // Generate then hands that item out again.
            while (!Collect(m_ItemPool[m_StopIndex].itemObject))
            {
                ++m_StopIndex;
                if (m_StopIndex >= m_ItemPool.Count)
                    m_StopIndex = 0;
            }

            ++m_StopIndex;
            if (m_StopIndex >= m_ItemPool.Count)
                m_StopIndex = 0;
        }
        else
            Capacity += growStep;

        return Generate();
    }

    /// <summary>
    /// Matches by reference identity; returns false when obj is not in this pool. Collecting an
    /// already free item changes nothing.
    /// </summary>
    public bool Collect(T obj)
    {
        if (m_ItemPool == null)
            return false;

        for (int i = 0; i < m_ItemPool.Count; ++i)
        {
            PoolItem item = m_ItemPool[i];
            if (item.itemObject == obj)
            {
                if (!item.used)
                    return true;

                ++m_ResidueCount;
                item.used = false;

                if (CollectEvent != null)
                    CollectEvent(item.itemObject);

                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Frees each used item and raises CollectEvent for it; free items are left untouched.
    /// </summary>
    public void CollectAll()
    {
        if (m_ItemPool == null)
            return;

        for (int i = 0; i < m_ItemPool.Count; ++i)
        {
            PoolItem item = m_ItemPool[i];
            if (item.used)
            {
                ++m_ResidueCount;
                item.used = false;

                if (CollectEvent != null)
                    CollectEvent(item.itemObject);
            }
        }
    }

    /// <summary>
    /// The functor receives each item and its used flag; returning true stops the loop.
    /// </summary>
    public void Foreach(Func<T, bool, bool> functor)
    {
        if (m_ItemPool == null)
            return;

        for (int i = 0; i < m_ItemPool.Count; ++i)
        {
            PoolItem item = m_ItemPool[i];
            if (functor(item.itemObject, item.used))
                return;
        }
    }

    /// <summary>
    /// Each item goes through Destroy, so DestroyEvent can take over. Only the template, build and
    /// build-completed handlers are detached; GenerateEvent, CollectEvent and DestroyEvent stay
    /// subscribed.
    /// </summary>
    public void Clear()
    {
        if (m_ItemPool != null)
        {
            for (int i = 0; i < m_ItemPool.Count; ++i)
            {
                PoolItem item = m_ItemPool[i];

                if (item.itemObject != null)
                    Destroy(item.itemObject);
            }
        }

        if (m_IsCloneTemplate && m_TemplateValue != null)
        {
            Destroy(m_TemplateValue);
            m_TemplateValue = null;
        }

        if (m_ItemPool != null)
        {
            m_ItemPool.Clear();
            m_ItemPool.Capacity = 0;
        }

        m_ResidueCount = 0;
        TemplateEvent = null;
        BuildEvent = null;
        BuildCompletedEvent = null;
    }


    public int ResidueCount { get { return m_ResidueCount; } }
    /// <summary>
    /// Raising it grows an existing pool to the new size; lowering it never shrinks the pool.
    /// </summary>
    public int minCapacity { get { return m_MinCapacity; } set { m_MinCapacity = value; if (m_TemplateValue == null)return; if (Capacity < value) Capacity = value; } }
    public T Template { get { return m_TemplateValue; } }


    /// <summary>
    /// For a Component, the whole GameObject is instantiated and the component of the same type is
    /// fetched from the copy.
    /// </summary>
    protected T Clone(T val)
    {
        if (m_Builder != null)
            return m_Builder(val);

        Type tp = val.GetType();

        if (tp == m_UnityObjectType || tp.IsSubclassOf(m_UnityObjectType))
        {
            if (tp.IsSubclassOf(typeof(UnityEngine.Component)))
            {
                UnityEngine.Component com = val as UnityEngine.Component;
                UnityEngine.GameObject obj = UnityEngine.Object.Instantiate(com.gameObject) as UnityEngine.GameObject;

                return obj.GetComponent(tp) as T;
            }
            else
            {
                return UnityEngine.Object.Instantiate(val as UnityEngine.Object) as T;
            }

        }
        else if (tp.IsValueType)
        {
            return val;
        }
        else
        {
            return Assistant.RuntimeHelper.CloneInstance(val) as T;
        }
    }

    /// <summary>
    /// When DestroyEvent returns true the item counts as handled. Otherwise Unity objects go to
    /// CoreUtility.DestroyImmediate, and other objects are just dropped.
    /// </summary>
    protected void Destroy(T val)
    {
        if (DestroyEvent != null)
        {
            if (DestroyEvent(val))
                return;
        }

        if (IsUnityType(val))
            CoreUtility.DestroyImmediate(val as UnityEngine.Object);
    }

    /// <summary>
    /// Appends items from the current count up to capacity, using the same branches as Clone but
    /// never the builder. Value-typed templates are shared rather than copied. It raises
    /// BuildCompletedEvent(false) even when nothing was added.
    /// </summary>
    protected void BuildPool(int capacity)
    {
        Type valType = m_TemplateValue.GetType();

        if (valType == m_UnityObjectType || valType.IsSubclassOf(m_UnityObjectType))
        {

            for (int i = m_ItemPool.Count; i < capacity; ++i)
            {
                PoolItem item = new PoolItem();
                item.used = false;

                if (valType.IsSubclassOf(typeof(UnityEngine.Component)))
                {
                    UnityEngine.Component com = m_TemplateValue as UnityEngine.Component;
                    UnityEngine.GameObject obj = UnityEngine.Object.Instantiate(com.gameObject) as UnityEngine.GameObject;

                    item.itemObject = obj.GetComponent(valType) as T;
                }
                else
                {
                    item.itemObject = UnityEngine.Object.Instantiate(m_TemplateValue as UnityEngine.Object) as T;
                }

                if (BuildEvent != null)
                    BuildEvent(item.itemObject);


                ++m_ResidueCount;

                m_ItemPool.Add(item);
            }
        }
        else if (valType.IsValueType)
        {

            for (int i = m_ItemPool.Count; i < capacity; ++i)
            {
                PoolItem item = new PoolItem();
                item.used = false;
                item.itemObject = m_TemplateValue;

                if (BuildEvent != null)
                    BuildEvent(item.itemObject);


                ++m_ResidueCount;

                m_ItemPool.Add(item);
            }
        }
        else
        {

            for (int i = m_ItemPool.Count; i < capacity; ++i)
            {
                PoolItem item = new PoolItem();
                item.used = false;
                item.itemObject = Assistant.RuntimeHelper.CloneInstance(m_TemplateValue) as T;

                if (BuildEvent != null)
                    BuildEvent(item.itemObject);


                ++m_ResidueCount;

                m_ItemPool.Add(item);
            }
        }


        if (BuildCompletedEvent != null)
            BuildCompletedEvent(false);
    }

    protected bool IsUnityType(T val)
    {
        Type valType = val.GetType();

        if (valType != m_UnityObjectType && !valType.IsSubclassOf(m_UnityObjectType))
            return false;

        return true;
    }


    /// <summary>
    /// Because PoolItem is a class, setting used through a local variable updates the entry held in
    /// the list.
    /// </summary>
    protected class PoolItem
    {
        internal T itemObject;
        internal bool used;
    }
}
