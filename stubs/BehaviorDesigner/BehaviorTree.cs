// Stand-in for Behavior Designer's BehaviorTree (BehaviorDesigner.Runtime): the trees are editor data
// and are not rebuilt; this keeps the named variables that the scripts set ("Self", "MainPlayer",
// "PlayerTarget", "EnemyTarget", "Leader", "WalkArea"), and its enabled state.
using System.Collections.Generic;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    public class BehaviorTree : MonoBehaviour
    {
        Dictionary<string, SharedVariable> variables = new Dictionary<string, SharedVariable>();

        public void SetVariable(string name, SharedVariable item)
        {
            variables[name] = item;
        }

        public void SetVariableValue(string name, object value)
        {
            if (!variables.ContainsKey(name))
            {
                variables[name] = new SharedVariable<object>();
            }
            variables[name].SetValue(value);
        }

        public SharedVariable GetVariable(string name)
        {
            SharedVariable item;
            variables.TryGetValue(name, out item);
            return item;
        }
    }
}
