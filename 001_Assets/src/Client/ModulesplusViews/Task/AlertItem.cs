/*
 * Shows one reward entry in an alert: UpdateItem sets the icon sprite by name and writes the count
 * with an x prefix, so a count of 5 reads x5. The layout component is looked up once and cached.
 */
using UnityEngine;
using PureMVC.Patterns;

public class AlertItem : MonoBehaviour
{
    private Layout_AlertItem _mLayout;

    private Layout_AlertItem _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_AlertItem>();
            }

            return _mLayout;
        }
    }

    public UISprite icon
    {
        get
        {
            return _layout.icon;
        }
    }
    public UILabel text
    {
        get
        {
            return _layout.text;
        }
    }
    private void Awake()
    {    }

    public void UpdateItem(string iconItem, int sum)
    {
        icon.spriteName = iconItem;
        text.text = "x" + sum.ToString();
    }

    public TaskProxy proxy
    {
        get
        {
            return Facade.Instance.RetrieveProxy(TaskProxy.NAME) as TaskProxy;
        }
    }

    void OnDestroy()
    {

    }
}
