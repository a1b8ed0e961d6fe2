/*
 * Shows one of two sprites on an Image according to a boolean model field named in the inspector.
 * The choice is re-evaluated once at Start and whenever that field changes.
 */
using ZalmeNo.Base;
using ZalmeNo.Extensions;
using ZalmeNo.Tools;
using UnityEngine;
using UnityEngine.UI;

public class UIImageOnOffBind : MonoBehaviourLight
{
    [SerializeField]
    private string _field;

    [SerializeField]
    private bool _default;

    [SerializeField]
    private Image _image;
    
    [SerializeField]
    private Sprite _on;
    
    [SerializeField]
    private Sprite _off;

    private void Start()
    {
        // Falls back to the Image on the same GameObject.
        if (_image == null)
            _image = GetComponent<Image>();
        
        Model.EventManager.AddAction(_field.OnChanged(), OnChange);
        OnChange();
    }

    private void OnDestroy()
    {
        Model.EventManager.RemoveAction(_field.OnChanged(), OnChange);
    }

    private void OnChange()
    {
        _image.sprite = Model.GetBool(_field, _default) ? _on : _off;
    }
}
