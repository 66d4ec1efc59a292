/*
 * Marks properties that FileSettings leaves out of what it saves.
 */
using System;

namespace Minolin.Core;

[AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
public sealed class IgnoreSavingAttribute : Attribute
{ 
    
}
