/*
 * Defines attributes that tag methods, properties and fields with a debug menu category, a name
 * and an entry kind, plus a spacer attribute that carries a header. Each derived constructor picks
 * the entry kind for its overload. For properties and fields, a change value, option strings or an
 * enum type give EDITABLE. A category and name alone give LABEL, and the editable-flag overload
 * calls the base constructor that takes no kind. Every constructor body returns without storing
 * its arguments, and AllowMultiple lets one member carry several entries.
 */
using System;

public abstract class DebugMenuBase : Attribute
{
    protected DebugMenuBase(eDebugMenuType type, string category, string name,
                            Type enumeration, string[] options, object[] args, object change)
    { return; }

    protected DebugMenuBase(string category, string name, Type enumeration, string[] options,
                            object[] args, object change, bool editable)
    { return; }
}

[AttributeUsage(AttributeTargets.Method, Inherited = true, AllowMultiple = true)]
public class DebugMenuMethod : DebugMenuBase
{
    /// <summary>
    /// The params form forwards the extra arguments; the overload without them forwards null
    /// instead.
    /// </summary>
    public DebugMenuMethod(string category, string name, eDebugMenuType type, params object[] args) 
        : base(type, category, name, null, null, args, null)
    { return; }

    public DebugMenuMethod(string category, string name, eDebugMenuType type) 
        : base(type, category, name, null, null, null, null)
    { return; }
}

[AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = true)]
public class DebugMenuProperty : DebugMenuBase
{
    public DebugMenuProperty(string category, string name, object change) 
        : base(eDebugMenuType.EDITABLE, category, name, null, null, null, change)
    { return; }

    /// <summary>
    /// Because options is params, a call with only a category and a name binds to the two-argument
    /// overload, which gives LABEL.
    /// </summary>
    public DebugMenuProperty(string category, string name, params string[] options)
        : base(eDebugMenuType.EDITABLE, category, name, null, options, null, null)
    { return; }

    public DebugMenuProperty(string category, string name, Type enumeration)
        : base(eDebugMenuType.EDITABLE, category, name, enumeration, null, null, null)
    { return; }

    /// <summary>
    /// A bool third argument binds here rather than to the object change overload, since bool is
    /// the closer match.
    /// </summary>
    public DebugMenuProperty(string category, string name, bool editable) 
        : base(category, name, null, null, null, null, editable)
    { return; }

    public DebugMenuProperty(string category, string name)
        : base(eDebugMenuType.LABEL, category, name, null, null, null, null)
    { return; }
}

[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = true)]
public class DebugMenuField : DebugMenuBase
{
    public DebugMenuField(string category, string name, object change)
        : base(eDebugMenuType.EDITABLE, category, name, null, null, null, change)
    { return; }

    public DebugMenuField(string category, string name, params string[] options)
        : base(eDebugMenuType.EDITABLE, category, name, null, options, null, null)
    { return; }

    public DebugMenuField(string category, string name, Type enumeration)
        : base(eDebugMenuType.EDITABLE, category, name, enumeration, null, null, null)
    { return; }

    public DebugMenuField(string category, string name, bool editable) 
        : base(category, name, null, null, null, null, editable)
    { return; }

    public DebugMenuField(string category, string name)
        : base(eDebugMenuType.LABEL, category, name, null, null, null, null)
    { return; }
}

/// <summary>
/// Can be placed on methods, properties or fields, more than once on each.
/// </summary>
[AttributeUsage((AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field),
                 Inherited = true, AllowMultiple = true)]
public class DebugMenuSpacer : Attribute
{
    public DebugMenuSpacer(string header)
    { return; }
}
