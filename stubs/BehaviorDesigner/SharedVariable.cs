// Stand-in for Behavior Designer's shared variables (BehaviorDesigner.Runtime): a named value that a
// behaviour tree reads. Only SharedGameObjectList is used by the scripts.
using System.Collections.Generic;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    public abstract class SharedVariable
    {
        public abstract object GetValue();
        public abstract void SetValue(object value);
    }

    public class SharedVariable<T> : SharedVariable
    {
        public T Value;

        public override object GetValue()
        {
            return Value;
        }

        public override void SetValue(object value)
        {
            Value = (T)value;
        }
    }

    [System.Serializable]
    public class SharedGameObjectList : SharedVariable<List<GameObject>>
    {
        public SharedGameObjectList()
        {
            Value = new List<GameObject>();
        }
    }
}
