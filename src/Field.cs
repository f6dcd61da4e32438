/*
 * Describes a numbered field that is tied either to a Vuforia image target or to a QR code, and
 * keeps its children hidden until Activate shows them.
 */
using UnityEngine;
using UnityEngine.Events;
using Vuforia;

public class Field : MonoBehaviour
{
    public int number;
    public string qr;
    public bool isQRNegative;
    public ImageTargetBehaviour imageTarget;
    public FieldType fieldType;
    
    public FieldEvent endEvent;
    public FieldEvent afterDice;

    [System.Serializable]
    public class FieldEvent : UnityEvent<int> { }
    
    /// <summary>
    /// Copies the target's world position only once, so later movement of the target is not
    /// followed.
    /// </summary>
    void Awake() {
        if(imageTarget != null)
        {
            fieldType = FieldType.VUFORIA;
            transform.position = imageTarget.transform.position;
        }
        else
        {
            fieldType = FieldType.QR;
        }
    }
    
    void Start()
    {
        Deactivate();
    }
    
    public void Activate()
    {
        Utils.EnableChildrens(gameObject);
    }
    
    public void Deactivate()
    {
        Utils.DisableChildrens(gameObject);
    }
}
