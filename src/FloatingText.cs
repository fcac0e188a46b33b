/*
 * Wraps two NGUI labels, a value and a text, behind setters for content, color, visibility and
 * gradient. DestroyMe removes its own object and tells the parent whether a center transform was
 * assigned.
 */
using UnityEngine;

public class FloatingText : MonoBehaviour
{
    public Transform    tfCenter;

    [SerializeField]
    private UILabel     _uiLabelValue;

    [SerializeField]
    private UILabel     _uiLabelText;

    public string       Value
    {
        set { _uiLabelValue.text = value; }
    }

    public string       Text
    {
        get { return _uiLabelText.text; }
        set { _uiLabelText.text = value; }
    }

    public Color        ValueColor
    {
        set { _uiLabelValue.color = value; }
    }

    public Color        TextColor
    {
        set { _uiLabelText.color = value; }
    }
    
    public bool         ValueShow
    {
        set { _uiLabelValue.gameObject.SetActive(value); }
    }

    public bool         TextShow
    {
        set { _uiLabelText.gameObject.SetActive(value); }
    }
    
    public void         ValueGradient(Color top, Color bottom)
    {
        // Resetting the base color to white keeps the label's own tint from altering the two
        // gradient colors; TextGradient follows the same steps.
        _uiLabelValue.gradientTop       = top;
        _uiLabelValue.gradientBottom    = bottom;
        _uiLabelValue.color             = Color.white;
        _uiLabelValue.applyGradient     = true;
    }
    
    public void         TextGradient(Color top, Color bottom)
    {
        _uiLabelText.gradientTop    = top;
        _uiLabelText.gradientBottom = bottom;
        _uiLabelText.color          = Color.white;
        _uiLabelText.applyGradient  = true;
    }
     
    void                OnDestroy()
    {
        tfCenter        = null;
        _uiLabelValue   = null;
        _uiLabelText    = null;
    }
    
    // Message
    public void         DestroyMe()
    {
        // Unity defers the actual destruction to the end of the frame, so the parent lookup and
        // message below still run on a live transform.
        Destroy(gameObject);

        bool bEvent = false;
        if(tfCenter != null)
        {
            bEvent = true;
        }

        // The parent receives true only when tfCenter was assigned; no receiver method is
        // required, but the object must have a parent transform.
        transform.parent.SendMessage("DestroyFloating", bEvent, SendMessageOptions.DontRequireReceiver);
    }
}
