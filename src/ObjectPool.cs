/*
 * Keeps a growable pool of instances of a prefab under a parent. It hands out inactive instances
 * and creates more when none are free. Awake prebuilds sizeStart instances, which stay active
 * until StartThis hides them all 0.05 s later.
 */
using System.Collections.Generic;
using System.Linq;
using ZalmeNo.Base;
using UnityEngine;

public abstract class ObjectPool<T> : MonoBehaviourLight where T : MonoBehaviour
{
    private List<T> _items = new List<T>();
    
    public T prefab;
    public int sizeStart;
    public Transform parent;

    private void Awake()
    {
        Init();
        OnDelay(StartThis, 0.05f);
    }

    protected void Init()
    {
        _items = new List<T>();
        for (var i = 0; i < sizeStart; i++)
            CreateNewItem();
    }

    protected void StartThis()
    {
        _items.ForEach(t => t.gameObject.SetActive(false));
    }

    private T CreateNewItem()
    {
        var newItem = Instantiate(prefab, parent);
        newItem.gameObject.SetActive(true);
        _items.Add(newItem);
        return  newItem;
    }

    public T GetItem()
    {
        // An item counts as free only when its GameObject is deactivated. During the first 0.05 s
        // every prebuilt item is still active, so calls made then grow the pool.
        var item = _items.FirstOrDefault(i => !i.gameObject.activeSelf);
        if (item == null)
            item = CreateNewItem();
        item.gameObject.SetActive(true);
        return item;
    }

    public int CountActive()
    {
        return _items.Count(t => t.gameObject.activeSelf);
    }
    
    public void ResetPool()
    {
        _items.ForEach(t => t.gameObject.SetActive(false));
    }

    public List<T> GetListAll()
    {
        // Returns the pool's own list, so a caller's changes affect the pool.
        return _items;
    }
}
