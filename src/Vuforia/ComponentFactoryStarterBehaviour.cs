/*
 * At Awake, uses reflection over this class's own instance methods, public and non-public, and
 * invokes each one marked FactorySetter. The one marked here installs a new
 * VuforiaBehaviourComponentFactory as BehaviourComponentFactory.Instance.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Vuforia
{
    public class ComponentFactoryStarterBehaviour : MonoBehaviour
    {
        void Awake()
        {
            // DeclaredOnly leaves out inherited methods. Only those declared on the runtime type
            // itself are scanned.
            var methods = GetType()
                .GetMethods(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                .ToList();
            
            methods.AddRange(GetType()
                .GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            foreach (var method in methods)
            {
                var attributes = method.GetCustomAttributes(true);
                foreach (var attribute in attributes)
                {
                    // Call initialization method.
                    if (attribute is FactorySetter)
                    {
                        // A marked method must take no parameters and return void to match Action,
                        // or CreateDelegate throws.
                        var action = Delegate.CreateDelegate(typeof(Action), this, method) as Action;
                        if (action != null)
                        {
                            action();
                        }
                    }
                }
            }
        }

        [FactorySetter]
        void SetBehaviourComponentFactory()
        {
            Debug.Log("Setting BehaviourComponentFactory");
            BehaviourComponentFactory.Instance = new VuforiaBehaviourComponentFactory();
        }
    }
}
