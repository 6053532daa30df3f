using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class DisplayVersion : MonoBehaviour
{
    public virtual void Start()
    {
        {
            // Platform holds the device model, shown after "Model: ".
            Platform = SystemInfo.deviceModel;
            ((UILabel)((Transform)transform).GetComponent(typeof(UILabel))).text = RuntimeServices.op_Addition(
                    "Model: ", Platform);
        }
    }

    public virtual void Main()
    {
    }

    public string Platform;
}
